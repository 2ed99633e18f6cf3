/*
 * Splits a provider string such as "AD.LDAP" into a header and a provider by enum name, then picks
 * the authentication type from the header.
 */
using System;
using System.DirectoryServices;

namespace BRIRONIX.EA.LDAP
{
    public class ADProviderParser
    {
        private ADProvider _Provider;
        private DirectoryHeader _DirHeader;
        private AuthenticationTypes _AuthTypes;

        public ADProvider Provider
        {
            get
            {
                return _Provider;
            }
        }

        public DirectoryHeader DirHeader
        {
            get
            {
                return this._DirHeader;
            }
        }

        public AuthenticationTypes AuthTypes
        {
            get
            {
                return _AuthTypes;
            }
        }

        public ADProviderParser(string adProv)
        {
            string[] items = adProv.Split('.');
            // With a dot, the first segment is the header and the second the provider, and any
            // further segments are ignored. Without a dot, the whole string is the provider.
            // Enum.Parse throws for names that don't match.
            _Provider = (ADProvider)Enum.Parse(typeof(ADProvider), items.Length > 1 ? items[1].Trim() : items[0].Trim());
            if (items.Length > 1)
            {
                _DirHeader = (DirectoryHeader)Enum.Parse(typeof(DirectoryHeader), items[0].Trim());
            }

            // Only AD and LN set the type; any other header leaves it at None.
            if (_DirHeader == DirectoryHeader.AD) _AuthTypes = AuthenticationTypes.Secure;
            else if (DirHeader == DirectoryHeader.LN) _AuthTypes = AuthenticationTypes.ServerBind;
        }

    }
}
