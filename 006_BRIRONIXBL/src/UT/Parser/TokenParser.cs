namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// One token as written between the delimiters of a template, without them:
    /// "NAME", "NAME|format" or "NAME#index|format", e.g. "MESSAGE.XSACT.CR_DATE|dd/MM/yyyy" or
    /// "MESSAGE.XSACT.LIST#2". The index picks one part of a value made of several parts joined
    /// by TokenSeparator; with no index the whole value is kept.
    /// </summary>
    public class TokenParser
    {
        #region Property

        public string TokenName
        {
            get { return _TokenName; }
        }

        public string TokenFormat
        {
            get { return _TokenFormat; }
        }

        public string TokenIndex
        {
            get { return _TokenIndex; }
        }

        public string TokenSeparator
        {
            get { return _TokenSeparator; }
        }

        #endregion

        #region Field

        private string _TokenName = string.Empty;
        private string _TokenFormat = string.Empty;
        private string _TokenIndex = string.Empty;
        private string _TokenSeparator = "||";

        #endregion

        #region Constructor

        public TokenParser(string tokenID)
        {
            string token = tokenID == null ? string.Empty : tokenID.Trim();

            int bar = token.IndexOf('|');
            if (bar >= 0)
            {
                _TokenFormat = token.Substring(bar + 1).Trim();
                token = token.Substring(0, bar).Trim();
            }

            int hash = token.IndexOf('#');
            if (hash >= 0)
            {
                _TokenIndex = token.Substring(hash + 1).Trim();
                token = token.Substring(0, hash).Trim();
            }

            _TokenName = token;
        }

        #endregion
    }
}
