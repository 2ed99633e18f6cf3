using System;
using System.IO;
using System.Net;

namespace BRIRONIX.BL.UT.Xport
{
    /// <summary>
    /// Uploads a file to a web address by POST or PUT, e.g. host "http://www.example.com/in" and
    /// port 8080; the query string is added to the address.
    /// </summary>
    public class Http
    {
        #region Field

        private string _Host;
        private string _UserName;
        private string _Password;
        private int _Port;

        #endregion

        #region Constructor

        public Http(string host, string userName, string password, int port)
        {
            _Host = host;
            _UserName = userName;
            _Password = password;
            _Port = port;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Sends the stream as the request body, named fileName in its Content-Disposition; with
        /// no stream the request goes without a body.
        /// </summary>
        public void Upload(string fileName, Stream stream, string contentType, string queryString, bool postMethod)
        {
            UriBuilder uri = new UriBuilder(_Host.Contains("://") ? _Host : string.Format("http://{0}", _Host));
            if (_Port > 0)
            {
                uri.Port = _Port;
            }
            if (!string.IsNullOrWhiteSpace(queryString))
            {
                uri.Query = queryString.Trim().TrimStart('?');
            }

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri.Uri);
            request.Method = postMethod ? "POST" : "PUT";
            request.ContentType = contentType;
            request.KeepAlive = false;
            if (!string.IsNullOrEmpty(_UserName))
            {
                request.Credentials = new NetworkCredential(_UserName, _Password);
                request.PreAuthenticate = true;
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                request.Headers.Add("Content-Disposition", string.Format("attachment; filename=\"{0}\"", fileName));
            }

            if (stream == null)
            {
                request.ContentLength = 0;
            }
            else
            {
                using (Stream requestStream = request.GetRequestStream())
                {
                    stream.CopyTo(requestStream);
                }
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
            }
        }

        #endregion
    }
}
