namespace BRIRONIX.BP.Helper
{
    #region //Igonore Warnings

    #pragma warning disable 1591, 1573, 0219, 1587
    //1591 - Ignore “Missing XML Comment” Warning
    //1587 - Ignore “XML Comment is not placed Warning”

    #endregion

    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Net;
    using System.Net.Sockets;

    using BRIRONIX.Entity.Cfg;
    using BRIRONIX.DL.DC;
    using BRIRONIX.Entity.Uti;
    using BRIRONIX.Entity.Doc;
    using BRIRONIX.BL.Doc;
    using BRIRONIX.BL.Cfg;
    using BRIRONIX.Img;
    using BRIRONIX.Log;
    using BRIRONIX.Network.IO;
    using BRIRONIX.EA.LDAP;
    using BRIRONIX.Secure;
    using BRIRONIX.EA.ExtSource;

    internal static class Helper
    {

        /// <summary>
        /// Look up component according to specified Id
        /// </summary>
        /// <param name="list">Components found by config file</param>
        /// <param name="usageRef">Component usage ref</param>
        /// <returns>Found component</returns>
        public static RawComponent LookupComponent(List<RawComponent> list, string usageRef)
        {
            // Matching ignores case on both sides; TrimEnd with an empty char array strips
            // trailing whitespace from usageRef only. Returns null when nothing matches, so
            // callers must check.
            RawComponent component = list.Find(c => c.UsageRef.ToUpperInvariant()
                .Equals(usageRef.ToUpperInvariant().TrimEnd(new char[]{}))
            );

            return component;
        }

        public static string LookupDmnConfig(List<DomainConfig> cfgList, string configID)
        {
            // Both the stored ID and configID are upper-cased, so matching ignores case.
            // If no entry matches, Find returns null and null is returned.
            DomainConfig config = cfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals(configID.ToUpperInvariant()));
            string value = config == null ? null : config.ConfigValue;

            return value;
        }

        /// <summary>
        /// Returns the first IPv4 address of the host entry and skips IPv6 ones. Falls back to
        /// loopback when the host has no IPv4 address.
        /// </summary>
        public static string GetCurrentIpAddr()
        {
            string ipAddr = "127.0.0.1";

            foreach (IPAddress ipAddress in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (ipAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipAddr = ipAddress.ToString();
                    // Stop at the first match; the order of AddressList decides which adapter's
                    // address is used.
                    break;
                }
            }

            return ipAddr;
        }
    }
}
