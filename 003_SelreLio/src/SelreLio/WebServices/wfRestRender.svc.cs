/*
 * REST endpoints over WCF for a rendering worker: a status check, picking the next render job as
 * JSON, reporting job status, recording workflow rendering results and fetching a failed render's
 * text. Every call except the status check creates a message manager keyed by this server's IPv4
 * address and the global connection string. Arguments arrive as URI path segments and are
 * converted from strings, so a bad number or boolean throws. Every such error, like any other, is
 * logged under the WEBSERVICE group and rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Net; //dns
using System.Net.Sockets;
using System.Web.Script.Serialization;
using BRIRONIX.BP;  
using BRIRONIX.BP.IF.Msg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Job;
using BRIRONIX.Log;



namespace SelreLio.WebServices
{
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)] //http://msdn.microsoft.com/en-us/library/system.servicemodel.instancecontextmode.aspx
    public class wfRestRender
    {
        /// <summary>
        /// Returns the bytes of "OK" as UTF-8 without touching the message manager, so it only
        /// shows the service is reachable.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ServerStatus", BodyStyle = WebMessageBodyStyle.Bare)]
        public Stream ServerStatus()
        {
            return new MemoryStream(System.Text.Encoding.UTF8.GetBytes("OK"));
        }

        [WebGet(UriTemplate = "RetrieveRenderJobQ", BodyStyle = WebMessageBodyStyle.Bare)]
        [OperationContract]
        public Stream RetrieveRenderJobQ()
        {
            // Starts as an empty stream; it is replaced by the serialized job only when picking
            // and serializing both succeed.
            MemoryStream msRet = new MemoryStream();
            PickAndDropJob job = null;
            try
            {
                IMsgManager msgMgr = ProviderBP.CreateMsgManager(GetIPAddress(), Global.connStr);
                // The picked job is sent back as JSON produced by JavaScriptSerializer.
                job = msgMgr.PickJob();
                JavaScriptSerializer serializer = new JavaScriptSerializer();

                string work = serializer.Serialize(job);
                msRet = new MemoryStream(Encoding.UTF8.GetBytes(work));
            }
            catch (BRIRONIX.GARTEVIOException fxEx)
            {
                LoggerManager.LogError(fxEx, ErrorGroup.WEBSERVICE, ErrorLevel.ERROR);
                throw fxEx;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(ex, ErrorGroup.WEBSERVICE, ErrorLevel.ERROR);
                throw ex;
            }
            // A fresh stream over the bytes is returned, positioned at its start for the response.
            return new MemoryStream(msRet.ToArray());
        }

        /// <summary>
        /// Called with GET; jobID must parse as a long and status as an int, while error is stored
        /// as given.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "UpdateRenderJobStatus/{jobID}/{error}/{status}", Method = "GET", BodyStyle = WebMessageBodyStyle.Bare)]
        public void UpdateRenderJobStatus(string jobID, string error, string status)
        {
            try
            {
                IMsgManager msgMgr = ProviderBP.CreateMsgManager(GetIPAddress(), Global.connStr);
                RenderDocJob renderJob = new RenderDocJob();
                renderJob.JobID = Convert.ToInt64(jobID);
                renderJob.ErrorInfo = error;
                renderJob.Status = Convert.ToInt32(status);
                msgMgr.UpdateRenderingStatus(renderJob);
            }
            catch (BRIRONIX.GARTEVIOException fxEx)
            {
                LoggerManager.LogError(fxEx, ErrorGroup.WEBSERVICE, ErrorLevel.ERROR);
                throw fxEx;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(ex, ErrorGroup.WEBSERVICE, ErrorLevel.ERROR);
                throw ex;
            }
        }

        [OperationContract]
        [WebInvoke(UriTemplate = @"UpdateWFRendering/{jobID}/{renderDoc}/{xsacts}/{pageCount}/{size}/{path}/{storageID}/{renderStatus}/{errorInfo}/{sourceID}/{renderingID}/{isReRender}", Method = "POST", BodyStyle = WebMessageBodyStyle.Bare)]
        public void UpdateWFRendering(string jobID, string renderDoc, string xsacts, string pageCount, string size, string path,
            string storageID, string renderStatus, string errorInfo, string sourceID, string renderingID, string isReRender)
        {
            try
            {
                // Comma-separated transaction IDs with empty entries dropped; for example,
                // "12,,15" gives 12 and 15, each of which must parse as a long.
                List<string> xactsList = xsacts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList<String>();
                IMsgManager msgMgr = ProviderBP.CreateMsgManager(GetIPAddress(), Global.connStr);
                List<long> lXactsList = xactsList.ConvertAll<long>(Convert.ToInt64);
                // renderDoc and isReRender must be "true" or "false" in any case; a blank
                // renderingID maps to 0 instead of failing conversion.
                WFRenderJob job = new WFRenderJob
                {
                    JobID = Convert.ToInt64(jobID),
                    RenderDoc = Convert.ToBoolean(renderDoc),
                    XsactList = lXactsList,
                    PageCount = Convert.ToInt32(pageCount),
                    FileSize = Convert.ToInt32(size),
                    FinalPath = path,
                    StorageID = Convert.ToInt32(storageID),
                    Status = Convert.ToInt32(renderStatus),
                    ErrorInfo = errorInfo,
                    SourceID = Convert.ToInt64(sourceID),
                    RenderingID = String.IsNullOrWhiteSpace(renderingID) ? 0 : Convert.ToInt64(renderingID),
                    IsReRender = Convert.ToBoolean(isReRender)
                };
                msgMgr.UpdateWFRendering(job);
            }
            catch (BRIRONIX.GARTEVIOException fxEx)
            {
                LoggerManager.LogError(fxEx, ErrorGroup.WEBSERVICE, ErrorLevel.ERROR);
                throw fxEx;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(ex, ErrorGroup.WEBSERVICE, ErrorLevel.ERROR);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the manager's failed-render text for the job as UTF-8.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "GetFailedRender/{jobID}", BodyStyle = WebMessageBodyStyle.Bare)]
        public Stream GetFailedRender(string jobID)
        {
            string re = String.Empty;
            try
            {
                IMsgManager msgMgr = ProviderBP.CreateMsgManager(GetIPAddress(), Global.connStr);
                re = msgMgr.GetFailedRender(Convert.ToInt64(jobID));
            }
            catch (BRIRONIX.GARTEVIOException fxEx)
            {
                LoggerManager.LogError(fxEx, ErrorGroup.WEBSERVICE, ErrorLevel.ERROR);
                throw fxEx;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(ex, ErrorGroup.WEBSERVICE, ErrorLevel.ERROR);
                throw ex;
            }
            return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(re));
        }


        /// <summary>
        /// Resolves this machine's own host name and returns its first IPv4 address, or an empty
        /// string when it has none; the result identifies the caller to the message manager.
        /// </summary>
        internal static string GetIPAddress()
        {
            string strIP = String.Empty;
            try
            {
                IPHostEntry host = Dns.GetHostEntry(Environment.MachineName);
                foreach (IPAddress ip in host.AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        strIP = ip.ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strIP;
        }
    }

    /// <summary>
    /// Serves wfRestRender.svc through a WebServiceHost. Mono's WebServiceHostFactory leaves the form the
    /// .svc file is served by (the service by name) unimplemented.
    /// </summary>
    public class wfRestRenderHostFactory : WebServiceHostFactory
    {
        /// <summary>
        /// Resolves the type named by constructorString through BuildManager, which throws if it is
        /// not found, and passes it to the base overload that takes a type.
        /// </summary>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            return CreateServiceHost(System.Web.Compilation.BuildManager.GetType(constructorString, true), baseAddresses);
        }
    }
}
