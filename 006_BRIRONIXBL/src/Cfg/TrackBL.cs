/*
 * Writes tracking configuration, tracking dictionaries and dictionary entries through stored
 * procedures, with one create, update and delete method for each of the three. Every method takes
 * the same path: build a parameter collection, run the procedure on _ConnStr, and read the integer
 * result code from an output parameter into the shared _ResultID field. Then, in finally, it
 * writes an action trail entry when that code is positive. Create methods also copy a generated
 * key from a second output parameter onto the passed object and return it. Any exception is
 * logged, with a severity that rises from create to update to delete, and is thrown on.
 */
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib;
using SP = BRIRONIX.DL.Lib.SP;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Log;
using System;
using System.Data;

namespace BRIRONIX.BL.Cfg
{
    /// <summary>
    /// Declares no fields of its own; every method reads _ConnStr, _UserID, _IPAddr and the
    /// _ResultID field inherited from BaseBL, so calls on one instance share that state.
    /// </summary>
    public class TrackBL : BaseBL, BL.IF.Cfg.ITrackBL
    {
        /// <summary>
        /// Only forwards its three arguments to BaseBL; no other setup is done.
        /// </summary>
        public TrackBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {
        }

        #region Tracking config
        /// <summary>
        /// Inserts a tracking field definition and returns its key. For example, if the procedure
        /// sets the result output to 5 and the key output to 42, obj.TrackCfgID becomes 42, 42 is
        /// returned, and the trail is logged against "42". If the key output comes back as DBNull,
        /// its string form is empty, so obj.TrackCfgID keeps whatever the caller set, and that
        /// value is returned.
        /// </summary>
        public long CreateConfig(TrackCfg obj)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                // The outputs are later looked up in the collection by parameter name. The label
                // and custom format strings are sized to 255, and the domain key is Int64 to match
                // the long keys used for configurations.
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pDomainID, obj.DomainID, DbType.Int64));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pDisplayLabel, obj.DisplayLabel, DbType.String, 255));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pDataFormat, obj.DataFormat, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pValueMinLen, obj.ValueMinLen, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pValueMaxLen, obj.ValueMaxLen, DbType.Int32));
                // No check here relates ValueMinLen to ValueMaxLen or MinLenSet to MaxLenSet; all
                // four go to the procedure exactly as the object holds them.
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pMinLenSet, obj.MinLenSet, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pMaxLenSet, obj.MaxLenSet, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pIsRequired, obj.IsRequired, DbType.Boolean));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pIsActive, obj.IsActive, DbType.Boolean));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pSetDictID, obj.SetDictID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pCustomFormat, obj.CustomFormat, DbType.String, 255));
                // Both outputs start as null and are filled by the procedure. The key is Int64 to
                // match TrackCfgID, while the result code is Int32.
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pResultID, null, DbType.Int32));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_cr.pTrackCfgID, null, DbType.Int64));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Cfg_cr.SP_Name, l_coll, _ConnStr);
                // The result code is read before the key, so if the key conversion throws,
                // _ResultID is already set and the finally block can still write the trail.
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Cfg_cr.pResultID].Value);
                // Testing the string form instead of the raw value lets an unset DBNull output,
                // whose ToString() is empty, skip the conversion, because Convert would throw on
                // DBNull.
                if (!string.IsNullOrWhiteSpace(l_coll[SP.SP_fxsp_Msg_Track_Cfg_cr.pTrackCfgID].Value.ToString()))
                    obj.TrackCfgID = Convert.ToInt64(l_coll[SP.SP_fxsp_Msg_Track_Cfg_cr.pTrackCfgID].Value);
                return obj.TrackCfgID;
            }
            catch (System.Exception _ex)
            {
                // Create failures are logged at Normal severity; the update methods use High and
                // the delete methods Critical, in all three groups below.
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.Normal);
                throw _ex;
            }
            finally
            {
                // A positive result code is the only condition for a trail entry. A zero or
                // negative code from the procedure therefore leaves no trail, while the method
                // still returns normally.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.TrackCfgID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Sends every editable field of the configuration keyed by obj.TrackCfgID. DomainID is not
        /// passed, unlike in CreateConfig, so this call gives the procedure no domain value.
        /// Nothing is returned and the object is not changed; the outcome shows only in _ResultID
        /// and the trail.
        /// </summary>
        public void UpdateConfig(TrackCfg obj)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pTrackCfgID, obj.TrackCfgID, DbType.Int64));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pDisplayLabel, obj.DisplayLabel, DbType.String, 255));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pDataFormat, obj.DataFormat, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pValueMinLen, obj.ValueMinLen, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pValueMaxLen, obj.ValueMaxLen, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pMinLenSet, obj.MinLenSet, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pMaxLenSet, obj.MaxLenSet, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pIsRequired, obj.IsRequired, DbType.Boolean));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pIsActive, obj.IsActive, DbType.Boolean));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pSetDictID, obj.SetDictID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pCustomFormat, obj.CustomFormat, DbType.String, 255));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Cfg_upd.SP_Name, l_coll, _ConnStr);
                // Only the result code comes back. A non-positive code raises no exception here;
                // it just suppresses the trail entry.
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Cfg_upd.pResultID].Value);
            }
            catch (System.Exception _ex)
            {
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.High);
                throw _ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.TrackCfgID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Removes a configuration by key. The trail records the passed cfgID, because there is no
        /// object to read a key from.
        /// </summary>
        public void DeleteConfig(long cfgID)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_rmv.pTrackCfgID, cfgID, DbType.Int64));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Cfg_rmv.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Cfg_rmv.SP_Name, l_coll, _ConnStr);
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Cfg_rmv.pResultID].Value);
            }
            catch (System.Exception _ex)
            {
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.Critical);
                throw _ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, cfgID.ToString(), _IPAddr);
            }
        }
        #endregion

        #region Dictionary
        /// <summary>
        /// Follows the same flow as CreateConfig, but dictionary keys are Int32 while DomainID and
        /// UserID stay Int64. obj.UserID is sent to the procedure, whereas the trail records
        /// _UserID, so the two can differ. The name is sized to 100 characters.
        /// </summary>
        public int CreateDict(TrackDict obj)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_cr.pDictName, obj.Name, DbType.String, 100));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_cr.pDomainID, obj.DomainID, DbType.Int64));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_cr.pUserID, obj.UserID, DbType.Int64));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_cr.pVisibilityID, obj.VisibilityID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_cr.pIsActive, obj.IsActive, DbType.Boolean));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Dict_cr.pDictID, null, DbType.Int32));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Dict_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Dict_cr.SP_Name, l_coll, _ConnStr);
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Dict_cr.pResultID].Value);
                if (!string.IsNullOrWhiteSpace(l_coll[SP.SP_fxsp_Msg_Track_Dict_cr.pDictID].Value.ToString()))
                    obj.DictionaryID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Dict_cr.pDictID].Value);
                // If the key output was empty, this returns the DictionaryID the caller supplied,
                // which may be zero.
                return obj.DictionaryID;
            }
            catch (System.Exception _ex)
            {
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.Normal);
                throw _ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.DictionaryID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Updates the name, user, visibility and active flag of the dictionary keyed by
        /// obj.DictionaryID. DomainID is not passed, unlike in CreateDict.
        /// </summary>
        public void UpdateDict(TrackDict obj)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_upd.pDictID, obj.DictionaryID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_upd.pDictName, obj.Name, DbType.String, 100));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_upd.pUserID, obj.UserID, DbType.Int64));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_upd.pVisibilityID, obj.VisibilityID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_upd.pIsActive, obj.IsActive, DbType.Boolean));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Dict_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Dict_upd.SP_Name, l_coll, _ConnStr);
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Dict_upd.pResultID].Value);
            }
            catch (System.Exception _ex)
            {
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.High);
                throw _ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.DictionaryID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Deletes by dictionary key with one procedure call. This method makes no separate call
        /// for the dictionary's entries.
        /// </summary>
        public void DeleteDict(int dictID)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_rmv.pDictID, dictID, DbType.Int32));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Dict_rmv.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Dict_rmv.SP_Name, l_coll, _ConnStr);
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Dict_rmv.pResultID].Value);
            }
            catch (System.Exception _ex)
            {
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.Critical);
                throw _ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, dictID.ToString(), _IPAddr);
            }
        }
        #endregion

        #region Dictionary values
        /// <summary>
        /// Adds an entry to the dictionary given by obj.DictID and returns the new DictValueID,
        /// keeping the object's existing value when the key output is empty. The entry name is
        /// sized to 50 characters and the entry value to 100.
        /// </summary>
        public int CreateDictValue(TrackDictValue obj)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_cr.pDictID, obj.DictID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_cr.pEntryName, obj.EntryName, DbType.String, 50));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_cr.pEntryTypeID, obj.EntryTypeID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_cr.pEntryValue, obj.EntryValue, DbType.String, 100));
                // EntryAutoNumber and IncrementBy are passed as plain integers; this method
                // neither computes nor advances any number itself.
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_cr.pEntryAutoNumber, obj.EntryAutoNumber, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_cr.pIncrementBy, obj.IncrementBy, DbType.Int32));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_cr.pResultID, null, DbType.Int32));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_cr.pDictValueID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Dict_Value_cr.SP_Name, l_coll, _ConnStr);
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Dict_Value_cr.pResultID].Value);
                if (!string.IsNullOrWhiteSpace(l_coll[SP.SP_fxsp_Msg_Track_Dict_Value_cr.pDictValueID].Value.ToString()))
                    obj.DictValueID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Dict_Value_cr.pDictValueID].Value);
                return obj.DictValueID;
            }
            catch (System.Exception _ex)
            {
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.Normal);
                throw _ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.DictValueID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Updates an entry by DictValueID. DictID is not passed, so this call gives the procedure
        /// no parent dictionary to change.
        /// </summary>
        public void UpdateDictValue(TrackDictValue obj)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_upd.pDictValueID, obj.DictValueID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_upd.pEntryName, obj.EntryName, DbType.String, 50));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_upd.pEntryTypeID, obj.EntryTypeID, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_upd.pEntryValue, obj.EntryValue, DbType.String, 100));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_upd.pEntryAutoNumber, obj.EntryAutoNumber, DbType.Int32));
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_upd.pIncrementBy, obj.IncrementBy, DbType.Int32));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Dict_Value_upd.SP_Name, l_coll, _ConnStr);
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Dict_Value_upd.pResultID].Value);
            }
            catch (System.Exception _ex)
            {
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.High);
                throw _ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.DictValueID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Deletes one entry by key and, when the result code is positive, writes the trail against
        /// the passed key.
        /// </summary>
        public void DeleteDictValue(int dictValueID)
        {
            try
            {
                var l_coll = new DataParameterCollection();
                l_coll.Add(new InputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_rmv.pDictValueID, dictValueID, DbType.Int32));
                l_coll.Add(new OutputDataParameter(SP.SP_fxsp_Msg_Track_Dict_Value_rmv.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP.SP_fxsp_Msg_Track_Dict_Value_rmv.SP_Name, l_coll, _ConnStr);
                _ResultID = Convert.ToInt32(l_coll[SP.SP_fxsp_Msg_Track_Dict_Value_rmv.pResultID].Value);
            }
            catch (System.Exception _ex)
            {
                LoggerManager.LogError(_ConnStr, _ex, ErrorGroup.Fax3Blb, ErrorLevel.Critical);
                throw _ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, dictValueID.ToString(), _IPAddr);
            }
        }
        #endregion

    }
}
