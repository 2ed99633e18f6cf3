using System.Text.RegularExpressions;

namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// A file drop address: a folder (UNC, drive or absolute path), optionally with the login
    /// that reaches it and the format files are dropped in, e.g.
    /// "CORP\faxsvc:secret@\\filesrv\in[PDF]". The canonical form keeps login and tag; the display
    /// form leaves out the password and the tag: "CORP\faxsvc@\\filesrv\in".
    /// </summary>
    public class FileParser : AddrParser
    {
        #region Property

        public string DropPath
        {
            get { return _DropPath; }
        }

        public string Domain
        {
            get { return _Domain; }
        }

        public string UserName
        {
            get { return _UserName; }
        }

        public string Password
        {
            get { return _Password; }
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

        private string _DropPath = string.Empty;
        private string _Domain = string.Empty;
        private string _UserName = string.Empty;
        private string _Password = string.Empty;
        private string _FileFormat = DefaultFormat;

        private static readonly Regex _FilePattern = new Regex(
            @"^(?:(?<user>[^:@\[\]]+)(?::(?<pwd>.*?))?@)?(?<path>(?:\\\\|/|[A-Za-z]:[\\/]).*)$");

        #endregion

        #region Constructor

        public FileParser(string address) : this(address, string.Empty) { }

        public FileParser(string address, string format) : base(address)
        {
            string tag;
            string addr = TakeFormat(_Address, out tag);
            if (string.IsNullOrWhiteSpace(tag) && !string.IsNullOrWhiteSpace(format))
            {
                tag = format.Trim().ToUpperInvariant();
            }
            if (!string.IsNullOrEmpty(tag))
            {
                _FileFormat = tag;
            }

            if (string.IsNullOrEmpty(addr))
            {
                SetError("File address is empty!");
                return;
            }
            Match m = _FilePattern.Match(addr);
            if (!m.Success)
            {
                SetError(string.Format("Invalid file address: {0}", addr));
                return;
            }

            _DropPath = m.Groups["path"].Value.Trim();
            _Password = m.Groups["pwd"].Value;
            string user = m.Groups["user"].Value.Trim();
            int slash = user.IndexOf('\\');
            _Domain = slash < 0 ? string.Empty : user.Substring(0, slash);
            _UserName = slash < 0 ? user : user.Substring(slash + 1);

            string login = user.Length == 0 ? string.Empty : string.Format("{0}@", user);
            _DisplayAddr = string.Format("{0}{1}", login, _DropPath);
            if (user.Length > 0 && _Password.Length > 0)
            {
                login = string.Format("{0}:{1}@", user, _Password);
            }
            _CanonicalAddr = string.IsNullOrEmpty(tag)
                ? string.Format("{0}{1}", login, _DropPath)
                : string.Format("{0}{1}[{2}]", login, _DropPath, tag);
            _IsValid = true;
        }

        #endregion
    }
}
