/*
 * Builds the WCF service host for a .svc service and adds one endpoint per base address, each
 * registered under the contract name wfRendering. The string overload resolves the service type
 * and delegates to the Type overload, which sets three-minute timeouts and picks a binding by URI
 * scheme. Limits differ by transport: https uses 25600000-byte reader quotas and messages, net.tcp
 * uses the same reader quotas with Int32.MaxValue messages, and the WSHttpBinding branch uses
 * 51200000 for both. No pass adjusts MaxPendingChannels afterwards, so reliable sessions keep
 * their default.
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
using log4net;
using BRIRONIX.CustomSvcHost;

namespace BRIRONIX.CustomSvcHost
{
    public class RenderAgent : ServiceHostFactory
    {
        /// <summary>
        /// The .svc file names the service; Mono's ServiceHostFactory leaves this form unimplemented.
        /// </summary>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            // Passing true makes GetType throw when the name cannot be resolved, so a bad service
            // name fails host creation at this point.
            return CreateServiceHost(System.Web.Compilation.BuildManager.GetType(constructorString, true), baseAddresses);
        }

        protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
        {
            ServiceHost serviceHost;
            
            // The second address becomes the base address when there are several. With a single
            // address the first is used, and an empty array throws IndexOutOfRangeException.
            if (baseAddresses.Length > 1)
            {
                  serviceHost = new ServiceHost(serviceType,baseAddresses[1]);
            }
            else
            {
                 serviceHost = new ServiceHost(serviceType,baseAddresses[0]);
            }
            
            // These bound opening and closing of the host, independent of the per-binding timeouts
            // set below.
            serviceHost.CloseTimeout = TimeSpan.FromMinutes(3);
            serviceHost.OpenTimeout = TimeSpan.FromMinutes(3);

            foreach (Uri address in baseAddresses)
            {
                
                // Uri.Scheme is lowercase, so these literal comparisons match. Every other scheme,
                // including http, goes to the final branch.
                if (address.Scheme == "https")
                {
                    CustomBinding binding = new CustomBinding();
                    TextMessageEncodingBindingElement encode = new TextMessageEncodingBindingElement();
                    XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
                    quotas.MaxDepth = 64;
                    quotas.MaxStringContentLength = 25600000;
                    quotas.MaxArrayLength = 25600000;
                    quotas.MaxBytesPerRead = 4096;
                    quotas.MaxNameTableCharCount = 16384;
                    encode.ReaderQuotas = quotas;
                    // The elements form the stack top to bottom: text encoding, reliable session,
                    // then the https transport, which WCF requires to be the last element.
                    binding.Elements.Add(encode);
                    binding.CloseTimeout = new System.TimeSpan(0, 3, 0);
                    binding.OpenTimeout = TimeSpan.FromMinutes(3);
                    binding.ReceiveTimeout = TimeSpan.FromMinutes(3);
                    binding.SendTimeout = TimeSpan.FromMinutes(3);
                    binding.Elements.Add(new ReliableSessionBindingElement());
                    HttpsTransportBindingElement https = new HttpsTransportBindingElement();
                    https.AllowCookies = false;
                    // Clients are not asked for HTTP credentials, and TLS is provided by the https
                    // transport.
                    https.AuthenticationScheme = AuthenticationSchemes.Anonymous;
                    https.MaxReceivedMessageSize = 25600000;
                    binding.Elements.Add(https);
                    
                    serviceHost.AddServiceEndpoint("SelreLio.WebServices.wfRendering", binding,address);

                }
                else if (address.Scheme == "net.tcp")
                {
                    // The second argument enables reliable sessions for this net.tcp endpoint.
                    NetTcpBinding netBinding = new NetTcpBinding(SecurityMode.None, true);
                    netBinding.Name = serviceType.Name;
                    // Int32.MaxValue lets net.tcp accept any message size the transport can count,
                    // while strings and arrays stay capped at 25600000 by the quotas.
                    netBinding.MaxReceivedMessageSize = Int32.MaxValue;
                    netBinding.CloseTimeout = TimeSpan.FromMinutes(3);
                    netBinding.SendTimeout = TimeSpan.FromMinutes(3);
                    netBinding.OpenTimeout = TimeSpan.FromMinutes(3);
                    netBinding.ReceiveTimeout = TimeSpan.FromMinutes(3);
                    XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
                    quotas.MaxDepth = 64;
                    quotas.MaxStringContentLength = 25600000;
                    quotas.MaxArrayLength = 25600000;
                    quotas.MaxBytesPerRead = 4096;
                    quotas.MaxNameTableCharCount = 16384;
                    netBinding.ReaderQuotas = quotas;
                    serviceHost.AddServiceEndpoint("SelreLio.WebServices.wfRendering", netBinding, address);
                }
                else
                {
                    WSHttpBinding http = new WSHttpBinding(SecurityMode.None, true);
                    http.Name = serviceType.Name;
                    http.AllowCookies = false;
                    http.CloseTimeout = TimeSpan.FromMinutes(3);
                    http.SendTimeout = TimeSpan.FromMinutes(3);
                    http.OpenTimeout = TimeSpan.FromMinutes(3);
                    http.ReceiveTimeout = TimeSpan.FromMinutes(3);
                    // This branch accepts 51200000-byte messages and content, double the https and
                    // net.tcp reader quotas, so one payload can pass here yet be rejected on
                    // another transport.
                    http.MaxReceivedMessageSize = 51200000;
                    XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
                    quotas.MaxDepth = 64;
                    quotas.MaxStringContentLength = 51200000;
                    quotas.MaxArrayLength = 51200000;
                    quotas.MaxBytesPerRead = 4096;
                    quotas.MaxNameTableCharCount = 16384;
                    http.ReaderQuotas = quotas;
                    serviceHost.AddServiceEndpoint("SelreLio.WebServices.wfRendering", http, address);
                }
            }

            // Endpoint bindings are returned as built, so each reliable session uses the WCF
            // default for pending channels.
            return serviceHost;
        }
    }
}
