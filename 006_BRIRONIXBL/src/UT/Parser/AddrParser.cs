using System.Text.RegularExpressions;

namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// Base of the address parsers. A parser reads one address as typed or as stored and gives
    /// its canonical form (what is stored and sent to) and its display form (what is shown).
    /// An address that fails to parse keeps the trimmed input in both forms, with IsValid false
    /// and the reason in ErrorInfo.
    /// </summary>
    public abstract class AddrParser
    {
        #region Property

        public bool IsValid
        {
            get { return _IsValid; }
        }

        public string CanonicalAddr
        {
            get { return _CanonicalAddr; }
        }

        public string DisplayAddr
        {
            get { return _DisplayAddr; }
        }

        public string ErrorInfo
        {
            get { return _ErrorInfo; }
        }

        #endregion

        #region Field

        protected string _Address = string.Empty;
        protected string _CanonicalAddr = string.Empty;
        protected string _DisplayAddr = string.Empty;
        protected string _ErrorInfo = string.Empty;
        protected bool _IsValid = false;

        /// <summary>
        /// A file format tag closing a canonical address, e.g. "john@example.com[PDF]".
        /// </summary>
        private static readonly Regex _FormatTag = new Regex(@"\[\s*([A-Za-z0-9]+)\s*\]\s*$");

        #endregion

        #region Constructor

        protected AddrParser(string address)
        {
            _Address = address == null ? string.Empty : address.Trim();
            _CanonicalAddr = _Address;
            _DisplayAddr = _Address;
        }

        #endregion

        #region Private/Protected Method

        protected void SetError(string errorInfo)
        {
            _IsValid = false;
            _ErrorInfo = errorInfo;
        }

        /// <summary>
        /// Splits a closing format tag off the address: "a@b.com[pdf]" gives "a@b.com" and
        /// "PDF". The format is empty when the address carries no tag.
        /// </summary>
        protected static string TakeFormat(string address, out string format)
        {
            format = string.Empty;
            Match m = _FormatTag.Match(address);
            if (!m.Success)
            {
                return address;
            }
            format = m.Groups[1].Value.ToUpperInvariant();
            return address.Substring(0, m.Index).Trim();
        }

        #endregion
    }
}
