using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir
{
    /// <summary>
    /// An address book: personal (by UserID) or domain (by DomainID). An external book reads
    /// its contacts from another source through ConnectionType, ConnectionString and
    /// QueryExpression.
    /// </summary>
    public class AddrBook
    {
        private int _AddrBookID;
        private long _UserID;
        private long _DomainID;
        private string _AddrBookName = string.Empty;
        private string _Desc = string.Empty;
        private int _VisibilityID;
        private bool _IsAddrBookExt;
        private int _ConnectionType;
        private string _ConnectionString = string.Empty;
        private string _QueryExpression = string.Empty;
        private string _ServerAddress = string.Empty;
        private string _LoginDomain = string.Empty;
        private string _LoginUserID = string.Empty;
        private string _LoginPassword = string.Empty;
        private bool _FBAEnabled;
        private string _PublicAddressBook = string.Empty;

        public AddrBook()
        {
        }

        [DbField("xAddrBookID")]
        public int AddrBookID
        {
            get { return _AddrBookID; }
            set { _AddrBookID = value; }
        }

        [DbField("xUserID")]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [DbField("xDomainID")]
        public long DomainID
        {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        [DbField("xAddrBookName")]
        public string AddrBookName
        {
            get { return _AddrBookName; }
            set { _AddrBookName = value; }
        }

        [DbField("xAddrBookDesc")]
        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }

        [DbField("xVisibilityID")]
        public int VisibilityID
        {
            get { return _VisibilityID; }
            set { _VisibilityID = value; }
        }

        [DbField("xIsAddrBookExt")]
        public bool IsAddrBookExt
        {
            get { return _IsAddrBookExt; }
            set { _IsAddrBookExt = value; }
        }

        [DbField("xAddrBookConnTypeID")]
        public int ConnectionType
        {
            get { return _ConnectionType; }
            set { _ConnectionType = value; }
        }

        /// <summary>
        /// Read back decrypted by the query.
        /// </summary>
        [DbField("xAddrBookConnString")]
        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        [DbField("xQueryExpr")]
        public string QueryExpression
        {
            get { return _QueryExpression; }
            set { _QueryExpression = value; }
        }

        /// <summary>
        /// Exchange server of an external book. This and the login fields below have no column:
        /// they are the parts the Exchange connection string is built from.
        /// </summary>
        public string ServerAddress
        {
            get { return _ServerAddress; }
            set { _ServerAddress = value; }
        }

        public string LoginDomain
        {
            get { return _LoginDomain; }
            set { _LoginDomain = value; }
        }

        public string LoginUserID
        {
            get { return _LoginUserID; }
            set { _LoginUserID = value; }
        }

        public string LoginPassword
        {
            get { return _LoginPassword; }
            set { _LoginPassword = value; }
        }

        /// <summary>
        /// Whether the Exchange server uses forms-based authentication.
        /// </summary>
        public bool FBAEnabled
        {
            get { return _FBAEnabled; }
            set { _FBAEnabled = value; }
        }

        /// <summary>
        /// Public address book to read on the Exchange server.
        /// </summary>
        public string PublicAddressBook
        {
            get { return _PublicAddressBook; }
            set { _PublicAddressBook = value; }
        }
    }
}
