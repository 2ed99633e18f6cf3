/*
 * Builds the WCF service host for a .svc service under ASP.NET hosting and gives it one endpoint
 * per base address, each registered under the contract name wfDispatcher. The string overload
 * resolves the service type and passes it to the Type overload. That overload picks the host's
 * base address, adds an endpoint with a binding chosen by URI scheme, and then rebuilds every
 * binding that carries a reliable session so that up to 128 channels may be pending. Timeouts are
 * ten minutes throughout, message and reader limits are 25600000 bytes (about 24.4 MiB), and each
 * address is logged at debug level.
 */
using System;
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using BRIRONIX.CustomSvcHost;
using log4net;

namespace BRIRONIX.CustomSvcHost
{
    public class Dispatcher : ServiceHostFactory
    {

        /// <summary>
        /// The logger is named "DispatcherSvcHost" rather than after the type, so log4net
        /// configuration must use that name to show the per-address debug lines.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("DispatcherSvcHost");


        /// <summary>
        /// The .svc file names the service; Mono's ServiceHostFactory leaves this form unimplemented.
        /// </summary>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            // GetType is called with throwOnError true, so a service name that does not resolve
            // makes host creation throw here instead of passing a null type on.
            return CreateServiceHost(System.Web.Compilation.BuildManager.GetType(constructorString, true), baseAddresses);
        }

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            ServiceHost serviceHost;
            
            if (baseAddresses.Length > 1)
            {
                  serviceHost = new ServiceHost(serviceType,baseAddresses[1]);
            }
            else
            {
                 serviceHost = new ServiceHost(serviceType,baseAddresses[0]);
            }
            
            // These host timeouts bound how long opening and closing the host may take, and are
            // set separately from each binding's own timeouts below.
            serviceHost.CloseTimeout = TimeSpan.FromMinutes(10);
            serviceHost.OpenTimeout = TimeSpan.FromMinutes(10);

            // Every base address gets its own endpoint, including the one given to the
            // constructor, because each endpoint is added with its full absolute URI.
            foreach (Uri address in baseAddresses)
            {
                log.Debug("Host Name: " + address.AbsoluteUri);
                
                // Uri.Scheme is always lowercase, so these exact comparisons match. Any other
                // scheme, plain http included, falls through to the WSHttpBinding branch.
                if (address.Scheme == "https")
                {
                    CustomBinding binding = new CustomBinding();
                    TextMessageEncodingBindingElement encode = new TextMessageEncodingBindingElement();
                    // The same reader quotas are repeated in all three branches, so changing a
                    // limit means editing each one.
                    XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
                    quotas.MaxDepth = 64;
                    quotas.MaxStringContentLength = 25600000;
                    quotas.MaxArrayLength = 25600000;
                    quotas.MaxBytesPerRead = 4096;
                    quotas.MaxNameTableCharCount = 16384;
                    encode.ReaderQuotas = quotas;
                    binding.CloseTimeout = new System.TimeSpan(0, 10, 0);
                    binding.OpenTimeout = TimeSpan.FromMinutes(10);
                    binding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                    binding.SendTimeout = TimeSpan.FromMinutes(10);
                    // Elements go in stack order: encoder, then reliable session, then transport.
                    // WCF requires the transport to be last and rejects the binding when the
                    // channel stack is built if it is not.
                    binding.Elements.Add(encode);
                    binding.Elements.Add(new ReliableSessionBindingElement());
                    HttpsTransportBindingElement https = new HttpsTransportBindingElement();
                    https.AllowCookies = false;
                    // Clients are not asked for HTTP credentials, and the https transport still
                    // supplies TLS.
                    https.AuthenticationScheme = AuthenticationSchemes.Anonymous;
                    // This caps the whole message at the transport, while the reader quotas cap
                    // single strings and arrays inside it.
                    https.MaxReceivedMessageSize = 25600000;
                    binding.Elements.Add(https);
                    
                    serviceHost.AddServiceEndpoint("SelreLio.WebServices.wfDispatcher", binding,address);

                }
                else if (address.Scheme == "net.tcp")
                {
                    // The second argument turns on reliable sessions, which is why the final loop
                    // finds a ReliableSessionBindingElement for this endpoint.
                    NetTcpBinding netBinding = new NetTcpBinding(SecurityMode.None, true);
                    netBinding.Name = serviceType.Name;
                    // With Int32.MaxValue, only the reader quotas limit string and array content
                    // on net.tcp.
                    netBinding.MaxReceivedMessageSize = Int32.MaxValue;
                    netBinding.CloseTimeout = TimeSpan.FromMinutes(10);
                    netBinding.SendTimeout = TimeSpan.FromMinutes(10);
                    netBinding.OpenTimeout = TimeSpan.FromMinutes(10);
                    netBinding.ReceiveTimeout = TimeSpan.FromMinutes(10);
                    XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
                    quotas.MaxDepth = 64;
                    quotas.MaxStringContentLength = 25600000;
                    quotas.MaxArrayLength = 25600000;
                    quotas.MaxBytesPerRead = 4096;
                    quotas.MaxNameTableCharCount = 16384;
                    netBinding.ReaderQuotas = quotas;
                    serviceHost.AddServiceEndpoint("SelreLio.WebServices.wfDispatcher", netBinding, address);
                }
                else
                {
                    // Reliable sessions are enabled here too, so this endpoint is also rebuilt by
                    // the final loop.
                    WSHttpBinding http = new WSHttpBinding(SecurityMode.None, true);
                    http.Name = serviceType.Name;
                    http.AllowCookies = false;
                    http.CloseTimeout = TimeSpan.FromMinutes(10);
                    http.SendTimeout = TimeSpan.FromMinutes(10);
                    http.OpenTimeout = TimeSpan.FromMinutes(10);
                    http.ReceiveTimeout = TimeSpan.FromMinutes(10);
                    http.MaxBufferPoolSize = 25600000;
                    http.MaxReceivedMessageSize = 25600000;
                    XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
                    quotas.MaxDepth = 64;
                    quotas.MaxStringContentLength = 25600000;
                    quotas.MaxArrayLength = 25600000;
                    quotas.MaxBytesPerRead = 4096;
                    quotas.MaxNameTableCharCount = 16384;
                    http.ReaderQuotas = quotas;
                    serviceHost.AddServiceEndpoint("SelreLio.WebServices.wfDispatcher", http, address);
                }
            }

            foreach (ServiceEndpoint endpoint in serviceHost.Description.Endpoints)
            {
                // CreateBindingElements returns a separate collection, so the change below only
                // takes effect once the elements are wrapped in a new binding and assigned back to
                // the endpoint.
                BindingElementCollection elementCollection = endpoint.Binding.CreateBindingElements();
                ReliableSessionBindingElement reliableSessionBindingElement = elementCollection.Find<ReliableSessionBindingElement>();
                //set the max connection here
                if (reliableSessionBindingElement != null)
                {
                    // At most 128 session channels may wait to be accepted by the service.
                    reliableSessionBindingElement.MaxPendingChannels = 128;

                    
                    // A CustomBinding built from elements starts with default timeouts and name,
                    // so these are copied from the original binding to keep the ten-minute values
                    // and its name and namespace.
                    CustomBinding binding = new CustomBinding(elementCollection);
                    binding.CloseTimeout = endpoint.Binding.CloseTimeout;
                    binding.OpenTimeout = endpoint.Binding.OpenTimeout;
                    binding.ReceiveTimeout = endpoint.Binding.ReceiveTimeout;
                    binding.SendTimeout = endpoint.Binding.SendTimeout;
                    binding.Name = endpoint.Binding.Name;
                    binding.Namespace = endpoint.Binding.Namespace;

                    // Endpoints without a reliable session element keep their original binding.
                    endpoint.Binding = binding;
                }
            }

            return serviceHost;
        }
    }
}
