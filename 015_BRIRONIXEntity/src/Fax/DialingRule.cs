/*
 * Carries an agent's dialing settings: country and area code plus a prefix and a suffix for each
 * of four number forms. Every property is a get/set pair over a private field with a DbField
 * attribute, and the class does no formatting of its own.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
    /// <summary>
    /// Prefixes and suffixes added to a dial string, for each form of number (international,
    /// domestic, custom, raw), with the country and area code they apply from.
    /// </summary>
    public class DialingRule
    {
        private int _AgentID;
        /// <summary>
        /// CountryCode and AreaCode are strings rather than numbers, so leading zeros are kept as
        /// given; like every text field here they start as string.Empty.
        /// </summary>
        private string _CountryCode = string.Empty;
        private string _AreaCode = string.Empty;
        private string _IntlDialPrefix = string.Empty;
        private string _DomesticDialPrefix = string.Empty;
        private string _CustomDialPrefix = string.Empty;
        private string _RawDialPrefix = string.Empty;
        private string _IntlDialSuffix = string.Empty;
        private string _DomesticDialSuffix = string.Empty;
        private string _CustomDialSuffix = string.Empty;
        private string _RawDialSuffix = string.Empty;

        public DialingRule()
        {
        }

        /// <summary>
        /// AgentID is the only number in the class; it ties the settings to one agent and is 0
        /// until set.
        /// </summary>
        [DbField("xAgentID")]
        public int AgentID
        {
            get { return _AgentID; }
            set { _AgentID = value; }
        }

        [DbField("xCountryCode")]
        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; }
        }

        [DbField("xAreaCode")]
        public string AreaCode
        {
            get { return _AreaCode; }
            set { _AreaCode = value; }
        }

        [DbField("xIntlDialPrefix")]
        public string IntlDialPrefix
        {
            get { return _IntlDialPrefix; }
            set { _IntlDialPrefix = value; }
        }

        /// <summary>
        /// The DbField text is "xDomsDialPrefix", not the property name spelled out, and the
        /// domestic suffix follows the same short form, so both bindings must be kept in step if
        /// either side is renamed.
        /// </summary>
        [DbField("xDomsDialPrefix")]
        public string DomesticDialPrefix
        {
            get { return _DomesticDialPrefix; }
            set { _DomesticDialPrefix = value; }
        }

        [DbField("xCustomDialPrefix")]
        public string CustomDialPrefix
        {
            get { return _CustomDialPrefix; }
            set { _CustomDialPrefix = value; }
        }

        [DbField("xRawDialPrefix")]
        public string RawDialPrefix
        {
            get { return _RawDialPrefix; }
            set { _RawDialPrefix = value; }
        }

        /// <summary>
        /// The four suffixes mirror the four prefixes one for one: international, domestic, custom
        /// and raw.
        /// </summary>
        [DbField("xIntlDialSuffix")]
        public string IntlDialSuffix
        {
            get { return _IntlDialSuffix; }
            set { _IntlDialSuffix = value; }
        }

        [DbField("xDomsDialSuffix")]
        public string DomesticDialSuffix
        {
            get { return _DomesticDialSuffix; }
            set { _DomesticDialSuffix = value; }
        }

        [DbField("xCustomDialSuffix")]
        public string CustomDialSuffix
        {
            get { return _CustomDialSuffix; }
            set { _CustomDialSuffix = value; }
        }

        [DbField("xRawDialSuffix")]
        public string RawDialSuffix
        {
            get { return _RawDialSuffix; }
            set { _RawDialSuffix = value; }
        }
    }
}
