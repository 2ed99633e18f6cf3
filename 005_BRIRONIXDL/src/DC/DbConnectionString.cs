using System.Configuration;
using BRIRONIX.DL.IF;


namespace BRIRONIX.DL.DC
{
    /// <summary>
    /// A provider and its connection string: the application's WelsaRixConnect entry, a file
    /// source (Access through OLE DB, a text folder through ODBC) or a SQL Server given by parts.
    /// </summary>
    public class DbConnectionString
    {
        public const string ConfigName = "WelsaRixConnect";

        private DataProvider _ProviderType = DataProvider.SQLSERVER;
        private ConnectionType _ConnType = ConnectionType.SQLSERVER;
        private string _ConnectionString = string.Empty;
        private string _Path = string.Empty;
        private string _ExtendedProperties = string.Empty;
        private int _CommandTimeOut = DbConnectionSetting.Setting.CommandTimeout;

        /// <summary>
        /// With fromConfig, the connection string WelsaRixConnect of the running program's
        /// configuration, on the configured provider.
        /// </summary>
        public DbConnectionString(bool fromConfig)
        {
            if (fromConfig)
            {
                ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings[ConfigName];
                _ConnectionString = setting == null ? string.Empty : setting.ConnectionString;
                _ProviderType = DbConnectionSetting.Setting.Provider;
            }
        }

        /// <summary>
        /// A file source: an Access database (ACCESS) or a folder of text files (TEXT).
        /// </summary>
        public DbConnectionString(DataProvider provider, ConnectionType connType, string path)
        {
            _ProviderType = provider;
            _ConnType = connType;
            _Path = path;
        }

        /// <summary>
        /// A database server by parts; integrated security leaves user and password out.
        /// </summary>
        public DbConnectionString(DataProvider provider, ConnectionType connType, string server, string database, string user, string pwd, bool integrated, string extra)
        {
            _ProviderType = provider;
            _ConnType = connType;
            _ConnectionString = string.Format("Data Source={0};Initial Catalog={1};", server, database)
                + (integrated ? "Integrated Security=SSPI;" : string.Format("User ID={0};Password={1};", user, pwd))
                + extra;
        }

        public DataProvider ProviderType { get { return _ProviderType; } set { _ProviderType = value; } }

        public int CommandTimeOut { get { return _CommandTimeOut; } set { _CommandTimeOut = value; } }

        /// <summary>
        /// The file extensions an ODBC text source reads, e.g. "asc,csv,tab,txt".
        /// </summary>
        public string ExtendedProperties { set { _ExtendedProperties = value; } }

        public string ConnectionString
        {
            get
            {
                switch (_ConnType)
                {
                    case ConnectionType.ACCESS:
                        return string.Format("Provider=Microsoft.ACE.OLEDB.12.0;Data Source={0};", _Path);
                    case ConnectionType.TEXT:
                        return string.Format("Driver={{Microsoft Text Driver (*.txt; *.csv)}};Dbq={0};Extensions={1};", _Path, _ExtendedProperties);
                    default:
                        return _ConnectionString;
                }
            }
            set { _ConnectionString = value; }
        }
    }
}
