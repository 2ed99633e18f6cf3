using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.EA.ES;
using BRIRONIX.Log;
using System;
using System.Collections.Generic;

namespace BRIRONIX.BP
{
    /// <summary>
    /// Unit class for BRIRONIX file storage retrieval
    /// </summary>
    internal class Retrieval
    {
        #region message, transaction
        /// <summary>
        /// Check if it is an error TIF page
        /// </summary>
        /// <param name="id">message or transaction id</param>
        /// <param name="isMsg">is a message or transaction id</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>ID relates to an error TIF or not</returns>
        public static bool IsTifError(Int64 id, bool isMsg, DL.DC.DbConnectionString connStr)
        {
            bool isError = false;
            BL.IF.Data.IMsgRetrieval msgRetr = BL.ProviderBL.CreateMsgRetrProvider(connStr);
            // A message ID is mapped to its first transaction (sequence 1). A transaction ID is
            // used as given.
            Int64 xsactID = (isMsg ? msgRetr.GetXsactIDByMsgAndSeq(id, 1) : id);
            // An ID with no matching transaction throws, naming which kind of ID was passed.
            if (msgRetr.GetXsactByID(xsactID) == null)
            {
                throw new Exception(string.Format("No {0} ID found!", isMsg ? "Message" : "Transaction"));
            }

            return isError;
        }

        /// <summary>
        /// Get a file storage with the message or transaction ID
        /// </summary>
        /// <param name="id">message or transaction id</param>
        /// <param name="isMsg">is a message or transaction id</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the file stroage with given message ID</returns>
        public static BL.UT.Doc.Storage GetMsgStorage(Int64 id, bool isMsg, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IMsgRetrieval msgRetr = BL.ProviderBL.CreateMsgRetrProvider(connStr);
            // This empty collection is always replaced by one of the two lookups below.
            System.Collections.Specialized.NameValueCollection pathStorage = new System.Collections.Specialized.NameValueCollection();
            // Get the message storage path
            if (isMsg)
            {
                pathStorage = msgRetr.GetPathStorageByMsg(id);
            }
            else
            {
                pathStorage = msgRetr.GetPathStorageByXsact(id);
            }
            // No recorded path yields null rather than an exception, so callers must test for
            // null.
            if (pathStorage.Count == 0)
            {
                return null;
            }

            // Get the physical storage
            BL.IF.Data.IDocRetrieval docRetr = BL.ProviderBL.CreateDocRetrProvider(connStr);
            // The storage ID arrives as text and is trimmed, then converted. A missing
            // "xStorageID" key gives null and Trim throws. Non-numeric text makes Convert.ToInt32
            // throw a FormatException.
            Entity.Doc.DocStore docStore = docRetr.GetDocStoreByID(Convert.ToInt32(pathStorage["xStorageID"].Trim()));
            // An unknown storage returns null, the same as a missing path. GetDocStore throws in
            // this case instead.
            if (docStore == null)
            {
                return null;
            }

            // Construct local file storage for GARTEVIO handling
            BL.UT.Doc.Storage msgStorage = new BL.UT.Doc.Storage(docStore, pathStorage["xPath"].Trim(), true);
            if (msgStorage == null)
            {
                throw new Exception("Invalid message storage!");
            }

            return msgStorage;
        }

        /// <summary>
        /// Get the total number of the outstanding approval messages by approver ID
        /// </summary>
        /// <param name="userID">user ID</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the total folder counts with given approver</returns>
        public static int GetApprovalFolderCount(Int64 userID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IMsgRetrieval msgRetr = BL.ProviderBL.CreateMsgRetrProvider(connStr);
            // The approval count comes back as a name/value row, not as a number.
            System.Collections.Specialized.NameValueCollection approval = msgRetr.GetApprovalCountByApprover(userID);

            // "xTotalCount" must be present and numeric. A missing key makes Trim throw, and
            // non-numeric text makes the conversion throw.
            return Convert.ToInt32(approval["xTotalCount"].Trim());
        }

        /// <summary>
        /// Get configuration data
        /// </summary>
        /// <param name="id">user ID or group ID</param>
        /// <param name="configID">configuration ID</param>
        public static string GetConfigValue(Int64 id, string configID, DL.DC.DbConnectionString connStr)
        {
            return BL.ProviderBL.CreateCfgRetrProvider(connStr).GetConfigValueByID(id, configID);
        }

        /// <summary>
        /// Get user permission for features
        /// </summary>
        /// <param name="userID">user ID</param>
        /// <param name="configID">configuration key</param>
        /// <param name="connStr">data base connection string</param>
        /// <returns>the permission</returns>
        public static bool GetUserPermission(Int64 userID, string configID, DL.DC.DbConnectionString connStr)
        {
            // The permission is stored as integer text. "0" means false and any other integer
            // means true, so "2" also grants it. Null or non-integer text throws.
            return Convert.ToBoolean(int.Parse(BL.ProviderBL.CreateUsrRetrProvider(connStr).GetUserPermission(userID, configID)));
        }

        /// <summary>
        /// Get a user object by user ID
        /// </summary>
        /// <param name="userID">user ID</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the user object</returns>
        public static Entity.Dir.User GetUserByID(Int64 userID, DL.DC.DbConnectionString connStr)
        {
            IF.Retr.IObjRetrieval objRetr = new Retr.ObjRetrieval(connStr);
            return objRetr.GetUser(userID);
        }

        /// <summary>
        /// Get the transaction ID by message ID and sequence
        /// </summary>
        /// <param name="msgID">message ID</param>
        /// <param name="seq">transaction sequence in the message</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the transaction ID</returns>
        public static Int64 GetXsactIDBySeqMsg(Int64 msgID, int seq, DL.DC.DbConnectionString connStr)
        {
            return BL.ProviderBL.CreateMsgRetrProvider(connStr).GetXsactIDByMsgAndSeq(msgID, seq);
        }

        /// <summary>
        /// Get the raw components of a template
        /// </summary>
        /// <param name="templateID">template ID</param>
        /// <param name="addrTypeID">address type ID</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the raw component list</returns>
        public static List<Entity.Cfg.RawComponent> GetRawComponentList(Int64 templateID, int addrTypeID, DL.DC.DbConnectionString connStr)
        {
            return BL.ProviderBL.CreateCfgRetrProvider(connStr).GetRawComponentList(templateID, addrTypeID);
        }

        /// <summary>
        /// Get the primary email notify address of a user
        /// </summary>
        /// <param name="userID">user ID</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the primary email notify address</returns>
        public static Entity.Dir.ContactAddress GetUserPrimaryEmailNotify(Int64 userID, DL.DC.DbConnectionString connStr)
        {
            return BL.ProviderBL.CreateABRetrProvider(connStr).GetPrimaryEmailNotifyByUser(userID);
        }

        /// <summary>
        /// Get a printer object by printer ID
        /// </summary>
        /// <param name="printerID">printer ID</param>
        /// <returns>the printer object</returns>
        public static Printer GetPrinterByID(int printerID, DL.DC.DbConnectionString connStr)
        {
            return BL.ProviderBL.CreateCfgRetrProvider(connStr).GetPrinterByID(printerID);
        }

        /// <summary>
        /// Localize string for user defined culture
        /// </summary>
        /// <param name="baseName">the string file base name</param>
        /// <param name="assemblyName">the assembly name</param>
        /// <param name="resourceName">the string resource name</param>
        /// <param name="culture">the user defined culture</param>
        /// <returns>the localized string</returns>
        public static string LocalizeString(string baseName, string assemblyName, string resourceName, System.Globalization.CultureInfo culture)
        {
            // The assembly is loaded by name and a new ResourceManager is built on every call.
            // GetString falls back through parent cultures to the neutral resources, and returns
            // null if the name exists nowhere.
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(baseName, System.Reflection.Assembly.Load(assemblyName), null);
            return rm.GetString(resourceName, culture);
        }

        /// <summary>
        /// Get document storage by its ID
        /// </summary>
        /// <param name="storageID">the document storage ID</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the document storage object</returns>
        public static Entity.Doc.DocStore GetDocStore(Int32 storageID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IDocRetrieval docRetr = BL.ProviderBL.CreateDocRetrProvider(connStr);
            Entity.Doc.DocStore docStore = docRetr.GetDocStoreByID(storageID);
            if (docStore == null)
            {
                throw new Exception("Invalid storage ID!");
            }

            return docStore;
        }

        /// <summary>
        /// Get message details by ID
        /// </summary>
        /// <param name="msgID">message id</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the message details object</returns>
        public static Entity.Msg.MsgDetails GetMessageByID(Int64 msgID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IMsgRetrieval msgRetr = BL.ProviderBL.CreateMsgRetrProvider(connStr);
            Entity.Msg.MsgDetails msg = msgRetr.GetMsgDetailsByID(msgID);
            // Barcodes are loaded by a separate query and attached to the details. The details
            // lookup must return an object, or this assignment throws.
            msg.BarCodeList = msgRetr.GetBarCodeListByMsg(msgID);
            return msg;
        }
        #endregion

        #region Directory

        /// <summary>
        /// Get the sync user list by domain's ID
        /// </summary>
        /// <param name="domainID">domain ID</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the sync users list</returns>
        public static List<Entity.Dir.User> GetSyncUserList(Int64 domainID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IABRetrieval dirRetr = BL.ProviderBL.CreateABRetrProvider(connStr);
            return BL.ProviderBL.CreateUsrRetrProvider(connStr).GetSyncUserList(domainID);
        }

        /// <summary>
        /// Get domain name base on its ID
        /// </summary>
        /// <param name="domainID">domain id</param>
        /// <returns>the domain name</returns>
        public static string GetDomainName(Int64 domainID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IDmnRetrieval dmnRetr = BL.ProviderBL.CreateDmnRetrProvider(connStr);
            return dmnRetr.GetDomainNameByID(domainID);
        }

        /// <summary>
        /// Get the inbound route by object ID
        /// </summary>
        /// <param name="syncObjectID">sync user object ID</param>
        /// <returns>the inbound route entity object</returns>
        public static Entity.Fax.IBRoute GetIBRouteBySyncObjID(string syncObjectID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IFaxRetrieval faxRetr = BL.ProviderBL.CreateFaxRetrProvider(connStr);
            return faxRetr.GetInboundRouteBySyncObj(syncObjectID);
        }

        /// <summary>
        /// Get contact group and address list base on given group ID
        /// </summary>
        /// <param name="connStr">database connection string</param>
        /// <param name="contactID">group ID</param>
        /// <returns>the address list</returns>
        public static List<Entity.Dir.ContactAddress> GetAddrListByContactGrp(Int64 contactID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IABRetrieval dirRetr = BL.ProviderBL.CreateABRetrProvider(connStr);
            return dirRetr.GetContactGrpListByID(contactID);
        }

        /// <summary>
        /// Get recipients for messages by contact group ID
        /// </summary>
        /// <param name="contactID">group ID</param>
        /// <returns>the address list</returns>
        public static List<Entity.Dir.ContactAddress> GetMsgAddrListByContactGrp(Int64 contactID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IABRetrieval dirRetr = BL.ProviderBL.CreateABRetrProvider(connStr);
            return dirRetr.GetMsgContactGrpByID(contactID);
        }

        /// <summary>
        /// Gets exchange personal address book list by user ID
        /// </summary>
        /// <param name="userID">the user's local ID</param>
        /// <returns>the exchange personal address book list</returns>
        public static List<EA.Exch.ExchFolder> GetExchAddrBooks(Int64 userID, DL.DC.DbConnectionString connStr)
        {
            System.Collections.Generic.List<EA.Exch.ExchFolder> exbFolders = new System.Collections.Generic.List<EA.Exch.ExchFolder>();

            // Any failure below is logged and swallowed. The caller then gets an empty list, or
            // whatever was assigned before the failure, never an exception.
            try
            {
                // Get the user data
                Entity.Dir.User user = Retrieval.GetUserByID(userID, connStr);

                // Get settings
                System.Collections.Generic.List<Entity.Cfg.UserConfig> settings = BL.ProviderBL.CreateUsrRetrProvider(connStr).GetGeneralSetting(userID);

                // continue only if the user has the exchange integration permission
                if (GetUserPermission(user.UserID, "USER.EXCHANGE.INTEGRATION.ENABLE", connStr))
                {
                    // Get the exchange server properties
                    Entity.Cfg.ExtProfile source = BL.ProviderBL.CreateCfgRetrProvider(connStr).GetExtProfileByID(user.DomainID);
                    // The external profile is looked up by the user's domain ID. No profile means
                    // no address books.
                    if (source != null)
                    {
                        // Get the exchange domain and account
                        string domain = UserHelper.LookupUserConfig(settings, "USER.EXCHANGE.DOMAIN");
                        // LookupUserConfig throws when a key is absent, so all three Exchange
                        // settings must exist for the user. The outer catch then logs the failure.
                        string userName = UserHelper.LookupUserConfig(settings, "USER.EXCHANGE.USERNAME");
                        string pw = UserHelper.LookupUserConfig(settings, "USER.EXCHANGE.PASSWORD");

                        // Set exchange search object by exchange server version
                        if (source.ExchangeVersion.Trim().Equals("2003"))
                        {
                            EA.Exch._2003.ExchangeSearch exch2003 = new EA.Exch._2003.ExchangeSearch(new EA.Exch._2003.WebDAVConnection(source.ExchangeServer, domain, userName, pw, source.FBAEnabled));

                            // The nickname lookup is best effort. On any failure, userName keeps
                            // the configured Exchange user name and the search still runs.
                            try
                            {
                                // Get the LDAP search filter encryption type
                                System.DirectoryServices.AuthenticationTypes authType = (System.DirectoryServices.AuthenticationTypes)Enum.Parse(typeof(System.DirectoryServices.AuthenticationTypes), source.AuthType);
                                // Parse the LDAP provider string
                                EA.LDAP.ADProviderParser dirParser = new EA.LDAP.ADProviderParser(source.Provider);
                                EA.LDAP.ADConnection ldap = new EA.LDAP.ADConnection(dirParser.DirHeader, dirParser.Provider, source.Server, source.UserName, source.Password, authType);
                                // Get the sync mapping data
                                List<Entity.Cfg.SyncMap> syncMaps = BL.Data.DataRetrieval.GetSyncMapList(source.Provider);

                                // Get user nickname from AD
                                userName = (new EA.LDAP.ADSearcher()).GetUserPropValue(ldap, syncMaps, user.SyncUserName, "mailNickname");
                            }
                            catch (Exception ex)
                            {
                                // Exception occurred, use the login name as nickname
                            }

                            // Search for address books
                            exbFolders = exch2003.GetExchAddrBooks(userName);
                        }
                        else if (source.ExchangeVersion.Trim().Equals("2007"))
                        {
                            EA.Exch._2007.Exch2007WS exch2007 = new EA.Exch._2007.Exch2007WS(source.ExchangeServer, domain, userName, pw);
                            exbFolders = exch2007.GetAddrBookList();
                        }
                        else
                        {
                            // Any version text other than "2007SP1" or "2010" ends up as
                            // Exchange2010_SP1. The SP1 value assigned here is only a starting
                            // value that the branches overwrite.
                            EA.ExtSource.Exch._2010.ExchVersion exchVersion = EA.ExtSource.Exch._2010.ExchVersion.Exchange2007_SP1;
                            if (source.ExchangeVersion.Trim().Equals("2007SP1"))
                            {
                                exchVersion = EA.ExtSource.Exch._2010.ExchVersion.Exchange2007_SP1;
                            }
                            else if (source.ExchangeVersion.Trim().Equals("2010"))
                            {
                                exchVersion = EA.ExtSource.Exch._2010.ExchVersion.Exchange2010;
                            }
                            else
                            {
                                exchVersion = EA.ExtSource.Exch._2010.ExchVersion.Exchange2010_SP1;
                            }
                            EA.ExtSource.Exch._2010.ExchWS exch2010 = new EA.ExtSource.Exch._2010.ExchWS(source.ExchangeServer, domain, userName, pw, exchVersion);
                            exbFolders = exch2010.GetAddrBookList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under the synchronization group at major level.
                LoggerManager.LogError(connStr, ex, ErrorGroup.SYNCHRONIZATION, ErrorLevel.MAJOR);
            }

            return exbFolders;
        }

        #endregion

        #region Component, Barcode

        /// <summary>
        /// Get component associated with the given transaction
        /// </summary>
        /// <param name="xsactID">the transaction ID</param>
        /// <param name="connStr">database connection string</param>
        /// <returns>the component list</returns>
        public static System.Collections.Generic.List<Entity.Msg.Component> GetMsgComponent(Int64 xsactID, DL.DC.DbConnectionString connStr)
        {
            BL.IF.Data.IMsgRetrieval msgRetr = BL.ProviderBL.CreateMsgRetrProvider(connStr);
            return msgRetr.GetComponentListByXsact(xsactID);

        }
        #endregion
    }
}
