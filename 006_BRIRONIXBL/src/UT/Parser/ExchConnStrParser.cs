/*
 * Packs an Exchange address book's server, form-based-auth flag, domain, user, password and public
 * address book into one key=value string, and reads them back. Every value lives in a
 * DbConnectionStringBuilder. The parts constructors fill its six keys, and the string constructor
 * parses a stored string into it. Every getter looks its key up there, so keys match without
 * regard to case and a missing key reads as empty.
 */
using System;
using System.Data.Common;

namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// The connection string stored with an Exchange address book, built from its server, login
    /// and public address book, e.g.
    /// "Server=mail.example.com;FBA=False;Domain=CORP;User=faxsvc;Password=secret;PublicAddrBook=Fax",
    /// and read back into those parts.
    /// </summary>
    public class ExchConnStrParser
    {
        #region Property

        public string ConnStr
        {
            // The builder formats the string itself and quotes any value that holds a ';' or a
            // similar character, so the value parses back unchanged.
            get { return _Builder.ConnectionString; }
        }

        public string ServerAddr
        {
            get { return Get("Server"); }
        }

        public bool FormBasedAuth
        {
            get
            {
                bool fba;
                // bool.TryParse ignores case, so "True" or "true" gives true; a missing or
                // unreadable FBA value gives false.
                return bool.TryParse(Get("FBA"), out fba) && fba;
            }
        }

        public string Domain
        {
            get { return Get("Domain"); }
        }

        public string UserName
        {
            get { return Get("User"); }
        }

        public string Password
        {
            get { return Get("Password"); }
        }

        public string PublicAddrBook
        {
            get { return Get("PublicAddrBook"); }
        }

        #endregion

        #region Field

        private DbConnectionStringBuilder _Builder = new DbConnectionStringBuilder();

        #endregion

        #region Constructor

        public ExchConnStrParser(string connStr)
        {
            _Builder.ConnectionString = connStr == null ? string.Empty : connStr;
        }

        public ExchConnStrParser(string serverAddr, string domain, string userName, string password, string publicAddrBook)
            : this(serverAddr, false, domain, userName, password, publicAddrBook)
        {
        }

        public ExchConnStrParser(string serverAddr, bool formBasedAuth, string domain, string userName, string password, string publicAddrBook)
        {
            _Builder["Server"] = serverAddr ?? string.Empty;
            // bool.ToString writes "True" or "False", which FormBasedAuth reads back.
            _Builder["FBA"] = formBasedAuth.ToString();
            _Builder["Domain"] = domain ?? string.Empty;
            _Builder["User"] = userName ?? string.Empty;
            _Builder["Password"] = password ?? string.Empty;
            _Builder["PublicAddrBook"] = publicAddrBook ?? string.Empty;
        }

        #endregion

        #region Private Method

        private string Get(string key)
        {
            object value;
            return _Builder.TryGetValue(key, out value) ? Convert.ToString(value) : string.Empty;
        }

        #endregion
    }
}
