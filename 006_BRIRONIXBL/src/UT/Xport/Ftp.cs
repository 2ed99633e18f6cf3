using System;
using System.IO;
using System.Net;

namespace BRIRONIX.BL.UT.Xport
{
    /// <summary>
    /// Uploads files to an FTP folder, e.g. host "ftp://ftp.example.com/in" and port 21.
    /// </summary>
    public class Ftp
    {
        #region Field

        private string _Host;
        private int _Port;
        private string _UserName;
        private string _Password;

        #endregion

        #region Constructor

        public Ftp(string host, int port, string userName, string password)
        {
            _Host = host;
            _Port = port;
            _UserName = userName;
            _Password = password;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Stores the stream as fileName in the folder, in binary mode over a passive connection.
        /// </summary>
        public void Upload(string fileName, Stream stream)
        {
            UriBuilder uri = new UriBuilder(_Host.Contains("://") ? _Host : string.Format("ftp://{0}", _Host));
            if (_Port > 0)
            {
                uri.Port = _Port;
            }
            uri.Path = string.Format("{0}/{1}", uri.Path.TrimEnd('/'), fileName);

            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri.Uri);
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.UseBinary = true;
            request.UsePassive = true;
            request.KeepAlive = false;
            request.Credentials = string.IsNullOrEmpty(_UserName)
                ? new NetworkCredential("anonymous", string.Empty)
                : new NetworkCredential(_UserName, _Password);

            using (Stream requestStream = request.GetRequestStream())
            {
                stream.CopyTo(requestStream);
            }
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
            }
        }

        #endregion
    }
}
