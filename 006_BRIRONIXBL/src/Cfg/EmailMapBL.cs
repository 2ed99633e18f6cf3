/*
 * Manages email mapping records tied to a domain through stored procedures. Each method builds a
 * DataParameterCollection of input values and output parameters, runs it with DbUtil.ExecuteSP
 * against _ConnStr, and reads the outputs back by parameter name. Check looks up a user ID and
 * swallows failures, while Create, Update and Delete log and rethrow. The three write methods
 * store the procedure's result code in _ResultID, and their finally blocks write an action-trail
 * entry keyed by the map ID whenever that code is positive.
 */
using System;
using System.Data;
using BRIRONIX.Entity;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib;
using SP = BRIRONIX.DL.Lib.SP;
using BRIRONIX.Log;

namespace BRIRONIX.BL.Cfg
{
    public class EmailMapBL : BaseBL, IF.Cfg.IEmailMapBL
    {
        public EmailMapBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        { }

        /// <summary>
        /// Returns the user ID found by the check procedure for the given user name, address and
        /// domain, or 0 when the lookup throws.
        /// </summary>
        public long Check(string userName, string emailAddr, long domainID, bool isAllowSubDomainSearch)
        {
            // Starts at 0, so any failure before the output is read leaves 0 as the return value.
            long userID = 0;

            try
            {
                DataParameterCollection spParams =
                    new DataParameterCollection {
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_chk.pEmailUserName, userName, DbType.String, 100),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_chk.pEmailAddr, emailAddr, DbType.String, 255),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_chk.pDomainID, domainID, DbType.Int64),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_chk.pIsAllowSubDomainSrch, isAllowSubDomainSearch, DbType.Boolean),
                        new OutputDataParameter(SP.SP_fxsp_Domain_EmlMap_chk.pUserID, null, DbType.Int64) };

                DbUtil.ExecuteSP(SP.SP_fxsp_Domain_EmlMap_chk.SP_Name, spParams, _ConnStr);
                // The output parameter is filled only after ExecuteSP returns, so it must be read
                // after the call and not before.
                userID = Convert.ToInt64(spParams[SP.SP_fxsp_Domain_EmlMap_chk.pUserID].Value);
            }
            catch (Exception ex)
            {
                // Errors here are logged at Warn level and not rethrown, which is why callers see
                // 0 rather than an exception.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL, ErrorLevel.Warn);
            }

            return userID;
        }

        /// <summary>
        /// Inserts the mapping, copies the new map ID back into obj.MapID and returns it. The
        /// caller's object is changed in place.
        /// </summary>
        public int Create(EmailMap obj)
        {
            try
            {
                DataParameterCollection spParams =
                    new DataParameterCollection {
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_cr.pIsActive, obj.IsActive, DbType.Boolean),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_cr.pDomainID, obj.DomainID, DbType.Int64),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_cr.pExtDomain, obj.ExtDomain, DbType.String, 256),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_cr.pIsAllowSubDomainSrch, obj.IsAllowSubDomainSearch, DbType.Boolean),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_cr.pIsAllowAnonymousUser, obj.IsAllowAnonymousUser, DbType.Boolean),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_cr.pAnonymousUserID, obj.AnonymousUserID, DbType.Int64),
                        new OutputDataParameter(SP.SP_fxsp_Domain_EmlMap_cr.pMapID, null, DbType.Int32),
                        new OutputDataParameter(SP.SP_fxsp_Domain_EmlMap_cr.pResultID, null, DbType.Int32) };
                
                DbUtil.ExecuteSP(SP.SP_fxsp_Domain_EmlMap_cr.SP_Name, spParams, _ConnStr);
                // The result code is read before the map ID because the finally block depends on
                // _ResultID to decide whether to log the action.
                this._ResultID = Convert.ToInt32(spParams[SP.SP_fxsp_Domain_EmlMap_cr.pResultID].Value);

                // An empty or whitespace string form of the output means no ID was produced;
                // DBNull, for example, converts to "". In that case obj.MapID keeps the value it
                // had when passed in.
                if (!string.IsNullOrWhiteSpace(spParams[SP.SP_fxsp_Domain_EmlMap_cr.pMapID].Value.ToString()))
                    obj.MapID = Convert.ToInt32(spParams[SP.SP_fxsp_Domain_EmlMap_cr.pMapID].Value);                
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL, ErrorLevel.Critical);
                // Each write method logs at its own level before rethrowing: Critical for create,
                // Error for update and Major for delete.
                throw ex;
            }
            finally
            {
                // Runs on both success and failure. A trail entry is written only when _ResultID
                // is above 0, recording the acting user, the client address and the map ID as
                // text.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.MapID.ToString(), _IPAddr);
            }

            return obj.MapID;
        }

        /// <summary>
        /// Sends every editable field of obj, keyed by obj.MapID, and returns nothing. The outcome
        /// is seen only through _ResultID and the action trail.
        /// </summary>
        public void Update(EmailMap obj)
        {
            try
            {
                DataParameterCollection spParams =
                    new DataParameterCollection {
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_upd.pMapID, obj.MapID, DbType.Int32),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_upd.pIsActive, obj.IsActive, DbType.Boolean),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_upd.pDomainID, obj.DomainID, DbType.Int64),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_upd.pExtDomain, obj.ExtDomain, DbType.String, 256),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_upd.pIsAllowSubDomainSrch, obj.IsAllowSubDomainSearch, DbType.Boolean),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_upd.pIsAllowAnonymousUser, obj.IsAllowAnonymousUser, DbType.Boolean),
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_upd.pAnonymousUserID, obj.AnonymousUserID, DbType.Int64),
                        new OutputDataParameter(SP.SP_fxsp_Domain_EmlMap_upd.pResultID, null, DbType.Int32) };
                
                DbUtil.ExecuteSP(SP.SP_fxsp_Domain_EmlMap_upd.SP_Name, spParams, _ConnStr);
                // The result code from the update procedure decides, in the finally block below,
                // whether this change is written to the action trail.
                this._ResultID = Convert.ToInt32(spParams[SP.SP_fxsp_Domain_EmlMap_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL, ErrorLevel.Error);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.MapID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Only the map ID is sent, so the stored procedure decides what removing the mapping
        /// involves.
        /// </summary>
        public void Delete(int mapID)
        {
            try
            {
                DataParameterCollection spParams =
                    new DataParameterCollection {
                        new InputDataParameter(SP.SP_fxsp_Domain_EmlMap_rmv.pMapID, mapID, DbType.Int32),
                        new OutputDataParameter(SP.SP_fxsp_Domain_EmlMap_rmv.pResultID, null, DbType.Int32) };

                DbUtil.ExecuteSP(SP.SP_fxsp_Domain_EmlMap_rmv.SP_Name, spParams, _ConnStr);
                this._ResultID = Convert.ToInt32(spParams[SP.SP_fxsp_Domain_EmlMap_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.BL, ErrorLevel.Major);
                throw ex;
            }
            finally
            {
                // The trail records the mapID argument itself, because there is no EmailMap object
                // in this method.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, mapID.ToString(), _IPAddr);
            }
        }
    }
}
