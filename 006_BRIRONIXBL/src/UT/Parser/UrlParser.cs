using System;
using System.Text.RegularExpressions;

namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// An http, https or ftp address, with its login and the file format documents are delivered
    /// in, e.g. "ftp://user:pwd@ftp.example.com:2121/in[PDF]". The canonical form keeps the login
    /// and, when one is known, the format tag; the display form leaves out the password and the
    /// tag: "ftp://user@ftp.example.com:2121/in".
    /// </summary>
    public class UrlParser : AddrParser
    {
        #region Property

        /// <summary>
        /// Scheme, host and path without login or port, e.g. "ftp://ftp.example.com/in".
        /// </summary>
        public string Host
        {
            get { return _Host; }
        }

        /// <summary>
        /// The port given in the address, else the scheme's own (80, 443, 21).
        /// </summary>
        public int Port
        {
            get { return _Port; }
        }

        public string AuthUsr
        {
            get { return _AuthUsr; }
        }

        public string AuthPwd
        {
            get { return _AuthPwd; }
        }

        /// <summary>
        /// Upper-case format name: the address's own tag, else the format given to the
        /// constructor, else TIF.
        /// </summary>
        public string FileFormat
        {
            get { return _FileFormat; }
        }

        #endregion

        #region Field

        public const string DefaultFormat = "TIF";

        private string _Host = string.Empty;
        private int _Port = 0;
        private string _AuthUsr = string.Empty;
        private string _AuthPwd = string.Empty;
        private string _FileFormat = DefaultFormat;

        #endregion

        #region Constructor

        public UrlParser(string address) : this(address, string.Empty) { }

        public UrlParser(string address, string format) : base(address)
        {
            Parse(format);
        }

        #endregion

        #region Private/Protected Method

        private void Parse(string format)
        {
            string tag;
            string url = TakeFormat(_Address, out tag);
            if (string.IsNullOrWhiteSpace(tag) && !string.IsNullOrWhiteSpace(format))
            {
                tag = format.Trim().ToUpperInvariant();
            }
            if (!string.IsNullOrEmpty(tag))
            {
                _FileFormat = tag;
            }

            Uri uri;
            if (string.IsNullOrEmpty(url))
            {
                SetError("Address is empty!");
                return;
            }
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || string.IsNullOrEmpty(uri.Host) || Regex.IsMatch(url, @"\s")
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeFtp))
            {
                SetError(string.Format("Invalid address, http://, https:// or ftp:// expected: {0}", url));
                return;
            }

            string userInfo = Uri.UnescapeDataString(uri.UserInfo);
            int colon = userInfo.IndexOf(':');
            _AuthUsr = colon < 0 ? userInfo : userInfo.Substring(0, colon);
            _AuthPwd = colon < 0 ? string.Empty : userInfo.Substring(colon + 1);
            _Port = uri.Port;
            string hostPort = uri.IsDefaultPort ? uri.Host : string.Format("{0}:{1}", uri.Host, uri.Port);
            _Host = string.Format("{0}://{1}{2}", uri.Scheme, uri.Host, uri.PathAndQuery);
            _DisplayAddr = string.Format("{0}://{1}{2}{3}", uri.Scheme, string.IsNullOrEmpty(_AuthUsr) ? string.Empty : _AuthUsr + "@", hostPort, uri.PathAndQuery);
            _CanonicalAddr = string.Format("{0}://{1}{2}{3}{4}", uri.Scheme, string.IsNullOrEmpty(uri.UserInfo) ? string.Empty : uri.UserInfo + "@", hostPort, uri.PathAndQuery,
                string.IsNullOrEmpty(tag) ? string.Empty : string.Format("[{0}]", tag));
            _IsValid = true;
        }

        #endregion
    }
}
