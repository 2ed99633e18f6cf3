/*
 * Writes configuration values through stored procedures at domain scope or user scope, and applies
 * a domain value through a procedure that takes a flag for including sub-domains. UpdateDomain and
 * UpdateUser send inputs only, and neither reads a result code nor writes an action trail.
 * ApplyToAll reads the result into the inherited _ResultID and writes an action trail keyed by
 * domain id when that code is positive. All three methods log failures under the Config group at
 * Information level and then rethrow.
 */
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Log;
using System;
using System.Data;

namespace BRIRONIX.BL.Cfg
{
    public class ConfigBL : BaseBL, IConfigBL
    {
        public ConfigBL(long userID, string ipAddr, DbConnectionString connStr) : base(userID, ipAddr, connStr) { }

        /// <summary>
        /// Sets one ConfigID on a domain, with the value capped at 4000 characters and IsSet passed
        /// through as a flag to the procedure.
        /// </summary>
        public void UpdateDomain(DomainConfig obj)
        {
            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_Domain_Cfg_upd.pDomainID, obj.DomainID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Domain_Cfg_upd.pConfigID, obj.ConfigID, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_Cfg_upd.pValue, obj.ConfigValue, DbType.String, 4000),
                    new InputDataParameter(SP_fxsp_Domain_Cfg_upd.pIsSet, obj.IsSet, DbType.Boolean)
                };

                DbUtil.ExecuteSP(SP_fxsp_Domain_Cfg_upd.SP_Name, param, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Config, ErrorLevel.Information);

                throw ex;
            }
        }

        /// <summary>
        /// Same shape as UpdateDomain but keyed by user id; nothing comes back, so callers learn of
        /// failure only through the rethrown exception.
        /// </summary>
        public void UpdateUser(UserConfig obj)
        {
            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_User_Cfg_upd.pUserID, obj.UserID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_User_Cfg_upd.pConfigID, obj.ConfigID, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_User_Cfg_upd.pValue, obj.ConfigValue, DbType.String, 4000),
                    new InputDataParameter(SP_fxsp_User_Cfg_upd.pIsSet, obj.IsSet, DbType.Boolean)
                };

                DbUtil.ExecuteSP(SP_fxsp_User_Cfg_upd.SP_Name, param, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Config, ErrorLevel.Information);

                throw ex;
            }
        }

        /// <summary>
        /// Unlike UpdateDomain, this sends no IsSet flag; inclSubDomain goes straight to the
        /// procedure, and a result code comes back for the audit trail.
        /// </summary>
        public void ApplyToAll(DomainConfig obj, bool inclSubDomain)
        {
            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_Domain_InclUser_Cfg_upd.pDomainID, obj.DomainID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_Domain_InclUser_Cfg_upd.pConfigID, obj.ConfigID, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_Domain_InclUser_Cfg_upd.pValue, obj.ConfigValue, DbType.String, 4000),
                    new InputDataParameter(SP_fxsp_Domain_InclUser_Cfg_upd.pIncludeSubDomain, inclSubDomain, DbType.Boolean),
                    new OutputDataParameter(SP_fxsp_Domain_InclUser_Cfg_upd.pResultID, null, DbType.Int32)
                };

                DbUtil.ExecuteSP(SP_fxsp_Domain_InclUser_Cfg_upd.SP_Name, param, _ConnStr);

                _ResultID = Convert.ToInt32(param[SP_fxsp_Domain_InclUser_Cfg_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Config, ErrorLevel.Information);

                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The procedure returns no record id, so the trail uses the domain id passed
                    // in.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.DomainID.ToString(), _IPAddr);
                }
            }

        }
    }
}
