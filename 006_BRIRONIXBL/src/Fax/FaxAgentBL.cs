/*
 * Wraps fax agent maintenance in the business layer: agents, their channels, channel groups,
 * dialing rules, preset agents, licensed channels and agent groups, each written through one
 * stored procedure or SQL statement run by DbUtil. Every method builds a DataParameterCollection
 * of typed inputs (strings with a size), executes it, and on any exception logs through
 * LoggerManager with an error group and level, then rethrows so the caller still sees the failure.
 * Methods whose procedure returns a result code store it in the inherited _ResultID field. For
 * those methods, a finally block writes an action-trail entry only when that code is positive.
 * _ResultID lives on the instance, so its value carries over between calls on the same object.
 */
using BRIRONIX.BL.IF.Fax;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using BRIRONIX.Entity.Fax;
using BRIRONIX.DL;
using BRIRONIX.Log;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.DL.Lib.Query;

namespace BRIRONIX.BL.Fax
{
    /// <summary>
    /// Uses _UserID, _IPAddr, _ConnStr and _ResultID, which are not declared in this class and come
    /// from BaseBL; every method reads _ConnStr for both the database call and the error log.
    /// </summary>
    public class FaxAgentBL : BaseBL, IFaxAgentBL
    {
        /// <summary>
        /// Hands the caller's user ID, IP address and connection string to the base class, where
        /// they later feed the error log and the action trail.
        /// </summary>
        public FaxAgentBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        { }

        /// <summary>
        /// Inserts a new agent and returns its ID, also writing it into obj.AgentID. It returns -1
        /// when the procedure's result code is -1. If the ID output comes back blank, obj.AgentID
        /// keeps whatever value the caller put there, and that value is returned.
        /// </summary>
        public int CreateAgent(FaxAgent obj)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                // The sizes given here (25 for the IP, 256 for names and labels, 5 for codes and
                // port) are the lengths declared on each string parameter; ServerPort is sent as a
                // string, not a number.
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pServerIP, obj.ServerIP, DbType.String, 25));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pServerName, obj.ServerName, DbType.String, 256));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pServerLabel, obj.ServerLabel, DbType.String, 256));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pCountryCode, obj.CountryCode, DbType.String, 5));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pAreaCode, obj.AreaCode, DbType.String, 5));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pFaxDriverType, obj.FaxDriverType, DbType.String, 255));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pPLK, obj.PLK, DbType.String, 500));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pEFDR, obj.IsEFDR, DbType.Boolean));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_cr.pServerPort, obj.ServerPort, DbType.String, 5));
                // Both output parameters start as null and are only meaningful after ExecuteSP
                // returns; they are read back by name from the same collection.
                oDpc.Add(new OutputDataParameter(SP_fxsp_Agent_cr.pAgentID, null, DbType.Int32));
                oDpc.Add(new OutputDataParameter(SP_fxsp_Agent_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Agent_cr.SP_Name, oDpc, _ConnStr);

                // The result code must be read before the finally block runs, because the action
                // trail below depends on it.
                _ResultID = Convert.ToInt32(oDpc[SP_fxsp_Agent_cr.pResultID].Value);

                // A -1 result leaves the method at once without reading the ID, but the finally
                // block still runs; -1 is not positive, so no trail is written. Otherwise the ID
                // is copied only when its string form is non-blank; DBNull.Value.ToString() yields
                // an empty string, so a null output leaves obj.AgentID untouched.
                if (_ResultID == -1) return -1;
                else if (!String.IsNullOrWhiteSpace(oDpc[SP_fxsp_Agent_cr.pAgentID].Value.ToString()))
                    obj.AgentID = Convert.ToInt32(oDpc[SP_fxsp_Agent_cr.pAgentID].Value);
            }
            catch (System.Exception ex)
            {
                // Agent creation failures are logged at CRITICAL under the agent-maintenance group
                // before the exception is passed on.
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_MAINTENANCE, ErrorLevel.CRITICAL);
                throw ex;
            }
            finally
            {
                // The finally block runs on normal completion, on the early return and on an
                // exception. The trail records the result code, the acting user, the new agent ID
                // as text and the caller's IP.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.AgentID.ToString(), _IPAddr);
            }

            return obj.AgentID;
        }

        /// <summary>
        /// Pushes the agent's live figures (active channel count, utilization and the isStarted
        /// flag) to the database. No result code is read and no action trail is written, so these
        /// frequent updates leave no audit entries; failures log at INFO.
        /// </summary>
        public void UpdateAgentIntv(FaxAgent obj, bool isStarted)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Intv_upd.pAgentID, obj.AgentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Intv_upd.pActiveChannels, obj.ActiveChannels, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Intv_upd.pUtilization, obj.Utilization, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Intv_upd.pIsStarted, isStarted, DbType.Boolean));
                DbUtil.ExecuteSP(SP_fxsp_Agent_Intv_upd.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
        }

        /// <summary>
        /// Updates the editable agent profile: label, country and area codes, IP and the fax
        /// pooling flag. It reads back a result code and writes an action trail keyed by
        /// obj.AgentID when that code is positive.
        /// </summary>
        public void UpdateAgentNorm(FaxAgent obj)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Norm_upd.pAgentID, obj.AgentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Norm_upd.pServerLabel, obj.ServerLabel, DbType.String, 256));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Norm_upd.pCountryCode, obj.CountryCode, DbType.String, 5));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Norm_upd.pAreaCode, obj.AreaCode, DbType.String, 5));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Norm_upd.pServerIP, obj.ServerIP, DbType.String, 25));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Norm_upd.pIsFaxPoolingOn, obj.IsFaxPoolingOn, DbType.Boolean));
                oDpc.Add(new OutputDataParameter(SP_fxsp_Agent_Norm_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Agent_Norm_upd.SP_Name, oDpc, _ConnStr);

                _ResultID = Convert.ToInt32(oDpc[SP_fxsp_Agent_Norm_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.AgentID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Stores the agent's configuration and service paths, each declared at up to 255
        /// characters; there is no result code and no trail.
        /// </summary>
        public void UpdateAgentConfig(FaxAgent obj)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Cfg_upd.pAgentID, obj.AgentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Cfg_upd.pConfigurationPath, obj.ConfigurationPath, DbType.String, 255));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Cfg_upd.pServicePath, obj.ServicePath, DbType.String, 255));

                DbUtil.ExecuteSP(SP_fxsp_Agent_Cfg_upd.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
        }

        /// <summary>
        /// Removes an agent by ID and writes a trail entry for it when the procedure reports a
        /// positive result; failures are logged at MINOR.
        /// </summary>
        public void DeleteAgent(int agentID)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_rmv.pAgentID, agentID, DbType.Int32));
                oDpc.Add(new OutputDataParameter(SP_fxsp_Agent_rmv.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Agent_rmv.SP_Name, oDpc, _ConnStr);

                _ResultID = Convert.ToInt32(oDpc[SP_fxsp_Agent_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_MAINTENANCE, ErrorLevel.MINOR);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, agentID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Passes the agent ID and the licensed port count to the license-check procedure. Nothing
        /// is returned, so any effect of the check stays in the database, and only an exception
        /// reaches the caller; failures are logged at MAJOR.
        /// </summary>
        public void LicenseCheck(int agentID, int licPortCount)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Lic_chk.pAgentID, agentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Lic_chk.pLicPortCount, licPortCount, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Agent_Channel_Lic_chk.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_MAINTENANCE, ErrorLevel.MAJOR);
                throw ex;
            }
        }

        /// <summary>
        /// Creates channels for one module of an agent from a module number and a port count; how
        /// many rows result is decided by the procedure. Errors go to the channel-maintenance group
        /// at CRITICAL.
        /// </summary>
        public void CreateChannel(int agentID, string moduleNo, int portCount)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_cr.pAgentID, agentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_cr.pModuleNo, moduleNo, DbType.String, 125));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_cr.pPortCount, portCount, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Agent_Channel_cr.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_MAINTENANCE, ErrorLevel.CRITICAL);
                throw ex;
            }
        }
        /// <summary>
        /// Reports one port's live state. The row is identified by agent ID, module number and port
        /// number rather than by ChannelID, so all three must match what CreateChannel produced.
        /// </summary>
        public void UpdateChannelIntv(FaxChannel obj)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pAgentID, obj.AgentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pModuleNo, obj.ModuleNo, DbType.String, 125));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pPortNo, obj.PortNo, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pRemoteCSID, obj.RemoteCSID, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pConnectSpeed, obj.ConnectSpeed, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pConnectTime, obj.ConnectTime, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pCurrentPage, obj.CurrentPage, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pPortStatus, obj.PortStatus, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Intv_upd.pIsActive, obj.IsActive, DbType.Boolean));

                DbUtil.ExecuteSP(SP_fxsp_Agent_Channel_Intv_upd.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
        }

        /// <summary>
        /// Writes a channel's call settings. isUpdateAll is passed to the procedure unchanged, and
        /// that procedure decides whether the values reach only ChannelID or more channels of
        /// obj.AgentID. Both IDs are always sent.
        /// </summary>
        public void UpdateChannelConfig(FaxChannel obj, bool isUpdateAll)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pChannelID, obj.ChannelID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pAgentID, obj.AgentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pAnswerRings, obj.AnswerRings, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pDialTimeOut, obj.DialTimeOut, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pHeaderStyle, obj.HeaderStyle, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pLocalCSID, obj.LocalCSID, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pToneDetectDigits, obj.ToneDetectDigits, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pToneWaitTimeOut, obj.ToneWaitTimeOut, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pGreetingType, obj.GreetingType, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pGreetingWavFile, obj.GreetingWavFile, DbType.String, 255));
                // The entity property is HeaderCustomString, while the parameter name is the
                // shorter pHeaderCustomStr.
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pHeaderCustomStr, obj.HeaderCustomString, DbType.String, 255));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Config_upd.pIsUpdateAll, isUpdateAll, DbType.Boolean));

                DbUtil.ExecuteSP(SP_fxsp_AgtCh_Config_upd.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
        }

        /// <summary>
        /// Writes the four permission flags (enabled, send, receive, tone detect) for a channel,
        /// with the same isUpdateAll pass-through as UpdateChannelConfig.
        /// </summary>
        public void UpdateChannelPermission(FaxChannel obj, bool isUpdateAll)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Permission_upd.pChannelID, obj.ChannelID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Permission_upd.pAgentID, obj.AgentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Permission_upd.pEnabled, obj.Enabled, DbType.Boolean));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Permission_upd.pSendEnabled, obj.SendEnabled, DbType.Boolean));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Permission_upd.pReceiveEnabled, obj.ReceiveEnabled, DbType.Boolean));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Permission_upd.pToneDetectEnabled, obj.ToneDetectEnabled, DbType.Boolean));
                oDpc.Add(new InputDataParameter(SP_fxsp_AgtCh_Permission_upd.pIsUpdateAll, isUpdateAll, DbType.Boolean));

                DbUtil.ExecuteSP(SP_fxsp_AgtCh_Permission_upd.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
        }

        /// <summary>
        /// Saves an agent's dialing rule: a prefix and a suffix for each of the international,
        /// domestic, custom and raw kinds, eight strings of up to 50 characters plus the agent ID.
        /// </summary>
        public void UpdateDialRule(BRIRONIX.Entity.Fax.DialingRule obj)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pAgentID, obj.AgentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pIntlDialPrefix, obj.IntlDialPrefix, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pDomsDialPrefix, obj.DomesticDialPrefix, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pCustomlDialPrefix, obj.CustomDialPrefix, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pRawDialPrefix, obj.RawDialPrefix, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pIntlDialSuffix, obj.IntlDialSuffix, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pDomsDialSuffix, obj.DomesticDialSuffix, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pCustomlDialSuffix, obj.CustomDialSuffix, DbType.String, 50));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_DialRule_upd.pRawDialSuffix, obj.RawDialSuffix, DbType.String, 50));

                DbUtil.ExecuteSP(SP_fxsp_Agent_DialRule_upd.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
        }
        /// <summary>
        /// The signature takes the group ID first and the channel ID second, while the collection
        /// adds the channel first. Callers must pass arguments in the signature's order.
        /// </summary>
        public void AssignChannelGroup(int channelGrpID, int channelID)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_ChannelGrp_upd.pChannelID, channelID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_ChannelGrp_upd.pChannelGrpID, channelGrpID, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Agent_ChannelGrp_upd.SP_Name, oDpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
        }

        /// <summary>
        /// Creates a channel group under obj.AgentID and returns its new ID, also stored in
        /// obj.ChannelGrpID. Unlike CreateAgent there is no -1 check, so the ID is copied whenever
        /// the output is non-blank, whatever the result code.
        /// </summary>
        public int CreateChannelGroup(FaxChannelGroup obj)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();

                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_ChannelGrp_cr.pAgentID, obj.AgentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_ChannelGrp_cr.pChannelGrpName, obj.ChannelGrpName, DbType.String, 100));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_ChannelGrp_cr.pChannelGrpDesc, obj.ChannelGrpDesc, DbType.String, 100));
                oDpc.Add(new OutputDataParameter(SP_fxsp_Agent_ChannelGrp_cr.pResultID, null, DbType.Int32));
                oDpc.Add(new OutputDataParameter(SP_fxsp_Agent_ChannelGrp_cr.pChannelGrpID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Agent_ChannelGrp_cr.SP_Name, oDpc, _ConnStr);

                _ResultID = Convert.ToInt32(oDpc[SP_fxsp_Agent_ChannelGrp_cr.pResultID].Value);

                // A blank output (DBNull gives an empty string) leaves obj.ChannelGrpID as it was,
                // and that value is then logged and returned.
                if (!String.IsNullOrWhiteSpace(oDpc[SP_fxsp_Agent_ChannelGrp_cr.pChannelGrpID].Value.ToString()))
                    obj.ChannelGrpID = Convert.ToInt32(oDpc[SP_fxsp_Agent_ChannelGrp_cr.pChannelGrpID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_GROUP_MAINTENANCE, ErrorLevel.CRITICAL);
                throw ex;
            }
            finally
            {
                // The trail uses obj.ChannelGrpID, which is the new ID only if the copy above
                // happened.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.ChannelGrpID.ToString(), _IPAddr);
            }

            return obj.ChannelGrpID;
        }

        /// <summary>
        /// Only the description of an existing group is sent; the group name is not passed and is
        /// not changed here.
        /// </summary>
        public void UpdateChannelGroup(FaxChannelGroup obj)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();

                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_ChannelGrp_Profile_upd.pChannelGrpID, obj.ChannelGrpID, DbType.Int32));
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_ChannelGrp_Profile_upd.pChannelGrpDesc, obj.ChannelGrpDesc, DbType.String, 100));
                oDpc.Add(new OutputDataParameter(SP_fxsp_Agent_ChannelGrp_Profile_upd.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Agent_ChannelGrp_Profile_upd.SP_Name, oDpc, _ConnStr);

                _ResultID = Convert.ToInt32(oDpc[SP_fxsp_Agent_ChannelGrp_Profile_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_GROUP_MAINTENANCE, ErrorLevel.INFO);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.ChannelGrpID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Deletes a channel group by ID; failures are logged at MINOR and a positive result code
        /// is recorded in the trail.
        /// </summary>
        public void DeleteChannelGroup(int channelGrpID)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_Agent_ChannelGrp_rmv.pChannelGrpID, channelGrpID, DbType.Int32));
                oDpc.Add(new OutputDataParameter(SP_fxsp_Agent_ChannelGrp_rmv.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Agent_ChannelGrp_rmv.SP_Name, oDpc, _ConnStr);

                _ResultID = Convert.ToInt32(oDpc[SP_fxsp_Agent_ChannelGrp_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_CHANNEL_GROUP_MAINTENANCE, ErrorLevel.MINOR);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, channelGrpID.ToString(), _IPAddr);
            }
        }

        /// <summary>
        /// Inserts one preset-agent row with a plain SQL statement through ExecuteQueryOnly, which
        /// is given only the statement and the parameters. No result code or trail is involved.
        /// </summary>
        public void CreatePresetAgent(long msgID, int seq, int agentID, int presetType, int presetValue)
        {
            try
            {
                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(Sql_Preset_Agent_Insert.pMessageID, msgID, DbType.Int64));
                // seq is declared as Int16 and presetType as Byte, so the values must fit those
                // ranges: -32768 to 32767 for seq and 0 to 255 for presetType.
                oDpc.Add(new InputDataParameter(Sql_Preset_Agent_Insert.pSeq, seq, DbType.Int16));
                oDpc.Add(new InputDataParameter(Sql_Preset_Agent_Insert.pAgentID, agentID, DbType.Int32));
                oDpc.Add(new InputDataParameter(Sql_Preset_Agent_Insert.pType, presetType, DbType.Byte));
                oDpc.Add(new InputDataParameter(Sql_Preset_Agent_Insert.pValue, presetValue, DbType.Int32));

                DbUtil.ExecuteQueryOnly(Sql_Preset_Agent_Insert.Sql_Insert, oDpc);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_PRESET_MAINTENANCE, ErrorLevel.CRITICAL);
                throw ex;
            }
        }

        /// <summary>
        /// Sets the licensed flag for each channel in the list, running one update statement per
        /// channel. An empty list sends nothing. An exception on, say, the third channel stops the
        /// loop after the first two updates have already run, then logs and rethrows.
        /// </summary>
        public void AssignLicChannelList(List<LicChannel> licChannelList)
        {
            // The collection is built once with null values outside the try, and its two
            // parameters are overwritten on every pass instead of being rebuilt.
            DataParameterCollection oDpc = new DataParameterCollection();

            oDpc.Add(new InputDataParameter(SP_Assign_LicChannel.pChannelID, null, DbType.Int32));
            oDpc.Add(new InputDataParameter(SP_Assign_LicChannel.pEnabled, null, DbType.Boolean));
            try
            {
                foreach (LicChannel lc in licChannelList)
                {
                    // Both values must be set before each execute; otherwise the previous
                    // channel's values would be sent again.
                    oDpc[SP_Assign_LicChannel.pChannelID].Value = lc.ChannelID;
                    oDpc[SP_Assign_LicChannel.pEnabled].Value = lc.IsLicensed;

                    DbUtil.ExecuteQueryOnly(SP_Assign_LicChannel.UpdateQuery, oDpc);
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_LICENSE_CHANNEL, ErrorLevel.INFO);
                throw ex;
            }
        }

        /// <summary>
        /// Links secondary agents to a primary agent by sending every secondary ID in a single
        /// string parameter to one procedure call.
        /// </summary>
        public void CreateAgentGroup(int agentID, List<int> secAgentList)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                foreach (int secAgId in secAgentList)
                {
                    // For the list [5, 7, 9] this builds "(5),(7),(9),". An empty list leaves the
                    // builder empty.
                    sb.AppendFormat("({0}),", secAgId);
                }

                DataParameterCollection oDpc = new DataParameterCollection();
                oDpc.Add(new InputDataParameter(SP_fxsp_AgentsGrp_cr.pPriAgentID, agentID, DbType.Int32));
                // TrimEnd drops the trailing comma, so the example becomes "(5),(7),(9)". An empty
                // list sends an empty string. The parameter is declared at 1000 characters, which
                // bounds how many IDs fit.
                oDpc.Add(new InputDataParameter(SP_fxsp_AgentsGrp_cr.pSecAgentID_str, sb.ToString().TrimEnd(','), DbType.String, 1000));
                oDpc.Add(new OutputDataParameter(SP_fxsp_AgentsGrp_cr.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_AgentsGrp_cr.SP_Name, oDpc, _ConnStr);

                _ResultID = Convert.ToInt32(oDpc[SP_fxsp_AgentsGrp_cr.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex,
                    ErrorGroup.MDL_FAX_CONFIG_AGENT_GROUP_MAINTENANCE, ErrorLevel.CRITICAL);
                throw ex;
            }
            finally
            {
                // The trail is keyed by the primary agent ID only; the secondary IDs are not
                // logged here.
                if (_ResultID > 0)
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, agentID.ToString(), _IPAddr);
            }
        }
    }
}
