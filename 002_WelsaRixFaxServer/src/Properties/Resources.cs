using System;
using System.IO;

namespace WelsaRix.FaxServer.Properties
{
    /// <summary>
    /// The server's resources: the log4net configuration (embedded log4net.xml), whose FileAppender
    /// and root level InitializeLogServices fills in, and the registry key of the Boston driver's
    /// service, whose btcall value names a file in the driver's configuration folder.
    /// </summary>
    internal static class Resources
    {
        internal static string str_XmlConfiguration
        {
            get
            {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("WelsaRix.FaxServer.Properties.log4net.xml"))
                using (StreamReader reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        internal static string str_BostonServiceKey
        {
            get { return @"SYSTEM\CurrentControlSet\Services\Boston"; }
        }
    }
}
