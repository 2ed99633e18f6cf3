using System.Text;
using System.Text.RegularExpressions;

namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// A fax or phone number in international form, e.g. "+65 6123 4567", "+1 (555) 123-4567"
    /// or "+1 555 123 4567;22". The canonical form is "+" with the digits only (country code
    /// without spaces, dashes or brackets) and the extension, "+15551234567;22"; the display form
    /// is the number as typed with its spacing tidied. A number without "+" is taken as all
    /// digits, country code included, and has no CountryCode.
    /// </summary>
    public class TelcoParser : AddrParser
    {
        #region Property

        /// <summary>
        /// The digits of the number, country and area code included, without "+" or extension.
        /// </summary>
        public string CleansedAddr
        {
            get { return _CleansedAddr; }
        }

        /// <summary>
        /// The E.164 country code of a "+" number, e.g. "65" for "+65 6123 4567"; empty when the
        /// number has no "+".
        /// </summary>
        public string CountryCode
        {
            get { return _CountryCode; }
        }

        /// <summary>
        /// The extension with its separator, e.g. ";22"; empty when there is none.
        /// </summary>
        public string Extension
        {
            get { return _Extension; }
        }

        #endregion

        #region Field

        /// <summary>
        /// E.164 allows at most 15 digits.
        /// </summary>
        private const int MinDigits = 3;
        private const int MaxDigits = 15;

        /// <summary>
        /// The extension separators the dialing rules know: i, I, ';', ':', ',' and '&amp;'.
        /// </summary>
        private static readonly char[] _ExtSeparators = new char[] { 'i', 'I', ';', ':', ',', '&' };
        private static readonly Regex _NumberPattern = new Regex(@"^\+?[0-9 ().\-/]+$");
        /// <summary>
        /// The two-digit E.164 country codes; 1 and 7 stand alone and every other code has three
        /// digits, so the code of a "+" number is found from its first digits.
        /// </summary>
        private const string TwoDigitCodes = "20 27 30 31 32 33 34 36 39 40 41 43 44 45 46 47 48 49 51 52 53 54 55 56 57 58 60 61 62 63 64 65 66 81 82 84 86 90 91 92 93 94 95 98";

        private string _CleansedAddr = string.Empty;
        private string _CountryCode = string.Empty;
        private string _Extension = string.Empty;

        #endregion

        #region Constructor

        public TelcoParser(string address) : base(address)
        {
            Parse();
        }

        #endregion

        #region Private/Protected Method

        private void Parse()
        {
            string number = _Address;
            int extPos = number.IndexOfAny(_ExtSeparators);
            if (extPos >= 0)
            {
                _Extension = Regex.Replace(number.Substring(extPos), @"\s", string.Empty);
                number = number.Substring(0, extPos).Trim();
            }

            if (string.IsNullOrEmpty(number))
            {
                SetError("Number is empty!");
                return;
            }
            if (!_NumberPattern.IsMatch(number) || number.IndexOf('(') != number.LastIndexOf('(') || number.IndexOf('(') > number.IndexOf(')'))
            {
                SetError(string.Format("Invalid number: {0}", _Address));
                return;
            }
            if (_Extension.Length > 1 && !Regex.IsMatch(_Extension.Substring(1), @"^[0-9*#]+$"))
            {
                SetError(string.Format("Invalid extension: {0}", _Extension));
                return;
            }

            StringBuilder digits = new StringBuilder();
            foreach (char c in number)
            {
                if (char.IsDigit(c)) { digits.Append(c); }
            }
            if (digits.Length < MinDigits || digits.Length > MaxDigits)
            {
                SetError(string.Format("A number has {0} to {1} digits: {2}", MinDigits, MaxDigits, _Address));
                return;
            }

            _CleansedAddr = digits.ToString();
            if (number.StartsWith("+"))
            {
                int ccLength = (_CleansedAddr[0] == '1' || _CleansedAddr[0] == '7') ? 1 : TwoDigitCodes.Contains(_CleansedAddr.Substring(0, 2)) ? 2 : 3;
                _CountryCode = _CleansedAddr.Substring(0, ccLength);
            }
            _CanonicalAddr = string.Format("{0}{1}{2}", number.StartsWith("+") ? "+" : string.Empty, _CleansedAddr, _Extension);
            _DisplayAddr = Regex.Replace(number, @"\s+", " ") + _Extension;
            _IsValid = true;
        }

        #endregion
    }
}
