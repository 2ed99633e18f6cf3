/*
 * Hosts the web services in process and calls them the way clients would, expecting each call that
 * reaches the data layer to fail in a known way. The Dispatcher, FaxAgent and RenderAgent
 * subclasses only expose their factories' protected CreateServiceHost, so each host is built as
 * its factory builds it; the REST render service uses WebServiceHost directly. A single static
 * MemoryAppender gathers log4net events, and the log4net collection keeps these tests from running
 * in parallel with others that configure logging. The last test instead serves the site's .svc
 * files from a separate mono WebHost process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Web;
using log4net.Appender;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The services of 003 hosted in process, each through its 010 factory (or WebServiceHost for the REST
    /// render service), on a free loopback port; no SQL Server runs here, so calls that reach the database fail
    /// there.
    /// </summary>
    [Collection("log4net")]
    public class ServiceTests
    {
        /// <summary>
        /// Static, so every test instance shares one appender; events from earlier tests stay in
        /// it, which is why checks look for a matching event rather than counting events.
        /// </summary>
        private static readonly MemoryAppender Log = new MemoryAppender();

        public ServiceTests()
        {
            // xUnit creates a new instance for each test, so this constructor runs before every
            // test.
            log4net.Config.BasicConfigurator.Configure(Log);
        }

        /// <summary>
        /// This subclass only exists to reach the factory's protected CreateServiceHost.
        /// </summary>
        private class Dispatcher : BRIRONIX.CustomSvcHost.Dispatcher
        {
            public ServiceHost Host(Type service, Uri address) { return CreateServiceHost(service, new[] { address }); }
        }

        private class FaxAgent : BRIRONIX.CustomSvcHost.FaxAgent
        {
            public ServiceHost Host(Type service, Uri address) { return CreateServiceHost(service, new[] { address }); }
        }

        private class RenderAgent : BRIRONIX.CustomSvcHost.RenderAgent
        {
            public ServiceHost Host(Type service, Uri address) { return CreateServiceHost(service, new[] { address }); }
        }

        private static Uri FreeAddress(string service)
        {
            // Binding to port 0 lets the OS pick a free port, which is read and then released so
            // the service host can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return new Uri(String.Format("http://127.0.0.1:{0}/WebServices/{1}", port, service));
        }

        private static WSHttpBinding Binding()
        {
            // No security, with reliable sessions on (the second argument), and a 60 second send
            // timeout.
            return new WSHttpBinding(SecurityMode.None, true) { SendTimeout = TimeSpan.FromSeconds(60) };
        }

        [Fact]
        public void DispatcherAnswersTheDispatchAgentsClient()
        {
            Uri address = FreeAddress("wfDispatcher.svc");
            ServiceHost host = new Dispatcher().Host(typeof(SelreLio.WebServices.wfDispatcher), address);
            host.Open();
            try
            {
                wfDispatcherClient client = new wfDispatcherClient(Binding(), new EndpointAddress(address));
                Assert.Equal("OK", client.ServerStatus());

                // The email queue's procedure fails at the connection (no SQL Server here); the fault carries
                // the exception the business layer raised.
                var fault = Assert.Throws<FaultException<ExceptionDetail>>(() => client.GetEmailQueue());
                // The fault detail names the SqlClient exception type, which shows the call got as
                // far as the connection attempt; ExceptionDetail faults only arrive when the host
                // includes exception details in faults.
                Assert.Equal(typeof(System.Data.SqlClient.SqlException).FullName, fault.Detail.Type);
            }
            finally
            {
                // Abort tears the host down at once, even when a channel has faulted.
                host.Abort();
            }
        }

        [Fact]
        public void RenderAgentRestCallsReachTheMessageManager()
        {
            Uri address = FreeAddress("wfRestRender.svc");
            WebServiceHost host = new WebServiceHost(typeof(SelreLio.WebServices.wfRestRender), address);
            host.Open();
            try
            {
                HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
                // The operation name is appended to the .svc address, so the REST routes resolve
                // under it.
                Assert.Equal("OK", http.GetStringAsync(address + "/ServerStatus").Result);
                // Each call fails in the message manager (no SQL Server here), which the service logs.
                string[] calls = { "RetrieveRenderJobQ", "UpdateRenderJobStatus/7/none/3", "GetFailedRender/7" };
                string[] errors = { "Failed to pick job from rendering!", "Failed to drop job to rendering!", "Failed to retrieve list of rendering failed!" };
                // calls and errors are paired by index: each REST call must return 500 and leave
                // its matching message, prefixed "[LogError] ", in the shared appender.
                for (int i = 0; i < calls.Length; i++)
                {
                    Assert.Equal(HttpStatusCode.InternalServerError, http.GetAsync(address + "/" + calls[i]).Result.StatusCode);
                    Assert.Contains(Log.GetEvents(), e => e.RenderedMessage == "[LogError] " + errors[i]);
                }
            }
            finally
            {
                host.Abort();
            }
        }

        /// <summary>
        /// Minimal client-side contracts that match the services' names and namespace, so
        /// ChannelFactory can call them without generated proxies; they declare only the operations
        /// used.
        /// </summary>
        [ServiceContract(Namespace = "http://welsarixserver/services/wf/", Name = "wfRendering")]
        public interface IwfRendering
        {
            [OperationContract]
            string GetFailedRender(long jobID);
        }

        [ServiceContract(Namespace = "http://welsarixserver/services/wf/", Name = "wfFaxAgent")]
        public interface IwfFaxAgent
        {
            [OperationContract]
            byte[] GetFaxImage(byte[] input);
        }

        [Fact]
        public void FaxAgentAndRenderingServicesOpenThroughTheirFactories()
        {
            Uri renderAddress = FreeAddress("wfRendering.svc");
            Uri faxAddress = FreeAddress("wfFaxAgent.svc");
            ServiceHost render = new RenderAgent().Host(typeof(SelreLio.WebServices.wfRendering), renderAddress);
            ServiceHost fax = new FaxAgent().Host(typeof(SelreLio.WebServices.wfFaxAgent), faxAddress);
            render.Open();
            fax.Open();
            try
            {
                var renderFault = Assert.Throws<FaultException<ExceptionDetail>>(() =>
                    new ChannelFactory<IwfRendering>(Binding(), new EndpointAddress(renderAddress)).CreateChannel().GetFailedRender(7));
                // Here the fault's Message is the business-layer text, not a SqlException type.
                Assert.Equal("Failed to retrieve list of rendering failed!", renderFault.Detail.Message);
                // The fax agent asks for a fax image by its (extended) path.
                string image = System.IO.Path.GetTempFileName();
                // The content is returned byte for byte, which shows the agent read the file at
                // the given path.
                System.IO.File.WriteAllBytes(image, new byte[] { 0x49, 0x49, 0x2A, 0x00 });
                byte[] bytes = new ChannelFactory<IwfFaxAgent>(Binding(), new EndpointAddress(faxAddress)).CreateChannel()
                    .GetFaxImage(System.Text.Encoding.UTF8.GetBytes(image));
                System.IO.File.Delete(image);
                Assert.Equal(new byte[] { 0x49, 0x49, 0x2A, 0x00 }, bytes);
            }
            finally
            {
                render.Abort();
                fax.Abort();
            }
        }
    

        [Fact]
        public void WebApplicationServesTheServicesThroughTheirSvcFiles()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BackEnd.sln")))
            {
                // BaseDirectory ends in '/', so the trim makes GetDirectoryName step up to the
                // parent instead of only dropping the slash; the walk stops at the folder that
                // holds the solution file.
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            Uri address = FreeAddress("wfDispatcher.svc");
            // Runs the WebHost stub under mono with the site root and the chosen port; stdout is
            // redirected so the test can wait for the first line.
            ProcessStartInfo start = new ProcessStartInfo("mono", String.Format("\"{0}\" --root \"{1}\" --port {2}",
                typeof(WebHost.Program).Assembly.Location, Path.Combine(root, "003_SelreLio/src/SelreLio"), address.Port)) { UseShellExecute = false, RedirectStandardOutput = true };
            // ASP.NET's build folder of its own, apart from other tests serving the same site.
            start.EnvironmentVariables["TMPDIR"] = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ServiceTests")).FullName;
            Process host = Process.Start(start);
            try
            {
                // Blocks until WebHost prints its first line, and that line must start with
                // "Serving".
                Assert.StartsWith("Serving", host.StandardOutput.ReadLine());
                Assert.Equal("OK", new wfDispatcherClient(Binding(), new EndpointAddress(address)).ServerStatus());
                // new Uri(address, "wfRestRender.svc/ServerStatus") resolves relative to
                // wfDispatcher.svc and replaces its last segment, so the request reaches the
                // sibling service.
                Assert.Equal("OK", new HttpClient { Timeout = TimeSpan.FromSeconds(60) }.GetStringAsync(new Uri(address, "wfRestRender.svc/ServerStatus")).Result);
            }
            finally
            {
                // Kill, then wait up to five seconds so the process is gone before the next test.
                host.Kill();
                host.WaitForExit(5000);
            }
        }
    }
}
