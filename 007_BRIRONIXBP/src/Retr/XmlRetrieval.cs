/*
 * Produces the data behind the application's tree views, either as an XML string of nested
 * Tree/Node elements or as flat lists of TvNode items, for message folders, address books,
 * document folders, domains, transactions, transmissions, notifications and documents. The XML
 * getters all go through GetXmlTreeView. It fetches items from DataRetrieval, merges them with
 * static entries for the folder-like trees, and writes them with WriteChildNode, which nests each
 * item under the node whose ID matches its ParentID. The static entries come from a
 * culture-specific Folders XML file or from a code-built fallback. TreeViewData.IsAdded is the
 * state the two writers share, so an item already written as a child is not written again at top
 * level. _ID is a user ID for most calls but a message or transaction ID for GetXsactList,
 * GetXmitList and GetNotifyList, and every public Get method logs a failure and rethrows it as a
 * GARTEVIOException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Xml;
using BRIRONIX.BL;
using BRIRONIX.BL.Object;
using BRIRONIX.BL.Data;
using BRIRONIX.BP.IF.Retr;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Uti;
using BRIRONIX.Log;
using BRIRONIX.Network.IO;
using BRIRONIX.BP.Helper;
using BRIRONIX.EA.Exch;

namespace BRIRONIX.BP.Retr
{
    /// <summary>
    /// State kept between calls is limited to the ID, the delegation profile, the load-on-demand
    /// flag and the connection string, all fixed at construction or through the write-only setters;
    /// each Get call fetches its data afresh.
    /// </summary>
    public class XmlRetrieval : IXmlRetrieval
    {
        #region "Fields"

        /// <summary>
        /// The key for every lookup: most methods treat it as the current user's ID, GetXsactList
        /// treats it as a message ID, and GetXmitList and GetNotifyList treat it as a transaction
        /// ID.
        /// </summary>
        private Int64 _ID;
        /// <summary>
        /// Read only by the two-argument constructor to load _DelgProfile; changing it later
        /// through DelgProfileID does not reload the profile.
        /// </summary>
        private Int32 _DelgProfileID;
        /// <summary>
        /// When true, document-folder trees defer their children: leaf folders and every nested
        /// document-folder node get ExpandMode ServerSideCallback, and nested parents are not
        /// forced to Expanded=true.
        /// </summary>
        private Boolean _SetChildLoadOnDemand;
        /// <summary>
        /// Built once per instance and passed to every provider, helper and logger call below.
        /// </summary>
        private DbConnectionString _ConnStr;

        //local objects
        private DelgProfile _DelgProfile;

        #endregion

        #region "Properties"

        /// <summary>
        /// Write-only; a new value takes effect on the next Get call, since no result is cached.
        /// </summary>
        public Int64 ID
        {
            set { _ID = value; }
        }

        /// <summary>
        /// Stores the ID only; _DelgProfile keeps whatever the constructor loaded, so delegated
        /// lookups go on using that profile.
        /// </summary>
        public Int32 DelgProfileID
        {
            set { _DelgProfileID = value; }
        }

        /// <summary>
        /// Affects only XmlTypes.DocumentFolders output, in both GetXmlTreeView and WriteChildNode.
        /// </summary>
        public Boolean SetChildLoadOnDemand
        {
            set { _SetChildLoadOnDemand = value; }
        }
        #endregion

        #region "Constructor"

        /// <summary>
        /// Leaves _DelgProfile null, so use the two-argument constructor before calling
        /// GetDelgMsgFolders, which reads _DelgProfile.UserID.
        /// </summary>
        public XmlRetrieval(Int64 id)
        {
            _ID = id;
            _ConnStr = new DbConnectionString(true);
        }

        public XmlRetrieval(Int64 id, Int32 delgProfileID)
            : this(id)
        {
            _DelgProfileID = delgProfileID;
            // Chains to the one-argument constructor first so _ConnStr exists before the
            // delegation provider is created; the profile is fetched once here and reused by every
            // delegated check.
            var delgRetr = ProviderBL.CreateDelgRetrProvider(_ConnStr);
            _DelgProfile = delgRetr.GetProfileByID(_DelgProfileID);
        }

        #endregion

        #region "Public Methods"
        /// <summary>
        /// Returns the XML tree of message folders. It holds the fixed folders from the Folders
        /// file or the fallback, the user's own folders under Personal Folder, and, when delegation
        /// is allowed, one node per delegator.
        /// </summary>
        public String GetMsgFolders()
        {
            var strResult = String.Empty;

            try
            {
                strResult = GetXmlTreeView(XmlTypes.MessageFolders);
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Retrieval, ErrorLevel.Critical);
                // Rethrows a GARTEVIOException after logging. Any other exception is wrapped with
                // this method's own error code.
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Retrieval, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetMsgFolders, "Error occurred during retrieving user's message folders!", ex);
            }

            return strResult;
        }

        /// <summary>
        /// Returns the XML tree of address-book roots, with the user's own address books nested
        /// under the My Address Books entry.
        /// </summary>
        public String GetAddrBooks()
        {
            var strResult = String.Empty;

            try
            {
                strResult = GetXmlTreeView(XmlTypes.AddressBook);
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetAddrBooks, "Error occurred during retrieving user's address books!", ex);
            }

            return strResult;
        }

        /// <summary>
        /// Returns the XML tree of document roots, with the user's folders nested under the My
        /// Documents entry; SetChildLoadOnDemand changes how the nested folders expand.
        /// </summary>
        public String GetDocFolders()
        {
            var strResult = String.Empty;

            try
            {
                strResult = GetXmlTreeView(XmlTypes.DocumentFolders);
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetDocFolders, "Error occurred during retrieving user's document folders!", ex);
            }

            return strResult;
        }

        /// <summary>
        /// Writes the domain data list as fetched: no static entries are merged, and GetXmlTreeView
        /// has no DomainList case for leaves, so no ExpandMode is added to them.
        /// </summary>
        public String GetDomainList()
        {
            var strResult = String.Empty;

            try
            {
                strResult = GetXmlTreeView(XmlTypes.DomainList);
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Domain, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Domain, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetDomainList, "Error occurred during retrieving list of domains!", ex);
            }

            return strResult;
        }

        /// <summary>
        /// Treats _ID as a message ID. The XML root becomes a "Message {number}" node, and the
        /// fetched items whose ParentID equals _ID are written beneath it by WriteChildNode in its
        /// Message mode.
        /// </summary>
        public String GetXsactList()
        {
            var strResult = String.Empty;

            try
            {
                strResult = GetXmlTreeView(XmlTypes.Message);
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetXsactList, "Error occurred during retrieving list of transactions!", ex);
            }

            return strResult;
        }

        /// <summary>
        /// Builds the message-folder list as a delegate sees it. The folder data comes from the
        /// delegator's user ID in _DelgProfile. The static entries are built with isDelegated true,
        /// which applies the profile's personal-folder and approval limits and leaves out the
        /// delegator nodes.
        /// </summary>
        public List<TvNode> GetDelgMsgFolders()
        {
            var tvList = new List<TvNode>();

            try
            {
                // Culture and configuration values inside GetStaticTVDList are still read for _ID,
                // the signed-in user, not for the delegator.
                var tvdList = GetTvdList(XmlTypes.MessageFolders, _DelgProfile.UserID);
                var resultTvList = GetStaticTVDList(XmlTypes.MessageFolders, tvdList, true);

                // The nested structure is flattened into a list: each node carries its parent in
                // an xParentID attribute, which is -1 for the static top-level entries built in
                // this class.
                foreach (var tvd in resultTvList)
                {
                    var tv = new TvNode
                    {
                        Name = tvd.Name,
                        Value = tvd.ID.ToString(),
                        ImageUrl = tvd.ImageUrl,
                        Attributes = tvd.Attributes,
                        Category = tvd.Category                        
                    };

                    tv.Attributes.Add("xParentID", tvd.ParentID.ToString());
                    tvList.Add(tv);
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Retrieval, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Retrieval, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetDelgMsgFolders, "Error occurred during retrieving delegator's message folders!", ex);
            }

            return tvList;
        }

        public List<TvNode> GetDomainAddrBook()
        {
            var tvList = new List<TvNode>();

            try
            {
                var abRetr = ProviderBL.CreateABRetrProvider(_ConnStr);
                // Rows must hold xIsAddrBookExt, xAddrBookConnTypeID, xQueryExpr, xAddrBookName
                // and xAddrBookID; a missing column makes the DataRow indexer throw, and the error
                // is wrapped below.
                var dt = abRetr.GetDomainAddrBookDtByUser(_ID);

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    //Category
                    var cat = "4";

                    // Internal books keep "4" and external books get "3", raised to "6" when the
                    // connection type is 1 or 2 and the query contains "@filter". Example: ext
                    // true, type "2", query with "@filter" gives "6"; type "3" stays "3". A DBNull
                    // flag makes Convert.ToBoolean throw.
                    if (Convert.ToBoolean(dr["xIsAddrBookExt"]))
                    {
                        cat = "3";

                        // The connection type is compared as trimmed text, so " 1" matches but
                        // "01" does not.
                        if (dr["xAddrBookConnTypeID"].ToString().Trim().Equals("1") ||
                            dr["xAddrBookConnTypeID"].ToString().Trim().Equals("2"))
                        {
                            if (dr["xQueryExpr"].ToString().Trim().Contains("@filter"))
                                cat = "6";
                        }
                    }

                    tvList.Add(new TvNode
                    {
                        Name = dr["xAddrBookName"].ToString().Trim(),
                        Value = dr["xAddrBookID"].ToString().Trim(),
                        Category = cat
                    });
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetDomainAddrBook, "Error occurred during retrieving domain address book!", ex);
            }

            return tvList;
        }

        /// <summary>
        /// Lists the user's Exchange address-book folders, each as a Category "5" node valued by
        /// its folder ID string; an empty result gives an empty list.
        /// </summary>
        public List<TvNode> GetExchAddrBook()
        {
            var tvList = new List<TvNode>();

            try
            {
                var exchFolders = Retrieval.GetExchAddrBooks(_ID, _ConnStr);

                if (exchFolders.Count > 0)
                {
                    foreach (ExchFolder ef in exchFolders)
                    {
                        tvList.Add(new TvNode { Name = ef.DisplayName, Value = ef.FolderID, Category = "5" });
                    }
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AddressBook, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetExchAddrBook, "Error occurred during retrieving exchange address books!", ex);
            }

            return tvList;
        }

        /// <summary>
        /// Treats _ID as a transaction ID. It lists the transaction's transmission attempts and
        /// then at most one Notification node, which loads its children on demand.
        /// </summary>
        public List<TvNode> GetXmitList()
        {
            var tvList = new List<TvNode>();

            try
            {
                var msgRetr = ProviderBL.CreateMsgRetrProvider(_ConnStr);

                //Transaction
                Transact xsact = msgRetr.GetXsactByID(_ID);

                //Xmit
                var dt = msgRetr.GetXmitDtByXsact(_ID);

                // The count check only guards the loop; an empty table goes straight to the
                // notification step.
                if (dt.Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        // Each row triggers a further lookup by transmit ID and base address type.
                        // The row's ID columns must therefore parse as Int64 and Int32, or the
                        // conversion error is wrapped.
                        Transmit xmit = msgRetr.GetXmitByIDAndAddrType(Convert.ToInt64(dr["xMsgTransmitID"].ToString().Trim()), Convert.ToInt32(dr["xBaseAddrTypeID"].ToString().Trim()));

                        var attributes = new NameValueCollection();
                        attributes.Add("Info", dr["xBaseAddrTypeID"].ToString().Trim());

                        // CssClass comes from the mapped status. A status of 1 gives
                        // TreeNodeFailed. A status of 0 gives TreeNodeNotify when the transaction
                        // is itself a notification, and TreeNodeNormal otherwise. Any other value
                        // gives TreeNodeInProc.
                        var status = MsgHelper.GetMsgStatus(xmit.TransmitStatus);
                        attributes.Add("CssClass", status == 1 ? "TreeNodeFailed" : status == 0 ? xsact.IsNotifyTransaction ? "TreeNodeNotify" : "TreeNodeNormal" : "TreeNodeInProc");
                        attributes.Add("Seq", xmit.AttemptNo.ToString());

                        // The text is the localised "AttemptNo" resource, or "Attempt No." when
                        // the resource is absent, followed by the attempt number, e.g. "Attempt
                        // No. - 2".
                        tvList.Add(new TvNode
                        {
                            Name = String.Format("{0} - {1}", 
                                (System.Web.HttpContext.GetGlobalResourceObject("Message", "AttemptNo") == null ?
                                "Attempt No." : System.Web.HttpContext.GetGlobalResourceObject("Message", "AttemptNo").ToString().Trim()), 
                                xmit.AttemptNo.ToString()),
                            Value = dr["xMsgTransmitID"].ToString(),
                            Category = "2",
                            Attributes = attributes
                        });
                    }
                }

                //Notification
                if (MsgHelper.ShowNotify(xsact.Status))
                {
                    // A Notification node is added only when ShowNotify allows it for the status,
                    // the transaction is not itself a notification, and IsNotifySuccess returns a
                    // value below 3.
                    if (!xsact.IsNotifyTransaction)
                    {
                        var notifyStatus = msgRetr.IsNotifySuccess(_ID);

                        if (notifyStatus < 3)
                        {
                            var attributes = new NameValueCollection();
                            // A value of 0 gives TreeNodeFailed, 1 gives TreeNodeNotify, and 2 or
                            // any negative value gives TreeNodeInProc. The node is valued by the
                            // transaction ID and expands through a server callback.
                            attributes.Add("CssClass", notifyStatus == 0 ? "TreeNodeFailed" : notifyStatus == 1 ? "TreeNodeNotify" : "TreeNodeInProc");
                            attributes.Add("ExpandMode", "ServerSideCallback");

                            tvList.Add(new TvNode
                            {
                                Name = "Notification",
                                Value = xsact.TransactID.ToString(),
                                Category = "4",
                                Attributes = attributes
                            });
                        }
                    }
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Transmission, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Transmission, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetXmitList, "Error occurred during retrieving list of transmissions!", ex);
            }

            return tvList;
        }

        /// <summary>
        /// Treats _ID as a parent transaction and lists its notification transactions, one node per
        /// row, with display address, address type and status carried as attributes.
        /// </summary>
        public List<TvNode> GetNotifyList()
        {
            var tvList = new List<TvNode>();

            try
            {
                var msgRetr = ProviderBL.CreateMsgRetrProvider(_ConnStr);
                //Notification
                var dt = msgRetr.GetNotifyDtByParent(_ID);

                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    var attributes = new NameValueCollection();
                    attributes.Add("DisplayAddr", dr["xMsgDisplayAddr"].ToString().Trim());
                    attributes.Add("AddrType", dr["xAddressTypeID"].ToString().Trim());
                    attributes.Add("Info", dr["xAddressTypeID"].ToString().Trim());
                    attributes.Add("Status", dr["xTransactStatus"].ToString().Trim());
                    // Boolean.ToString() writes this value as "True".
                    attributes.Add("IsNotify", true.ToString());
                    attributes.Add("ExpandMode", "ServerSideCallback");

                    // A mapped status of 1 gives TreeNodeFailed, 0 gives TreeNodeNotify, and
                    // anything else gives TreeNodeInProc; the raw xTransactStatus must parse as
                    // Int32.
                    int notifyStatus = MsgHelper.GetMsgStatus(Convert.ToInt32(dr["xTransactStatus"].ToString().Trim()));
                    attributes.Add("CssClass", notifyStatus == 1 ? "TreeNodeFailed" : notifyStatus == 0 ? "TreeNodeNotify" : "TreeNodeInProc");

                    // The address type in brackets comes from GetAddrTypeStr. A type it does not
                    // list yields empty brackets after the title, as in "... ()".
                    tvList.Add(new TvNode
                    {
                        Name = String.Format("{0} ({1})",
                        //Filter - strip password from destination
                        BL.UT.Val.DataManipulate.HidePassword(dr["xTransactTitle"].ToString().Trim(), "pwd"),
                        GetAddrTypeStr(Convert.ToInt32(dr["xAddressTypeID"].ToString().Trim()))),

                        Value = dr["xMsgTransactID"].ToString().Trim(),
                        Category = "1",
                        Attributes = attributes
                    });
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetXsactList, "Error occurred during retrieving list of transactions!", ex);
            }

            return tvList;
        }

        /// <summary>
        /// A folderID of 0 selects the documents shared with user _ID; any other value lists that
        /// folder's documents regardless of _ID. Each document becomes a Category "4" node carrying
        /// DocType and IsMerge.
        /// </summary>
        public List<TvNode> GetDocumentList(Int32 folderID)
        {
            var tvList = new List<TvNode>();

            try
            {
                var docRetr = ProviderBL.CreateDocRetrProvider(_ConnStr);
                var docList = new List<Document>();

                if (folderID == 0)
                    docList = docRetr.GetSharedDocList(_ID);
                else
                    docList = docRetr.GetDocListByFolder(folderID);

                foreach (var doc in docList)
                {
                    var attributes = new NameValueCollection();
                    attributes.Add("DocType", doc.DocTypeID.ToString());
                    attributes.Add("IsMerge", doc.IsMerge.ToString());

                    tvList.Add(new TvNode
                    {
                        Name = doc.DocName,
                        Value = doc.DocumentID.ToString(),
                        Category = "4",
                        Attributes = attributes
                    });
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetDocumentList, "Error occurred during retrieving list of documents!", ex);
            }

            return tvList;
        }

        /// <summary>
        /// Lists the domain document folders available to user _ID as Category "3" nodes valued by
        /// folder ID.
        /// </summary>
        public List<TvNode> GetDomainDocFolderList()
        {
            var tvList = new List<TvNode>();

            try
            {
                var docRetr = ProviderBL.CreateDocRetrProvider(_ConnStr);
                var dt = docRetr.GetDmnDocFolderListByUser(_ID);

                foreach (var f in dt)
                {
                    tvList.Add(new TvNode
                    {
                        Name = f.FolderName,
                        Value = f.FolderID.ToString().Trim(),
                        Category = "3"
                    });
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Retrieval, ErrorLevel.Critical);
                throw ex;
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Critical);
                throw new GARTEVIOException(ErrorCodeRef.GetDmnDocFolderList, "Error occurred during retrieving list of domain document folders!", ex);
            }

            return tvList;
        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Returns the localised label for an address type, falling back to an English literal when
        /// the Common resource key is missing. A value outside the listed AddressType members
        /// returns an empty string.
        /// </summary>
        static string GetAddrTypeStr(int addrType)
        {
            var strAddrType = String.Empty;

            switch (addrType)
            {
                case (Int32)AddressType.email:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypeEmail") == null ?
                        "Email" : HttpContext.GetGlobalResourceObject("Common", "AddrTypeEmail").ToString().Trim();
                    break;
                case (Int32)AddressType.fax:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypeFax") == null ?
                        "Fax" : HttpContext.GetGlobalResourceObject("Common", "AddrTypeFax").ToString().Trim();
                    break;
                case (Int32)AddressType.http:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypeHttp") == null ?
                        "Http" : HttpContext.GetGlobalResourceObject("Common", "AddrTypeHttp").ToString().Trim();
                    break;
                case (Int32)AddressType.ftp:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypeFtp") == null ?
                        "Ftp" : HttpContext.GetGlobalResourceObject("Common", "AddrTypeFtp").ToString().Trim();
                    break;
                case (Int32)AddressType.file:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypeFile") == null ?
                        "File" : HttpContext.GetGlobalResourceObject("Common", "AddrTypeFile").ToString().Trim();
                    break;
                case (Int32)AddressType.printer:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypePrinter") == null ?
                        "Printer" : HttpContext.GetGlobalResourceObject("Common", "AddrTypePrinter").ToString().Trim();
                    break;
                case (Int32)AddressType.mobile:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypeMobile") == null ?
                        "Mobile" : HttpContext.GetGlobalResourceObject("Common", "AddrTypeMobile").ToString().Trim();
                    break;
                case (Int32)AddressType.faxraw:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypeFaxRaw") == null ?
                        "Raw Fax" : HttpContext.GetGlobalResourceObject("Common", "AddrTypeFaxRaw").ToString().Trim();
                    break;
                case (Int32)AddressType.phone:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypePhone") == null ?
                        "Phone" : HttpContext.GetGlobalResourceObject("Common", "AddrTypePhone").ToString().Trim();
                    break;
                case (Int32)AddressType.internaluser:
                    strAddrType = HttpContext.GetGlobalResourceObject("Common", "AddrTypeInternalUser") == null ?
                        "Internal User" : HttpContext.GetGlobalResourceObject("Common", "AddrTypeInternalUser").ToString().Trim();
                    break;
            }

            return strAddrType;
        }

        /// <summary>
        /// This is the single point where user or message items are fetched. The methods below then
        /// flag, recategorise or re-image those same items in place.
        /// </summary>
        List<TreeViewData> GetTvdList(XmlTypes xmlType, Int64 id)
        {
            return DataRetrieval.GetTvDataList(xmlType, id);
        }

        /// <summary>
        /// Builds the XML for one tree type in three stages: fetch the items, merge in static or
        /// root entries, then write every item once, nesting children below their parents.
        /// </summary>
        private String GetXmlTreeView(XmlTypes xmlTypes)
        {
            //Build XML
            TextWriter writer = new StringWriter();
            // Indented formatting affects only whitespace. No XML declaration is written, so the
            // returned text begins with the Tree element.
            var xTextWriter = new XmlTextWriter(writer);
            xTextWriter.Formatting = Formatting.Indented;
            xTextWriter.WriteStartElement("Tree");

            var tvdList = GetTvdList(xmlTypes, _ID);
           
            #region "Get Static Data"
            // Only the three folder-like trees get static entries. GetStaticTVDList returns a new
            // list in which the fetched items follow the entry that owns them.
            if (xmlTypes == XmlTypes.AddressBook || 
                xmlTypes == XmlTypes.MessageFolders ||
                xmlTypes == XmlTypes.DocumentFolders )
            {
                //Get list of static data
                tvdList = GetStaticTVDList(xmlTypes, tvdList, false);                     
            }
            else if (xmlTypes == XmlTypes.Message)
            {
                // The message tree gets a root node inserted at index 0, with ID _ID, ParentID -1,
                // and Selected and HasChild set. The loop writes it first, and WriteChildNode
                // places every item whose ParentID equals _ID beneath it. For example, message
                // number 42 becomes "Message 42" when no "Message" resource exists.
                var msg = MsgHelper.GetMessage(_ID, _ConnStr);
                var attributes = new NameValueCollection();
                attributes.Add("Info", "0");
                attributes.Add("Status", msg.StatusID.ToString().Trim());

                tvdList.Insert(0, GetTreeViewData(_ID,
                String.Format("{0} {1}", System.Web.HttpContext.GetGlobalResourceObject("Message", "Message") == null ?
                    "Message" : System.Web.HttpContext.GetGlobalResourceObject("Message", "Message").ToString().Trim(), msg.MessageNo.ToString().Trim()),
                "0", String.Empty, String.Empty, String.Empty, true, -1, true, attributes));
            }
            #endregion

            //Iterate the TreeViewData List and write nodes
            foreach (var tvd in tvdList)
            {
                // Items already written as children by WriteChildNode are flagged IsAdded, so each
                // item appears once. An item reached before its parent is written at top level, so
                // parents must come before their children in the list.
                if (!tvd.IsAdded)
                {
                    tvd.IsAdded = true;
                    // Top-level nodes always get Text, Value and ToolTip, and may get ImageUrl,
                    // ImageExpandedUrl, Category and Selected. After these, every custom attribute
                    // is written in collection order, with key and value trimmed.
                    xTextWriter.WriteStartElement("Node");
                    xTextWriter.WriteAttributeString("Text", tvd.Name);
                    xTextWriter.WriteAttributeString("Value", tvd.ID.ToString());

                    if (!String.IsNullOrWhiteSpace(tvd.ImageUrl))
                        xTextWriter.WriteAttributeString("ImageUrl", tvd.ImageUrl);
                    
                    if (!String.IsNullOrWhiteSpace(tvd.ImageExpanded))
                        xTextWriter.WriteAttributeString("ImageExpandedUrl", tvd.ImageExpanded);

                    xTextWriter.WriteAttributeString("ToolTip", tvd.Name);

                    if (!String.IsNullOrWhiteSpace(tvd.Category))
                        xTextWriter.WriteAttributeString("Category", tvd.Category);

                    //Selected
                    if (tvd.Selected)
                        xTextWriter.WriteAttributeString("Selected", true.ToString());

                    if (tvd.Attributes.Count > 0)
                    {
                        for (var i = 0; i < tvd.Attributes.Count; i++)
                        {
                            xTextWriter.WriteAttributeString(tvd.Attributes.GetKey(i).Trim(), tvd.Attributes.Get(i).Trim());
                        }
                    }
                    
                    if (tvd.HasChild)
                    {
                        if(!String.IsNullOrWhiteSpace(tvd.ChildImage))
                            xTextWriter.WriteAttributeString("ChildImage", tvd.ChildImage);

                        // Expanded is written as "true" only when the collection has no Expanded
                        // key, since the attribute loop has already written any such key. Personal
                        // Folder therefore stays collapsed with its own "false".
                        if (tvd.Attributes["Expanded"] == null)
                        {
                            xTextWriter.WriteAttributeString("Expanded", "true");
                        }

                        // Writes the matching children inside this still-open Node element, so
                        // they nest before WriteEndElement closes it.
                        WriteChildNode(ref xTextWriter, xmlTypes, tvd, ref tvdList);
                    }
                    else
                    {
                        // These leaves load their children from the server: message-folder entries
                        // of Category "1" (such as the delegator nodes) and address-book entries
                        // of Category "2" or "5". Document folders qualify when they have Category
                        // "2", and every document leaf qualifies when SetChildLoadOnDemand is set.
                        switch (xmlTypes)
                        {
                            case XmlTypes.MessageFolders:
                            {
                                if (tvd.Category.Trim().Equals("1"))
                                    xTextWriter.WriteAttributeString("ExpandMode", "ServerSideCallback");
                            }
                                break;
                            case XmlTypes.AddressBook:
                            {
                                if (tvd.Category.Trim().Equals("2") ||
                                    tvd.Category.Trim().Equals("5"))
                                    xTextWriter.WriteAttributeString("ExpandMode", "ServerSideCallback");
                            }
                                break;
                            case XmlTypes.DocumentFolders:
                            {
                                if (_SetChildLoadOnDemand || tvd.Category.Trim().Equals("2"))
                                    xTextWriter.WriteAttributeString("ExpandMode", "ServerSideCallback");
                            }
                                break;
                        } 
                    }
                    
                    xTextWriter.WriteEndElement();
                }
            }

            // Closes the Tree root. Close also closes the underlying StringWriter, but its
            // ToString still returns the written text.
            xTextWriter.WriteEndElement();
            xTextWriter.Flush();
            xTextWriter.Close();

            var strTree = String.Empty;

            // The StringReader round trip returns the same text as writer.ToString().
            using (TextReader reader = new StringReader(writer.ToString()))
            {
                strTree = reader.ReadToEnd();
                reader.Close();
            }

            return strTree;
        }

        /// <summary>
        /// Builds the static entries for one folder-like tree and places the fetched items after
        /// the entry that owns them. Entries come from Common\Xml\Folders.xml for en-US and from
        /// Folders_{culture}.xml otherwise, e.g. Folders_de-DE.xml, falling back to
        /// GetStaticDataManually when the file is absent. Delegator nodes are then appended for
        /// non-delegated message folders.
        /// </summary>
        private List<TreeViewData> GetStaticTVDList(XmlTypes xmlTypes, List<TreeViewData> dataList, Boolean isDelegated)
        {
            var tvdList = new List<TreeViewData>();

            var userCulture = UserHelper.GetUserCulture(_ID, _ConnStr);
            // The culture name is compared exactly, so en-GB, for instance, looks for
            // Folders_en-GB.xml.
            var fileName = String.Format(
                "Folders{0}.xml",
                (userCulture.Name.Trim().Equals("en-US") ? String.Empty : String.Format("_{0}", userCulture.Name.Trim())));

            var appServer = new AppServer();
            var fullPath = appServer.MapPath("Common\\Xml\\" + fileName, true);
            var fileInfo = new FileInfo(fullPath);

            if (fileInfo.Exists)
            {
                // Opened read-only with FileShare.ReadWrite, so the file can still be opened while
                // another process has it open for writing.
                using (var fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var xReader = new XmlTextReader(fs);
                    // A null XmlResolver stops the reader from fetching external DTDs or entities
                    // referenced by the file.
                    xReader.XmlResolver = null;
                    // walker counts every matching element, whether added or not, and only the
                    // first can be marked Selected, only in a message-folder tree. If the first
                    // message folder is dropped, for instance Approval with nothing pending, no
                    // folder is selected.
                    var walker = 0;

                    while (xReader.Read())
                    {
                        // Only elements that have attributes are considered, and the element name
                        // must match the tree type, ignoring case: messagefolder, addressbook or
                        // documentfolder.
                        if (xReader.NodeType == XmlNodeType.Element && xReader.HasAttributes)
                        {
                            if (xmlTypes == XmlTypes.MessageFolders &&
                                !xReader.Name.ToLowerInvariant().Trim().Equals("messagefolder"))
                                continue;

                            if (xmlTypes == XmlTypes.AddressBook &&
                                !xReader.Name.ToLowerInvariant().Trim().Equals("addressbook"))
                                continue;

                            if (xmlTypes == XmlTypes.DocumentFolders &&
                                !xReader.Name.ToLowerInvariant().Trim().Equals("documentfolder"))
                                continue;

                            // Text, ImageUrl and Value must be present on each matching element.
                            // GetAttribute returns null for a missing one, and the Trim call then
                            // throws, which the public caller wraps. ChildFolderImageUrl and
                            // ExpandedImageUrl are optional.
                            var value = xReader.GetAttribute("Text").Trim();
                            var imgUrl = xReader.GetAttribute("ImageUrl").Trim();
                            var id = xReader.GetAttribute("Value").Trim();
                            
                            var childFolderImage = xReader.GetAttribute("ChildFolderImageUrl") == null ?
                                String.Empty : xReader.GetAttribute("ChildFolderImageUrl").Trim();

                            var expandedImage = xReader.GetAttribute("ExpandedImageUrl") == null ?
                                String.Empty : xReader.GetAttribute("ExpandedImageUrl").Trim();
                            
                            //Flag to indicate whether to add folder to XML
                            var addNode = true;
                            //HasChild - Expanded if TRUE
                            var hasChild = false;
                            //Node ID
                            var nodeID = 0L;
                            //Addr Category
                            var addrCategory = String.Empty;

                            var attributes = new NameValueCollection();

                            // Message folders: the Value is mapped to a folder ID by
                            // GetMsgFolderNodeValue. A result of 0 means the name is unknown or
                            // hidden for this user, so the entry is dropped.
                            if (xmlTypes == XmlTypes.MessageFolders)
                            {
                                /********** MESSAGE FOLDERS **********/
                                var delgRetr = ProviderBL.CreateDelgRetrProvider(_ConnStr);

                                nodeID = GetMsgFolderNodeValue(id, isDelegated);

                                if (nodeID == 0)
                                    addNode = false;
                                else if (nodeID == (Int64) MsgFolders.PersonalFolder)
                                {
                                    // A delegate sees Personal Folder only when the profile's
                                    // AllowPersonalFolder is non-zero. When shown, it owns the
                                    // user's folders, starts collapsed, and carries the
                                    // USER.P.FOLDER.LEVEL.ALLOW value as xAllowPFLevel with
                                    // xFolderCurrLevel "0".
                                    if (isDelegated && _DelgProfile.AllowPersonalFolder == 0)
                                        addNode = false;
                                    else
                                    {
                                        hasChild = true;
                                        addrCategory = "0";
                                        attributes.Add("Expanded", "false");

                                        attributes.Add("xAllowPFLevel", Retrieval.GetConfigValue(_ID,
                                            "USER.P.FOLDER.LEVEL.ALLOW", _ConnStr));

                                        attributes.Add("xFolderCurrLevel", "0");
                                    }                                    
                                }
                                else
                                    addrCategory = "2";
                            }
                            else if (xmlTypes == XmlTypes.AddressBook)
                            {
                                /********** ADDRESSBOOKS **********/
                                nodeID = id.Trim().ToLowerInvariant().Contains("addressbook") ? 9999 : 0;

                                //My AddressBooks
                                if (id.Trim().ToLowerInvariant().Equals("myaddressbooks"))
                                {
                                    // Address books: the ID is 9999 whenever Value contains
                                    // "addressbook" and 0 otherwise. myaddressbooks owns the
                                    // user's books with Category "0", and exchangeaddressbook is
                                    // dropped without the Exchange permission. Otherwise
                                    // exchangeaddressbook gets "5", domainaddressbooks gets "2"
                                    // and any other value gets "1"; for example,
                                    // "DomainAddressBooks" gives ID 9999 and Category "2".
                                    hasChild = true;
                                    addrCategory = "0";
                                }
                                else if (id.Trim().ToLowerInvariant().Equals("exchangeaddressbook") &&
                                    !Retrieval.GetUserPermission(_ID, "USER.EXCHANGE.INTEGRATION.ENABLE", _ConnStr))
                                {
                                    addNode = false;
                                }
                                else
                                    addrCategory = id.Trim().ToLowerInvariant().Equals("exchangeaddressbook") ?
                                        "5" : id.Trim().ToLowerInvariant().Equals("domainaddressbooks") ? "2" : "1";
                            }
                            else if (xmlTypes == XmlTypes.DocumentFolders)
                            {
                                /********** MY DOCUMENTS **********/
                                if (id.Trim().ToLowerInvariant().Equals("documents"))
                                {
                                    // Documents: documents owns the user's folders with ID 9999
                                    // and Category "0". shareddocuments gets ID 0 and Category
                                    // "1", and any other value gets ID 0 and Category "2".
                                    nodeID = 9999;
                                    addrCategory = "0";
                                    hasChild = true;
                                }
                                else if (id.Trim().ToLowerInvariant().Equals("shareddocuments"))
                                {
                                    nodeID = 0;
                                    addrCategory = "1";
                                    hasChild = false;
                                }
                                else
                                {
                                    nodeID = 0;
                                    addrCategory = "2";
                                }
                            }

                            if (addNode)
                            {
                                // Static entries are top level, with ParentID -1, and their custom
                                // attributes go into the XML as given.
                                tvdList.Add(GetTreeViewData(nodeID, value, addrCategory, imgUrl, childFolderImage, expandedImage, hasChild, -1, (walker == 0 && xmlTypes == XmlTypes.MessageFolders), attributes));

                                // The user's own items are attached only under the entry marked
                                // hasChild (Personal Folder, My Address Books, My Documents). With
                                // no such entry in the file, the user's data is left out entirely.
                                if (hasChild && dataList.Count > 0)
                                {
                                    // In address-book and document trees, the first fetched item
                                    // is pre-selected and every item is given Category "0";
                                    // message folders keep their own categories.
                                    if (xmlTypes == XmlTypes.AddressBook || xmlTypes == XmlTypes.DocumentFolders)
                                    {
                                        dataList[0].Selected = true;

                                        foreach (var tvd in dataList)
                                        {
                                            tvd.Category = "0";
                                        }
                                    }

                                    // A ChildFolderImageUrl replaces the image of every fetched
                                    // item, overriding any image it already had.
                                    if (!String.IsNullOrWhiteSpace(childFolderImage))
                                    {
                                        foreach (var tvd in dataList)
                                        {
                                            tvd.ImageUrl = childFolderImage;
                                        }
                                    }

                                    // If the file has a second owning entry, the same item objects
                                    // are appended again; IsAdded in GetXmlTreeView still writes
                                    // each of them only once.
                                    tvdList.AddRange(dataList);
                                }
                            }

                            walker++;
                        }
                    }
                }
            }
            else
            {
                // Without the culture file the entries are built in code, and the fetched items
                // are still placed after their owning entry.
                tvdList = GetStaticDataManually(xmlTypes, dataList, isDelegated);
            }

            #region "Delegator"
            // Runs after either branch. For the user's own message folders, with
            // USER.DELEGATION.ALLOW set, one node per delegator is appended. Each is valued by the
            // delegator ID, labelled "user (domain)", and given Category "1" with no children.
            // GetXmlTreeView therefore marks it ServerSideCallback, and the profile ID travels in
            // DelgProfile.
            if (xmlTypes == XmlTypes.MessageFolders && !isDelegated)
            {
                /********** DELEGATOR **********/
                if (Retrieval.GetUserPermission(_ID, "USER.DELEGATION.ALLOW", _ConnStr))
                {
                    var delgRetr = ProviderBL.CreateDelgRetrProvider(_ConnStr);

                    var delegatorList = delgRetr.GetDelegatorList(_ID);

                    foreach (var delgAssign in delegatorList)
                    {
                        var attributes = new NameValueCollection();
                        attributes.Add("DelgProfile", delgAssign.ProfileID.ToString());
                        attributes.Add("Expanded", "false");
                        attributes.Add("PersistLoadOnDemandNodes", "true");
                        attributes.Add("LoadingStatusPosition", "BelowNodeText");
                        tvdList.Add(GetTreeViewData(delgAssign.Delegator, string.Format("{0} ({1})", delgAssign.DelegatorUserName, delgAssign.DomainName), "1", string.Empty, string.Empty, string.Empty, false, -1, false, attributes));
                    }
                }
            }
            #endregion

            return tvdList;
        }

        /// <summary>
        /// Builds in code the entries that the Folders file would otherwise supply, for use when
        /// the file for the user's culture is missing. It applies the per-user rules for Unrouted,
        /// Approval, Personal Folder and Exchange.
        /// </summary>
        private List<TreeViewData> GetStaticDataManually(XmlTypes xmlTypes, List<TreeViewData> dataList, Boolean isDelegated)
        {
            var tvdList = new List<TreeViewData>();

            switch (xmlTypes)
            {
                case XmlTypes.MessageFolders:
                    {                        
                        // Seven fixed folders are always listed, with Inbox pre-selected; Spam is
                        // not among them, so it appears only when the Folders file lists it.
                        tvdList.Add(GetTreeViewData((Int64)MsgFolders.Inbox, "Inbox", "2", "~/Images/Outlook/4inbox.gif", String.Empty, String.Empty, false, -1, true, new NameValueCollection()));
                        tvdList.Add(GetTreeViewData((Int64)MsgFolders.Outbox, "Outbox", "2", "~/Images/Outlook/outbox.gif", String.Empty, String.Empty, false, -1, false, new NameValueCollection()));
                        tvdList.Add(GetTreeViewData((Int64)MsgFolders.Sent, "Sent", "2", "~/Images/Outlook/sent.gif", String.Empty, String.Empty, false, -1, false, new NameValueCollection()));
                        tvdList.Add(GetTreeViewData((Int64)MsgFolders.Failed, "Failed", "2", "~/Images/Outlook/Folder.gif", String.Empty, String.Empty, false, -1, false, new NameValueCollection()));
                        tvdList.Add(GetTreeViewData((Int64)MsgFolders.Cancelled, "Cancelled", "2", "~/Images/Outlook/Folder.gif", String.Empty, String.Empty, false, -1, false, new NameValueCollection()));
                        tvdList.Add(GetTreeViewData((Int64)MsgFolders.Hold, "Hold", "2", "~/Images/Outlook/Folder.gif", String.Empty, String.Empty, false, -1, false, new NameValueCollection()));
                        tvdList.Add(GetTreeViewData((Int64)MsgFolders.Trash, "Trash", "2", "~/Images/Outlook/Deleted.gif", String.Empty, String.Empty, false, -1, false, new NameValueCollection()));

                        // Unrouted is listed only when the user's USER.MSG.ASSIGN value is exactly
                        // "1".
                        if (Retrieval.GetConfigValue(_ID, "USER.MSG.ASSIGN", _ConnStr).Equals("1"))
                            tvdList.Add(GetTreeViewData((Int64)MsgFolders.Unrouted, "Unrouted", "2", "~/Images/Outlook/Folder.gif", String.Empty, String.Empty, false, -1, false, new NameValueCollection()));

                        #region "Approval"
                        var msgRetr = ProviderBL.CreateMsgRetrProvider(_ConnStr);

                        // Approval appears only if pending approvals exist for the checked user
                        // and, for a delegate, the profile allows approval. The count is read for
                        // the delegator when a profile is loaded and for _ID otherwise.
                        // xTotalCount must be an integer string, or Int32.Parse throws.
                        var approvalFolderWillShow = true;
                        var checkUserID = _ID;
                        if (isDelegated)
                        {
                            if (_DelgProfile != null)
                            {
                                if (!_DelgProfile.AllowApproval)
                                    approvalFolderWillShow = false;

                                checkUserID = _DelgProfile.UserID;
                            }
                        }

                        if (approvalFolderWillShow)
                        {
                            if (
                                Int32.Parse(
                                    msgRetr.GetApprovalCountByApprover(checkUserID)["xTotalCount"])
                                == 0)
                            {
                                approvalFolderWillShow = false;
                            }

                            if (approvalFolderWillShow)
                            {
                                tvdList.Add(GetTreeViewData((Int64)MsgFolders.Approval, "Approval", "2", "~/Images/Outlook/Folder.gif", String.Empty,
                                    String.Empty, false, -1, false, new NameValueCollection()));
                            }
                        }
                        #endregion

                        //Personal Folder                      
                        if (!isDelegated ||
                            (isDelegated && _DelgProfile.AllowPersonalFolder > 0))
                        {
                            // Personal Folder is shown to the user always and to a delegate only
                            // when AllowPersonalFolder is above 0. It starts collapsed and gives
                            // Folder.gif to children that have no image of their own. All fetched
                            // items follow it directly and keep their own categories.
                            var attributes = new NameValueCollection();

                            attributes.Add("xAllowPFLevel", Retrieval.GetConfigValue(_ID,
                                "USER.P.FOLDER.LEVEL.ALLOW", _ConnStr));

                            attributes.Add("xFolderCurrLevel", "0");

                            attributes.Add("Expanded", "false");

                            tvdList.Add(GetTreeViewData((Int64)MsgFolders.PersonalFolder, "Personal Folder", "0", "~/Images/Outlook/1PersonalFolders.gif",
                                "~/Images/Outlook/Folder.gif", String.Empty, true, -1, false, attributes));
                            
                            if (dataList.Count > 0)
                                tvdList.AddRange(dataList);
                        }

                        break;
                    }

                case XmlTypes.AddressBook:
                    {
                        // My Address Books is the only address-book entry with HasChild, so it
                        // alone collects children in WriteChildNode, even though Domain and
                        // Exchange Address Books share the ID 9999.
                        tvdList.Add(GetTreeViewData(9999, "My Address Books", "0", "~/Images/Outlook/contactsItems.gif",
                            "~/Images/Outlook/contactsItems.gif", String.Empty, true, -1, false, new NameValueCollection()));

                        if (dataList.Count > 0)
                        {
                            // Same pre-selection and Category "0" rule as the file branch uses.
                            dataList[0].Selected = true;

                            foreach (var tvd in dataList)
                            {
                                tvd.Category = "0";
                            }

                            tvdList.AddRange(dataList);
                        }

                        tvdList.Add(GetTreeViewData(0, "Shared Contacts", "1", "~/Images/Outlook/contactsItems.gif",
                            String.Empty, String.Empty, false, -1, false, new NameValueCollection()));

                        tvdList.Add(GetTreeViewData(9999, "Domain Address Books", "2", "~/Images/Outlook/contactsItems.gif",
                            "~/Images/Outlook/contactsItems.gif", String.Empty, false, -1, false, new NameValueCollection()));

                        // Exchange Address Books is added only when the user has
                        // USER.EXCHANGE.INTEGRATION.ENABLE.
                        if (Retrieval.GetUserPermission(_ID, "USER.EXCHANGE.INTEGRATION.ENABLE", _ConnStr))
                        {
                            tvdList.Add(GetTreeViewData(9999, "Exchange Address Books", "5", "~/Images/Outlook/contactsItems.gif",
                            "~/Images/Outlook/contactsItems.gif", String.Empty, false, -1, false, new NameValueCollection()));
                        }

                        break;
                    }

                case XmlTypes.DocumentFolders:
                    {
                        // My Documents owns the user's folders and is the only document entry with
                        // an expanded image; Shared and Domain Documents follow with ID 0 and no
                        // children.
                        tvdList.Add(GetTreeViewData(9999, "My Documents", "0", "~/Images/Outlook/Folder.gif",
                            "~/Images/Outlook/Folder.gif", "~/Images/Outlook/11.gif", true, -1, false, new NameValueCollection()));

                        if (dataList.Count > 0)
                        {
                            dataList[0].Selected = true;

                            foreach (var tvd in dataList)
                            {
                                tvd.Category = "0";
                            }

                            tvdList.AddRange(dataList);
                        }

                        tvdList.Add(GetTreeViewData(0, "Shared Documents", "1", "~/Images/Outlook/sharedFolder.gif",
                            String.Empty, String.Empty, false, -1, false, new NameValueCollection()));

                        tvdList.Add(GetTreeViewData(0, "Domain Documents", "2", "~/Images/Outlook/folder.gif",
                            String.Empty, String.Empty, false, -1, false, new NameValueCollection()));

                        break;
                    }
            }

            return tvdList;
        }

        /// <summary>
        /// Callers here always pass a non-null attribute collection, which GetXmlTreeView and
        /// WriteChildNode read without a null check.
        /// </summary>
        private TreeViewData GetTreeViewData(Int64 id, string name, string category, string imgUrl, string childImg, string imgExpanded, bool hasChild,
            Int64 parentID, Boolean selected, NameValueCollection attributes)
        {
            return new TreeViewData
            {
                ID = id,
                Name = name,                
                Category = category,
                ImageUrl = imgUrl,
                ImageExpanded = imgExpanded,
                ChildImage = childImg,
                HasChild = hasChild,
                ParentID = parentID,
                Selected = selected,
                Attributes = attributes
            };
        }

        /// <summary>
        /// Writes, depth first, every unwritten item whose ParentID equals the current node's ID,
        /// recursing into items marked HasChild. The full list is scanned on each call. IsAdded is
        /// set before recursing, so an item is written once even if parent links form a loop. The
        /// ID check stops an item from becoming its own child.
        /// </summary>
        private void WriteChildNode(ref XmlTextWriter writer, XmlTypes xmlTypes, TreeViewData currentTVD, ref List<TreeViewData> tvdList)
        {
            foreach (var childTvd in tvdList)
            {
                if (!childTvd.IsAdded && childTvd.ParentID == currentTVD.ID && childTvd.ID != currentTVD.ID)
                {
                    childTvd.IsAdded = true;

                    writer.WriteStartElement("Node");

                    // In Message mode, Text and ToolTip are held back until the attribute block,
                    // which builds them from the transaction's details. A Message item with no
                    // attributes gets neither.
                    if (xmlTypes != XmlTypes.Message)
                    {
                        writer.WriteAttributeString("Text", childTvd.Name);
                        writer.WriteAttributeString("ToolTip", childTvd.Name);
                    }

                    writer.WriteAttributeString("Value", childTvd.ID.ToString());

                    // An item without its own image takes the parent's ChildImage; for example, a
                    // folder under Personal Folder gets Folder.gif.
                    if (!String.IsNullOrWhiteSpace(childTvd.ImageUrl))
                        writer.WriteAttributeString("ImageUrl", childTvd.ImageUrl);
                    else if (String.IsNullOrWhiteSpace(childTvd.ImageUrl) && !String.IsNullOrWhiteSpace(currentTVD.ChildImage))
                        writer.WriteAttributeString("ImageUrl", currentTVD.ChildImage);

                    if (!String.IsNullOrWhiteSpace(childTvd.ImageExpanded))
                        writer.WriteAttributeString("ImageExpandedUrl", childTvd.ImageExpanded);

                    //Attributes
                    if (childTvd.Attributes.Count > 0)
                    {
                        // Message-mode items must carry xAddressTypeID, xBaseAddrTypeID,
                        // xMsgTransactStatusDef and xTransactStatus. A missing key returns null,
                        // Trim then throws, and the error reaches the caller's catch.
                        if (xmlTypes == XmlTypes.Message)
                        {
                            var txt = String.Format("{0} ({1})", 
                                BL.UT.Val.DataManipulate.HidePassword(childTvd.Name, "pwd"),
                                GetAddrTypeStr(Convert.ToInt32(childTvd.Attributes["xAddressTypeID"].Trim()))
                                );

                            writer.WriteAttributeString("Text", txt);
                            writer.WriteAttributeString("ToolTip", txt);

                            writer.WriteAttributeString("Info", childTvd.Attributes["xBaseAddrTypeID"].Trim());
                            writer.WriteAttributeString("Status", childTvd.Attributes["xMsgTransactStatusDef"].Trim());
                            writer.WriteAttributeString("StatusType", childTvd.Attributes["xTransactStatus"].Trim());
                            writer.WriteAttributeString("Expanded", "false");

                            // The raw status is used here without GetMsgStatus, and TryParse
                            // leaves 0 when parsing fails. So "1" gives TreeNodeFailed, "0" or
                            // unparsable text gives TreeNodeNormal, and "5" gives TreeNodeInProc.
                            var statusInt = 0;
                            Int32.TryParse(childTvd.Attributes["xTransactStatus"].Trim(), out statusInt);
                            writer.WriteAttributeString("CssClass", statusInt == 1 ? "TreeNodeFailed" : statusInt == 0 ? "TreeNodeNormal" : "TreeNodeInProc");
                        }
                        else
                        {
                            // Other tree types copy every custom attribute, trimmed, in collection
                            // order.
                            for (var i = 0; i < childTvd.Attributes.Count; i++)
                            {
                                writer.WriteAttributeString(childTvd.Attributes.GetKey(i).Trim(), childTvd.Attributes.Get(i).Trim());
                            }
                        }
                    }

                    if (!String.IsNullOrWhiteSpace(childTvd.Category) && xmlTypes != XmlTypes.Message)
                        writer.WriteAttributeString("Category", childTvd.Category);

                    //Selected
                    if (childTvd.Selected)
                        writer.WriteAttributeString("Selected", true.ToString());

                    //Check whether there is child
                    if (xmlTypes == XmlTypes.Message ||
                        (xmlTypes == XmlTypes.DocumentFolders && _SetChildLoadOnDemand))
                    {
                        // Message children and, with SetChildLoadOnDemand, nested document folders
                        // fetch their own children from the server when expanded.
                        writer.WriteAttributeString("ExpandMode", "ServerSideCallback");

                        // Transaction children always get Category "1" here; their own category
                        // is not written above.
                        if(xmlTypes == XmlTypes.Message)
                            writer.WriteAttributeString("Category", "1");
                    }
                    
                    // Message children never recurse, so a message tree is at most two levels
                    // deep. In other trees a parent gets Expanded=true unless its attributes
                    // already set Expanded or its children load on demand.
                    if (childTvd.HasChild && xmlTypes != XmlTypes.Message)
                    {
                        if (!String.IsNullOrWhiteSpace(childTvd.ChildImage))
                            writer.WriteAttributeString("ChildImage", childTvd.ChildImage);

                        if (childTvd.Attributes["Expanded"] == null && !_SetChildLoadOnDemand)
                        {
                            writer.WriteAttributeString("Expanded", "true");
                        } 
      
                        WriteChildNode(ref writer, xmlTypes, childTvd, ref tvdList);
                    }

                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Maps a folder Value from the Folders file to a MsgFolders ID, ignoring case and
        /// surrounding spaces, so " inbox " gives Inbox. An unknown name, or a folder hidden for
        /// this user, returns 0, which GetStaticTVDList treats as an entry to drop.
        /// </summary>
        private Int64 GetMsgFolderNodeValue(String nodeValue, Boolean isDelegated)
        {
            var id = 0L;

            var folder = nodeValue.Trim().ToUpperInvariant();

            switch (folder)
            {
                case "INBOX":
                    id = (Int64)MsgFolders.Inbox;
                    break;
                case "OUTBOX":
                    id = (Int64)MsgFolders.Outbox;
                    break;
                case "SENT":
                    id = (Int64)MsgFolders.Sent;
                    break;
                case "FAILED":
                    id = (Int64)MsgFolders.Failed;
                    break;
                case "CANCELLED":
                    id = (Int64)MsgFolders.Cancelled;
                    break;
                case "HOLD":
                    id = (Int64)MsgFolders.Hold;
                    break;
                case "TRASH":
                    id = (Int64)MsgFolders.Trash;
                    break;
                case "UNROUTED":
                {
                    // Unrouted counts only when USER.MSG.ASSIGN is exactly "1"; any other value
                    // leaves 0.
                    if (Retrieval.GetConfigValue(_ID, "USER.MSG.ASSIGN", _ConnStr).Equals(
                    "1"))
                        id = (Int64) MsgFolders.Unrouted;
                    break;
                }
                case "APPROVAL":
                {
                    // For a delegate, the folder is dropped when no profile is loaded or the
                    // profile disallows approval, and pending approvals are counted for the
                    // delegator; otherwise they are counted for _ID. A count of 0 leaves the ID at
                    // 0, so the folder is not shown.
                    var approvalFolder = true;
                    var approverID = _ID;

                    if (isDelegated)
                    {
                        if (_DelgProfile == null)
                            approvalFolder = false;
                        else
                        {
                            if (!_DelgProfile.AllowApproval)
                                approvalFolder = false;

                            approverID = _DelgProfile.UserID;
                        }
                    }

                    if (approvalFolder &&
                        Int32.Parse(ProviderBL.CreateMsgRetrProvider(_ConnStr).GetApprovalCountByApprover(approverID)["xTotalCount"]) > 0)
                        id = (Int64) MsgFolders.Approval;
                    break;
                }
                case "PERSONALFOLDER":
                    id = (Int64)MsgFolders.PersonalFolder;
                    break;
                // Spam is mapped only here, so only the Folders file can make it appear.
                case "SPAM":
                    id = (Int64)MsgFolders.Spam;
                    break;
                default:
                    break;
            }

            return id;
        }
        #endregion
    }
}
