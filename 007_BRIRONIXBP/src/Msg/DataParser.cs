/*
 * Fills message tokens for one user and, optionally, one transaction. The constructor keys the
 * user's domain and user IDs, plus any transaction IDs, by token set. It then loads the user's
 * culture and time zone and wraps them all in a Token that both Parse overloads share.
 * Parse(string) swaps raw replacement pairs into the text and hands it to Merger. Parse(byte[])
 * builds a formatted token list and stamps it onto a PDF or DOCX cover page. Set ReplaceTokenList
 * and FileMergerType before parsing, since both overloads read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using BRIRONIX.Entity.Msg;
using BRIRONIX.BL;
using BRIRONIX.BL.UT.Merge;
using BRIRONIX.BL.UT.Enums;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Uti;
using BRIRONIX.BP.Object;
using BRIRONIX.DL.DC;
using BRIRONIX.DocumentFactory;

namespace BRIRONIX.BP.Msg
{
    internal class DataParser
    {
        private long _XsactID;
        private bool _IsNotify;
        private bool _IsMessage;
        private Transact _Xsact;
        private IDictionary _TokenSetValues = new Hashtable();
        private CultureInfo _Culture = new CultureInfo("en-US");
        private Token _Token;

        private FileMergeType _FileMergeType;

        public FileMergeType FileMergerType
        {
            get { return _FileMergeType; }
            set { _FileMergeType = value; }
        }


        /// <summary>
        /// Starts empty, so no replacement happens until the setter supplies pairs.
        /// </summary>
        private NameValueCollection _ReplaceTokenList = new NameValueCollection();

        public NameValueCollection ReplaceTokenList
        {
            set { _ReplaceTokenList = value; }
        }

        private DbConnectionString _ConnStr;

        public DataParser(User usr, Transact xsact, bool isNotify, string[] excludedTokens, DbConnectionString connStr)
        {
            this._ConnStr = connStr;
            this._Xsact = xsact;
            this._IsNotify = isNotify;

            // The config and user sets are always keyed; the three transaction sets are keyed only
            // when a transaction is given, so a null xsact leaves them out of the dictionary.
            _TokenSetValues.Add(TokenSet.CONFIG, usr.DomainID);
            _TokenSetValues.Add(TokenSet.USER, usr.UserID);

            if (_Xsact != null)
            {
                _TokenSetValues.Add(TokenSet.MESSAGE, _Xsact.MessageID);
                _TokenSetValues.Add(TokenSet.XSACT_INTR, _Xsact.TransactID);
                // For a notification the XSACT set points at the parent transaction, while
                // XSACT_INTR keeps the transaction's own ID.
                _TokenSetValues.Add(TokenSet.XSACT, isNotify ? _Xsact.ParentTransactID : _Xsact.TransactID);
            }

            _Culture = UserHelper.GetUserCulture(usr.UserID, _ConnStr);

            // FindSystemTimeZoneById throws when the configured CULTURE.TIME.ZONE value is not a
            // zone known to the system, so construction fails on a bad setting.
            _Token = new Token("$$", _TokenSetValues, _Culture, excludedTokens, TimeZoneInfo.FindSystemTimeZoneById(Retrieval.GetConfigValue(usr.UserID, "CULTURE.TIME.ZONE", connStr)));

        }

        public DataParser(User usr, Transact xsact, bool isNotify, DbConnectionString connStr)
            : this(usr, xsact, isNotify, new string[] { }, connStr)
        {

        }

        public string Parse(string input)
        {
            if (_ReplaceTokenList.Count > 0)
            {
                for (int i = 0; i < _ReplaceTokenList.Count; i++)
                {
                    // Pairs are applied in collection order to the raw text before merging, so a
                    // later pair also sees text produced by an earlier one. Keys and values are
                    // trimmed, and a key added twice yields its values joined by commas.
                    input = input.Replace(_ReplaceTokenList.GetKey(i).Trim(), _ReplaceTokenList.Get(i).Trim());
                }
            }

            string result = Merger.MergeInputs(input, _Token, _FileMergeType, this._ConnStr);

            return result;
        }

        public byte[] Parse(byte[] inputBytes)
        {
            byte[] outputBytes = null;
            // The list is read fresh for the current token-set values, and its keys carry no
            // delimiters, which is why the comparisons below strip $$.
            List<KeyValuePair<string, string>> tokenList = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetTokenList(_Token.Delimiter, _TokenSetValues);
            // The page-count token is dropped from the list. Find returns a default pair with a
            // null Key when nothing matches, hence the null check.
            KeyValuePair<string, string> pageCountPair = tokenList.Find(p => p.Key.Trim().ToUpperInvariant().Equals("$$MESSAGE.XSACT_PAGE_COUNT$$".Replace("$$", "").Trim().ToUpperInvariant()));
            if (pageCountPair.Key != null)
            {
                tokenList.Remove(pageCountPair);
            }

            if (_ReplaceTokenList.Count > 0)
            {
                for (int i = 0; i < _ReplaceTokenList.Count; i++)
                {
                    // Keys are compared without delimiters and without case. A match keeps the
                    // stored key but takes the new value, and a miss adds the replacement key
                    // without its delimiters.
                    KeyValuePair<string, string> pair = tokenList.Find(p => p.Key.Trim().ToUpperInvariant().Equals(_ReplaceTokenList.GetKey(i).Replace("$$", "").Trim().ToUpperInvariant()));

                    if (pair.Key == null)
                    {
                        tokenList.Add(new KeyValuePair<string, string>(_ReplaceTokenList.GetKey(i).Replace("$$", "").Trim(), _ReplaceTokenList.Get(i).Trim()));
                    }
                    else
                    {
                        tokenList.Remove(pair);
                        tokenList.Add(new KeyValuePair<string, string>(pair.Key.Trim(), _ReplaceTokenList.Get(i).Trim()));
                    }
                }
            }

            List<KeyValuePair<string, string>> fixedList = new List<KeyValuePair<string, string>>();
            foreach (KeyValuePair<string, string> pair in tokenList)
            {
                // Each value is formatted with the shared culture and time zone, using options
                // parsed from its own key.
                TokenParser fmt = new TokenParser(pair.Key);
                string fixedValue = Merger.FormatToken(pair.Value, _Token, fmt, this._ConnStr);
                fixedList.Add(new KeyValuePair<string, string>(pair.Key, fixedValue));
            }

            DocumentFactory.Helper helper = new DocumentFactory.Helper();
            bool fileError = false;
            if (_FileMergeType == FileMergeType.PDF)
            {
                List<KeyValuePair<string, string>> editedList = new List<KeyValuePair<string, string>>();
                foreach (var entry in fixedList)
                {
                    // The PDF helper gets keys wrapped back in $$ delimiters with trimmed values,
                    // while the DOCX helper receives the bare keys.
                    editedList.Add(new KeyValuePair<string, string>(string.Format("$${0}$$" , entry.Key.Trim()) , entry.Value.Trim()));
                }
                outputBytes = helper.PDFCoverPage(inputBytes, editedList, ref fileError);
            }
            else if(_FileMergeType == FileMergeType.DOCX)
            {
                outputBytes = helper.DOCXCoverPage(inputBytes, fixedList, ref fileError);
            }

            // For any merge type other than PDF or DOCX no helper runs and null is returned.
            return outputBytes;
        }
    }
}
