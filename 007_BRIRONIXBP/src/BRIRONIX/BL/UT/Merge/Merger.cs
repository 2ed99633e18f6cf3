/*
 * Expands $$-delimited tokens in template text into values fetched through a message retrieval
 * provider, and writes the result as HTML or plain text depending on FileMergeType. MergeInputs
 * walks the text from left to right. A plain token goes through GetTokenValue and then FormatData.
 * A [table:, [bullet: or [number: block found before the next token is handed to FormatTable or
 * FormatList, which resolve each inner token the same way and lay out rows split on "||".
 * HasMultiValues and MergeInputs share the per-thread prefixStr, so HasMultiValues must run just
 * before the block is cut out.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using log4net;

using BRIRONIX.BL.UT.Enums;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BP;
using BRIRONIX.BP.Object;
using BRIRONIX.BL;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Uti;
using BRIRONIX.Log;

namespace BRIRONIX.BL.UT.Merge
{
    /// <summary>
    /// Holds no state except the thread-static prefixStr; callers use MergeInputs, FormatToken or
    /// the public Format methods directly.
    /// </summary>
    class Merger
    {
        /// <summary>
        /// log4net logger used for debug traces of token values and delivery URLs; errors are also
        /// sent to LoggerManager with the connection string.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(Merger));

        #region Variable
        /// <summary>
        /// Block prefixes are matched in lower case against the text ahead of a token. When the
        /// text holds more than one, the order of this list decides which one wins, because
        /// HasMultiValues stops at the first list entry it finds, not at the first one in the text.
        /// </summary>
        private static string[] prefixList = new string[] { "[table:", "[bullet:", "[number:" };
        /// <summary>
        /// HasMultiValues writes this and the same MergeInputs loop pass reads it; ThreadStatic
        /// keeps merges on other threads from overwriting it between those two steps.
        /// </summary>
        [ThreadStatic]
        private static string prefixStr = string.Empty;
        #endregion

        #region Delivery
        /// <summary>
        /// Builds a Token with the "$$" delimiter, the user's culture from UserHelper and a rule
        /// set holding only the user ID, then delegates to the Token overload. tzi stays on the
        /// Token for the UTC conversion of date/time tokens.
        /// </summary>
        public static string MergeInputs(string input, long userID, FileMergeType fileMergeType, DbConnectionString connStr, TimeZoneInfo tzi)
        {
            const string delimiterToken = "$$";

            CultureInfo cultureInfo = UserHelper.GetUserCulture(userID, connStr);

            // Keyed by TokenSet constants; only USER is set here, as the decimal string of userID.
            IDictionary rules = new Hashtable();
            rules.Add(TokenSet.USER, userID.ToString());

            Token token = new Token(delimiterToken, rules, cultureInfo, tzi);

            return MergeInputs(input, token, fileMergeType, connStr);
        }

        /// <summary>
        /// Each loop pass appends the text before a token plus its expansion to strData and cuts
        /// inputText down to what follows. Example "Hi $$USER.NAME$$!": start is 3, end is
        /// IndexOf("$$", 5) = 14, and the key is Substring(5, 9) = "USER.NAME". "Hi " plus the
        /// value is appended and inputText becomes "!", which the next pass appends as is.
        /// </summary>
        public static string MergeInputs(string inputText, Token token, FileMergeType fileMergeType, DbConnectionString connStr)
        {
            string retVal = string.Empty;

            try
            {
                string strDelimiterToken = token.Delimiter;
                StringBuilder strData = new StringBuilder();

                while (true)
                {
                    int startDelimIndex = inputText.IndexOf(strDelimiterToken);
                    // No further token, so the rest of the text is copied unchanged.
                    if (startDelimIndex < 0)
                    {
                        strData.Append(inputText);
                        break;
                    }

                    // The search for the closing delimiter starts just past the opening one, so
                    // "$$$$" yields an empty key instead of matching itself. An opening delimiter
                    // with no partner leaves the remaining text, delimiter included, as literal
                    // output.
                    int endDelimIndex = inputText.IndexOf(strDelimiterToken.Trim(), startDelimIndex + strDelimiterToken.Trim().Length);
                    if (endDelimIndex < 0)
                    {
                        strData.Append(inputText);
                        break;
                    }

                    // A block prefix anywhere before this token switches to block mode: the region
                    // from the prefix to the next "]" is formatted as a whole, so FormatTable or
                    // FormatList resolves the tokens inside it.
                    if (HasMultiValues(inputText, startDelimIndex))
                    {
                        // Both indexes are recomputed from the prefix: the start moves back to the
                        // prefix itself and the end becomes the first "]" after it. Without a "]",
                        // IndexOf returns -1, Substring throws, and the exception leaves
                        // MergeInputs.
                        startDelimIndex = inputText.IndexOf(prefixStr, StringComparison.OrdinalIgnoreCase);
                        endDelimIndex = inputText.IndexOf("]", startDelimIndex);

                        // Drops the prefix and the closing bracket, e.g. "[bullet: $$A$$, $$B$$]"
                        // gives "$$A$$, $$B$$".
                        string multiValuesStr = inputText.Substring(startDelimIndex, endDelimIndex - startDelimIndex).Remove(0, prefixStr.Length).Trim();
                        string dataProcessed = multiValuesStr;

                        switch (prefixStr.ToLowerInvariant().Trim())
                        {
                            case "[table:":
                                dataProcessed = FormatTable(multiValuesStr, strDelimiterToken, token, fileMergeType, connStr);
                                break;
                            case "[bullet:":
                                dataProcessed = FormatList(true, multiValuesStr, strDelimiterToken, token, fileMergeType, connStr);
                                break;
                            case "[number:":
                                dataProcessed = FormatList(false, multiValuesStr, strDelimiterToken, token, fileMergeType, connStr);
                                break;
                            // Not reached for prefixList entries; it would emit the inner text
                            // unchanged.
                            default:
                                break;
                        }

                        // The first occurrence of the prefix lies before the first delimiter, so
                        // the text ahead of it holds no token and is appended verbatim; cutting at
                        // endDelimIndex + 1 skips the "]".
                        strData.Append(inputText.Substring(0, startDelimIndex) + dataProcessed);
                        inputText = inputText.Substring(endDelimIndex + 1);
                    }
                    else
                    {
                        // The key is the text strictly between the two delimiters, untrimmed;
                        // TokenParser in GetTokenValue receives it as is.
                        string keyToken = inputText.Substring(startDelimIndex + strDelimiterToken.Trim().Length,
                            endDelimIndex - startDelimIndex - strDelimiterToken.Trim().Length);

                        strData.Append(inputText.Substring(0, startDelimIndex) + FormatData(fileMergeType, GetTokenValue(keyToken, token, connStr)));
                        inputText = inputText.Substring(endDelimIndex + strDelimiterToken.Trim().Length);
                    }
                }

                retVal = strData.ToString();
            }
            catch (Exception ex)
            {
                // Any failure in the loop or its helpers reaches the caller, and the partly built
                // text is discarded.
                throw ex;
            }

            return retVal;
        }

        /// <summary>
        /// Builds a bulleted or numbered list from "$$A$$sep$$B$$sep...". Splitting on the
        /// delimiter puts token keys at odd indexes and the separator after each key at the next
        /// even index; text before the first delimiter is ignored. Each value is split on "||" into
        /// rows, and row j joins row j of every value, each followed by its own separator.
        /// </summary>
        public static string FormatList(bool bulletList, string multiValuesStr, string delimiterToken, Token token, FileMergeType fileMergeType, DbConnectionString connStr)
        {
            StringBuilder listStr = new StringBuilder();

            string[] listData = multiValuesStr.Split(new string[] { delimiterToken }, StringSplitOptions.None);
            // For "$$A$$, $$B$$" the split is ["", "A", ", ", "B", ""], length 5, so both arrays
            // get (5-1)/2 = 2 slots, and separator[1] is empty because nothing follows B.
            string[] listProcessed = new string[(listData.Length - 1) / 2];
            string[] separator = new string[(listData.Length - 1) / 2];

            int index = 0;
            bool isCondition = false;

            for (int i = 0; i < listData.Length; i++)
            {
                if (i != 0)
                {
                    // An even index is the separator after the value just stored, so the slot
                    // index advances only here, which pairs listProcessed[k] with separator[k].
                    if (i % 2 == 0)
                    {
                        isCondition = true;
                        // Trim drops surrounding spaces, so ", " becomes "," and neighbouring
                        // values are joined with no space.
                        separator[index] = listData[i].Trim();
                    }
                    else
                    {
                        isCondition = false;
                        listProcessed[index] = FormatData(fileMergeType, GetTokenValue(listData[i].Trim(), token, connStr));
                    }

                    if (isCondition)
                    {
                        index++;
                    }
                }
            }

            string[] listRowsData = null;
            for (int i = 0; i < listProcessed.Length; i++)
            {
                string[] listUIRows = listProcessed[i].Split(new string[] { "||" }, StringSplitOptions.None);

                // The first value fixes the row count. Later values with more "||" parts lose the
                // extras; shorter ones add empty strings but still append their separator.
                // Example: A = "x||y" and B = "1||2" with separators "," and "" give the rows
                // "x,1" and "y,2".
                if (i == 0)
                {
                    listRowsData = new string[listUIRows.Length];
                }

                for (int j = 0; j < listRowsData.Length; j++)
                {
                    listRowsData[j] = string.Format("{0}{1}{2}", listRowsData[j], j < listUIRows.Length ? listUIRows[j].Trim() : string.Empty, separator[i]);
                }
            }

            // HTML yields a ul or ol with one li per row; other types emit "* row" or "1. row"
            // lines followed by a blank line.
            if (fileMergeType == FileMergeType.HTML)
            {
                listStr.Append(bulletList ? "<ul>" : "<ol>");
                foreach (string rowData in listRowsData)
                {
                    listStr.AppendFormat("<li>{0}</li>", rowData.Trim());
                }
                listStr.Append(bulletList ? "</ul>" : "</ol>");
            }
            else
            {
                index = 1;
                foreach (string rowData in listRowsData)
                {
                    listStr.AppendFormat("{0} {1}", bulletList ? "*" : string.Format("{0}.", index.ToString()), rowData.Trim());
                    listStr.AppendLine();
                    index++;
                }
                listStr.AppendLine();
            }

            return listStr.ToString();
        }

        /// <summary>
        /// Builds a table from comma-separated column definitions, each either "Header=$$KEY$$" or
        /// just "$$KEY$$". The delimiter is stripped before lookup, and each column value is split
        /// on "||" into rows. Example: "Name=$$A$$, Age=$$B$$" with A = "x||y" and B = "1" gives
        /// the headers Name and Age and the rows (x, 1) and (y, empty).
        /// </summary>
        public static string FormatTable(string multiValuesStr, string delimiterToken, Token token, FileMergeType fileMergeType, DbConnectionString connStr)
        {
            StringBuilder tblStr = new StringBuilder();

            string[] tblDef = multiValuesStr.Split(new char[] { ',' });
            string[] header = new string[tblDef.Length];
            string[] columnValues = new string[tblDef.Length];

            // An "=" anywhere turns on the header row, so a column defined without one prints an
            // empty header cell.
            bool hasHeaderDef = multiValuesStr.Contains("=");

            for (int i = 0; i < tblDef.Length; i++)
            {
                // A piece with more than one "=" is not split: its header stays empty and the
                // whole piece, header text included, is looked up as the key.
                string[] tblMapToken = tblDef[i].Split(new char[] { '=' });

                header[i] = tblMapToken.Length == 2 ? tblMapToken[0].Trim() : string.Empty;
                string tokenVal = tblMapToken.Length == 2 ? tblMapToken[1].Trim() : tblDef[i].Trim();

                columnValues[i] = FormatData(fileMergeType, GetTokenValue(tokenVal.Replace(delimiterToken, "").Trim(), token, connStr));
            }

            string[,] tblData = null;
            for (int i = 0; i < columnValues.Length; i++)
            {
                string[] tblUIRows = columnValues[i].Trim().Split(new string[] { "||" }, StringSplitOptions.None);
                // Rows are sized once, on the first column, as the largest "||" part count over
                // all columns, so shorter columns are padded with empty cells instead of losing
                // rows.
                if (i == 0)
                {
                    int maxRows = 0;
                    foreach (string colData in columnValues)
                    {
                        maxRows = Math.Max(maxRows, colData.Trim().Split(new string[] { "||" }, StringSplitOptions.None).Length);
                    }
                    tblData = new string[maxRows, columnValues.Length];
                }

                for (int j = 0; j < tblData.GetLength(0); j++)
                {
                    tblData[j, i] = j < tblUIRows.Length ? tblUIRows[j].Trim() : string.Empty;
                }
            }

            // HTML output uses inline one-pixel black borders; the plain-text form writes
            // pipe-delimited lines, header first, then a blank line.
            if (fileMergeType == FileMergeType.HTML)
            {
                tblStr.Append("<table style=\"border:1px solid black; border-collapse:collapse; width:100%\">");

                if (hasHeaderDef)
                {
                    tblStr.Append("<tr>");
                    foreach (string headCell in header)
                    {
                        tblStr.AppendFormat("<th style=\"border:1px solid black\">{0}</th>", headCell.Trim());
                    }
                    tblStr.Append("</tr>");
                }

                for (int i = 0; i < tblData.GetLength(0); i++)
                {
                    tblStr.Append("<tr>");
                    for (int j = 0; j < tblData.GetLength(1); j++)
                    {
                        tblStr.AppendFormat("<td style=\"border:1px solid black\">{0}</td>", tblData[i, j].Trim());
                    }
                    tblStr.Append("</tr>");
                }

                tblStr.Append("</table>");
            }
            else
            {
                //print hearders
                if (hasHeaderDef)
                {
                    foreach (string headCell in header)
                    {
                        tblStr.AppendFormat("|{0}", headCell.Trim());
                    }
                    tblStr.Append("|");
                    tblStr.AppendLine();
                }

                //print rows
                for (int i = 0; i < tblData.GetLength(0); i++)
                {
                    for (int j = 0; j < tblData.GetLength(1); j++)
                    {
                        tblStr.AppendFormat("|{0}", tblData[i, j].Trim());
                    }
                    tblStr.Append("|");
                    tblStr.AppendLine();
                }
                tblStr.AppendLine();
            }

            return tblStr.ToString();
        }

        /// <summary>
        /// Returns true when any prefixList entry occurs, case-insensitively, in the text before
        /// the given token; it also stores the first matching entry, in list order, in prefixStr
        /// for MergeInputs.
        /// </summary>
        private static bool HasMultiValues(string inputText, int startDelimIndex)
        {
            bool retVal = false;

            foreach (string prefix in prefixList)
            {
                retVal = inputText.Substring(0, startDelimIndex).ToLowerInvariant().Contains(prefix.Trim());
                if (retVal)
                {
                    prefixStr = prefix;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// TokenParser splits tokenID into a name, an optional separator and index, and an optional
        /// format, and the ProviderBL provider returns the raw value for the name. Empty or
        /// whitespace values skip all post-processing. Any exception is logged and the value
        /// obtained so far is returned, so a failed lookup merges as empty text instead of stopping
        /// the merge.
        /// </summary>
        private static string GetTokenValue(string tokenID, Token token, DbConnectionString connStr)
        {
            string retVal = string.Empty;

            try
            {
                TokenParser parser = new TokenParser(tokenID);

                retVal = ProviderBL.CreateMsgRetrProvider(connStr).GetTokenValue(parser.TokenName.Trim(), token.Delimiter, token.TokenSetValues);

                if (!string.IsNullOrWhiteSpace(retVal))
                {
                    // For multi-part values, with a separator of "|" and index "1", "a|b|c"
                    // becomes "b"; a non-numeric or out-of-range index keeps the whole value.
                    if (retVal.Trim().Contains(parser.TokenSeparator))
                    {
                        string[] valList = retVal.Split(new string[] { parser.TokenSeparator }, StringSplitOptions.None);
                        int idx = 0;
                        if (!int.TryParse(parser.TokenIndex, out idx))
                        {
                            idx = -1;
                        }

                        if (valList.Length > 0 && idx < valList.Length && idx >= 0)
                        {
                            retVal = valList[idx].Trim();
                        }
                    }

                    bool isConvertable = true;
                    // A name that matches an excluded token (delimiters stripped, case ignored) is
                    // replaced by that entry's own text, e.g. "$$X$$". It then passes through the
                    // merge unexpanded and skips date and URL handling.
                    foreach (string token2Ignore in token.ExcludedTokens)
                    {
                        if (parser.TokenName.ToUpperInvariant().Trim().Equals(token2Ignore.Replace(token.Delimiter.Trim(), string.Empty).Trim().ToUpperInvariant()))
                        {
                            retVal = token2Ignore.Trim();
                            isConvertable = false;
                            break;
                        }
                    }

                    log.DebugFormat("[GetTokenValue|405]{0} | {1}", retVal, isConvertable);

                    if (isConvertable)
                    {
                        foreach (string dateTimeToken in token.DateTimeTokens)
                        {
                            if (parser.TokenName.Trim().Equals(dateTimeToken.Trim()))
                            {
                                try
                                {
                                    // Values ending in A or P get an M appended, so "10:30 P"
                                    // parses as "10:30 PM"; the parsed time is treated as UTC and
                                    // shifted into the Token's time zone.
                                    if (retVal.ToUpperInvariant().Trim().EndsWith("A") || retVal.ToUpperInvariant().Trim().EndsWith("P"))
                                    {
                                        retVal = string.Format("{0}M", retVal);
                                    }

                                    DateTime time = TimeZoneInfo.ConvertTimeFromUtc(Convert.ToDateTime(retVal), token.TimezoneInfo);
                                    // An explicit format wins. Otherwise the culture's first
                                    // short-date and long-time patterns are used, and DATE_TIME is
                                    // tested before DATE and TIME because it contains both. A name
                                    // with none of these keeps the string it was parsed from.
                                    if (!string.IsNullOrWhiteSpace(parser.TokenFormat))
                                    {
                                        retVal = time.ToString(parser.TokenFormat, token.Culture);
                                    }
                                    else
                                    {
                                        string datePattern = token.Culture.DateTimeFormat.GetAllDateTimePatterns('d')[0];
                                        string timePattern = token.Culture.DateTimeFormat.GetAllDateTimePatterns('T')[0];

                                        if (parser.TokenName.ToUpperInvariant().Contains("DATE_TIME"))
                                        {
                                            retVal = time.ToString(string.Format("{0} {1}", datePattern, timePattern), token.Culture);
                                        }
                                        else if (parser.TokenName.ToUpperInvariant().Contains("DATE"))
                                        {
                                            retVal = time.ToString(datePattern, token.Culture);
                                        }
                                        else if (parser.TokenName.ToUpperInvariant().Contains("TIME"))
                                        {
                                            retVal = time.ToString(timePattern, token.Culture);
                                        }
                                    }

                                    break;
                                }
                                catch (Exception ex)
                                {
                                    // A value that Convert.ToDateTime cannot parse is logged and
                                    // kept as fetched, plus any appended M.
                                    LoggerManager.LogError(connStr, ex, ErrorGroup.BL, ErrorLevel.Error);
                                    break;
                                }
                            }
                        }

                        // After date handling, this token's value is replaced by an encoded
                        // delivery page URL built from it.
                        if (parser.TokenName.Equals("$$MESSAGE.DELIVERYPAGE.URL$$".Replace("$$", "")))
                        {
                            retVal = GetDeliveryPageUrl(parser, retVal);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                LoggerManager.LogError(connStr, error, ErrorGroup.BP, ErrorLevel.Error);
                log.ErrorFormat("[GetTokenValue|450]Error: {0}", error.ToString());
            }

            // The final value has each doubled single quote collapsed by ReplaceQuote.
            return ReplaceQuote(retVal);
        }

        /// <summary>
        /// Reads page and width options from the token format, e.g. "page=2&amp;width=500". Keys
        /// are matched case-insensitively, the defaults are 0 and 300, and later pairs override
        /// earlier ones. The string "id=value&amp;page=2&amp;width=500" goes through
        /// DbUtil.EncryptPassword and URL encoding into the data parameter. An option named page or
        /// width that has no "=" throws IndexOutOfRangeException, which GetTokenValue catches and
        /// logs.
        /// </summary>
        private static string GetDeliveryPageUrl(TokenParser parser, string tokenVal)
        {
            string page = "0";
            string width = "300";
            log.DebugFormat("[GetDeliveryPageUrl]Before parsed: {0}", tokenVal);

            if (!string.IsNullOrWhiteSpace(parser.TokenFormat))
            {
                string[] formats = parser.TokenFormat.Split(new char[] { '&' });
                if (formats.Length > 0)
                {
                    foreach (string format in formats)
                    {
                        string[] subFormats = format.Split(new char[] { '=' });
                        if (subFormats.Length > 0)
                        {
                            if (subFormats[0].Trim().ToLowerInvariant().Equals("page"))
                            {
                                page = subFormats[1].Trim();
                            }
                            else if (subFormats[0].Trim().ToLowerInvariant().Equals("width"))
                            {
                                width = subFormats[1].Trim();
                            }
                        }
                    }
                }
            }

            string text = string.Format("id={0}&page={1}&width={2}", tokenVal, page, width);

            string retVal = string.Format("deliverypage.aspx?data={0}", System.Web.HttpUtility.UrlEncode(DbUtil.EncryptPassword(text)));

            log.DebugFormat("[GetDeliveryPageUrl]After parsed: {0}", retVal);

            return retVal;
        }

        /// <summary>
        /// Applies the same index, exclusion and date/time steps as GetTokenValue to a value the
        /// caller already has, with no provider lookup and no delivery page handling. Unlike
        /// GetTokenValue, the excluded-token swap also applies to an empty value, and a null
        /// tokenVal throws on Trim because nothing here catches it.
        /// </summary>
        public static string FormatToken(string tokenVal, Token token, TokenParser parser, DbConnectionString connStr)
        {
            if (tokenVal.Trim().Contains(parser.TokenSeparator))
            {
                string[] valList = tokenVal.Split(new string[] { parser.TokenSeparator }, StringSplitOptions.None);
                int idx = 0;
                if (!int.TryParse(parser.TokenIndex, out idx))
                {
                    idx = -1;
                }

                if (valList.Length > 0 && idx < valList.Length && idx >= 0)
                {
                    tokenVal = valList[idx].Trim();
                }
            }

            bool isConvertable = true;
            foreach (string token2Ignore in token.ExcludedTokens)
            {
                if (parser.TokenName.ToUpperInvariant().Trim().Equals(token2Ignore.Replace(token.Delimiter.Trim(), string.Empty).Trim().ToUpperInvariant()))
                {
                    tokenVal = token2Ignore.Trim();
                    isConvertable = false;
                    break;
                }
            }

            // Date conversion runs only for a non-empty value that is not excluded; the first
            // matching name ends the loop whether parsing succeeds or not.
            if (isConvertable && !string.IsNullOrWhiteSpace(tokenVal))
            {
                foreach (string dateTimeToken in token.DateTimeTokens)
                {
                    if (parser.TokenName.Trim().Equals(dateTimeToken.Trim()))
                    {
                        try
                        {
                            if (tokenVal.ToUpperInvariant().Trim().EndsWith("A") || tokenVal.ToUpperInvariant().Trim().EndsWith("P"))
                            {
                                tokenVal = string.Format("{0}M", tokenVal);
                            }

                            DateTime time = TimeZoneInfo.ConvertTimeFromUtc(Convert.ToDateTime(tokenVal), token.TimezoneInfo);
                            if (!string.IsNullOrWhiteSpace(parser.TokenFormat))
                            {
                                tokenVal = time.ToString(parser.TokenFormat, token.Culture);
                            }
                            else
                            {
                                string datePattern = token.Culture.DateTimeFormat.GetAllDateTimePatterns('d')[0];
                                string timePattern = token.Culture.DateTimeFormat.GetAllDateTimePatterns('T')[0];

                                if (parser.TokenName.ToUpperInvariant().Contains("DATE_TIME"))
                                {
                                    tokenVal = time.ToString(string.Format("{0} {1}", datePattern, timePattern), token.Culture);
                                }
                                else if (parser.TokenName.ToUpperInvariant().Contains("DATE"))
                                {
                                    tokenVal = time.ToString(datePattern, token.Culture);
                                }
                                else if (parser.TokenName.ToUpperInvariant().Contains("TIME"))
                                {
                                    tokenVal = time.ToString(timePattern, token.Culture);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LoggerManager.LogError(connStr, ex, ErrorGroup.BL, ErrorLevel.Error);
                        }

                        break;
                    }
                }
            }

            return ReplaceQuote(tokenVal);
        }

        /// <summary>
        /// For HTML only, adds a UTF-8 meta tag after any "&lt;html&gt;", decodes &amp;amp;,
        /// &amp;#32;, &amp;lt; and &amp;gt; in that order, then turns line breaks into &lt;br/&gt;.
        /// Because &amp;amp; is decoded first, "&amp;amp;lt;" ends up as "&lt;"; CRLF is replaced
        /// before a lone LF, so each CRLF gives one &lt;br/&gt;. Other types return the data
        /// untouched.
        /// </summary>
        private static string FormatData(FileMergeType type, string data)
        {
            string retVal = data;
            if (type == FileMergeType.HTML)
            {
                retVal = retVal.Replace("<html>", "<html><meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"/>").Trim();
                retVal = retVal.Replace("&amp;", "&").Replace("&#32;", " ").Replace("&lt;", "<").Replace("&gt;", ">").Replace("\r\n", "<br/>").Replace("\n", "<br/>").Trim();
            }

            return retVal;
        }

        /// <summary>
        /// Null or empty input is returned as is; otherwise each pair of adjacent single quotes
        /// becomes one, e.g. "it''s" becomes "it's".
        /// </summary>
        private static string ReplaceQuote(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            return input.Replace("''", "'");
        }
        #endregion
    }
}
