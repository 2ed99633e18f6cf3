/*
 * Bundles what token formatting needs: the delimiter, the dictionary of token-set IDs, a culture,
 * a time zone and a list of excluded tokens. Its constructor scans the public static fields of
 * TokenDictionary by reflection. It records, without delimiters, each token whose name mentions a
 * date or time, and exposes them as DateTimeTokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Reflection;
using BRIRONIX.Entity.Lib;

namespace BRIRONIX.BP.Object
{
    internal class Token
    {
        private string _Delimiter = "$$";
        private IDictionary _TokenSetValues;
        private System.Globalization.CultureInfo _Culture = new System.Globalization.CultureInfo("en-US");
        private string[] _DateTimeTokens = new string[] { };
        private string[] _ExcludedTokens = new string[] { };
        private TimeZoneInfo _TimezoneInfo;

        public string Delimiter
        {
            get { return _Delimiter; }
        }

        public IDictionary TokenSetValues
        {
            get { return _TokenSetValues; }
        }

        public string[] DateTimeTokens
        {
            get { return _DateTimeTokens; }
        }

        public string[] ExcludedTokens
        {
            get { return _ExcludedTokens; }
        }

        public System.Globalization.CultureInfo Culture
        {
            get { return _Culture; }
        }

        public TimeZoneInfo TimezoneInfo
        {
            get { return _TimezoneInfo; }
        }

        public Token(string delimiter, IDictionary tokenSetValues, System.Globalization.CultureInfo culture, TimeZoneInfo tzi)
        {
            _Delimiter = delimiter;
            _TokenSetValues = tokenSetValues;
            _Culture = culture;
            _TimezoneInfo = tzi;

            // Only the type is needed here; GetValue on a static field ignores its instance
            // argument.
            Type type = (new TokenDictionary()).GetType();
            System.Reflection.FieldInfo[] fieldInfos = type.GetFields(BindingFlags.Public | BindingFlags.Static);

            List<string> dateTimeTokenList = new List<string>();
            for (int i = 0; i < fieldInfos.Length; i++)
            {
                // The delimiter is stripped using the value passed in, so field values written
                // with another delimiter keep theirs.
                string token = fieldInfos[i].GetValue(this).ToString().Trim().Replace(_Delimiter, string.Empty).Trim();

                // A token counts as date or time when its upper-cased form contains TIME or DATE
                // but not XMIT. For example "$$A.SEND_DATE$$" becomes "A.SEND_DATE" and is kept,
                // while "A.XMIT_TIME" is skipped.
                if (token.ToUpperInvariant().Contains("TIME") || token.ToUpperInvariant().Contains("DATE") || token.ToUpperInvariant().Contains("DATE_TIME"))
                {
                    if (!token.ToUpperInvariant().Contains("XMIT"))
                    {
                        dateTimeTokenList.Add(token);
                    }
                }
            }

            // With no matches DateTimeTokens stays an empty array rather than null.
            if (dateTimeTokenList.Count > 0)
            {
                _DateTimeTokens = new string[dateTimeTokenList.Count];
                for (int i = 0; i < dateTimeTokenList.Count; i++)
                {
                    _DateTimeTokens[i] = dateTimeTokenList[i].Trim();
                }
            }
        }

        public Token(string delimiter, IDictionary tokenSetValues, System.Globalization.CultureInfo culture, string[] excludedTokens, TimeZoneInfo tzi)
            : this(delimiter, tokenSetValues, culture, tzi)
        {
            // Set after the base constructor has run; the four-argument constructor leaves an
            // empty array.
            _ExcludedTokens = excludedTokens;
        }
 
    }
}
