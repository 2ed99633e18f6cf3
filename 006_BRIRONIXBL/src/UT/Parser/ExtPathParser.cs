namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// An extended path as Storage writes it: a file or folder path with the login of its store
    /// and whether the file is kept encrypted, joined by '|':
    /// "\\filesrv\store\1001\42.tif|CORP\faxsvc|secret|1". A plain path is read as one with no
    /// login.
    /// </summary>
    public class ExtPathParser
    {
        #region Property

        public bool IsValid
        {
            get { return _IsValid; }
        }

        public string ErrorInfo
        {
            get { return _ErrorInfo; }
        }

        public string FilePath
        {
            get { return _FilePath; }
        }

        public string LoginDomain
        {
            get { return _LoginDomain; }
        }

        public string LoginName
        {
            get { return _LoginName; }
        }

        public string LoginPwd
        {
            get { return _LoginPwd; }
        }

        public bool IsEncrypted
        {
            get { return _IsEncrypted; }
        }

        #endregion

        #region Field

        public const char Separator = '|';

        private bool _IsValid = false;
        private string _ErrorInfo = string.Empty;
        private string _FilePath = string.Empty;
        private string _LoginDomain = string.Empty;
        private string _LoginName = string.Empty;
        private string _LoginPwd = string.Empty;
        private bool _IsEncrypted = false;

        #endregion

        #region Constructor

        public ExtPathParser(string extPath)
        {
            string[] parts = (extPath == null ? string.Empty : extPath).Split(Separator);
            _FilePath = parts[0].Trim();
            if (string.IsNullOrEmpty(_FilePath))
            {
                _ErrorInfo = "Path is empty!";
                return;
            }

            string login = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            int slash = login.IndexOf('\\');
            _LoginDomain = slash < 0 ? string.Empty : login.Substring(0, slash);
            _LoginName = slash < 0 ? login : login.Substring(slash + 1);
            // The password is everything between the login and the flag, so it may hold '|'.
            if (parts.Length > 3)
            {
                _LoginPwd = string.Join(Separator.ToString(), parts, 2, parts.Length - 3);
                _IsEncrypted = parts[parts.Length - 1].Trim().Equals("1");
            }
            else if (parts.Length > 2)
            {
                _LoginPwd = parts[2];
            }
            _IsValid = true;
        }

        #endregion
    }
}
