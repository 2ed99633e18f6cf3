/*
 * Sends HTTP requests to an Exchange WebDAV server and returns the reply as XML or as a buffered
 * stream. Authentication follows one of two paths. With FBAEnabled, every DoRequest and GetStream
 * first posts the credentials to the OWA login form and stores the cookies it returns. Otherwise
 * each request carries Negotiate and Basic credentials for its URI, until cookies are stored,
 * after which GetRequest sends those instead. GetRequest builds every request, and GetResponse
 * writes a body when there is one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;

namespace BRIRONIX.EA.Exch._2003
{
    public class WebDAVConnection
    {
        #region Property

        public string Domain 
        {
            get { return _Domain; }
            set { _Domain = value; }
        }
        /// <summary>
        /// Base server URL, with any trailing exchange segment removed by the constructor;
        /// ExchangeSearch appends its paths to it.
        /// </summary>
        public string Server
        {
            get { return _Server; }
            set { _Server = value; }
        }
        public bool FBAEnabled
        {
            get { return _FBAEnabled; }
            set { _FBAEnabled = value; }
        }
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        private string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        #endregion

        #region Field
        private string _Domain = string.Empty;
        private string _Server = string.Empty;
        private bool _FBAEnabled;
        private string _UserName = string.Empty;
        private string _Password = string.Empty;
        /// <summary>
        /// Set only by a successful form login; while it is non-null, requests authenticate with
        /// these cookies instead of credentials.
        /// </summary>
        private CookieCollection _Cookies;
        #endregion

        #region Constructor

        public WebDAVConnection(string server, string domain, string username, string password, bool fbaEnabled)
        {
            _Server = server;
            // Removes a trailing exchange segment, ignoring case and trailing slashes, together
            // with the slash before it. Example: in "S/exchange/" the upper-cased EXCHANGE starts
            // at index 2, so Substring(0, 1) leaves "S".
            if (_Server.Trim().ToUpperInvariant().Trim('/').EndsWith("EXCHANGE"))
            {
                _Server = _Server.Substring(0, _Server.ToUpper().LastIndexOf("EXCHANGE") - 1);
            }
            _Domain = domain;
            _UserName = username;
            _Password = password;
            _FBAEnabled = fbaEnabled;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Builds a request for uri with the given method and content type; the caller writes any
        /// body and reads the response.
        /// </summary>
        private HttpWebRequest GetRequest(string uri, string method, string contentType)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(uri));
                if (_Cookies != null)
                {
                    request.CookieContainer = new CookieContainer();
                    request.CookieContainer.Add(new Uri(uri), _Cookies);
                }
                else
                {
                    CredentialCache credCache = new CredentialCache();
                    // Both Negotiate and Basic are registered for this exact URI, so the client
                    // can answer whichever scheme the server asks for.
                    credCache.Add(new Uri(uri), "Negotiate", new NetworkCredential(UserName, Password, Domain));
                    credCache.Add(new Uri(uri), "Basic", new NetworkCredential(UserName, Password, Domain));
                    request.Credentials = credCache;
                }
                request.Method = method;
                request.ContentType = contentType;
                request.ProtocolVersion = HttpVersion.Version11;
                // With KeepAlive off, each request uses its own connection.
                request.KeepAlive = false;
                if (method == "GET")
                {
                    request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.1.4322)";
                }

                return request;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends body as UTF-8 and returns the response, which the caller must close; GetResponse
        /// throws a WebException for error status codes.
        /// </summary>
        private HttpWebResponse GetResponse(HttpWebRequest request, string body)
        {
            try
            {
                HttpWebResponse response;
                byte[] bodyBytes = Encoding.UTF8.GetBytes(body);
                // ContentLength has to be set before GetRequestStream is called, and it counts
                // bytes, not characters.
                request.ContentLength = bodyBytes.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(bodyBytes, 0, bodyBytes.Length);
                requestStream.Close();
                response = (HttpWebResponse)request.GetResponse();
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Logs in through the OWA form and keeps the resulting cookies in _Cookies; throws if
        /// fewer than two cookies come back.
        /// </summary>
        private void DoFormBasedAuthentication()
        {
            HttpWebRequest request;
            HttpWebResponse response = null;
            int pathStart = Server.Trim().IndexOf("/", Server.Trim().IndexOf("//") + 2);
            string outlookMasterUrl
                = string.Format("{0}/exchweb/bin/auth/owaauth.dll", pathStart == -1 ? Server.Trim() : Server.Trim().Substring(0, pathStart));
            try
            {
                request = GetRequest(outlookMasterUrl, "POST", "application/x-www-form-urlencoded");
                // HttpWebResponse.Cookies is filled only when a CookieContainer is attached; this
                // container replaces any cookies GetRequest attached.
                request.CookieContainer = new CookieContainer();// capture login cookies
                response = GetResponse(
                    request,
                    string.Format("destination={0}&username={1}\\{2}&password={3}", pathStart == -1 ? string.Format("{0}/", Server) : Server.Trim()
                                                                                    , Uri.EscapeDataString(Domain.Trim()), Uri.EscapeDataString(UserName.Trim()), Uri.EscapeDataString(Password.Trim())));

                // Fewer than two cookies counts as a failed login.
                if (response.Cookies.Count < 2)
                {
                    throw new Exception("Failed to login to OWA. Be sure your domain\\username and password are correct.");
                }

                _Cookies = response.Cookies;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Runs one request and parses the reply as XML, sending no body when query is empty. A
        /// reply with Content-Length 0 yields an empty document, while an unknown length (-1) is
        /// still parsed.
        /// </summary>
        public XmlDocument DoRequest(string searchUri, string query, string method, string contentType)
        {
            XmlDocument doc;
            HttpWebRequest request;
            HttpWebResponse response = null;
            try
            {
                doc = new XmlDocument();
                // With FBAEnabled this logs in again on every call, refreshing _Cookies before the
                // request is built.
                if (FBAEnabled)
                {
                    DoFormBasedAuthentication();
                }
                request = GetRequest(searchUri, method, contentType);
                if (!string.IsNullOrEmpty(query))
                {
                    response = GetResponse(request, query);
                }
                else
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                if (response.ContentLength != 0)
                {
                    doc.Load(response.GetResponseStream());
                }

                return doc;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Works like DoRequest but copies the reply body into a MemoryStream set to position 0, so
        /// the stream stays readable after the response closes. Returns null when Content-Length is
        /// 0, and the caller owns the returned stream.
        /// </summary>
        public Stream GetStream(string searchUri, string query, string method, string contentType)
        {
            HttpWebRequest request;
            HttpWebResponse response = null;
            Stream resStream = null;

            try
            {
                if (FBAEnabled)
                {
                    DoFormBasedAuthentication();
                }
                request = GetRequest(searchUri, method, contentType);
                if (!string.IsNullOrEmpty(query))
                {
                    response = GetResponse(request, query);
                }
                else
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                if (response.ContentLength != 0)
                {
                    resStream = new MemoryStream();
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        responseStream.CopyTo(resStream);
                    }
                    resStream.Position = 0;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }

            return resStream;
        }

        public void TestConnection()
        {
            try
            {
                // Posts to the server root with no body, and throws on failure instead of
                // returning a flag.
                DoRequest(Server.Trim(), string.Empty, "POST", "text/xml");
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        #endregion

        #region Private/Protected Method

        #endregion
    }
}
