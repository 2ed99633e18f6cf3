using System.Text;
using BRIRONIX.BL;
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.BL.IF.Fax;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Fax;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Job;
using BRIRONIX.Log;
using BRIRONIX.Secure;

namespace BRIRONIX.BP.Fax
{
    /// <summary>
    /// The fax agents' side of the server: an agent registers itself and its channels, reports
    /// its licence, status and channel state, and pulls its channel settings and fax jobs. Runs
    /// as the system (user 0). The agent's port licence is kept as a LIC.PORT system licence of
    /// the agent; the licensed channel count is checked against it on every InvokeFA.
    /// </summary>
    public class FAManager : BaseManager, IFAManager
    {
        #region Private declare
        private const string PortLicenceType = "LIC.PORT";
        #endregion

        #region Constructor logic

        public FAManager(string ipAddr, DbConnectionString connStr)
            : base(0, ipAddr, connStr)
        {
        }

        #endregion

        #region Public logic

        public FaxChannel GetChannelConfig(int agentID, string module)
        {
            try
            {
                return ProviderBL.CreateFaxRetrProvider(_ConnStr).GetChannelConfig(agentID, module);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAX_CHANNEL, ErrorLevel.RETRIEVE);
                throw new GARTEVIOException(ErrorCodeRef.GetChannelByID, ErrorDescRef.GetChannelByID, ex);
            }
        }

        /// <summary>
        /// Creates the agent and keeps its licence status.
        /// </summary>
        /// <returns>The new agent ID, "-1" when the server refuses the agent.</returns>
        public string RegisterFA(FaxAgent agent, string licStatus, string evalInfo)
        {
            try
            {
                int agentID = CreateAgentBL().CreateAgent(agent);
                if (agentID > 0)
                    SaveLicence(agentID, ProviderBL.CreateFaxRetrProvider(_ConnStr).GetLicCodeByAgent(agentID), licStatus, evalInfo);
                return agentID.ToString();
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAX_AGENT, ErrorLevel.CREATE);
                throw ex;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAX_AGENT, ErrorLevel.CREATE);
                throw new GARTEVIOException(ErrorCodeRef.FaxAgentRegister, ErrorDescRef.FaxAgentRegister, ex);
            }
        }

        public void UpdateFAConfig(int agentID, string configPath, string servicePath)
        {
            try
            {
                CreateAgentBL().UpdateAgentConfig(new FaxAgent { AgentID = agentID, ConfigurationPath = configPath, ServicePath = servicePath });
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAX_AGENT, ErrorLevel.UPDATE);
                throw new GARTEVIOException(ErrorCodeRef.FaxAgentCfgUp, ErrorDescRef.FaxAgentCfgUp, ex);
            }
        }

        /// <summary>
        /// Creates the channels of one module (board) of the agent.
        /// </summary>
        public void RegisterChannels(int agentID, string module, int channels)
        {
            try
            {
                CreateAgentBL().CreateChannel(agentID, module, channels);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAX_CHANNEL, ErrorLevel.CREATE);
                throw new GARTEVIOException(ErrorCodeRef.FaxAgentRegister, ErrorDescRef.FaxAgentRegister, ex);
            }
        }

        /// <summary>
        /// Stores the channel's live state (the channel is active while isStarted).
        /// </summary>
        public void UpdateChannel(FaxAgent agent, FaxChannel channel, bool isStarted)
        {
            try
            {
                channel.AgentID = agent.AgentID;
                channel.IsActive = isStarted;
                CreateAgentBL().UpdateChannelIntv(channel);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAX_CHANNEL, ErrorLevel.UPDATE);
                throw new GARTEVIOException(ErrorCodeRef.FaxChannelCfgUp, ErrorDescRef.FaxChannelCfgUp, ex);
            }
        }

        public void UpdateFAStatus(FaxAgent agent, bool isStarted)
        {
            try
            {
                CreateAgentBL().UpdateAgentIntv(agent, isStarted);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAX_AGENT, ErrorLevel.UPDATE);
                throw new GARTEVIOException(ErrorCodeRef.FaxAgentUp, ErrorDescRef.FaxAgentUp, ex);
            }
        }

        /// <summary>
        /// Keeps the agent's licence (bc, the port licence code: the licensed port count encrypted
        /// with the licence key) and lets the server check the agent's channels against the
        /// licensed count. plk is the product licence key the agent registered with.
        /// </summary>
        public void InvokeFA(int agentID, string licStatus, string evalInfo, string plk, string bc)
        {
            try
            {
                SaveLicence(agentID, bc, licStatus, evalInfo);

                int licPortCount = 0;
                if (!string.IsNullOrWhiteSpace(bc))
                    int.TryParse(InfoSecure.GARTEVIODecrypt(bc, UserHelper.LicKey), out licPortCount);
                CreateAgentBL().LicenseCheck(agentID, licPortCount);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.LICENSE, ErrorLevel.EXECUTE);
                throw new GARTEVIOException(ErrorCodeRef.FaxAgentInvoke, ErrorDescRef.FaxAgentInvoke, ex);
            }
        }

        /// <returns>The agent's port licence code, from which the agent opens its licensed
        /// channels.</returns>
        public string InvokeChannel(int agentID)
        {
            try
            {
                return ProviderBL.CreateFaxRetrProvider(_ConnStr).GetLicCodeByAgent(agentID);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.LICENSE, ErrorLevel.EXECUTE);
                throw new GARTEVIOException(ErrorCodeRef.FaxAgentInvokeChannel, ErrorDescRef.FaxAgentInvokeChannel, ex);
            }
        }

        /// <summary>
        /// The next fax job of the agent's module, with its image; null when none is queued. The
        /// job goes out as the FaxJobQ data contract alone (FJob's own members stay here).
        /// </summary>
        public FaxJobQ GetFaxQueue(int agentID, string module)
        {
            try
            {
                FJob job = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _ConnStr).GetFaxQueue(agentID, module);
                if (job == null)
                    return null;

                return new FaxJobQ
                {
                    TransmissionID = job.TransmissionID,
                    PortNo = job.PortNo,
                    AttemptNo = job.AttemptNo,
                    DialString = job.DialString,
                    CSID = job.CSID,
                    FaxResolution = job.FaxResolution,
                    CallerID = job.CallerID,
                    FileName = job.FileName,
                    TIFF = DocHelper.GetFileInfo(job.FinalFilePath).FileBytes,
                    SenderName = job.SenderName,
                    RecipientName = job.RecipientName,
                    CustomHeaderString = job.CustomHeaderString,
                    PageStartNo = job.PageStartNo,
                    IsAutoResumeOn = job.IsAutoResumeOn,
                    TimeZone = job.TimeZone
                };
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAX_AGENT, ErrorLevel.RETRIEVE);
                throw new GARTEVIOException(ErrorCodeRef.MsgPickJob, ErrorDescRef.MsgPickJob, ex);
            }
        }

        /// <summary>
        /// Reads an image file for the agent.
        /// </summary>
        /// <param name="input">the file's storage path (path|login|password|encrypted, as
        /// ExtPathParser reads it), UTF-8 encoded</param>
        public byte[] GetFaxImage(byte[] input)
        {
            try
            {
                return DocHelper.GetFileInfo(Encoding.UTF8.GetString(input)).FileBytes;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.IMAGE, ErrorLevel.RETRIEVE);
                throw new GARTEVIOException(ErrorCodeRef.GetImage, ErrorDescRef.GetImage, ex);
            }
        }

        #endregion

        #region Private logic

        private IFaxAgentBL CreateAgentBL()
        {
            return ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _ConnStr);
        }

        private void SaveLicence(int agentID, string code, string licStatus, string evalInfo)
        {
            SysLicense licence = new SysLicense { SourceID = agentID, Type = PortLicenceType, Code = code, Status = licStatus, EvalInfo = evalInfo };
            ISysLicenseBL licenceBL = ProviderBL.CreateSysLicProvider(_ConnStr);
            if (licenceBL.IsExist(agentID, PortLicenceType))
                licenceBL.Update(licence);
            else
                licenceBL.Create(licence);
        }

        #endregion
    }
}
