using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace BRIRONIX.BL.UT.Parser
{
    /// <summary>
    /// A route-by string: conditions "$$TOKEN$$ = expression" joined by AND or OR, e.g.
    /// "$$MESSAGE.XSACT.BARCODE$$ = 12* OR $$MESSAGE.XSACT.XMIT.PORT_NO$$ = &gt;3". Each condition
    /// becomes a rule holding the token's value (from the token list, keyed "$$TOKEN$$"), the
    /// expression as an anchored pattern ('*' any text, '?' one character; "&gt;n" and "&lt;n"
    /// keep their number) and the operator joining it to the next rule.
    /// </summary>
    public class RouteParser
    {
        /// <summary>
        /// One condition of a route-by string.
        /// </summary>
        public class RouteRule
        {
            public string TokenName { get; set; }
            public string TokenValue { get; set; }
            public string TokenPattern { get; set; }
            public string TokenOperator { get; set; }
        }

        #region Property

        public List<RouteRule> RouteRules
        {
            get { return _RouteRules; }
        }

        #endregion

        #region Field

        private List<RouteRule> _RouteRules = new List<RouteRule>();

        private static readonly Regex _Operator = new Regex(@"\s+(AND|OR)\s+", RegexOptions.IgnoreCase);

        #endregion

        #region Constructor

        public RouteParser(string routeByStr, NameValueCollection tokenList)
        {
            // Split keeps the captured operators, so the parts alternate condition, operator, ...
            string[] parts = _Operator.Split(routeByStr == null ? string.Empty : routeByStr.Trim());
            for (int i = 0; i < parts.Length; i += 2)
            {
                int eq = parts[i].IndexOf('=');
                if (eq < 0)
                {
                    continue;
                }

                string name = parts[i].Substring(0, eq).Trim();
                string expr = parts[i].Substring(eq + 1).Trim();
                _RouteRules.Add(new RouteRule
                {
                    TokenName = name,
                    TokenValue = tokenList == null ? string.Empty : (tokenList[name] ?? string.Empty).Trim(),
                    TokenPattern = string.Format("^{0}$", Regex.Escape(expr).Replace(@"\*", ".*").Replace(@"\?", ".")),
                    TokenOperator = i + 1 < parts.Length ? parts[i + 1].ToUpperInvariant() : string.Empty
                });
            }
        }

        #endregion
    }
}
