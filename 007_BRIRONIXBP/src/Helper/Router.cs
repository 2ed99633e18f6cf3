/*
 * Selects inbound and outbound fax routes and builds the number to dial for an outbound device
 * port. GetIBRouteList resolves inbound token values (route digits, barcodes, Exchange recipient,
 * OCR text) into a name/value list, then returns the matching inbound routes that share one
 * priority. DoOBRouting either takes a preset port group or falls through to GetOBRoute, which
 * picks the first matching active route and load-balances device ports; it then writes the dial
 * string back to the transaction. Both directions share IsMatched for rule evaluation and
 * IsRestricted for day and time windows. GetDialString splits off extensions, applies custom
 * dialing-rule rows, chooses domestic or international affixes, and appends prefix, suffix and
 * extension in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.Caching;

using log4net;

using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.BL;
using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BL.Data;
using BRIRONIX.BP.Object;
using BRIRONIX.BL.UT.Enums;
using BRIRONIX.BL.UT.Merge;
using BRIRONIX.BL.IF.Data;

namespace BRIRONIX.BP.Helper
{
    /// <summary>
    /// Holds only the user id, culture and connection string. The user id feeds the time-zone,
    /// dial-rule and token-source lookups, so a Router built with the connection-string-only
    /// constructor reads them for user id 0.
    /// </summary>
    internal class Router
    {
        #region variable
        private static ILog log = LogManager.GetLogger(typeof(Router));
        private static readonly MemoryCache routeCache = MemoryCache.Default;

        private long _UserID = 0;
        private DbConnectionString _ConnStr = null;
        /// <summary>
        /// Culture name used to build the CultureInfo for token merging; an unknown name makes the
        /// CultureInfo constructor throw.
        /// </summary>
        private string _Culture = "en-US";
        #endregion variable

        public Router(long userID, string culture, DbConnectionString connStr)
        {
            _UserID = userID;
            _Culture = culture;
            _ConnStr = connStr;
        }

        /// <summary>
        /// Leaves _UserID at 0 and _Culture at en-US, so user-scoped configuration lookups run for
        /// user 0.
        /// </summary>
        public Router(DbConnectionString connStr)
        {
            _ConnStr = connStr;
        }

        #region inbound route
        /// <summary>
        /// 入口路由
        /// </summary>
        /// <param name="xsact">事務物件</param>
        /// <param name="bcList">已解條碼清單</param>
        /// <param name="loopbackChecking">迴路檢查</param>
        /// <param name="recvDate">接收時間</param>
        /// <param name="ocrResult">OCR結果</param>
        /// <returns>入口路由</returns>
        public List<IBRoute> GetIBRouteList(Transact xsact, List<BarCode> bcList, bool loopbackChecking, DateTime recvDate, NameValueCollection ocrResult)
        {
            log.Debug("[GetIBRouteList]Begin");
            List<IBRoute> rtnList = new List<IBRoute>();
            // Token values are resolved before routes are loaded. In loopback mode only
            // route-digit tokens survive, so only rules on them can match.
            NameValueCollection tokenList = GetIBTokenList(xsact, bcList, loopbackChecking, ocrResult); // inbound token list
            IFaxRetrieval dataFrBL = ProviderBL.CreateFaxRetrProvider(_ConnStr);
            
            log.Debug("[GetINboundRouteList]Begin");
            List<IBRoute> ibRouteList = dataFrBL.GetInboundRouteObjList(loopbackChecking);
            log.Debug("[GetINboundRouteList]End");
            log.DebugFormat("[GetIBRouteList]Total IBRoutes: {0}", ibRouteList.Count);

            // Priority of the first matched route; 0 means nothing has matched yet. Once set, the
            // loop stops at the first route of another priority, so the result holds the matches
            // sharing the first match's priority, in list order. Example: priorities 1,1,2 with
            // the first two matching returns both and stops at the third. A matched route with
            // priority 0 never arms the stop.
            int realGreatestPriority = 0;
            foreach (IBRoute ibRoute in ibRouteList)
            {
                bool isMatched = false;
                if (realGreatestPriority > 0 && realGreatestPriority != ibRoute.Priority)
                {
                    break;
                }

                // Restricted routes with a blank ValidDay are not time-checked and go straight to
                // matching.
                if (ibRoute.IsRestrict)
                {//受限
                    string validDay = ibRoute.ValidDay.Trim();
                    if (!string.IsNullOrWhiteSpace(validDay))
                    {
                        string validBeginTime = ibRoute.ValidBeginTime;
                        string validEndTime = ibRoute.ValidEndTime;
                        // IsRestricted returns true unless recvDate falls strictly inside the
                        // window on a listed day, so the route is skipped outside its window.
                        if (this.IsRestricted(validDay, validBeginTime, validEndTime, recvDate))
                        {
                            continue;
                        }
                    }
                }

                //路由字串
                string routeByStr = ibRoute.RouteByString.Trim();
                // A bare * matches every fax, even one with no token values.
                if (routeByStr.Equals("*"))
                {
                    isMatched = true;
                    realGreatestPriority = ibRoute.Priority;
                }
                else if (this.IsMatched(bcList.Count, routeByStr, tokenList))
                { //已辨別航道號碼條件
                    realGreatestPriority = ibRoute.Priority;
                    isMatched = true;
                }

                if (isMatched)
                {
                    rtnList.Add(ibRoute);
                }
            }
            log.Debug("[GetIBRouteList]End");
            return rtnList;
        }

        /// <summary>
        /// 入口內容路由字串來源
        /// </summary>
        /// <param name="xsact">事務物件</param>
        /// <param name="bcList">已解條碼清單</param>
        /// <param name="loopbackChecking">迴路檢查</param>
        /// <param name="ocrResult">OCR結果</param>
        /// <returns>入口內容字串清單</returns>
        private NameValueCollection GetIBTokenList(Transact xsact, List<BarCode> bcList, bool loopbackChecking, NameValueCollection ocrResult)
        {
            NameValueCollection nvcList = new NameValueCollection();
            IFaxRetrieval dataFrBL = ProviderBL.CreateFaxRetrProvider(_ConnStr);
            IDictionary ibTokenSrcList = dataFrBL.GetIBRouteTypeList();
            IDictionary nvc = new Hashtable();
            // The merge context holds only the transaction id, so $$ tokens resolve against that
            // transaction.
            nvc.Add(TokenSet.XSACT, xsact.TransactID.ToString());

            // The time-zone id comes from the user's CULTURE.TIME.ZONE setting;
            // FindSystemTimeZoneById throws if the id is not a known system zone.
            Token token = new Token("$$", nvc, new System.Globalization.CultureInfo(_Culture), TimeZoneInfo.FindSystemTimeZoneById(Retrieval.GetConfigValue(_UserID, "CULTURE.TIME.ZONE", _ConnStr)));
            foreach (DictionaryEntry de in ibTokenSrcList)
            {
                // Each source key is itself the token expression, and its merged text is the
                // default value stored under that key.
                string mergedToken = Merger.MergeInputs(de.Key.ToString().Trim(), token, FileMergeType.HTML, _ConnStr);
                string value = mergedToken;
                // Loopback checking keeps only keys whose name contains ROUTE_DIGITS; the others
                // are blanked here and dropped below.
                if (loopbackChecking)
                {
                    if (!de.Key.ToString().Trim().ToUpperInvariant().Contains("ROUTE_DIGITS"))
                    {
                        value = string.Empty;
                    }
                }
                else
                {
                    if (de.Key.ToString().Trim().ToUpperInvariant().Contains("BARCODE"))
                    {//條碼
                        if (bcList.Count > 0)
                        {
                            foreach (BarCode bc in bcList)
                            {
                                // Barcodes are appended to the merged text with | between values.
                                // Example: merged "" and barcodes A,B gives "A|B"; merged "X"
                                // gives "X|A|B".
                                value = string.Format("{0}{1}", string.IsNullOrWhiteSpace(value) ? string.Empty : string.Format("{0}|", value), bc.BarCodeValue);
                            }
                        }
                    }
                    else if (de.Key.ToString().Trim().ToUpperInvariant().Contains("MESSAGE.EXCH_UM_RECIPIENT"))
                    {//Exchange mail

                        // The merged recipient text is split on ';'. The first entry starting with
                        // msexchumfaxrecipient supplies the value: its second '='-separated
                        // segment, with a trailing '>' removed, %40 turned into @ and smtp:
                        // dropped. Without such an entry the merged text stays.
                        string[] arrRecipientLine = mergedToken.Split(';');
                        foreach (var line in arrRecipientLine)
                        {
                            if (line.Trim().ToLowerInvariant().StartsWith("msexchumfaxrecipient"))
                            {
                                value = line.Split('=')[1].TrimEnd('>').Trim().Replace("%40", "@").Replace("smtp:", string.Empty);
                                break;
                            }
                        }
                    }
                    else if (de.Key.ToString().Trim().ToUpperInvariant().Contains("OCR") && ocrResult != null)
                    {//OCR
                        StringBuilder sbOCRToken = new StringBuilder();
                        // OCR values are joined one per line in collection order; when ocrResult
                        // is null the merged text is kept.
                        for (int index = 0; index < ocrResult.Count; index++)
                        {
                            sbOCRToken.AppendLine(ocrResult.Get(index).Trim());
                        }
                        value = sbOCRToken.ToString();
                    }
                }

                // Blank values are dropped only in loopback mode; otherwise every key is added,
                // even when empty.
                if (loopbackChecking)//不處理迴路號碼
                {
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        continue;
                    }
                }
                nvcList.Add(de.Key.ToString().Trim(), value);
            }
            return nvcList;
        }
        #endregion inbound route

        #region outbound route
        /// <summary>
        /// 出口路由
        /// </summary>
        /// <param name="xsact">事務物件</param>
        /// <param name="msgBL">訊息物件</param>
        /// <param name="xmitID">傳送編號</param>
        /// <returns>出口路由</returns>
        public OBRoute DoOBRouting(ref Transact xsact, IMessageBL msgBL, long xmitID)
        {
            IFaxRetrieval dataFrBL = ProviderBL.CreateFaxRetrProvider(_ConnStr);
            // A preset agent row for the transaction supplies the attempt count and an optional
            // preset. Without one, the defaults (value -1, type 0) send routing through GetOBRoute
            // with attempt count 0.
            RouteResult presetAgent = dataFrBL.GetPresetAgentByXsact(xsact.TransactID);
            int currAttemptCount = 0;
            int presetValue = -1;
            int presetType = 0;

            if (null != presetAgent)
            {
                currAttemptCount = presetAgent.CurrAttemptCount;
                presetValue = presetAgent.PresetValue;
                presetType = presetAgent.PresetType;
            }     

            OBRoute obRoute = null;
            // Only a port-group preset is resolved here. A free port from the group becomes the
            // route with PORTGROUP as its assign method; if none is returned, presetValue is reset
            // so the normal route search runs.
            if (presetType == (int)LBType.PortGroup)
            {
                RouteResult lbPort = dataFrBL.GetLoadBalanceByChannelGrp(presetValue);
                if (null != lbPort && lbPort.AgentID > 0)
                {
                    obRoute = new OBRoute()
                    {
                        AgentID = lbPort.AgentID,
                        ServerIP = lbPort.ServerIP,
                        PortID = lbPort.PortNo,
                        PortAssignMethod = AssignMethod.PORTGROUP.ToString(),
                        BoardID = lbPort.BoardID
                    };
                }
                else
                {
                    presetValue = -1;
                }
            } 


            // A positive presetValue keeps the port-group result; otherwise routes are searched by
            // rule, and the attempt count drives retry overrides.
            obRoute = presetValue > 0 ? obRoute : this.GetOBRoute(xsact, currAttemptCount, xmitID);//以路由取得通道 ex. VFAX,PORT,557,EVEN,DIST

            //Support the specific route behaviors for overriding the priority
            if (obRoute != null)
            {
                // A route with an id may carry its own priority, which then replaces the message's
                // priority.
                if (obRoute.OBRouteID > 0)
                {
                    OBRoute routeObj = dataFrBL.GetOutboundRouteByID(obRoute.OBRouteID);
                    if (routeObj.OverridePriorityEnable)
                    {
                        msgBL.ResetPriority(xsact.MessageID, routeObj.Priority);
                    }
                }
                // Only device routes with a port get a dial string, and isRawFax is true for every
                // address type other than fax. Because xsact is passed by ref, the caller sees the
                // new FaxDialString, and it is stored only when non-empty.
                if (obRoute.ServerType == (int)ServerTypes.Device && obRoute.PortID > -1)
                {
                    //取得撥接號碼
                    xsact.FaxDialString = GetDialString(xsact.AddressTypeID == (int)AddressType.fax ? false : true,
                        xsact.CanonicalAddr, obRoute, xsact.DomainID);
                    if (!string.IsNullOrEmpty(xsact.FaxDialString))
                    {
                        //update fax_transaction's FaxDialString if xsact.CanonicalAddr contains an extension string
                        msgBL.UpdateDialString(xsact);
                    }                        
                }
            }
            return obRoute;
        }

        /// <summary>
        /// 撥接字串
        /// </summary>
        /// <param name="isRawFax">原始格式</param>
        /// <param name="routeDigits">欲撥字串</param>
        /// <param name="obRoute">出口路由</param>
        /// <param name="domainID">域名編號</param>
        /// <returns>撥接字串</returns>
        public string GetDialString(bool isRawFax, string routeDigits, OBRoute obRoute, long domainID)
        {
            IFaxRetrieval dataFrBL = ProviderBL.CreateFaxRetrProvider(_ConnStr);
            string dialString = routeDigits;
            string extension = string.Empty;
            // The dialing rule for the agent, board and port supplies the country and area codes,
            // plus the raw, custom, domestic and international affixes used in GetFinalDialString.
            DialingRule dialingRule = dataFrBL.GetDialingRule(obRoute.AgentID, obRoute.BoardID, obRoute.PortID);//撥號規則
            List<UserConfig> cfgList = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetFaxSetting(_UserID);
            // Enum.Parse throws if the configured text is not a DialRule name, so both rule
            // settings must exist for the user.
            DialRule dialPrefixRule = (DialRule)Enum.Parse(typeof(DialRule), UserHelper.LookupUserConfig(cfgList, "FAX.SEND.DIAL.PREFIX.RULE")); //客戶設定撥號字首字尾規則
            DialRule dialSuffixRule = (DialRule)Enum.Parse(typeof(DialRule), UserHelper.LookupUserConfig(cfgList, "FAX.SEND.DIAL.SUFFIX.RULE"));
            string dmnDialPrefix = UserHelper.LookupUserConfig(cfgList, "FAX.SEND.DIAL.PREFIX"); //客戶設定撥號字首
            string dmnDialSuffix = UserHelper.LookupUserConfig(cfgList, "FAX.SEND.DIAL.SUFFIX"); //客戶設定撥號字尾
            // Raw-fax mode, which must parse as an integer. 1 (or any positive value other than 2)
            // runs custom rules and then adds affixes; 2 adds affixes before the custom rules; 0
            // or less skips the custom rules.
            int dialRule = Convert.ToInt32(Retrieval.GetConfigValue(_UserID, "FAX.SEND.RAW.DIAL.RULE.ON", _ConnStr).Trim()); //客戶設定Raw Fax格式優先於自訂撥號規則, 1:自訂撥號規則，2:RawFax維持客戶設定撥號

            string cleansedAddr = dialString;
            DataTable dt = new DataTable();
            // Raw fax: the extension is split off at the first separator, and the custom rule rows
            // come from the domain rather than from the port.
            if (isRawFax)
            {//raw fax格式號碼
                this.ExtractAddress(dialString, out cleansedAddr, out extension);
                dt = dataFrBL.GetActiveCustomDRByDomain(domainID);  //rawfax 撥號規則不受編輯條件影響
                if (dt.Rows.Count > 0)
                {
                    dialString = cleansedAddr;
                }
            }
            else
            {//非raw fax格式號碼
                // Non-raw: TelcoParser supplies the cleansed number and extension. If it rejects
                // the input, the original string is used with no extension.
                TelcoParser parser = new TelcoParser(dialString);
                if (parser.IsValid)
                {
                    cleansedAddr = parser.CleansedAddr;
                    dialString = parser.CleansedAddr;
                    extension = parser.Extension;
                }
                dt = dataFrBL.GetActiveCustomDRDtByAgent(obRoute.AgentID, obRoute.BoardID, obRoute.PortID);
            }
            // The final string is built from cleansedAddr and extension, not from dialString.
            dialString = GetFinalDialString(dt, dialingRule, isRawFax, dialPrefixRule, dialSuffixRule, extension, cleansedAddr, dmnDialPrefix, dmnDialSuffix, dialRule);
            return dialString;
        }
        /// <summary>
        /// Raw faxes use the raw affixes under the mode in rfCustomDialRule. Other numbers first
        /// try the custom rules, then fall back to domestic or international handling based on the
        /// country code.
        /// </summary>
        private string GetFinalDialString(DataTable dt, DialingRule dialingRule, bool isRawFax, DialRule dialPrefixRule, DialRule dialSuffixRule,
                    string extension, string cleansedAddr, string dmnPrefix, string dmnSuffix, int rfCustomDialRule)
        {
            //轉換號碼
            string sysSortDialString = cleansedAddr;
            string agentPrefix = string.Empty;
            string agentSuffix = string.Empty;
            bool isCustom = false;

            if (isRawFax) //Raw Faxs
            {
                agentPrefix = dialingRule.RawDialPrefix;
                agentSuffix = dialingRule.RawDialSuffix;
                // Custom rules run only for a positive mode.
                if (rfCustomDialRule > 0)
                {
                    if (rfCustomDialRule == 2)
                    { //要求優先使用代理商的撥號規則
                        sysSortDialString = AppendPrefixNSuffix(sysSortDialString, extension, dialPrefixRule, dialSuffixRule, agentPrefix,
                            agentSuffix, dmnPrefix, dmnSuffix);
                    }
                    // The custom rules run on the current dial string, so under mode 2 they see the
                    // affixes added just above.
                    sysSortDialString = DoCustomDialingRules(dt, isRawFax, sysSortDialString, out isCustom);
                }

                // Any mode other than 2, including 0 and negatives, adds the affixes and extension
                // after any custom rewrite.
                if (rfCustomDialRule != 2)
                {//GARTEVIO2.0要求優先使用客戶的撥號規則
                    sysSortDialString = AppendPrefixNSuffix(sysSortDialString, extension, dialPrefixRule, dialSuffixRule, agentPrefix,
                        agentSuffix, dmnPrefix, dmnSuffix);
                }
            }
            else //非 Raw Fax
            {
                // Custom rules see the number without affixes. A match keeps the rewritten number
                // and selects the custom affixes.
                sysSortDialString = DoCustomDialingRules(dt, isRawFax, cleansedAddr, out isCustom);
                if (isCustom)
                {
                    agentPrefix = dialingRule.CustomDialPrefix;
                    agentSuffix = dialingRule.CustomDialSuffix;
                }
                else if (cleansedAddr.StartsWith(dialingRule.CountryCode.Trim()))
                {
                    // Domestic case: the country code is stripped, and then the area code if it
                    // comes next. Example: CountryCode 886, AreaCode 2 and address 886223456789
                    // give 223456789, then 23456789. An empty trimmed CountryCode makes StartsWith
                    // true, so every non-custom number takes this branch.
                    string tmpCleansedAddr = cleansedAddr.Substring(dialingRule.CountryCode.Trim().Length).Trim();
                    if (tmpCleansedAddr.StartsWith(dialingRule.AreaCode.Trim()))
                    {
                        sysSortDialString = tmpCleansedAddr.Substring(dialingRule.AreaCode.Trim().Length).Trim();
                    }
                    else
                    {
                        sysSortDialString = tmpCleansedAddr.Trim();
                    }
                    agentPrefix = dialingRule.DomesticDialPrefix;
                    agentSuffix = dialingRule.DomesticDialSuffix;
                }
                else
                {
                    // International numbers keep the full cleansed address with the international
                    // affixes.
                    sysSortDialString = cleansedAddr;
                    agentPrefix = dialingRule.IntlDialPrefix;
                    agentSuffix = dialingRule.IntlDialSuffix;
                }
                //組合
                sysSortDialString = this.AppendPrefixNSuffix(sysSortDialString, extension, dialPrefixRule, dialSuffixRule, agentPrefix,
                                agentSuffix, dmnPrefix, dmnSuffix);
            }
            return sysSortDialString;
        }

        /// <summary>
        /// Tries the rule rows in table order and applies the first one whose xDialString matches;
        /// isCustom reports whether any matched. A non-empty xAppendWith adds text instead of
        /// replacing. Since the loop stops at the first match, sysSortDialString still equals
        /// cleansedAddr whenever a pattern is tested. An empty table returns the input unchanged.
        /// </summary>
        private string DoCustomDialingRules(DataTable dt, bool isRawFax, string cleansedAddr, out bool isCustom)
        {
            isCustom = false;
            string sysSortDialString = cleansedAddr;
            bool isCustomDialString = false;
            foreach (DataRow dr in dt.Rows)
            {
                string dialString = dr["xDialString"].ToString().Trim();
                string replaceWith = dr["xReplaceWith"].ToString().Trim();
                string appendWith = dr["xAppendWith"].ToString().Trim();
                bool isAppendStr = string.IsNullOrEmpty(appendWith) ? false : true;

                // A bare * matches every number: the result is appendWith before the number, or
                // replaceWith alone.
                if (dialString.Equals("*"))
                {
                    isCustomDialString = true;
                    sysSortDialString = isAppendStr ?
                        string.Format("{0}{1}", appendWith, cleansedAddr.Trim())
                        : replaceWith;
                }
                else if (dialString.Contains("*") && dialString.Length - 1 <= sysSortDialString.Length)
                {
                    // Wildcard patterns are tried only when the pattern, less one character, fits
                    // the number. A leading * matches a tail. Example: *99 on 12399 gives 1230
                    // with replaceWith 0, or 812399 with appendWith 8.
                    if (dialString.StartsWith("*") && !dialString.EndsWith("*"))
                    {
                        if (sysSortDialString.Substring(sysSortDialString.Length - dialString.Replace("*", "").Length)
                            .Equals(dialString.Replace("*", "")))
                        {
                            isCustomDialString = true;
                            sysSortDialString = isAppendStr ?
                                string.Format("{0}{1}", appendWith, cleansedAddr.Trim())
                                : string.Format("{0}{1}", cleansedAddr.Substring(0, cleansedAddr.Length - dialString.Replace("*", "").Length),
                                replaceWith);
                        }
                    }
                    else if (dialString.EndsWith("*") && !dialString.StartsWith("*"))
                    {
                        // A trailing * matches a head. Example: 002* on 0021234 gives 91234 with
                        // replaceWith 9, or 00212348 with appendWith 8.
                        if (sysSortDialString.Substring(0, dialString.Replace("*", "").Length).Equals(dialString.Replace("*", "")))
                        {
                            isCustomDialString = true;
                            sysSortDialString = isAppendStr ?
                                string.Format("{0}{1}", cleansedAddr.Trim(), appendWith)
                                : string.Format("{0}{1}", replaceWith, cleansedAddr.Substring(dialString.Replace("*", "").Length));
                        }
                    }
                    else if (dialString.StartsWith("*") && dialString.EndsWith("*")
                        && sysSortDialString.IndexOf(dialString.Replace("*", "").Trim(), 0) != -1)
                    {
                        // A * on both ends matches anywhere. appendWith goes on both sides;
                        // otherwise every occurrence of the inner text is replaced.
                        isCustomDialString = true;
                        sysSortDialString = isAppendStr ?
                            string.Format("{0}{1}{2}", appendWith, cleansedAddr.Trim(), appendWith)
                            : cleansedAddr.Replace(dialString.Replace("*", ""), replaceWith).Trim();
                    }
                }
                else if (cleansedAddr.StartsWith(dialString))
                {
                    // A pattern without * is a plain prefix: appendWith goes after the number, or
                    // replaceWith swaps out the prefix. An empty xDialString matches every number.
                    isCustomDialString = true;
                    sysSortDialString = isAppendStr ?
                        string.Format("{0}{1}", cleansedAddr.Trim(), appendWith)
                        : string.Format("{0}{1}", replaceWith, cleansedAddr.Remove(0, dialString.Length));
                }

                if (isCustomDialString)
                {
                    break;
                }
            }
            isCustom = isCustomDialString;
            return sysSortDialString;
        }
    
        /// <summary>
        /// 增加字首碼、字尾碼
        /// </summary>
        /// <param name="dialString">欲撥字串(淨化號碼)</param>
        /// <param name="dialPrefixRule">字首撥號規則</param>
        /// <param name="dialSuffixRule">字尾撥號規則</param>
        /// <param name="agentPrefix">代理商字首碼</param>
        /// <param name="agentSuffix">代理商字尾碼</param>
        /// <param name="dmnPrefix">域名字首碼</param>
        /// <param name="dmnSuffix">域名字尾碼</param>
        private string AppendPrefixNSuffix(string dialString, string extension, DialRule dialPrefixRule, DialRule dialSuffixRule, string agentPrefix,
                    string agentSuffix, string dmnPrefix, string dmnSuffix)
        {
            // Order is prefix, number, suffix, extension. Example: rule agentthendomain with agent
            // 0 and domain 9, number 223456789, suffix rule none and extension ;12 gives
            // 09223456789;12.
            string prefix = GetAffix(dialPrefixRule, agentPrefix, dmnPrefix);
            string suffix = GetAffix(dialSuffixRule, agentSuffix, dmnSuffix);
            return prefix + dialString + suffix + extension;
        }

        /// <summary>
        /// 取碼
        /// </summary>
        /// <param name="dialRule">撥號規則</param>
        /// <param name="agentAffix">代理商附加碼</param>
        /// <param name="dmnAffix">域名附加碼</param>
        /// <returns></returns>
        private string GetAffix(DialRule dialRule, string agentAffix, string dmnAffix)
        {
            // DialRule.none and any value not listed give no affix.
            string affix = string.Empty;
            switch (dialRule)
            {
                case DialRule.agent:
                    affix = agentAffix;
                    break;
                case DialRule.domain:
                    affix = dmnAffix;
                    break;
                case DialRule.agentthendomain:
                    affix = string.Format("{0}{1}", agentAffix, dmnAffix);
                    break;
                case DialRule.domainthenagent:
                    affix = string.Format("{0}{1}", dmnAffix, agentAffix);
                    break;
                case DialRule.none:
                    break;
            }
            return affix;
        }

        /// <summary>
        /// 分割電話號碼與分機碼
        /// </summary>
        /// <param name="dialString">原始字串</param>
        /// <param name="cleansedStr">電話號碼</param>
        /// <param name="extension">分機</param>
        private void ExtractAddress(string dialString, out string cleansedStr, out string extension)
        {
            // The + is removed only when no separator is present; once a split happens, both parts
            // come from the original string.
            cleansedStr = dialString.Replace("+", string.Empty).Trim();
            extension = string.Empty;
            // Separators are i, I, ;, :, comma and &, each found at its first occurrence. Each
            // call below tests one of them as the candidate, and the && chain stops at the first
            // call that finds its candidate earliest, so the split lands at the leftmost
            // separator. Example: 12345;678,9 splits into 12345 and ;678,9.
            if (dialString.Contains("i") || dialString.Contains("I") || dialString.Contains(";")
                || dialString.Contains(":") || dialString.Contains(",") || dialString.Contains("&"))
            {
                int index1 = dialString.IndexOf("i");
                int index2 = dialString.IndexOf("I");
                int index3 = dialString.IndexOf(";");
                int index4 = dialString.IndexOf(":");
                int index5 = dialString.IndexOf(",");
                int index6 = dialString.IndexOf("&");

                if (this.ExtractAddressFailed(dialString, index1, index2, index3, index4, index5, index6, out cleansedStr, out extension)
                && this.ExtractAddressFailed(dialString, index2, index3, index4, index5, index6, index1, out cleansedStr, out extension)
                && this.ExtractAddressFailed(dialString, index3, index4, index5, index6, index1, index2, out cleansedStr, out extension)
                && this.ExtractAddressFailed(dialString, index4, index5, index6, index1, index2, index3, out cleansedStr, out extension)
                && this.ExtractAddressFailed(dialString, index5, index6, index1, index2, index3, index4, out cleansedStr, out extension))
                {
                    // The last call needs no test. If it also finds nothing, the outputs are the
                    // original string with an empty extension.
                    this.ExtractAddressFailed(dialString, index6, index1, index2, index3, index4, index5, out cleansedStr, out extension);
                }
            }
        }

        /// <summary>
        /// Returns false after splitting when index1 is present and smaller than every other
        /// present index; -1 means absent. The extension keeps its separator. Both outputs are
        /// reset on every call, so a later call overwrites an earlier failed one.
        /// </summary>
        private bool ExtractAddressFailed(string dialString, int index1, int index2, int index3, int index4, int index5, int index6,
                                            out string cleansedStr, out string extension)
        {
            //true:繼續嘗試分割號碼與分機碼
            bool hasNoFinish = true;
            cleansedStr = dialString;
            extension = string.Empty;

            if (index1 != -1)
            {
                if (((index1 < index2 && index2 != -1) || index2 == -1)
                    && ((index1 < index3 && index3 != -1) || index3 == -1)
                    && ((index1 < index4 && index4 != -1) || index4 == -1)
                    && ((index1 < index5 && index5 != -1) || index5 == -1)
                    && ((index1 < index6 && index6 != -1) || index6 == -1)
                    )
                {
                    hasNoFinish = false;
                    cleansedStr = dialString.Substring(0, index1).Trim();
                    extension = dialString.Substring(index1).Trim();
                }
            }
            return hasNoFinish;
        }

        /// <summary>
        /// 出口路由
        /// </summary>
        /// <param name="xsact">事務物件</param>
        /// <param name="attemptCount">執行出口路由次數(retry by route)</param>
        /// <returns>出口路由</returns>
        private OBRoute GetOBRoute(Transact xsact, int attemptCount, long xmitID)
        {
            IFaxRetrieval dataFrBL = ProviderBL.CreateFaxRetrProvider(_ConnStr);
            // Active routes are tried in list order, and the first one that is inside its window
            // and matches wins; there is no priority grouping as on the inbound side.
            List<OBRoute> obRouteList = dataFrBL.GetActiveOutboundRouteList();
            NameValueCollection tokenList = GetOBTokenList(xsact);
            OBRoute obRoute = null;
            foreach (OBRoute route in obRouteList)
            {
                //當守限且啟用
                if (route.IsRestrict && !string.IsNullOrWhiteSpace(route.ValidDay.Trim()))
                {
                    // The window is checked against the transaction's creation time.
                    if (IsRestricted(route.ValidDay.Trim(), route.ValidBeginTime.Trim(), route.ValidEndTime.Trim(), xsact.CrDate))
                    {
                        continue;
                    }
                }

                string routeByStr = route.RouteByString;
                if (routeByStr.Equals("*"))
                { //通道規則'符合全部'
                    obRoute = route;
                }
                else if (this.IsMatched(0, routeByStr, tokenList))
                {
                    obRoute = route;
                }

                if (obRoute != null)
                {//已取得通道
                    break;
                }
            }

            // With no matching route, a duplicate-address lookup for the same cleansed number and
            // transmission may supply a route carrying only agent, server, board and port;
            // otherwise null is returned.
            if (obRoute == null)
            {
                RouteResult ret = dataFrBL.GetDuplicateFaxAddress(xsact.FaxCleansedAddr, xmitID);
                if (ret != null && ret.AgentID > 0)
                {
                    obRoute = new OBRoute() { AgentID = ret.AgentID, ServerIP = ret.ServerIP, BoardID = ret.BoardID, PortID = ret.PortNo };                
                }
            }
            else
            {
                // On retries, if the route defines attempts, the per-transaction attempt record
                // replaces the server, port, agent, assign method and remote credentials.
                if (attemptCount > 0) // reserved for retry logic (back compatible)
                {
                        //如有route包含AttempCount，取得AttempCount資訊並覆蓋OBRoute
                        if (dataFrBL.HasOBRouteAttemptCount(obRoute.OBRouteID))
                        {
                            OBRouteAttempt routeAttempt = dataFrBL.GetOutboundRouteAttemptByXsact(xsact.TransactID, obRoute.OBRouteID);
                            if (routeAttempt != null)
                            {
                                obRoute.ServerIP = routeAttempt.ServerIP;
                                obRoute.ServerType = routeAttempt.ServerType;
                                obRoute.BoardID = routeAttempt.BoardID;
                                obRoute.PortID = routeAttempt.PortID;
                                obRoute.AgentID = routeAttempt.AgentID;
                                obRoute.PortAssignMethod = routeAttempt.PortAssignMethod;
                                obRoute.RemoteUsername1 = routeAttempt.RemoteUsername1;
                                obRoute.RemoteUsername2 = routeAttempt.RemoteUsername2;
                                obRoute.RemotePassword1 = routeAttempt.RemotePassword1;
                                obRoute.RemotePassword2 = routeAttempt.RemotePassword2;
                            }
                        }              
                }
                
                // Device routes get a concrete port. PORT with PortID 9999 asks the agent's load
                // balancer; anything else treats PortID as a channel-group id. If no port comes
                // back, the route keeps its configured values.
                if (obRoute.ServerType == (int)ServerTypes.Device)//裝置
                {
                    RouteResult lbPort = null;
                    if (obRoute.PortAssignMethod.Trim().ToUpperInvariant().Equals(AssignMethod.PORT.ToString()) && obRoute.PortID == 9999)
                    {//固定一port且port為9999 ==> port尚不明確
                        lbPort = dataFrBL.GetLoadBalanceByAgent(obRoute.AgentID);
                    }
                    else
                    {//固定port或任選兩台以上同port
                        lbPort = dataFrBL.GetLoadBalanceByChannelGrp(obRoute.PortID);
                    }

                    if (null != lbPort && lbPort.AgentID > 0)
                    {
                        bool isPoolingOn = lbPort.IsPoolingOn;
                        obRoute.ServerIP = lbPort.ServerIP;
                        obRoute.AgentID = lbPort.AgentID;
                        obRoute.PortID = lbPort.PortNo;
                        obRoute.BoardID = lbPort.BoardID;

                        // With pooling on, a duplicate-address hit replaces the route with a new
                        // object that sets only agent, server, board and port, so OBRouteID and
                        // ServerType are not copied over.
                        if (isPoolingOn)
                        {
                            RouteResult ret = dataFrBL.GetDuplicateFaxAddress(xsact.FaxCleansedAddr, xmitID);
                            if (ret != null && ret.AgentID > 0)
                            {
                                obRoute = new OBRoute() { AgentID = ret.AgentID, ServerIP = ret.ServerIP, BoardID = ret.BoardID, PortID = ret.PortNo };                
                            }
                        }
                    }
                }
            }
            return obRoute;
        }

        /// <summary>
        /// 出口內容路由字串來源(${})
        /// </summary>
        /// <param name="xsact">事務物件</param>
        /// <returns>出口路由字串清單</returns>
        private NameValueCollection GetOBTokenList(Transact xsact)
        {
            // Token sources are user-scoped. The merge context adds transaction, user, message and
            // domain ids, so outbound rules can reference more sets than inbound ones.
            IDictionary obTokenSrcList = DataRetrieval.GetGeneralDataSources(_UserID, RetrieveTypes.OBRouteTypes, null);
            IDictionary nvc = new Hashtable();
            nvc.Add(TokenSet.XSACT, xsact.TransactID.ToString());
            nvc.Add(TokenSet.USER, _UserID.ToString());
            nvc.Add(TokenSet.MESSAGE, xsact.MessageID.ToString());
            nvc.Add(TokenSet.CONFIG, xsact.DomainID.ToString());
            var nvcList = new System.Collections.Specialized.NameValueCollection();

            Token token = new Token("$$", nvc, new System.Globalization.CultureInfo(_Culture), TimeZoneInfo.FindSystemTimeZoneById(Retrieval.GetConfigValue(_UserID, "CULTURE.TIME.ZONE", _ConnStr)));
            foreach (DictionaryEntry de in obTokenSrcList)
            {
                // The key is cut after its last $$; for example, "$$MESSAGE.SUBJECT$$ extra"
                // becomes "$$MESSAGE.SUBJECT$$", and a key with no $$ reduces to its first
                // character. Keys that reduce to the same token are merged once, and the first one
                // stays.
                string tokenKey = de.Key.ToString().Substring(0, de.Key.ToString().Trim().LastIndexOf("$$") + 2).Trim();
                bool alreadyMerged = false;
                for (int i = 0; i < nvcList.Count; i++)
                {
                    if (nvcList.GetKey(i).Trim().Equals(tokenKey))
                    {
                        alreadyMerged = true;
                        break;
                    }
                }

                if (!alreadyMerged)
                {
                    nvcList.Add(tokenKey, Merger.MergeInputs(tokenKey, token, FileMergeType.HTML, _ConnStr));
                }
            }
            return nvcList;
        }

        #endregion outbound route

        #region common
        /// <summary>
        /// 路由匹配程序
        /// </summary>
        /// <param name="bcCount">條碼總數</param>
        /// <param name="routeByStr">路由字串{}</param>
        /// <param name="tokenList">路由來源字串清單{$$}</param>
        /// <returns>true:match, false:no match</returns>
        private bool IsMatched(int bcCount, string routeByStr, NameValueCollection tokenList)
        {
            // Rules are combined strictly left to right with no precedence. Each result joins the
            // running state using the previous rule's operator: AND gives &, and any other
            // non-empty operator gives |. Example: A OR B AND C evaluates as (A or B) and C. No
            // rules means no match.
            bool isMatch = false;
            RouteParser parser = new RouteParser(routeByStr, tokenList);
            if (parser.RouteRules.Count > 0)
            {
                bool matchState = false;
                string matchOperator = string.Empty;
                foreach (var routeRule in parser.RouteRules)
                {
                    // A blank token value, under a route string containing
                    // $$MESSAGE.XSACT.BARCODE$$ = * and with no barcodes, forces this rule false
                    // and sets the running state false, ignoring the pending operator. Outbound
                    // callers always pass 0 here.
                    if (string.IsNullOrWhiteSpace(routeRule.TokenValue)
                        && routeByStr.ToUpperInvariant().Contains("$$MESSAGE.XSACT.BARCODE$$ = *")
                        && bcCount == 0)
                    { //當條碼未拆出
                        isMatch = false;
                    }
                    else
                    {
                        bool isMatchRegularExpression=false;
                        //處理數值大小判斷
                        if (routeRule.TokenPattern.Trim().StartsWith("^>") || routeRule.TokenPattern.Trim().StartsWith("^<"))
                        {
                            string comparison = routeRule.TokenPattern.Trim().Remove(0,1);
                            int tokenNumber = Convert.ToInt32(routeRule.TokenValue);
                            int expectedNumber = Convert.ToInt32(comparison.Remove(0, 1).Trim().TrimEnd('$').Trim());
                            if (comparison.StartsWith(">"))
                            {
                                isMatchRegularExpression = tokenNumber > expectedNumber;
                            }
                            else
                            {
                                isMatchRegularExpression = tokenNumber < expectedNumber;
                            }
                        }
                        else
                        {
                            // Any other pattern is a regular expression; an invalid one makes the
                            // Regex constructor throw.
                            Regex regEx = new Regex(routeRule.TokenPattern);
                            isMatchRegularExpression = regEx.IsMatch(routeRule.TokenValue);
                        }
                        if (string.IsNullOrWhiteSpace(matchOperator))
                        {
                            isMatch = isMatchRegularExpression;
                        }
                        else if (matchOperator.ToUpperInvariant().Equals("AND"))
                        {
                            isMatch = matchState & isMatchRegularExpression;
                        }
                        else
                        {
                            isMatch = matchState | isMatchRegularExpression;
                        }
                    }
                    matchState = isMatch;
                    matchOperator = routeRule.TokenOperator;
                }
            }
            return isMatch;
        }

        //判斷時段是否符合
        private bool IsRestricted(string validDay, string validBeginTime, string validEndTime, DateTime recvDate)
        {
            bool isOpen = true;
            foreach (string day in validDay.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Convert.ToInt32(recvDate.DayOfWeek) == Convert.ToInt32(day))
                {
                    // Bounds are built by formatting the date in the current culture and parsing
                    // it back, defaulting to 00:00 and 23:59. With strict comparisons, any time
                    // from 23:59 on stays restricted when no end is set. A non-numeric day entry
                    // makes Convert.ToInt32 throw.
                    DateTime realBeginTs = Convert.ToDateTime(string.Format("{0} {1}", recvDate.ToShortDateString(), string.IsNullOrWhiteSpace(validBeginTime) ? "00:00" : validBeginTime));
                    DateTime realEndTs = Convert.ToDateTime(string.Format("{0} {1}", recvDate.ToShortDateString(), string.IsNullOrWhiteSpace(validEndTime) ? "23:59" : validEndTime));

                    if (DateTime.Compare(recvDate, realBeginTs) > 0 && DateTime.Compare(recvDate, realEndTs) < 0)
                    {
                        isOpen = false;
                        break;
                    }
                    else
                    {
                        isOpen = true;
                    }
                }
            }
            return isOpen;
        }
        #endregion common
    }
}
