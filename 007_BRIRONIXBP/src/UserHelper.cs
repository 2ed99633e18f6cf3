/*
 * Reads per-user settings and data through Retrieval's static lookups and the ProviderBL
 * providers, then turns them into objects for printing, rendering, storage, culture and address
 * search. GetPrintInfo fills nine print text fields by parsing a user's print template against one
 * transaction. GetRenderOutputType, GetUserDocStore and GetUserCulture each map a configuration
 * value to a framework or storage object. The LookupUserConfig helpers search a UserConfig list by
 * upper-case key, and Retrieval.GetExchAddrBooks uses them too. ReadExtSourceData builds one
 * fixed-column DataTable from an OLE DB or ODBC query or an Exchange public address book, filling
 * Exchange rows through BindECListToDt.
 */
using BRIRONIX.DL.DC;
using BRIRONIX.EA.ES;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace BRIRONIX.BP
{
    /// <summary>
    /// Class to inherite system helper class. 
    /// </summary>
    static class UserHelper
    {
        #region generic
        /// <summary>
        /// Key for reset user password.
        /// </summary>
        public static string resetPwdKey = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// Key of the fax agents' licence codes.
        /// </summary>
        public static string LicKey = "LICENSE-KEY-PLACEHOLDER";
        #endregion

        #region Fax/Doc

        /// <summary>
        /// Get the print title information for user
        /// </summary>
        /// <param name="userID">user ID</param>
        /// <param name="id">message id or transaction id</param>
        /// <param name="isMsg">is a message id or transaction id</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the print title object</returns>
        public static Object.PrintInfo GetPrintInfo(Int64 userID, Int64 id, bool isMsg, DL.DC.DbConnectionString connStr)
        {
            // The template ID is stored as the user's "TEMPLATE.PRINT.MSG" configuration string;
            // it is converted to Int64 below, so it must be numeric as well as non-blank.
            string templateID = Retrieval.GetConfigValue(userID, "TEMPLATE.PRINT.MSG", connStr);
            if (string.IsNullOrWhiteSpace(templateID))
            {
                // Stops before any message lookup, so a user without a print template gets this
                // message rather than a failure deeper in the parsing.
                throw new Exception(string.Format("Print template is not configured for user [{0}]", userID.ToString()));
            }

            BL.IF.Data.IMsgRetrieval msgRetr = BL.ProviderBL.CreateMsgRetrProvider(connStr);
            // Only the template's components for the printer address type are loaded; these supply
            // the border, banner and location texts matched by UsageRef below.
            System.Collections.Generic.List<Entity.Cfg.RawComponent> reportComp = Retrieval.GetRawComponentList(Convert.ToInt64(templateID), (int)AddressType.printer, connStr);

            // A message ID is turned into the ID of its transaction at sequence 1, so for a
            // message only that transaction's data feeds the parser; a transaction ID is used as
            // given.
            Int64 xsactID = (isMsg ? msgRetr.GetXsactIDByMsgAndSeq(id, 1) : id);
            Entity.Msg.Transact xsact = msgRetr.GetXsactByID(xsactID);
            // The parser combines the user record and the transaction, so placeholders in each
            // template component resolve against both.
            Msg.DataParser parser = new Msg.DataParser(Retrieval.GetUserByID(userID, connStr), xsact, false, connStr);

            // Each field is the parsed Data of the component whose UsageRef equals the enum
            // member's name, so all nine usages (four contact corners, banner, four printer
            // corners) must exist in the template, because Find's result is dereferenced directly.
            return new Object.PrintInfo()
            {
                BorderText1 = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.CONTACT_INFO_TL.ToString())).Data),
                BorderText2 = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.CONTACT_INFO_TR.ToString())).Data),
                BorderText3 = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.CONTACT_INFO_BL.ToString())).Data),
                BorderText4 = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.CONTACT_INFO_BR.ToString())).Data),
                BannerPage = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.BANNER_PAGE.ToString())).Data),
                LocationBorder1 = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.PRINTER_INFO_TL.ToString())).Data),
                LocationBorder2 = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.PRINTER_INFO_TR.ToString())).Data),
                LocationBorder3 = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.PRINTER_INFO_BL.ToString())).Data),
                LocationBorder4 = parser.Parse(reportComp.Find(c => c.UsageRef.Equals(BL.IF.Cfg.ComptUsageRef.PRINTER_INFO_BR.ToString())).Data)
            };
        }

        /// <summary>
        /// Get render output file format for user
        /// </summary>
        /// <param name="userID">the user ID</param>
        /// <returns>the encoder value</returns>
        public static System.Drawing.Imaging.EncoderValue GetRenderOutputType(Int64 userID, DL.DC.DbConnectionString connStr)
        {
            // The value is trimmed and upper-cased before comparing, so " g4 " selects CCITT Group
            // 4; any other value, including "G3", gives CCITT Group 3. The configuration value
            // must not be null, since Trim is called on it.
            return (Retrieval.GetConfigValue(userID, "RENDER.OUTPUT.FILE.TYPE", connStr).Trim().ToUpper().Equals("G4") ? System.Drawing.Imaging.EncoderValue.CompressionCCITT4 : System.Drawing.Imaging.EncoderValue.CompressionCCITT3);
        }

        /// <summary>
        /// Get DOX sequence number of the file id
        /// </summary>
        /// <param name="connStr">database connection string</param>
        /// <returns>the file id</returns>
        public static Int64 GetDocumentID(DL.DC.DbConnectionString connStr)
        {
            // Delegates to the configuration provider's system sequence, passing the two fixed
            // arguments as given; the returned value is used as the new file ID.
            BL.IF.Data.ICfgRetrieval cfgRetr = BL.ProviderBL.CreateCfgRetrProvider(connStr);
            return cfgRetr.GetSysSeqValue(8, 1);
        }

        /// <summary>
        /// Get storage object for a specified user
        /// </summary>
        /// <param name="userID">user id</param>
        /// <param name="storageType">user storage type</param>
        /// <returns>the document storage object</returns>
        public static Entity.Doc.DocStore GetUserDocStore(Int64 userID, StorageType storageType, DL.DC.DbConnectionString connStr)
        {
            string configID = string.Empty;
            // Each storage type maps to the configuration key that holds the ID of that user's
            // storage; a type not listed leaves configID empty.
            switch (storageType)
            {
                case StorageType.DOCUMENTS:
                    configID = "101.UPLOAD.DOCUMENT";
                    break;
                case StorageType.ATTACHMENT:
                    configID = "105.MESSAGE.ATTACHMENT";
                    break;
                case StorageType.INBOUND:
                    configID = "103.MESSAGE.INBOUND";
                    break;
                case StorageType.OUTBOUND:
                    configID = "102.MESSAGE.OUTBOUND";
                    break;
                case StorageType.RENDER_TEMP:
                    configID = "106.RENDER.TEMP.STORAGE";
                    break;
                case StorageType.RENDER_XML:
                    configID = "104.RENDER.XML.FILE.STORAGE";
                    break;
                default:
                    break;
            }

            // The configured value must parse as an Int32; a non-numeric value throws
            // FormatException here.
            int storageID = Convert.ToInt32(Retrieval.GetConfigValue(userID, configID, connStr));

            // Get the physical storage
            BL.IF.Data.IDocRetrieval docRetr = BL.ProviderBL.CreateDocRetrProvider(connStr);
            // Unlike Retrieval.GetDocStore, this does not check for null, so callers receive null
            // when no storage has the configured ID.
            Entity.Doc.DocStore docStore = docRetr.GetDocStoreByID(storageID);

            return docStore;
        }

        /// <summary>
        /// Get culture for a specified user
        /// </summary>
        /// <param name="userID">the user id</param>
        /// <returns>the culture format</returns>
        public static System.Globalization.CultureInfo GetUserCulture(Int64 userID, DL.DC.DbConnectionString connStr)
        {
            // default value is English-US
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US");

            // retrieve all the settings configured for the user
            System.Collections.Generic.List<Entity.Cfg.UserConfig> configList = BL.ProviderBL.CreateUsrRetrProvider(connStr).GetGeneralSetting(userID);

            // if no configuration is given, just use the default value
            if (configList.Count > 0)
            {
                // Get user culture settings
                string langCulture = configList.Find(c => c.ConfigID.Equals("CULTURE.LANGUAGE")).ConfigValue;
                // When the list is non-empty, "CULTURE.LANGUAGE", "CULTURE.TIME.FORMAT" and
                // "CULTURE.DATE.FORMAT" must all be present, because each Find result is
                // dereferenced; an empty list skips this block and keeps en-US with its standard
                // formats.
                string timeFormat = configList.Find(c => c.ConfigID.Equals("CULTURE.TIME.FORMAT")).ConfigValue;
                string dateFormat = configList.Find(c => c.ConfigID.Equals("CULTURE.DATE.FORMAT")).ConfigValue;

                // config the culture
                if (!string.IsNullOrWhiteSpace(langCulture))
                {
                    // The language replaces the en-US default only when its CultureTypes differs
                    // from NeutralCultures; for example "fr-FR" makes ci a French (France)
                    // culture, while a blank value keeps en-US.
                    if(new System.Globalization.CultureInfo(langCulture).CultureTypes != System.Globalization.CultureTypes.NeutralCultures)
                        ci = new System.Globalization.CultureInfo(langCulture);
                }

                // config the time and date
                DateTimeFormatInfo dtfi = (DateTimeFormatInfo)ci.DateTimeFormat.Clone();
                // Any exception from the pattern setup is logged below and ci keeps the formats of
                // its own culture, because dtfi is only assigned back after both Set calls
                // succeed.
                try
                {
                    // Starts from all of the culture's own short-date and long-time patterns, so a
                    // setting left blank keeps that culture's list unchanged.
                    string[] shortDatePatterns = ci.DateTimeFormat.GetAllDateTimePatterns('d');
                    string[] longTimePatterns = ci.DateTimeFormat.GetAllDateTimePatterns('T');
                    if (!string.IsNullOrWhiteSpace(dateFormat))
                    {
                        // A configured format becomes the only pattern, so SetAllDateTimePatterns
                        // makes it the culture's ShortDatePattern.
                        shortDatePatterns = new string[] { dateFormat };
                    }
                    if (!string.IsNullOrWhiteSpace(timeFormat))
                    {
                        longTimePatterns = new string[] { timeFormat };
                    }

                    // Works on the clone taken above, leaving ci's own DateTimeFormat untouched
                    // until the assignment below.
                    dtfi.SetAllDateTimePatterns(shortDatePatterns, 'd');
                    dtfi.SetAllDateTimePatterns(longTimePatterns, 'T');
                    if (dtfi != null)
                    {
                        // Assigning the edited clone is what makes the custom date and time
                        // patterns visible to code that formats with ci.
                        ci.DateTimeFormat = dtfi;
                    }
                }
                catch (Exception ex)
                {
                    Log.LoggerManager.LogError(connStr, ex, Log.ErrorGroup.GENERIC, Log.ErrorLevel.MAJOR);
                }
            }

            // Returns either the en-US default or the user's culture, with or without the custom
            // patterns depending on the steps above.
            return ci;
        }

        #endregion

        #region Directory

        /// <summary>
        /// Get password for user
        /// </summary>
        /// <param name="userID">the user id</param>
        /// <returns>the user log in password</returns>
        public static string GetUserPassword(Int64 userID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IUsrRetrieval usrRetr = BL.ProviderBL.CreateUsrRetrProvider(connStr);
            // Returns the provider's value for this user unchanged; no lookup or conversion
            // happens here.
            return usrRetr.GetUserPwd(userID);
        }

        /// <summary>
        /// Lookup user config value by key in string
        /// </summary>
        /// <param name="cfgList">user config list</param>
        /// <param name="configID">configuration key</param>
        /// <returns>the configuration value</returns>
        public static string LookupUserConfig(System.Collections.Generic.List<Entity.Cfg.UserConfig> cfgList, string configID)
        {
            // Only the stored ID is upper-cased, so configID must be passed in upper case: a
            // stored "user.exchange.domain" matches "USER.EXCHANGE.DOMAIN", but a lower-case
            // argument never matches. A missing key throws, because Find's null result is
            // dereferenced.
            return cfgList.Find(c => c.ConfigID.ToUpperInvariant() == configID).ConfigValue;
        }

        /// <summary>
        /// Lookup user config value by key in boolean type
        /// </summary>
        /// <param name="cfgList">user config list</param>
        /// <param name="configID">configuration key</param>
        /// <returns>the configuration value</returns>
        public static bool LookupUserConfigInBool(System.Collections.Generic.List<Entity.Cfg.UserConfig> cfgList, string configID)
        {
            // The value is parsed as an integer first, so "0" gives false and "1" or any other
            // non-zero number gives true; text such as "true" throws FormatException.
            return Convert.ToBoolean(int.Parse(cfgList.Find(c => c.ConfigID.ToUpperInvariant() == configID).ConfigValue));
        }

        /// <summary>
        /// Lookup user config value by key in int64
        /// </summary>
        /// <param name="cfgList">user config list</param>
        /// <param name="configID">configuration key</param>
        /// <returns>the configuration value</returns>
        public static Int64 LookupUserConfigInInt64(System.Collections.Generic.List<Entity.Cfg.UserConfig> cfgList, string configID)
        {
            // Same upper-case key match as LookupUserConfig; the value must parse as a 64-bit
            // integer, otherwise Int64.Parse throws.
            return Int64.Parse(cfgList.Find(c => c.ConfigID.ToUpperInvariant() == configID).ConfigValue);
        }

        /// <summary>
        /// Read data from the external source
        /// </summary>
        /// <param name="userID">the user ID</param>
        /// <param name="addrBook">the external source object</param>
        /// <param name="userName">the login name of the user</param>
        /// <param name="filter">the external source search filter</param>
        /// <param name="getFaxAddrOnly">indicate if only the fax numbers are requested or not</param>
        /// <param name="addrTypeID">the address type ID for the search filter</param>
        /// <returns>the external search result data table</returns>
        public static DataTable ReadExtSourceData(Int64 userID, Entity.Dir.AddrBook addrBook, string userName, string filter, bool getFaxAddrOnly, int addrTypeID, DL.DC.DbConnectionString connStr)
        {
            // Both the query path and the Exchange path return tables with this column set, so
            // callers can read the same fields from either source.
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("xDisplayName");
            dtResult.Columns.Add("xCompanyName");
            dtResult.Columns.Add("xAddress");
            dtResult.Columns.Add("xAddressTypeID", typeof(int));
            dtResult.Columns.Add("xNotifyAddress");
            dtResult.Columns.Add("xIsRRSOn", typeof(bool));
            dtResult.Columns.Add("xIsRRFOn", typeof(bool));
            dtResult.Columns.Add("xCanonicalAddress");
            dtResult.Columns.Add("xDisplayAddress");
            dtResult.Columns.Add("xSeq", typeof(int));
            // xSeq numbers rows automatically from 1 in steps of 1; the database path below
            // overwrites it with its own count of kept rows.
            dtResult.Columns["xSeq"].AutoIncrement = true;
            dtResult.Columns["xSeq"].AutoIncrementSeed = 1;
            dtResult.Columns["xSeq"].AutoIncrementStep = 1;
            dtResult.Columns["xIsRRSOn"].DefaultValue = false;
            dtResult.Columns["xIsRRFOn"].DefaultValue = false;
            // New rows without an address type take the user's configured default send type, and
            // both receipt flags start as false.
            dtResult.Columns["xAddressTypeID"].DefaultValue = Retrieval.GetConfigValue(userID, "FAX.SEND.DEFAULT.ADDR.TYPE", connStr);

            // The email attachment format is read once here and used only by the Exchange path,
            // when canonicalizing a contact's backup email address.
            string emailFmt = Retrieval.GetConfigValue(userID, "RENDER.EMAIL.ATTACHMENT.FORMAT", connStr);

            switch (addrBook.ConnectionType)
            {
                case (int)BL.IF.AddressBookRef.OLE_DB: // olrDB
                case (int)BL.IF.AddressBookRef.ODBC: // odbc
                    System.Collections.Specialized.NameValueCollection queryParams = new System.Collections.Specialized.NameValueCollection();
                    // A parameter is added only when the query text contains its placeholder,
                    // compared in lower case, so "@UserName" in the query still receives the login
                    // name.
                    if (addrBook.QueryExpression.ToLowerInvariant().Contains("@username"))
                    {
                        queryParams.Add("@username", userName);
                    }
                    if (addrBook.QueryExpression.ToLowerInvariant().Contains("@filter"))
                    {
                        // Semicolons are stripped from the search filter before it is passed as
                        // the "@filter" value.
                        queryParams.Add("@filter", string.Format("{0}", filter.Replace(";", string.Empty)));
                    }

                    DataTable dtTmp = new DataTable();
                    // The connection type picks the OLE DB or the ODBC reader; both run the same
                    // query with the same parameters against the prepared table.
                    if (addrBook.ConnectionType == Convert.ToInt32(BL.IF.AddressBookRef.OLE_DB))
                    {
                        dtTmp = (new OleDb(addrBook.ConnectionString, addrBook.QueryExpression, queryParams)).ReadDataSource(dtResult);
                    }
                    else
                    {
                        dtTmp = (new Odbc(addrBook.ConnectionString, addrBook.QueryExpression, queryParams)).ReadDataSource(dtResult);
                    }

                    foreach (DataColumn dc in dtTmp.Columns)
                    {
                        if (!dtResult.Columns.Contains(dc.ColumnName))
                        {
                            dtResult.Columns.Add(dc);
                        }
                    }

                    dtResult = dtTmp.Copy();

                    // seq counts only kept rows, so xSeq runs 1..n over them: if row A has a blank
                    // address and rows B and C are valid, B gets 1 and C gets 2.
                    int seq = 1;
                    // Rejected rows are only collected during the loop and removed afterwards,
                    // because removing rows from the Rows collection while enumerating it with
                    // foreach throws.
                    System.Collections.Generic.List<DataRow> invalidDR = new System.Collections.Generic.List<DataRow>();
                    foreach (DataRow dr in dtResult.Rows)
                    {
                        if (string.IsNullOrWhiteSpace(dr["xAddress"].ToString().Trim()))
                        {
                            invalidDR.Add(dr);
                            continue;
                        }

                        // In fax-only mode a row is kept only when its address type is fax or
                        // faxraw, compared as trimmed text against the enum's numeric value.
                        if (getFaxAddrOnly && !dr["xAddressTypeID"].ToString().Trim().Equals(((Int32)AddressType.fax).ToString()) && !dr["xAddressTypeID"].ToString().Trim().Equals(((Int32)AddressType.faxraw).ToString()))
                        {
                            invalidDR.Add(dr);
                            continue;
                        }

                        // A positive addrTypeID restricts the rows to that one address type; zero
                        // or a negative value applies no type filter.
                        if (addrTypeID > 0 && !dr["xAddressTypeID"].ToString().Trim().Equals(Convert.ToString(addrTypeID)))
                        {
                            invalidDR.Add(dr);
                            continue;
                        }

                        bool isInvalid = false;
                        BL.UT.Parser.AddrParser addrParser = null;
                        // The address type text must be numeric here, otherwise Convert.ToInt32
                        // throws and the whole read fails.
                        int currentAddrTypeID = Convert.ToInt32(dr["xAddressTypeID"].ToString().Trim());
                        // Chooses a parser by address type: email, fax, URL for both http and ftp,
                        // or file. Printer and faxraw rows need no parser, and any other type
                        // marks the row for removal.
                        switch (currentAddrTypeID)
                        {
                            case (Int32)AddressType.email:
                                addrParser = new BL.UT.Parser.EmailParser(dr["xAddress"].ToString().Trim());
                                break;
                            case (Int32)AddressType.fax:
                                addrParser = new BL.UT.Parser.TelcoParser(dr["xAddress"].ToString().Trim());
                                break;
                            case (Int32)AddressType.http:
                            case (Int32)AddressType.ftp:
                                addrParser = new BL.UT.Parser.UrlParser(dr["xAddress"].ToString().Trim());
                                break;
                            case (Int32)AddressType.file:
                                addrParser = new BL.UT.Parser.FileParser(dr["xAddress"].ToString().Trim());
                                break;
                            case (Int32)AddressType.printer:
                                break;
                            case (Int32)AddressType.faxraw:
                                break;
                            default:
                                isInvalid = true;
                                break;
                        }

                        if (isInvalid)
                        {
                            invalidDR.Add(dr);
                        }
                        else
                        {
                            // addrParser is null for printer and physical fax, which is why those
                            // two types take the trimmed raw address instead.
                            dr["xDisplayAddress"] = (new int[] { (Int32)AddressType.printer,
                                                                                    (Int32)AddressType.faxraw}).Contains(currentAddrTypeID) ?
                                                                dr["xAddress"].ToString().Trim() : addrParser.DisplayAddr;
                            // Same choice as the display address: printer and faxraw rows keep the
                            // trimmed raw address, the other types take the parser's canonical
                            // form.
                            dr["xCanonicalAddress"] = (new int[] { (Int32)AddressType.printer,
                                                                                    (Int32)AddressType.faxraw}).Contains(currentAddrTypeID) ?
                                                                dr["xAddress"].ToString().Trim() : addrParser.CanonicalAddr;
                            // Only rows that pass every check receive a sequence number, so
                            // numbering has no gaps once the rejected rows are removed.
                            dr["xSeq"] = seq;
                            seq++;
                        }
                    }

                    foreach (DataRow dr in invalidDR)
                    {
                        dtResult.Rows.Remove(dr);
                    }
                    break;
                // Every Exchange variant reads the public address book named in the parsed
                // connection string, and the contacts are converted into rows by BindECListToDt.
                case (int)BL.IF.AddressBookRef.EXCHANGE_2003: // Exchange 2003
                case (int)BL.IF.AddressBookRef.EXCHANGE_2007:
                case (int)BL.IF.AddressBookRef.EXCHANGE_2007_SP1:
                case (int)BL.IF.AddressBookRef.EXCHANGE_2010:
                case (int)BL.IF.AddressBookRef.EXCHANGE_2010_SP1:
                    BL.UT.Parser.ExchConnStrParser exchConnStr = new BL.UT.Parser.ExchConnStrParser(addrBook.ConnectionString);
                    System.Collections.Generic.List<EA.Exch.ExchContact> ecList = new System.Collections.Generic.List<EA.Exch.ExchContact>();
                    if (addrBook.ConnectionType == (Int32)BL.IF.AddressBookRef.EXCHANGE_2003)
                    {
                        // Exchange 2003 is reached over WebDAV, with form-based authentication
                        // taken from the connection string.
                        EA.Exch._2003.WebDAVConnection conn = new EA.Exch._2003.WebDAVConnection(exchConnStr.ServerAddr, exchConnStr.Domain, exchConnStr.UserName, exchConnStr.Password, exchConnStr.FormBasedAuth);
                        EA.Exch._2003.ExchangeSearch search2003 = new EA.Exch._2003.ExchangeSearch(conn);
                        ecList = search2003.SearchPublicAddrBook(exchConnStr.PublicAddrBook);
                    }
                    else if (addrBook.ConnectionType == (Int32)BL.IF.AddressBookRef.EXCHANGE_2007)
                    {
                        EA.Exch._2007.Exch2007WS exch2007 = new EA.Exch._2007.Exch2007WS(exchConnStr.ServerAddr, exchConnStr.Domain, exchConnStr.UserName, exchConnStr.Password);
                        ecList = exch2007.GetPublicContactList(exchConnStr.PublicAddrBook);
                    }
                    else
                    {
                        // Every branch below overwrites this initial value: 2007 SP1 and 2010 map
                        // directly, and any other connection type reaching this branch uses 2010
                        // SP1.
                        EA.ExtSource.Exch._2010.ExchVersion exchVersion = EA.ExtSource.Exch._2010.ExchVersion.Exchange2007_SP1;
                        if (addrBook.ConnectionType == (Int32)BL.IF.AddressBookRef.EXCHANGE_2007_SP1)
                        {
                            exchVersion = EA.ExtSource.Exch._2010.ExchVersion.Exchange2007_SP1;
                        }
                        else if (addrBook.ConnectionType == (Int32)BL.IF.AddressBookRef.EXCHANGE_2010)
                        {
                            exchVersion = EA.ExtSource.Exch._2010.ExchVersion.Exchange2010;
                        }
                        else
                        {
                            exchVersion = EA.ExtSource.Exch._2010.ExchVersion.Exchange2010_SP1;
                        }

                        EA.ExtSource.Exch._2010.ExchWS exchWeb = new EA.ExtSource.Exch._2010.ExchWS(exchConnStr.ServerAddr, exchConnStr.Domain, exchConnStr.UserName, exchConnStr.Password, exchVersion);
                        ecList = exchWeb.GetPublicContactList(exchConnStr.PublicAddrBook);
                    }

                    // The returned table is the same instance as dtResult with the contact rows
                    // appended, so the schema and defaults set above apply to these rows.
                    dtResult = BindECListToDt(dtResult, ecList, emailFmt, getFaxAddrOnly, addrTypeID);
                    break;
            }
            return dtResult;
        }

        /// <summary>
        /// Adds one row for each contact address that passes the same fax-only and address-type
        /// filters as the database path, and returns the same table it was given. xSeq is not set
        /// here, so the column's auto-increment numbers these rows.
        /// </summary>
        public static DataTable BindECListToDt(DataTable dt, List<EA.Exch.ExchContact> ecList, string emailFmt, bool getFaxAddrOnly, int addrType)
        {
            DataTable dtResult = dt;
            foreach (EA.Exch.ExchContact ec in ecList)
            {
                foreach (Entity.Dir.ContactAddress address in ec.AddressList)
                {
                    if (getFaxAddrOnly && address.AddressTypeID != Convert.ToInt32(AddressType.fax) && address.AddressTypeID != Convert.ToInt32(AddressType.faxraw))
                    {
                        continue;
                    }

                    // A positive addrType keeps only that address type; zero or a negative value
                    // keeps all types.
                    if (addrType != address.AddressTypeID && addrType > 0)
                    {
                        continue;
                    }

                    DataRow dr = dtResult.NewRow();
                    dr["xDisplayName"] = ec.DisplayName;
                    dr["xCompanyName"] = ec.CompName;
                    dr["xAddress"] = address.DisplayAddress;
                    dr["xCanonicalAddress"] = address.CanonicalAddress;
                    dr["xDisplayAddress"] = address.DisplayAddress;
                    dr["xAddressTypeID"] = address.AddressTypeID;
                    // Only non-email rows get a notify address; email rows keep the default false
                    // receipt flags.
                    if (address.AddressTypeID != (Int32)AddressType.email)
                    {
                        string email = string.Empty;
                        // Scans the contact's full address list, not only the filtered addresses,
                        // so in fax-only mode a fax row can still take its notify address from the
                        // contact's email entry.
                        foreach (Entity.Dir.ContactAddress backup in ec.AddressList)
                        {
                            if (backup.AddressTypeID == (Int32)AddressType.email)
                            {
                                // The first email address found is canonicalized in the user's
                                // attachment format; later email addresses of the same contact are
                                // ignored.
                                email = (new BL.UT.Parser.EmailParser(backup.DisplayAddress, emailFmt)).CanonicalAddr;
                                break;
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(email))
                        {
                            // With a notify email found, both receipt flags are switched on: a
                            // contact with a fax and an email address yields a fax row notifying
                            // that email with both flags true.
                            dr["xNotifyAddress"] = email;
                            dr["xIsRRSOn"] = true;
                            dr["xIsRRFOn"] = true;
                        }
                    }
                    dtResult.Rows.Add(dr);
                }
            }

            return dtResult;
        }
        #endregion
    }
}
