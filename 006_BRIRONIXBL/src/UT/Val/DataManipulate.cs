using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.Entity.Msg;

namespace BRIRONIX.BL.UT.Val
{
    /// <summary>
    /// Small conversions of values on their way in or out.
    /// </summary>
    public static class DataManipulate
    {
        private const string Mask = "*****";

        /// <summary>
        /// UTF-8 text as Base64.
        /// </summary>
        public static string Base64Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        public static string Base64Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? string.Empty));
        }

        /// <summary>
        /// A date as the user types it, read in the user's culture; blank gives DateTime.MinValue,
        /// which stands for "no date".
        /// </summary>
        public static DateTime ConvertDate(this string date, CultureInfo culture)
        {
            if (string.IsNullOrWhiteSpace(date))
            {
                return DateTime.MinValue;
            }
            return DateTime.Parse(date.Trim(), culture);
        }

        /// <summary>
        /// Hides the password in an address or setting text: the value of "key=" up to the next
        /// ';' or '&amp;', and the password of a login written "user:password@".
        /// </summary>
        public static string HidePassword(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            string result = Regex.Replace(text, string.Format(@"({0}\s*=\s*)[^;&]*", Regex.Escape(key)), "$1" + Mask, RegexOptions.IgnoreCase);
            return Regex.Replace(result, @"^((?:[a-z]+://)?[^:@/\s]+:)[^@]*@", "$1" + Mask + "@", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// An address as shown in lists: web, ftp and file addresses without their password;
        /// other addresses unchanged.
        /// </summary>
        public static string MaskAddress(string address, int addrTypeID)
        {
            switch (addrTypeID)
            {
                case (int)BRIRONIX.Entity.Sdk.AddressType.Http:
                case (int)BRIRONIX.Entity.Sdk.AddressType.Ftp:
                case (int)BRIRONIX.Entity.Sdk.AddressType.File:
                    return HidePassword(address, "pwd");
                default:
                    return address;
            }
        }

        /// <summary>
        /// Notify addresses written as one text, separated by ';' or ','; each valid one becomes
        /// an e-mail notify address.
        /// </summary>
        public static List<OBNotify> GetNotifyAddrList(string notifyAddress)
        {
            List<OBNotify> list = new List<OBNotify>();
            foreach (string addr in (notifyAddress ?? string.Empty).Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                EmailParser email = new EmailParser(addr.Trim());
                if (email.IsValid)
                {
                    list.Add(new OBNotify()
                    {
                        AddressTypeID = (int)BRIRONIX.Entity.Sdk.AddressType.Email,
                        DisplayAddress = email.DisplayAddr,
                        CanonicalAddress = email.CanonicalAddr
                    });
                }
            }
            return list;
        }
    }
}
