/*
 * Reads the default provider and command timeout once from appSettings and serves them through one
 * shared instance.
 */
using System;
using System.Configuration;
using BRIRONIX.DL.IF;


namespace BRIRONIX.DL.DC
{
    /// <summary>
    /// The provider and command timeout of the default connection, from the appSettings
    /// "DataProvider" and "CommandTimeout" when given.
    /// </summary>
    public class DbConnectionSetting
    {
        private static readonly DbConnectionSetting _Setting = new DbConnectionSetting();

        private DbConnectionSetting()
        {
            string provider = ConfigurationManager.AppSettings["DataProvider"];
            string timeout = ConfigurationManager.AppSettings["CommandTimeout"];
            // Parsing ignores case, so "sqlserver" selects SQLSERVER; a name that is not a
            // DataProvider member makes Enum.Parse throw while the shared instance is being built.
            Provider = string.IsNullOrEmpty(provider) ? DataProvider.SQLSERVER : (DataProvider)Enum.Parse(typeof(DataProvider), provider, true);
            // A non-numeric value makes Convert.ToInt32 throw in the same way.
            CommandTimeout = string.IsNullOrEmpty(timeout) ? 30 : Convert.ToInt32(timeout);
        }

        public static DbConnectionSetting Setting { get { return _Setting; } }

        public DataProvider Provider { get; private set; }

        public int CommandTimeout { get; private set; }
    }
}
