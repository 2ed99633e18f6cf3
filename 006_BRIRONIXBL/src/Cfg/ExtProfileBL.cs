/*
 * Persists a domain's external authentication profile and its sync records by mapping entity
 * fields onto stored-procedure parameters and running them through DbUtil.ExecuteSP. Create and
 * Update send the same full set of profile fields to their two procedures. CreateSyncRecord writes
 * a subset of those fields, plus who started the sync, and returns the new record's ID, which is
 * the kind of ID UpdateSyncRecord takes to set a status and error text. Every method reads a
 * ResultID output into the inherited _ResultID field and logs any exception through LoggerManager
 * before rethrowing it. Each finally block then writes an action trail when _ResultID is positive,
 * using the user ID, IP address and connection string held by the base class.
 */
using System;
using System.Data;
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Log;

namespace BRIRONIX.BL.Cfg
{
    /// <summary>
    /// External Authentication Profile BL
    /// </summary>
    public class ExtProfileBL : BaseBL, IExtProfileBL
    {
        #region ======== constructors ========

        /// <summary>
        /// default constructor
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="ipAddr"></param>
        /// <param name="connStr"></param>
        public ExtProfileBL(long userID, string ipAddr, DbConnectionString connStr) : base(userID, ipAddr, connStr)
        {
        }

        #endregion

        #region ======== public methods ========

        /// <summary>
        /// create ExtProfile
        /// </summary>
        /// <param name="obj"></param>
        public void Create(ExtProfile obj)
        {
            try
            {
                // Each parameter is named by a constant of the create-procedure class, and later
                // steps index parms by those same constants to set the next-sync date and read the
                // result. Strings carry declared sizes, such as 100 for the server and 2000 for
                // the organization unit, security group and filter. pAutoSyncNextDate starts as
                // DBNull.
                var parms = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pDomainID, obj.DomainID,           DbType.Int64),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pIsExtAuthOn, obj.IsExtAuthOn, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthServer, obj.Server, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthDomain, obj.Domain, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthUserName, obj.UserName, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthPwd, obj.Password, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthType, obj.AuthType, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthProvider, obj.Provider, DbType.String, 25),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthOrgUnit, obj.OrganizationUnit, DbType.String, 2000),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthSecGroup, obj.SecurityGroup, DbType.String, 2000),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExtAuthFilter, obj.Filter, DbType.String, 2000),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pSyncMode, obj.SyncMode, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pSyncType, obj.SyncType, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pIsAutoSyncActive, obj.IsAutoSyncActive, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pIsIncludeSubDomain, obj.IsIncludeSubDomain, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pDefaultUserPwd, obj.DefaultUserPassword, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pDefaultPreferAddrTypeID, obj.DefaultPreferAddrTypeID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pIntervalValue, obj.IntervalValue, DbType.String, 10),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pIntervalType, obj.IntervalType, DbType.String, 10),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pAutoSyncNextDate, DBNull.Value, DbType.DateTime),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pCustomAttr, obj.CustomAttribute, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pPriority, obj.Priority, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pPrefixAppend, obj.PrefixAppend, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pMaxLength, obj.MaxLength, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pNewUserIBRHandle, obj.NewUserInboundRouteHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExistUserIBRHandle, obj.ExistUserInboundRouteHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pDelUserHandle, obj.DeleteUserHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pDelDomainHandle, obj.DeleteDomainHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pUserNameFormat, obj.UserNameFormat, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExchangeServer, obj.ExchangeServer, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pExchangeVersion, obj.ExchangeVersion, DbType.String, 25),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pFbaEnable, obj.FBAEnabled, DbType.Boolean),
                    new OutputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_cr.pResultID, null, DbType.Int32)
                };
                // DateTime.MinValue is what an unassigned DateTime holds. A profile whose
                // AutoSyncNextDate was never set therefore keeps DBNull, and only a later date
                // replaces it in the collection.
                if (obj.AutoSyncNextDate > DateTime.MinValue)
                {
                    parms[SP_fxsp_Domain_ExtAuth_Profile_cr.pAutoSyncNextDate].Value = obj.AutoSyncNextDate;
                }

                // The output value is read back from this same parms instance after execution, so
                // the collection passed here must be the one indexed on the next line.
                DbUtil.ExecuteSP(SP_fxsp_Domain_ExtAuth_Profile_cr.SP_Name, parms, _ConnStr);
                // Convert.ToInt32 turns the output object into the int stored in the inherited
                // _ResultID, which the finally block tests before writing the action trail.
                _ResultID = Convert.ToInt32(parms[SP_fxsp_Domain_ExtAuth_Profile_cr.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Create logs at ErrorLevel.Low, while Update, CreateSyncRecord and
                // UpdateSyncRecord use ErrorLevel.High. The exception is then rethrown, so callers
                // still see the failure after it has been logged.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Entity, ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                // Running in finally means the trail is attempted whether or not an exception was
                // thrown, but only when _ResultID is above zero. It records the domain ID as text;
                // for example, DomainID 42 is passed as "42".
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.DomainID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// update ExtProfile
        /// </summary>
        /// <param name="obj"></param>
        public void Update(ExtProfile obj)
        {
            try
            {
                // Update mirrors Create field for field, with the same DbTypes and string sizes,
                // but names each parameter through the update procedure's constants.
                var parms = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pDomainID, obj.DomainID,           DbType.Int64),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pIsExtAuthOn, obj.IsExtAuthOn, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthServer, obj.Server, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthDomain, obj.Domain, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthUserName, obj.UserName, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthPwd, obj.Password, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthType, obj.AuthType, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthProvider, obj.Provider, DbType.String, 25),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthOrgUnit, obj.OrganizationUnit, DbType.String, 2000),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthSecGroup, obj.SecurityGroup, DbType.String, 2000),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExtAuthFilter, obj.Filter, DbType.String, 2000),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pSyncMode, obj.SyncMode, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pSyncType, obj.SyncType, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pIsAutoSyncActive, obj.IsAutoSyncActive, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pIsIncludeSubDomain, obj.IsIncludeSubDomain, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pDefaultUserPwd, obj.DefaultUserPassword, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pDefaultPreferAddrTypeID, obj.DefaultPreferAddrTypeID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pIntervalValue, obj.IntervalValue, DbType.String, 10),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pIntervalType, obj.IntervalType, DbType.String, 10),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pAutoSyncNextDate, DBNull.Value, DbType.DateTime),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pCustomAttr, obj.CustomAttribute, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pPriority, obj.Priority, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pPrefixAppend, obj.PrefixAppend, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pMaxLength, obj.MaxLength, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pNewUserIBRHandle, obj.NewUserInboundRouteHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExistUserIBRHandle, obj.ExistUserInboundRouteHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pDelUserHandle, obj.DeleteUserHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pDelDomainHandle, obj.DeleteDomainHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pUserNameFormat, obj.UserNameFormat, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExchangeServer, obj.ExchangeServer, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pExchangeVersion, obj.ExchangeVersion, DbType.String, 25),
                    new InputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pFbaEnable, obj.FBAEnabled, DbType.Boolean),
                    new OutputDataParameter(SP_fxsp_Domain_ExtAuth_Profile_upd.pResultID, null, DbType.Int32)
                };
                // As in Create, only a date after DateTime.MinValue counts as set. Otherwise
                // pAutoSyncNextDate keeps the DBNull it was built with.
                if (obj.AutoSyncNextDate > DateTime.MinValue)
                {
                    parms[SP_fxsp_Domain_ExtAuth_Profile_cr.pAutoSyncNextDate].Value = obj.AutoSyncNextDate;
                }

                // Runs the update procedure on the instance's connection string. The result ID is
                // then read back into _ResultID the same way as in Create.
                DbUtil.ExecuteSP(SP_fxsp_Domain_ExtAuth_Profile_upd.SP_Name, parms, _ConnStr);
                _ResultID = Convert.ToInt32(parms[SP_fxsp_Domain_ExtAuth_Profile_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Entity, ErrorLevel.High);
                throw ex;
            }
            finally
            {
                // Same rule as in Create: a trail entry keyed by the domain ID is written only
                // when _ResultID is positive.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.DomainID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Records the start of a sync for the profile's domain and returns the ID from the
        /// procedure's pSyncRecordID output. The acting user comes from _UserID. Only part of the
        /// profile is copied: Password, IsExtAuthOn, IsAutoSyncActive, the interval fields,
        /// AutoSyncNextDate, the Exchange fields and FBAEnabled are not sent.
        /// </summary>
        public long CreateSyncRecord(ExtProfile obj, bool isAutoSync)
        {
            // Because any exception is rethrown, this initial 0 is never returned from a failed
            // call. It is replaced by the output value once the procedure has run.
            long id = 0;
            try
            {
                // isAutoSync picks the initiator text: true gives "AUTO" and false gives "USER".
                // Some declared sizes differ from the profile procedures: organization unit,
                // security group and filter are 255 here against 2000 there, and PrefixAppend is
                // 155 against 255.
                var parms = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pUserID, _UserID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncDomainID, obj.DomainID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncInitiateBy, isAutoSync ? "AUTO" : "USER", DbType.String, 15),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncServer, obj.Server, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncDomain, obj.Domain, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncOrgUnit, obj.OrganizationUnit, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncSecGroup, obj.SecurityGroup, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncFilter, obj.Filter, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncDefaultPwd, obj.DefaultUserPassword, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncUserName, obj.UserName, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncAuthType, obj.AuthType, DbType.String, 50),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncProvider, obj.Provider, DbType.String, 25),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncMode, obj.SyncMode, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncType, obj.SyncType, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pIsIncludeSubDomain, obj.IsIncludeSubDomain, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pDefaultPreferAddrTypeID, obj.DefaultPreferAddrTypeID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pCustomAttr, obj.CustomAttribute, DbType.String, 255),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pPriority, obj.Priority, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pPrefixAppend, obj.PrefixAppend, DbType.String, 155),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pMaxLength, obj.MaxLength, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pNewUserIBRHandle, obj.NewUserInboundRouteHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pExistUserIBRHandle, obj.ExistUserInboundRouteHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pDelUserHandle, obj.DeleteUserHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pDelDomainHandle, obj.DeleteDomainHandle, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pUserNameFormat, obj.UserNameFormat, DbType.Int32),
                    new OutputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pSyncRecordID, null, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_Domain_Sync_Record_cr.pResultID, null, DbType.Int32),
                };
                // After execution two outputs are read from parms: the new record's ID as a long,
                // and the result code as an int stored in _ResultID.
                DbUtil.ExecuteSP(SP_fxsp_Domain_Sync_Record_cr.SP_Name, parms, _ConnStr);
                id          = Convert.ToInt64(parms[SP_fxsp_Domain_Sync_Record_cr.pSyncRecordID].Value);
                _ResultID   = Convert.ToInt32(parms[SP_fxsp_Domain_Sync_Record_cr.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Entity, ErrorLevel.High);
                throw ex;
            }
            finally
            {
                // This trail entry refers to the domain ID, not the newly created sync record ID.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.DomainID.ToString(), _IPAddr);
            }

            // Reached only after the finally block has run, and only when no exception was thrown.
            return id;
        }

        /// <summary>
        /// Sets the status and error text of the existing sync record given by syncRecordID, the
        /// kind of ID CreateSyncRecord returns. errorInfo is declared as a string of up to 1000
        /// characters, and statusID is passed through unchanged.
        /// </summary>
        public void UpdateSyncRecord(long syncRecordID, int statusID, string errorInfo)
        {
            try
            {
                var parms = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_upd.pSyncRecordID, syncRecordID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_upd.pSyncStatusID, statusID, DbType.Int32),
                    new InputDataParameter(SP_fxsp_Domain_Sync_Record_upd.pErrorInfo, errorInfo, DbType.String, 1000),
                    new OutputDataParameter(SP_fxsp_Domain_Sync_Record_upd.pResultID, null, DbType.Int32)
                };

                // Unlike the other methods, this call runs against a new DbConnectionString(true)
                // instead of _ConnStr. Error logging and the action trail in this method still use
                // _ConnStr.
                DbUtil.ExecuteSP(SP_fxsp_Domain_Sync_Record_upd.SP_Name, parms, new DbConnectionString(true));
                _ResultID = Convert.ToInt32(parms[SP_fxsp_Domain_Sync_Record_upd.pResultID].Value);

            }
            catch (Exception ex)
            {
                // The failure is logged at ErrorLevel.High on the instance connection string and
                // then rethrown to the caller.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Entity, ErrorLevel.High);
                throw ex;
            }
            finally
            {
                // Here the trail entry records the sync record ID as text, rather than a domain ID
                // as the other three methods do.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, syncRecordID.ToString(), _IPAddr);
            }
        }
        #endregion
    }
}
