/*
 * Reads contact folders and contacts from an Exchange 2007 SP1 server through its EWS SOAP binding
 * and maps them into the application's ExchFolder and ExchContact entities. The constructor
 * normalises the service URL and configures the shared binding, so every later call goes to that
 * endpoint with those credentials. Folder lookups start at a distinguished folder (the mailbox
 * Contacts folder or the public folders root), then walk child folders with FindFolder, filtered
 * to the folder class IPF.Contact. Contact reads run FindItem on one folder id and convert each
 * contact item. The last contact read and the error text are kept in instance fields and exposed
 * through read-only properties.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Collections.Generic;
using BRIRONIX.EA.ExtSource.Exch2007WS;
using BRIRONIX.BL.UT;
using System.Web;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using BRIRONIX.DL;
using BRIRONIX.Entity.Dir;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.EA.Exch._2007;

namespace BRIRONIX.EA.Exch._2007
{
    public class Exch2007WS
    {
        /// <summary>
        /// Replaced by a new list on every contact read, so a list returned by an earlier call is
        /// not changed by a later one; the public methods hand out this same instance.
        /// </summary>
        public List<ExchContact> ContactList
        {
            get { return _ContactList; }
        }

        /// <summary>
        /// Holds the message of the last caught exception; it is not cleared by a later successful
        /// call.
        /// </summary>
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
        }

        /// <summary>
        /// Set only by some failure paths (IsAuthenticated, GetAddrBookList,
        /// GetExchContactListByFolder) and never reset to false.
        /// </summary>
        public bool HasError
        {
            get { return _HasError; }
        }

        string _Url = string.Empty;
        string _Domain = string.Empty;
        string _UserName = string.Empty;
        string _Password = string.Empty;
        List<ExchContact> _ContactList = new List<ExchContact>();
        /// <summary>
        /// Single binding shared by every request of this instance; its URL, credentials and server
        /// version are set once by BindExchWS.
        /// </summary>
        ExchangeServiceBinding _Binding = new ExchangeServiceBinding();
        /// <summary>
        /// Sent as the requested server version on each call.
        /// </summary>
        ExchangeVersionType _Version = ExchangeVersionType.Exchange2007_SP1;
        string _ErrorInfo = string.Empty;
        bool _HasError = false;

        #region public member functions

        /// <summary>
        /// The binding is configured at the end of the constructor, so the instance is ready to
        /// call immediately; url must not be null, because Trim is called on it.
        /// </summary>
        public Exch2007WS(string url, string domain, string username, string password)
        {
            _Url = url.Trim().ToLowerInvariant().EndsWith("exchange.asmx") ? url : string.Format("{0}{1}ews/Exchange.asmx", url, (url.EndsWith("/") ? "" : "/"));
            if (!_Url.ToLowerInvariant().StartsWith("http"))
            {
                _Url = string.Format("http://{0}", _Url);
            }
            _Domain = domain;
            _UserName = username;
            _Password = password;
            BindExchWS();
        }

        /// <summary>
        /// Proves the credentials by fetching the Contacts folder; any failure, whether from the
        /// network, authentication or the server, returns false and records the message and
        /// HasError.
        /// </summary>
        public bool IsAuthenticated()
        {
            bool result = true;
            try
            {
                GetBaseFolder(FolderType.Contact);
            }
            catch (System.Exception ex)
            {
                _HasError = true;
                _ErrorInfo = ex.Message;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Searches the public folder tree for a contact-class folder with this exact display name
        /// and returns its contacts, or an empty list when no such folder is found; service errors
        /// propagate to the caller.
        /// </summary>
        public List<ExchContact> GetPublicContactList(string folderName)
        {
            List<ExchContact> result = new List<ExchContact>();
            try
            {
                ExchFolder folder = GetExchFolderByName(FolderType.Public, folderName);
                // GetExchFolderByName returns an empty ExchFolder when nothing matched, so a
                // missing FolderID is the "not found" signal.
                if (!string.IsNullOrWhiteSpace(folder.FolderID))
                {
                    GetContactList(folder.FolderID);
                    result = _ContactList;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Returns the mailbox Contacts folder followed by its contact-class subfolders in
        /// depth-first order; errors set HasError and are rethrown.
        /// </summary>
        public List<ExchFolder> GetAddrBookList()
        {
            List<ExchFolder> folderList = new List<ExchFolder>();
            try
            {
                folderList = GetExchFolderList(FolderType.Contact);
            }
            catch (System.Exception ex)
            {
                _HasError = true;
                throw ex;
            }
            return folderList;
        }

        /// <summary>
        /// Unlike the public-folder lookup, errors here are swallowed: the caller gets an empty
        /// list and must check HasError or ErrorInfo.
        /// </summary>
        public List<ExchContact> GetExchContactListByFolder(string folderID)
        {
            List<ExchContact> result = new List<ExchContact>();
            try
            {
                GetContactList(folderID);
                result = _ContactList;
            }
            catch (System.Exception ex)
            {
                _HasError = true;
                _ErrorInfo = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Same probe as IsAuthenticated, but it records only ErrorInfo and leaves HasError
        /// untouched.
        /// </summary>
        public bool TestConnection()
        {
            bool result = true;
            try
            {
                GetBaseFolder(FolderType.Contact);
            }
            catch (System.Exception ex)
            {
                _ErrorInfo = ex.Message;
                result = false;
            }
            return result;
        }
        #endregion public member functions

        #region not public member functions

        /// <summary>
        /// Uses the fields set by the constructor, so it must run after _Url, _Domain, _UserName
        /// and _Password are assigned.
        /// </summary>
        private void BindExchWS()
        {
            _Binding.RequestServerVersionValue = new RequestServerVersion();
            _Binding.RequestServerVersionValue.Version = _Version;
            _Binding.Url = _Url;
            // NetworkCredential carries the domain separately, so the user name is passed without
            // a domain prefix.
            _Binding.Credentials = new NetworkCredential(_UserName, _Password, _Domain);
            // ServicePointManager is static, so this callback applies to every HTTPS connection in
            // the process, not just this binding; it accepts a server certificate only when no SSL
            // policy errors were reported.
            ServicePointManager.ServerCertificateValidationCallback = (obj, certificate, chain, errors) => errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Fills _ContactList with the contacts directly inside one folder, sorted by display name;
        /// a non-success response or a transport fault is thrown to the caller.
        /// </summary>
        private void GetContactList(string folderID)
        {
            // Reset before the request so that a failed call leaves an empty list rather than the
            // previous folder's contacts.
            _ContactList = new List<ExchContact>();
            try
            {
                FolderIdType[] folderIdType = new FolderIdType[1];
                folderIdType[0] = new FolderIdType();
                folderIdType[0].Id = folderID;

                //Construct the query
                FindItemType fit = new FindItemType();
                fit.ParentFolderIds = folderIdType;

                // Define the shape of the response according to the properties
                fit.ItemShape = new ItemResponseShapeType();
                // AllProperties is requested so that names, company, email addresses and phone
                // numbers are present for GetContact without a second GetItem call.
                fit.ItemShape.BaseShape = DefaultShapeNamesType.AllProperties;


                // Define the travseral for the search
                // Deep - the search includes the folder and all folders under it
                // Shallow - the search is only done in the identified folder
                // SoftDeleted - the search is only done in the soft deleted items of the folder
                fit.Traversal = ItemQueryTraversalType.Shallow;

                // Sorts ascending on the contact display name, so the returned list arrives in
                // display-name order from the server.
                FieldOrderType fieldOrder = new FieldOrderType();
                PathToUnindexedFieldType path = new PathToUnindexedFieldType();
                path.FieldURI = UnindexedFieldURIType.contactsDisplayName;
                fieldOrder.Item = path;
                fieldOrder.Order = SortDirectionType.Ascending;
                fit.SortOrder = new FieldOrderType[] { fieldOrder };

                // Execute the FindItem operation to get all contact items
                FindItemResponseType fitRespType = _Binding.FindItem(fit);
                // Only one parent folder id is sent, so exactly one response message is read.
                FindItemResponseMessageType frmtContact = (FindItemResponseMessageType)fitRespType.ResponseMessages.Items[0];
                if (frmtContact.ResponseClass == ResponseClassType.Success)
                {
                    // Get contact items
                    if (frmtContact.RootFolder.TotalItemsInView > 0)
                    {
                        // The folder can also hold other item types, such as distribution lists;
                        // only ContactItemType items are converted, the rest are skipped.
                        foreach (ItemType cit in ((ArrayOfRealItemsType)frmtContact.RootFolder.Item).Items)
                        {
                            if (cit is ContactItemType)
                            {
                                _ContactList.Add(GetContact(cit));
                            }
                        }
                    }
                }
                else
                {
                    throw new Exception(frmtContact.MessageText.Trim());
                }

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies non-blank name fields and the item id into a new ExchContact, then adds at most
        /// one email address and at most one phone number as ContactAddress entries; blank source
        /// fields leave the target properties at their defaults.
        /// </summary>
        private ExchContact GetContact(ItemType item)
        {
            ExchContact result = new ExchContact();
            ContactItemType itemContact = (ContactItemType)item;
            if (!string.IsNullOrWhiteSpace(itemContact.DisplayName))
            {
                result.DisplayName = itemContact.DisplayName;
            }

            if (!string.IsNullOrWhiteSpace(itemContact.CompanyName))
            {
                result.CompName = itemContact.CompanyName;
            }

            if (!string.IsNullOrWhiteSpace(itemContact.GivenName))
            {
                result.FirstName = itemContact.GivenName;
            }

            if (!string.IsNullOrWhiteSpace(itemContact.Surname))
            {
                result.LastName = itemContact.Surname;
            }

            if (!string.IsNullOrWhiteSpace(itemContact.ItemId.Id))
            {
                result.SyncObjectID = itemContact.ItemId.Id;
            }


            // get address list
            result.AddressList = new List<ContactAddress>();
            // Entries are tried in the order the server returned them; the first one that
            // EmailParser accepts is stored with its canonical and display forms, and the loop
            // stops, so a contact with three valid addresses keeps only the first.
            if (itemContact.EmailAddresses != null && itemContact.EmailAddresses.Length > 0)
            {
                foreach (EmailAddressDictionaryEntryType eadet in itemContact.EmailAddresses)
                {
                    if (!string.IsNullOrWhiteSpace(eadet.Value))
                    {
                        AddrParser addr = new EmailParser(eadet.Value.Trim());
                        if (addr.IsValid)
                        {
                            ContactAddress cAddr = new ContactAddress
                            {
                                AddressTypeID = (int)AddressType.Email,
                                CanonicalAddress = addr.CanonicalAddr,
                                DisplayAddress = addr.DisplayAddr
                            };
                            result.AddressList.Add(cAddr);
                            break;
                        }
                    }
                }
            }


            // Only the fax flag is ever set in this loop, so the first valid number keyed
            // BusinessFax, HomeFax or OtherFax is the only phone entry added.
            bool faxAdded = false;
            bool hpAdded = false;
            bool cpAdded = false;
            if (itemContact.PhoneNumbers != null && itemContact.PhoneNumbers.Length > 0)
            {
                foreach (PhoneNumberDictionaryEntryType pndet in itemContact.PhoneNumbers)
                {
                    TelcoParser tp = null;
                    // The AddressTypeID written for the added number comes from this initial
                    // value.
                    int addrType = (int)AddressType.Voice;
                    if (!string.IsNullOrWhiteSpace(pndet.Value))
                    {
                        // Blank values are skipped before any parsing.
                        if (faxAdded && cpAdded && hpAdded) break;

                        if (!faxAdded)
                        {
                            // Numbers under other keys leave tp null, so nothing is added for
                            // them; once a fax number is accepted, later fax entries are not
                            // parsed either.
                            if (pndet.Key == PhoneNumberKeyType.BusinessFax || pndet.Key == PhoneNumberKeyType.HomeFax || pndet.Key == PhoneNumberKeyType.OtherFax)
                            {
                                tp = new TelcoParser(pndet.Value.Trim());
                                if (tp.IsValid)
                                {
                                    faxAdded = true;
                                }
                                else
                                {
                                    // Cleared so that a rejected number is not added below and a
                                    // later fax entry can still be tried.
                                    tp = null;
                                }
                            }
                        }
                    }

                    if (tp != null && tp.IsValid)
                    {
                        ContactAddress voiceAddr = new ContactAddress
                        {
                            AddressTypeID = addrType,
                            CanonicalAddress = tp.CanonicalAddr,
                            DisplayAddress = tp.DisplayAddr
                        };
                        result.AddressList.Add(voiceAddr);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a FindFolder request for one parent folder; a restriction is attached only when a
        /// search expression is given, so a null filter returns every child folder.
        /// </summary>
        private FindFolderType GetFindFolderType(BaseFolderIdType parent, SearchExpressionType searchExp, FolderQueryTraversalType traversal)
        {
            FindFolderType result = new FindFolderType();
            result.FolderShape = new FolderResponseShapeType();
            result.FolderShape.BaseShape = DefaultShapeNamesType.AllProperties;
            result.ParentFolderIds = new BaseFolderIdType[] { parent };
            result.Traversal = traversal;
            if (searchExp != null)
            {
                result.Restriction = new RestrictionType();
                result.Restriction.Item = searchExp;
            }
            return result;
        }

        /// <summary>
        /// Runs one shallow FindFolder under parent. It returns null rather than an empty array
        /// when nothing matches, and it throws with the server's message text on a non-success
        /// response; callers test for null.
        /// </summary>
        private BaseFolderType[] GetBaseFolderList(BaseFolderIdType parent, SearchExpressionType searchExp)
        {
            BaseFolderType[] result = null;
            try
            {
                FindFolderType fft = GetFindFolderType(parent, searchExp, FolderQueryTraversalType.Shallow);
                FindFolderResponseType ffrtGetFolders = _Binding.FindFolder(fft);
                FindFolderResponseMessageType ffrtmMessage = (FindFolderResponseMessageType)ffrtGetFolders.ResponseMessages.Items[0];
                if (ffrtmMessage.ResponseClass == ResponseClassType.Success)
                {
                    if (ffrtmMessage.RootFolder.Folders.Length > 0)
                    {
                        result = ffrtmMessage.RootFolder.Folders;
                    }
                }
                else
                {
                    throw new Exception(ffrtmMessage.MessageText.Trim());
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Fetches a single distinguished folder: Contact maps to the mailbox Contacts folder and
        /// every other FolderType maps to the public folders root. A failure response becomes an
        /// exception carrying the server message.
        /// </summary>
        private BaseFolderType GetBaseFolder(FolderType folderType)
        {
            BaseFolderType result = null;

            GetFolderType gft = new GetFolderType();
            //Define the folder shape
            gft.FolderShape = new FolderResponseShapeType();
            gft.FolderShape.BaseShape = DefaultShapeNamesType.AllProperties;

            DistinguishedFolderIdType[] folderIDArray = new DistinguishedFolderIdType[1];
            DistinguishedFolderIdType folderID = new DistinguishedFolderIdType();

            if (folderType == FolderType.Contact)
            {
                folderID.Id = DistinguishedFolderIdNameType.contacts;
            }
            else
            {
                //find top-level folder
                folderID.Id = DistinguishedFolderIdNameType.publicfoldersroot;
            }

            folderIDArray[0] = folderID;
            gft.FolderIds = folderIDArray;

            // Execute the GetFolder operation
            GetFolderResponseType gfResp = _Binding.GetFolder(gft);
            FolderInfoResponseMessageType fResp = (FolderInfoResponseMessageType)gfResp.ResponseMessages.Items[0];

            if (fResp.ResponseClass == ResponseClassType.Success)
            {
                // One folder id was requested, so the first folder of the first message is the
                // answer.
                result = fResp.Folders[0];
            }
            else
            {
                throw new Exception(fResp.MessageText.Trim());
            }
            return result;
        }

        /// <summary>
        /// Depth-first search for a folder by display name: it first asks parent for a direct child
        /// matching both searchExp and the exact name; if none matches, it recurses into each child
        /// that matches searchExp alone and returns the first hit, or null when the subtree holds
        /// no match.
        /// </summary>
        private BaseFolderType GetBaseFolderByName(FolderIdType parent, SearchExpressionType searchExp, string folderName)
        {
            BaseFolderType result = null;
            try
            {
                IsEqualToType folderFilterByName = new IsEqualToType();

                folderFilterByName.FieldURIOrConstant = new FieldURIOrConstantType();
                folderFilterByName.FieldURIOrConstant.Item = new ConstantValueType();
                ((ConstantValueType)folderFilterByName.FieldURIOrConstant.Item).Value = folderName;

                PathToUnindexedFieldType folderFilterFieldUri = new PathToUnindexedFieldType();
                folderFilterFieldUri.FieldURI = UnindexedFieldURIType.folderDisplayName;
                folderFilterByName.Item = folderFilterFieldUri;

                AndType andFilters = new AndType();
                andFilters.Items = new SearchExpressionType[2];
                // Both conditions must hold, so the name match is restricted to folders of the
                // same class as the recursion filter.
                andFilters.Items[0] = searchExp;
                andFilters.Items[1] = folderFilterByName;


                BaseFolderType[] baseFolderList = GetBaseFolderList(parent, andFilters);
                if (baseFolderList != null)
                {
                    // If several siblings share the name, the first one the server returns wins.
                    result = baseFolderList[0];
                }
                else
                {
                    baseFolderList = GetBaseFolderList(parent, searchExp);
                    if (baseFolderList != null)
                    {
                        foreach (BaseFolderType bft in baseFolderList)
                        {
                            // Subfolders that fail searchExp are never entered, so a matching
                            // folder nested below a folder of another class is not found.
                            result = GetBaseFolderByName(bft.FolderId, searchExp, folderName);
                            if (result != null)
                            {
                                break;
                            }
                        }

                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// FolderId must be present on the folder; only its Id string and the display name are
        /// copied.
        /// </summary>
        private ExchFolder GetExchFolder(BaseFolderType folder)
        {
            ExchFolder result = new ExchFolder()
            {
                DisplayName = folder.DisplayName,
                FolderID = folder.FolderId.Id.ToString(),
            };

            return result;
        }

        /// <summary>
        /// Starts the name search at the distinguished folder for folderType and restricts it to
        /// folders of class IPF.Contact; when nothing is found, the returned ExchFolder keeps its
        /// default FolderID.
        /// </summary>
        private ExchFolder GetExchFolderByName(FolderType folderType, string folderName)
        {
            ExchFolder result = new ExchFolder();
            try
            {
                BaseFolderType baseFolder = GetBaseFolder(folderType);
                PathToUnindexedFieldType folderFilterByClassField = new PathToUnindexedFieldType();
                folderFilterByClassField.FieldURI = UnindexedFieldURIType.folderFolderClass;

                IsEqualToType folderFilterByClass = new IsEqualToType();
                folderFilterByClass.Item = folderFilterByClassField;
                folderFilterByClass.FieldURIOrConstant = new FieldURIOrConstantType();
                folderFilterByClass.FieldURIOrConstant.Item = new ConstantValueType();
                ((ConstantValueType)folderFilterByClass.FieldURIOrConstant.Item).Value = "IPF.Contact";

                baseFolder = GetBaseFolderByName(baseFolder.FolderId, folderFilterByClass, folderName);
                if (baseFolder != null)
                {
                    result = GetExchFolder(baseFolder);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Flattens folders in pre-order: each non-null folder is added, then immediately followed
        /// by its descendants, so a parent always precedes its own children in the result.
        /// </summary>
        private List<ExchFolder> GetExchFolderList(BaseFolderType[] baseFolderList, SearchExpressionType searchExp)
        {
            List<ExchFolder> result = new List<ExchFolder>();

            try
            {
                for (int i = 0; i < baseFolderList.Length; i++)
                {
                    var bft = baseFolderList[i];
                    if (bft != null)
                    {
                        result.Add(GetExchFolder(bft));
                        // ChildFolderCount avoids a FindFolder round trip for leaf folders.
                        if (bft.ChildFolderCount > 0)
                        {
                            // Descendants are fetched with the same class filter, so a subfolder
                            // of another class is skipped together with everything below it.
                            var lst = GetChildFolderList(bft.FolderId, searchExp);
                            if (lst.Count > 0) result.AddRange(lst);
                        }

                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Recursive worker for one level: it fetches the filtered children of parent and descends
        /// into each child that reports subfolders, giving one FindFolder request per non-leaf
        /// folder visited.
        /// </summary>
        private List<ExchFolder> GetChildFolderList(BaseFolderIdType parent, SearchExpressionType searchExp)
        {
            List<ExchFolder> result = new List<ExchFolder>();

            try
            {
                BaseFolderType[] baseFolderList = GetBaseFolderList(parent, searchExp);

                if (baseFolderList != null)
                {
                    foreach (BaseFolderType bft in baseFolderList)
                    {
                        if (bft != null)
                        {
                            result.Add(GetExchFolder(bft));
                            if (bft.ChildFolderCount > 0)
                            {
                                var lst = GetChildFolderList(bft.FolderId, searchExp);
                                if (lst.Count > 0) result.AddRange(lst);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// For Contact, the Contacts folder itself comes first, followed by its filtered subtree.
        /// For any other type, only the subtree under the public folders root is returned, without
        /// the root itself.
        /// </summary>
        private List<ExchFolder> GetExchFolderList(FolderType folderType)
        {
            List<ExchFolder> result = new List<ExchFolder>();
            try
            {
                PathToUnindexedFieldType folderFilterByClassField = new PathToUnindexedFieldType();
                folderFilterByClassField.FieldURI = UnindexedFieldURIType.folderFolderClass;

                IsEqualToType folderFilterByClass = new IsEqualToType();
                folderFilterByClass.Item = folderFilterByClassField;
                folderFilterByClass.FieldURIOrConstant = new FieldURIOrConstantType();
                folderFilterByClass.FieldURIOrConstant.Item = new ConstantValueType();
                ((ConstantValueType)folderFilterByClass.FieldURIOrConstant.Item).Value = "IPF.Contact";

                // A distinguished id is used as the FindFolder parent, so no prior GetFolder call
                // is needed to learn the real folder id.
                DistinguishedFolderIdType parent = new DistinguishedFolderIdType(); ;

                if (folderType == FolderType.Contact)
                {
                    parent.Id = DistinguishedFolderIdNameType.contacts;
                    // Fetched only to list the root Contacts folder itself; the child search below
                    // goes through the distinguished id.
                    BaseFolderType baseFolder = GetBaseFolder(folderType);
                    if (baseFolder != null)
                    {
                        result.Add(GetExchFolder(baseFolder));
                    }
                }
                else
                {
                    parent.Id = DistinguishedFolderIdNameType.publicfoldersroot;
                }
                // The first level is fetched here and deeper levels by GetExchFolderList; a null
                // result means no contact-class folders exist directly under the root.
                BaseFolderType[] baseFolderList = GetBaseFolderList(parent, folderFilterByClass);
                if (baseFolderList != null)
                {
                    result.AddRange(GetExchFolderList(baseFolderList, folderFilterByClass));
                }

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return result;
        }
        #endregion not public member functions
    }

}
