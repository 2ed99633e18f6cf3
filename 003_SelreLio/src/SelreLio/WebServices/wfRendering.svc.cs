/*
 * A per-call WCF service with five operations and no state: ServerStatus replies directly, and
 * each of the others builds a message manager and forwards a single call to it.
 */
using System.ServiceModel;
using System.ServiceModel.Activation;
using BRIRONIX.BP;
using BRIRONIX.BP.IF.Msg;
using BRIRONIX.Entity.Job;

namespace SelreLio.WebServices
{
    /// <summary>
    /// The render agent's SOAP service: the render operations wfRestRender offers over REST, on the same
    /// message manager calls. Hosted through BRIRONIX.CustomSvcHost.RenderAgent (wfRendering.svc).
    /// </summary>
    [ServiceContract(Namespace = "http://welsarixserver/services/wf/", Name = "wfRendering")]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, IncludeExceptionDetailInFaults = true)]
    public class wfRendering
    {
        [OperationContract]
        public string ServerStatus()
        {
            return "OK";
        }

        [OperationContract]
        public PickAndDropJob RetrieveRenderJobQ()
        {
            // The result of PickJob is returned as it is, null included.
            return MsgManager().PickJob();
        }

        [OperationContract]
        public void UpdateRenderJobStatus(long jobID, string error, int status)
        {
            // The three values are packed into a new RenderDocJob, whose other properties keep
            // their defaults.
            MsgManager().UpdateRenderingStatus(new RenderDocJob { JobID = jobID, ErrorInfo = error, Status = status });
        }

        [OperationContract]
        public void UpdateWFRendering(WFRenderJob job)
        {
            MsgManager().UpdateWFRendering(job);
        }

        [OperationContract]
        public string GetFailedRender(long jobID)
        {
            return MsgManager().GetFailedRender(jobID);
        }

        private IMsgManager MsgManager()
        {
            return ProviderBP.CreateMsgManager(wfRestRender.GetIPAddress(), Global.connStr);
        }
    }
}
