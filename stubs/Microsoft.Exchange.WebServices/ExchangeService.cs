// Stand-in for the EWS Managed API's ExchangeService (Microsoft.Exchange.WebServices.dll), which
// NuGet does not serve: the members 013 ExchWS calls, written from those calls. It sends the EWS
// SOAP requests (GetFolder, FindFolder, FindItem) to Url over HTTP and reads the replies.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion
    {
        Exchange2007_SP1,
        Exchange2010,
        Exchange2010_SP1,
    }

    public enum WellKnownFolderName
    {
        Contacts,
        PublicFoldersRoot,
    }

    /// <summary>
    /// One EWS endpoint with its credentials and the server version sent with every request.
    /// </summary>
    public class ExchangeService
    {
        internal const string Messages = "http://schemas.microsoft.com/exchange/services/2006/messages";
        internal const string Types = "http://schemas.microsoft.com/exchange/services/2006/types";
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        private readonly ExchangeVersion _Version;

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            _Version = requestedServerVersion;
        }

        public ICredentials Credentials { get; set; }

        public Uri Url { get; set; }

        /// <summary>
        /// Posts one request body (an m: element written by the caller) and returns the first
        /// response message; a SOAP fault or a reply that is not Success throws with its text.
        /// </summary>
        internal XmlElement Send(string body)
        {
            if (Url == null)
            {
                throw new InvalidOperationException("The Url property on the ExchangeService object must be set.");
            }
            string envelope = string.Format(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"{0}\" xmlns:m=\"{1}\" xmlns:t=\"{2}\">" +
                "<soap:Header><t:RequestServerVersion Version=\"{3}\" /></soap:Header><soap:Body>{4}</soap:Body></soap:Envelope>",
                Soap, Messages, Types, _Version, body);
            byte[] bytes = Encoding.UTF8.GetBytes(envelope);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            request.Credentials = Credentials;
            request.ContentLength = bytes.Length;
            using (Stream s = request.GetRequestStream())
            {
                s.Write(bytes, 0, bytes.Length);
            }

            XmlDocument doc = new XmlDocument();
            try
            {
                using (WebResponse response = request.GetResponse())
                using (Stream s = response.GetResponseStream())
                {
                    doc.Load(s);
                }
            }
            catch (WebException ex)
            {
                // A SOAP fault comes back with status 500 and its reason in the body.
                if (ex.Response == null) { throw; }
                using (Stream s = ex.Response.GetResponseStream())
                {
                    try { doc.Load(s); } catch (XmlException) { throw ex; }
                }
                XmlNode fault = doc.GetElementsByTagName("faultstring")[0];
                throw new Exception(fault != null ? fault.InnerText : ex.Message, ex);
            }

            XmlNamespaceManager ns = NamespaceManager(doc);
            XmlElement message = (XmlElement)doc.SelectSingleNode("//m:ResponseMessages/*[1]", ns);
            if (message == null)
            {
                throw new Exception("The response received from the service didn't contain valid XML.");
            }
            if (message.GetAttribute("ResponseClass") != "Success")
            {
                XmlNode text = message.SelectSingleNode("m:MessageText", ns);
                throw new Exception(text != null ? text.InnerText : message.GetAttribute("ResponseClass"));
            }
            return message;
        }

        internal static XmlNamespaceManager NamespaceManager(XmlDocument doc)
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("m", Messages);
            ns.AddNamespace("t", Types);
            return ns;
        }

        internal static string Escape(string value)
        {
            return System.Security.SecurityElement.Escape(value ?? string.Empty);
        }
    }
}
