using System.Text.RegularExpressions;

namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// An e-mail address, optionally with the file format its attachments are sent in. The
    /// canonical form is the address with its domain in lower case, followed by the format as
    /// "[PDF]" when one is known; the display form is the address alone, as typed. Accepts
    /// "john@example.com", "John &lt;john@example.com&gt;" and a canonical "john@example.com[TIF]".
    /// </summary>
    public class EmailParser : AddrParser
    {
        #region Property

        /// <summary>
        /// The bare address to send to, without name or format.
        /// </summary>
        public string Email
        {
            get { return _Email; }
        }

        /// <summary>
        /// Upper-case format name ("TIF", "PDF" ...): the address's own tag, else the format given
        /// to the constructor, else TIF.
        /// </summary>
        public string FileFormat
        {
            get { return _FileFormat; }
        }

        #endregion

        #region Field

        public const string DefaultFormat = "TIF";

        private string _Email = string.Empty;
        private string _FileFormat = DefaultFormat;

        private static readonly Regex _EmailPattern = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?(\.[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?)+$");

        #endregion

        #region Constructor

        public EmailParser(string address) : this(address, string.Empty) { }

        public EmailParser(string address, string format) : base(address)
        {
            Parse(format);
        }

        #endregion

        #region Private/Protected Method

        private void Parse(string format)
        {
            string tag;
            string email = TakeFormat(_Address, out tag);
            if (string.IsNullOrWhiteSpace(tag) && !string.IsNullOrWhiteSpace(format))
            {
                tag = format.Trim().ToUpperInvariant();
            }
            if (!string.IsNullOrEmpty(tag))
            {
                _FileFormat = tag;
            }

            // "Name <address>" keeps only the part in angle brackets.
            int open = email.LastIndexOf('<');
            if (open >= 0 && email.EndsWith(">"))
            {
                email = email.Substring(open + 1, email.Length - open - 2).Trim();
            }
            if (email.StartsWith("mailto:", System.StringComparison.OrdinalIgnoreCase))
            {
                email = email.Substring("mailto:".Length).Trim();
            }

            if (string.IsNullOrEmpty(email))
            {
                SetError("Email address is empty!");
                return;
            }
            if (!_EmailPattern.IsMatch(email))
            {
                SetError(string.Format("Invalid email address: {0}", email));
                return;
            }

            int at = email.LastIndexOf('@');
            _Email = email.Substring(0, at) + email.Substring(at).ToLowerInvariant();
            _DisplayAddr = email;
            _CanonicalAddr = string.IsNullOrEmpty(tag) ? _Email : string.Format("{0}[{1}]", _Email, tag);
            _IsValid = true;
        }

        #endregion
    }
}
