/*
 * Reads contacts and contact folders from an Exchange server through the EWS managed API and maps
 * them into ExchContact and ExchFolder records. The constructor only normalizes the endpoint URL
 * and stores the credentials and protocol version. Every public method calls Connect first, which
 * builds a fresh ExchangeService into _ES. The private helpers GetItemsResults and GetExchContact
 * then use _ES, so they depend on Connect having run. A contact listing goes through
 * GetItemsResults, which collects the IPM.Contact items of one folder, and then through
 * GetExchContact, which maps each item that is not a group. IsAuthenticated reports failure
 * through its return value and ErrorInfo, while the list methods let exceptions propagate to the
 * caller.
 */
using BRIRONIX.EA.Exch;
using BRIRONIX.Entity.Dir;
using Microsoft.Exchange.WebServices.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.Security;

namespace BRIRONIX.EA.ExtSource.Exch._2010
{
    public class ExchWS
    {
        private string _Url = string.Empty;
        private string _Domain = string.Empty;
        private string _UserName = string.Empty;
        private string _Password = string.Empty;
        /// <summary>
        /// Holds the message of the last failed IsAuthenticated call, and a later success does not
        /// clear it.
        /// </summary>
        private string _ErrorInfo = string.Empty;
        private ExchangeVersion _Version = ExchangeVersion.Exchange2010;
        private ExchangeService _ES;

        public string ErrorInfo
        {
            get { return _ErrorInfo; }
        }

        public ExchWS(string url, string domain, string username, string password, ExchVersion version)
        {
            _Url = url.Trim().ToLowerInvariant().EndsWith("exchange.asmx") ? url :
            string.Format("{0}{1}ews/Exchange.asmx", url, url.EndsWith("/") ? "" : "/");
            if (!_Url.ToLowerInvariant().StartsWith("http")) { _Url = string.Format("http://{0}", _Url); }
            _Domain = domain;
            _UserName = username;
            _Password = password;
            // Any ExchVersion other than Exchange2010 or Exchange2007_SP1 maps to Exchange2010_SP1.
            _Version = version == ExchVersion.Exchange2010 ? ExchangeVersion.Exchange2010 :
                version == ExchVersion.Exchange2007_SP1 ? ExchangeVersion.Exchange2007_SP1 : ExchangeVersion.Exchange2010_SP1;
        }

        /// <summary>
        /// Creates a new ExchangeService on every call and replaces the previous _ES, using the
        /// stored credentials, version and URL.
        /// </summary>
        private void Connect()
        {
            _ES = new ExchangeService(_Version);
            _ES.Credentials = new NetworkCredential(_UserName, _Password, _Domain);
            _ES.Url = new Uri(_Url);
            // ServerCertificateValidationCallback is a static, process-wide setting, so it affects
            // every HTTPS connection in the process. It accepts a server certificate only when
            // there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (obj, certificate, chain, errors) => errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Checks the credentials by binding the mailbox Contacts folder and listing up to 10 of
        /// its subfolders. Any exception, whether from connecting, logging in or binding, gives
        /// false and puts its message in ErrorInfo.
        /// </summary>
        public bool IsAuthenticated()
        {
            bool result = true;
            try
            {
                Connect();
                Microsoft.Exchange.WebServices.Data.Folder rootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(_ES, WellKnownFolderName.Contacts);
                Microsoft.Exchange.WebServices.Data.FolderView folderView = new Microsoft.Exchange.WebServices.Data.FolderView(10);
                rootFolder.FindFolders(folderView);
            }
            catch (Exception ex)
            {
                _ErrorInfo = ex.Message;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Finds the folder directly under the public folders root whose display name equals
        /// publicFolderName and returns its contacts. If no folder or more than one folder matches,
        /// the list is empty.
        /// </summary>
        public List<ExchContact> GetPublicContactList(string publicFolderName)
        {
            List<ExchContact> contactList = new List<ExchContact>();
            try
            {
                Connect();
                Collection<Microsoft.Exchange.WebServices.Data.Item> items = GetItemsResults(WellKnownFolderName.PublicFoldersRoot, publicFolderName);
                foreach (Microsoft.Exchange.WebServices.Data.Item itm in items)
                {
                    // The check compares exact types, so ContactGroup items are dropped and every
                    // other item from the search goes to GetExchContact.
                    if (!itm.GetType().Equals(typeof(ContactGroup)))
                    {
                        contactList.Add(GetExchContact(itm));
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return contactList;
        }

        /// <summary>
        /// folderID is an EWS unique folder id, such as a FolderID value from GetAddrBookList, and
        /// it is bound directly rather than looked up by name.
        /// </summary>
        public List<ExchContact> GetExchContactListByFolder(string folderID)
        {
            List<ExchContact> contactList = new List<ExchContact>();
            try
            {
                Connect();
                Collection<Microsoft.Exchange.WebServices.Data.Item> items = GetItemsResults(WellKnownFolderName.Contacts, folderID);
                foreach (Microsoft.Exchange.WebServices.Data.Item itm in items)
                {
                    if (!itm.GetType().Equals(typeof(ContactGroup)))
                    {
                        contactList.Add(GetExchContact(itm));
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return contactList;
        }

        /// <summary>
        /// Returns the mailbox Contacts folder first, followed by its direct subfolders, and does
        /// not include folders nested deeper than that.
        /// </summary>
        public List<ExchFolder> GetAddrBookList()
        {
            List<ExchFolder> folderList = new List<ExchFolder>();
            try
            {
                Connect();
                Microsoft.Exchange.WebServices.Data.Folder rootFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(_ES, WellKnownFolderName.Contacts);
                folderList.Add(new ExchFolder() { DisplayName = rootFolder.DisplayName, FolderID = rootFolder.Id.UniqueId });
                if (rootFolder.ChildFolderCount > 0)
                {
                    // Sizing the view to ChildFolderCount asks for all the children in one
                    // request.
                    Microsoft.Exchange.WebServices.Data.FolderView folderView = new Microsoft.Exchange.WebServices.Data.FolderView(rootFolder.ChildFolderCount);
                    Microsoft.Exchange.WebServices.Data.FindFoldersResults results = rootFolder.FindFolders(folderView);
                    Collection<Microsoft.Exchange.WebServices.Data.Folder> folders = results.Folders;
                    foreach (Microsoft.Exchange.WebServices.Data.Folder item in folders)
                    {
                        folderList.Add(new ExchFolder() { DisplayName = item.DisplayName, FolderID = item.Id.UniqueId });
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return folderList;
        }

        /// <summary>
        /// Maps an EWS contact to ExchContact by copying the name and company fields, setting the
        /// type to Personal and storing the Exchange unique id in SyncObjectID. AddressList gets at
        /// most two entries, the business phone and then the first email address, and it is empty
        /// when the contact has neither.
        /// </summary>
        private ExchContact GetExchContact(Microsoft.Exchange.WebServices.Data.Item itm)
        {
            Microsoft.Exchange.WebServices.Data.Contact c = itm as Microsoft.Exchange.WebServices.Data.Contact;
            ExchContact exchContact = new ExchContact()
            {
                DisplayName = c.DisplayName,
                FirstName = c.GivenName,
                LastName = c.Surname,
                MiddleName = c.MiddleName,
                CompName = c.CompanyName,
                ContactTypeID = (int)ContactTypes.Personal,
                SyncObjectID = c.Id.UniqueId
            };
            List<ContactAddress> addrList = new List<ContactAddress>();
            // Only the business phone is read, and home, mobile and other phone keys are ignored.
            // TelcoParser supplies both the canonical and the display form of the number.
            if (c.PhoneNumbers.Contains(PhoneNumberKey.BusinessPhone))
            {
                BRIRONIX.BL.UT.Parser.TelcoParser bizPhoneParser = new BRIRONIX.BL.UT.Parser.TelcoParser(c.PhoneNumbers[PhoneNumberKey.BusinessPhone]);
                addrList.Add(new ContactAddress()
                    {
                        AddressTypeID = (int)ContactAddress.AddressTypes.TelCo,
                        CanonicalAddress = bizPhoneParser.CanonicalAddr,
                        DisplayAddress = bizPhoneParser.DisplayAddr
                    }
                );
            }
            if (c.EmailAddresses.Contains(EmailAddressKey.EmailAddress1))
            {
                Microsoft.Exchange.WebServices.Data.EmailAddress exchEmailAddr = new EmailAddress();
                // The address is skipped when the key exists but holds no address string.
                if ((c.EmailAddresses.TryGetValue(EmailAddressKey.EmailAddress1, out exchEmailAddr)) && exchEmailAddr.Address != null)
                {
                    BRIRONIX.BL.UT.Parser.EmailParser emailParser = new BRIRONIX.BL.UT.Parser.EmailParser(exchEmailAddr.Address);
                    addrList.Add(new ContactAddress()
                        {
                            AddressTypeID = (int)ContactAddress.AddressTypes.Email,
                            CanonicalAddress = emailParser.CanonicalAddr,
                            DisplayAddress = emailParser.DisplayAddr
                        }
                    );
                }
            }
            exchContact.AddressList = addrList;
            return exchContact;
        }

        /// <summary>
        /// Resolves one contacts folder and returns all of its IPM.Contact items. For Contacts the
        /// folder argument is a unique id, and for any other well-known name it is a display name
        /// searched among that folder's direct children.
        /// </summary>
        private Collection<Microsoft.Exchange.WebServices.Data.Item> GetItemsResults(WellKnownFolderName name, string folder)
        {
            Microsoft.Exchange.WebServices.Data.Folder wkFolder = null;
            Collection<Microsoft.Exchange.WebServices.Data.Item> items = new Collection<Item>();
            int totalItemCount = 0;
            ContactsFolder rootContactFolder = null;
            if (name == WellKnownFolderName.Contacts)
            {
                Microsoft.Exchange.WebServices.Data.FolderId folderId = new FolderId(folder);
                wkFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(_ES, folderId);
                totalItemCount = wkFolder.TotalCount;
                rootContactFolder = wkFolder as ContactsFolder;
            }
            else
            {
                wkFolder = Microsoft.Exchange.WebServices.Data.Folder.Bind(_ES, name);
                // ChildFolderCount + 1 makes the view large enough to hold every child. In this
                // branch name is never Contacts, so the filter always compares DisplayName.
                FolderView folderView = new Microsoft.Exchange.WebServices.Data.FolderView(wkFolder.ChildFolderCount + 1);
                Microsoft.Exchange.WebServices.Data.SearchFilter sf = new SearchFilter.IsEqualTo(
                    name == WellKnownFolderName.Contacts ? FolderSchema.Id : FolderSchema.DisplayName, folder
                );
                Microsoft.Exchange.WebServices.Data.FindFoldersResults results = wkFolder.FindFolders(sf, folderView);
                // Zero matches or several matches leave totalItemCount at 0, so nothing is fetched
                // and an empty collection is returned.
                if (results.Folders.Count == 1)
                {
                    rootContactFolder = results.Folders[0] as ContactsFolder;
                    rootContactFolder.Load();
                    totalItemCount = rootContactFolder.TotalCount;
                }
            }
            // A folder that reports a TotalCount of 0 is never searched.
            if (totalItemCount > 0)
            {
                // The view is sized to TotalCount; if the server caps the page, the remaining
                // pages are requested by offset. The filter keeps only items whose class is
                // exactly "IPM.Contact".
                Microsoft.Exchange.WebServices.Data.ItemView iv = new Microsoft.Exchange.WebServices.Data.ItemView(totalItemCount);
                Microsoft.Exchange.WebServices.Data.SearchFilter sf = new SearchFilter.IsEqualTo(Microsoft.Exchange.WebServices.Data.ItemSchema.ItemClass, "IPM.Contact");
                Microsoft.Exchange.WebServices.Data.FindItemsResults<Microsoft.Exchange.WebServices.Data.Item> results;
                do
                {
                    results = rootContactFolder.FindItems(sf, iv);
                    foreach (Microsoft.Exchange.WebServices.Data.Item itm in results.Items)
                    {
                        items.Add(itm);
                    }
                    // With 2500 items and a server page of 1000, the first call returns items 0 to
                    // 999 with NextPageOffset 1000, the next call starts there, and the third call
                    // ends with MoreAvailable false. A missing offset resets the value to 0, but
                    // it also ends the loop.
                    iv.Offset = results.NextPageOffset ?? 0;
                } while (results.MoreAvailable && results.NextPageOffset.HasValue);
            }
            return items;
        }
    }
}
