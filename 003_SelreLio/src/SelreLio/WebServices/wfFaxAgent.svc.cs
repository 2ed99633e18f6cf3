/*
 * A per-call WCF service in which every operation creates a fax agent manager through FAManager,
 * passes its arguments on unchanged, and returns the manager's result or nothing. It keeps no
 * state and checks no order of calls, so registration, channel and status updates are only as
 * consistent as the manager keeps them.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using BRIRONIX.BP;
using BRIRONIX.BP.IF.Fax;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Job;

namespace SelreLio.WebServices
{
    /// <summary>
    /// The fax agents' service: registration, channels, status and the fax queue, each done by the fax agent
    /// manager (IFAManager). Hosted through BRIRONIX.CustomSvcHost.FaxAgent (wfFaxAgent.svc).
    /// </summary>
    [ServiceContract(Namespace = "http://welsarixserver/services/wf/", Name = "wfFaxAgent")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = true)]
    public class wfFaxAgent
    {
        [OperationContract]
        public FaxChannel GetChannelConfig(int agentID, string module)
        {
            return FAManager().GetChannelConfig(agentID, module);
        }

        [OperationContract]
        public string RegisterFA(FaxAgent agent, string licStatus, string evalInfo)
        {
            // licStatus and evalInfo reach the manager as given, and the text it returns goes back
            // to the agent unchanged.
            return FAManager().RegisterFA(agent, licStatus, evalInfo);
        }

        [OperationContract]
        public void UpdateFAConfig(int agentID, string configPath, string servicePath)
        {
            FAManager().UpdateFAConfig(agentID, configPath, servicePath);
        }

        [OperationContract]
        public void RegisterChannels(int agentID, string module, int channels)
        {
            FAManager().RegisterChannels(agentID, module, channels);
        }

        [OperationContract]
        public void UpdateChannel(FaxAgent agent, FaxChannel channel, bool isStarted)
        {
            // isStarted travels with the whole agent and channel objects; it is not compared here
            // with any stored state.
            FAManager().UpdateChannel(agent, channel, isStarted);
        }

        [OperationContract]
        public void UpdateFAStatus(FaxAgent agent, bool isStarted)
        {
            FAManager().UpdateFAStatus(agent, isStarted);
        }

        [OperationContract]
        public void InvokeFA(int agentID, string licStatus, string evalInfo, string plk, string bc)
        {
            FAManager().InvokeFA(agentID, licStatus, evalInfo, plk, bc);
        }

        [OperationContract]
        public string InvokeChannel(int agentID)
        {
            return FAManager().InvokeChannel(agentID);
        }

        [OperationContract]
        public FaxJobQ GetFaxQueue(int agentID, string module)
        {
            return FAManager().GetFaxQueue(agentID, module);
        }

        [OperationContract]
        public byte[] GetFaxImage(byte[] input)
        {
            // The bytes pass both ways with no check or conversion in this class.
            return FAManager().GetFaxImage(input);
        }

        /// <summary>
        /// A fresh manager for each operation, given wfRestRender.GetIPAddress() and Global.connStr
        /// like the dispatcher's message manager.
        /// </summary>
        private IFAManager FAManager()
        {
            return ProviderBP.CreateFAManager(wfRestRender.GetIPAddress(), Global.connStr);
        }
    }
}
