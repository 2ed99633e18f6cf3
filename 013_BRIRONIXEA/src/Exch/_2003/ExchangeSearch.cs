/*
 * Searches an Exchange server's contact data over WebDAV. Each public method builds a SQL-style
 * SCOPE query against a URL derived from WebDAV.Server. BuildSearchQueryString wraps that query in
 * a DAV searchrequest document, which is sent through WebDAVConnection.DoRequest as a SEARCH
 * request. FillContactList turns the multistatus reply into ExchContact objects kept in
 * _ExchContactList, and each search replaces that list. Some methods record failures in HasError
 * and ErrorInfo and return normally, while the address-book methods rethrow, so callers check the
 * flags for the former and catch for the latter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.Entity.Dir;

namespace BRIRONIX.EA.Exch._2003
{
    public class ExchangeSearch
    {
        #region Property

        public WebDAVConnection WebDAV
        {
            get { return _WebDAV; }
            set { _WebDAV = value; }
        }
        public List<ExchContact> ExchContactList
        {
            get { return _ExchContactList; }
        }
        public bool HasError
        {
            get { return _HasError; }
        }
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
        }

        #endregion

        #region Field
        private WebDAVConnection _WebDAV;
        /// <summary>
        /// Null until the first search; FillContactList replaces it with a fresh list, and so does
        /// the start of each address-book search.
        /// </summary>
        List<ExchContact> _ExchContactList;
        /// <summary>
        /// Set to true by SearchExchange(user, ...) and IsExchangeConnected on failure; nothing
        /// sets it back to false.
        /// </summary>
        private bool _HasError;
        private string _ErrorInfo = string.Empty;
        #endregion

        #region Constructor

        public ExchangeSearch(WebDAVConnection webDAV) 
        {
            _WebDAV = webDAV;
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Searches one user's contacts folder. properties is a comma- or semicolon-separated list,
        /// where empty means all; conditions and sort are raw SQL fragments appended as WHERE and
        /// ORDER BY. Failures set HasError and ErrorInfo instead of throwing, and leave
        /// ExchContactList as it was.
        /// </summary>
        public void SearchExchange(string user, string conditions, string properties, string sort)
        {            //Build the URI to search
            // Adds a slash only when Server lacks one. Example: Server "S" and user "u1" give
            // "S/exchange/u1/contacts/", and "S/" gives the same.
            string searchUri
                = string.Format("{0}{1}exchange/{2}/contacts/"
                                , WebDAV.Server.Trim()
                                , WebDAV.Server.Trim().EndsWith("/") ? string.Empty : "/"
                                , user);

            string props = GetProperties(properties);

            // SHALLOW TRAVERSAL limits the results to items directly in the folder, not in its
            // subfolders.
            string query = string.Format("SELECT {0} FROM SCOPE ('SHALLOW TRAVERSAL OF \"{1}\"')", props, searchUri);
            try
            {
                string searchQuery = BuildSearchQueryString(query, conditions, sort, "search");                FillContactList(SearchExchange(searchUri, searchQuery));
            }
            catch (Exception ex)
            {
                _HasError = true;
                _ErrorInfo = ex.Message;
            }
        }

        /// <summary>
        /// Fetches every property of every item in the user's contacts folder, unfiltered and
        /// unsorted; the results land in ExchContactList.
        /// </summary>
        public void SearchExchByUserName(string userName)
        {
            SearchExchange(userName, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// Searches a folder path under Server/public/ for visible, non-folder person items, and
        /// lets exceptions propagate. The list returned is the same instance held in
        /// ExchContactList.
        /// </summary>
        public List<ExchContact> SearchPublicAddrBook(string publicAddrBook)
        {
            try
            {
                _ExchContactList = new List<ExchContact>();
                //Build the URI to search
                string searchUri
                    = string.Format("{0}{1}public/{2}", WebDAV.Server.Trim()
                                                        , WebDAV.Server.Trim().EndsWith("/") ? string.Empty : "/"
                                                        , publicAddrBook);

                string props = GetProperties(string.Empty);
                // The WHERE clause drops hidden items, folders and anything outside the person
                // content class, so distribution lists never appear in this result.
                string query = string.Format("SELECT {0} FROM SCOPE ('SHALLOW TRAVERSAL OF \"{1}\"') WHERE \"DAV:ishidden\"=false AND \"DAV:isfolder\"=false AND \"DAV:contentclass\"='urn:content-classes:person'", props, searchUri);
                string searchQuery = BuildSearchQueryString(query, string.Empty, string.Empty, "search");                FillContactList(SearchExchange(searchUri, searchQuery));
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return _ExchContactList;
        }

        /// <summary>
        /// Lists every non-hidden contact folder anywhere in the user's mailbox tree, at any depth;
        /// exceptions propagate.
        /// </summary>
        public List<ExchFolder> GetExchAddrBooks(string username)
        {
            string searchUri
                = string.Format("{0}exchange/{1}/"
                                , string.Format("{0}{1}", WebDAV.Server.Trim()
                                                        , WebDAV.Server.Trim().EndsWith("/") ? string.Empty : "/")
                                , username);

            // Only href and displayname are requested, so each folder in the reply carries just
            // those two values.
            string query
                = string.Format("SELECT href, \"DAV:displayname\" FROM SCOPE ('DEEP TRAVERSAL OF \"{0}\"') WHERE \"DAV:ishidden\"=false AND \"DAV:isfolder\"=true AND \"DAV:contentclass\"='urn:content-classes:contactfolder'", searchUri);

            string searchStr = BuildSearchQueryString(query, string.Empty, string.Empty, "search");
            List<ExchFolder> folders = new List<ExchFolder>();
            try
            {
                XmlDocument doc = SearchExchange(searchUri, searchStr);
                // GetElementsByTagName matches the qualified name, so this lookup depends on the
                // server using the prefix a for the DAV: namespace.
                XmlNodeList dispNames = doc.GetElementsByTagName("a:displayname");
                XmlNodeList hrefs = doc.GetElementsByTagName("a:href");

                if (dispNames.Count > 0)
                {
                    // Names and hrefs are paired by position, which requires every response to
                    // carry exactly one of each in the same order; if hrefs is shorter, the
                    // indexing throws.
                    for (int i = 0; i < dispNames.Count; i++)
                    {
                        folders.Add(new ExchFolder()
                        {
                            DisplayName = dispNames[i].InnerText.Trim(),
                            FolderID = hrefs[i].InnerText.Trim()
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                throw (ex);
            }

            return folders;
        }

        /// <summary>
        /// bookHref is a folder URL such as an ExchFolder.FolderID; it serves both as the query
        /// scope and as the request target, and only person items are returned.
        /// </summary>
        public List<ExchContact> SearchExchByAddrBook(string bookHref)
        {
            _ExchContactList = new List<ExchContact>();
            try
            {
                string props = GetProperties(string.Empty);
                string query = string.Format("SELECT {0} FROM SCOPE ('SHALLOW TRAVERSAL OF \"{1}\"') WHERE \"DAV:ishidden\"=false AND \"DAV:isfolder\"=false AND \"DAV:contentclass\"='urn:content-classes:person'", props, bookHref);
                string searchQuery = BuildSearchQueryString(query, string.Empty, string.Empty, "search");
                XmlDocument doc = SearchExchange(bookHref, searchQuery);

                FillContactList(doc);

            }
            catch (Exception ex)
            {
                throw (ex);
            }

            return _ExchContactList;
        }

        /// <summary>
        /// Probes the public folder root with a SEARCH request and discards the reply; only whether
        /// an exception occurred matters. Unlike TestExchangeConnection, this also sets HasError.
        /// </summary>
        public bool IsExchangeConnected()
        {
            bool ret = true;
            try
            {
                //Build the URI to search
                string searchUri
                    = string.Format("{0}{1}public/"
                                    , WebDAV.Server.Trim()
                                    , WebDAV.Server.Trim().EndsWith("/") ? string.Empty : "/");
                string props = GetProperties(string.Empty);
                string query = string.Format("SELECT {0} FROM SCOPE ('SHALLOW TRAVERSAL OF \"{1}\"')", props, searchUri);
                string searchQuery = BuildSearchQueryString(query, string.Empty, string.Empty, "search");
                XmlDocument doc = SearchExchange(searchUri, searchQuery);
            }
            catch (Exception ex)
            {
                _HasError = true;
                _ErrorInfo = ex.Message;
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Sends the same probe as IsExchangeConnected but calls WebDAV.DoRequest directly, and
        /// records only ErrorInfo, leaving HasError untouched.
        /// </summary>
        public bool TestExchangeConnection()
        {
            bool ret = true;

            try
            {
                //Build the URI to search
                string searchUri
                    = string.Format("{0}{1}public/"
                                    , WebDAV.Server.Trim()
                                    , WebDAV.Server.Trim().EndsWith("/") ? string.Empty : "/");

                string props = GetProperties(string.Empty);
                string query = string.Format("SELECT {0} FROM SCOPE ('SHALLOW TRAVERSAL OF \"{1}\"')", props, searchUri);
                string searchQuery = BuildSearchQueryString(query, string.Empty, string.Empty, "search");
                XmlDocument doc = WebDAV.DoRequest(searchUri, searchQuery, "SEARCH", "text/xml");
            }
            catch (Exception ex)
            {
                _ErrorInfo = ex.Message;
                ret = false;
            }

            return ret;
        }

        #endregion

        #region Private/Protected Method

        /// <summary>
        /// Sends query to searchUri as a SEARCH request with text/xml content and returns the
        /// parsed reply.
        /// </summary>
        private XmlDocument SearchExchange(string searchUri, string query)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc = WebDAV.DoRequest(searchUri, query, "SEARCH", "text/xml");

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return doc;
        }

        /// <summary>
        /// Rebuilds _ExchContactList with one ExchContact per a:response element, even for
        /// responses that have no successful propstat; those contacts get only Href.
        /// </summary>
        private void FillContactList(XmlDocument doc)
        {
            _ExchContactList = new List<ExchContact>();

            XmlNodeList returnNodes = doc.GetElementsByTagName("a:response");
            foreach (XmlNode n in returnNodes)
            {
                ExchContact ec = new ExchContact();
                foreach (XmlNode childN in n.ChildNodes)
                {
                    // Within a response, a:href sets Href. The first a:propstat whose a:status
                    // reads HTTP/1.1 200 OK, compared without regard to case, supplies every other
                    // field, and the loop then stops, so later propstat blocks are ignored. Each
                    // propstat checked must contain an a:status element.
                    if (childN.Name.ToLowerInvariant().Trim().Equals("a:href"))
                    {
                        ec.Href = childN.InnerText;
                    }
                    else if (childN.Name.ToLowerInvariant().Trim().Equals("a:propstat") && (childN["a:status"].InnerText.ToUpperInvariant().Trim().Equals("HTTP/1.1 200 OK")))
                    {
                        // ChildNodes[1], the second child of the propstat, is read as the property
                        // container. The group content class marks a distribution list, which gets
                        // no names or addresses.
                        if (childN.ChildNodes[1]["a:contentclass"].InnerText.ToLowerInvariant().Equals("urn:content-classes:group"))
                        {
                            ec.ContactTypeID = 2; //Distribution list
                        }
                        else
                        {
                            ec.ContactTypeID = (int)ContactTypes.Personal; //individual
                            ec.FirstName = childN.ChildNodes[1]["d:givenName"] == null ? string.Empty : childN.ChildNodes[1]["d:givenName"].InnerText;
                            ec.LastName = childN.ChildNodes[1]["d:sn"] == null ? string.Empty : childN.ChildNodes[1]["d:sn"].InnerText;
                            ec.CompName = childN.ChildNodes[1]["d:o"] == null ? string.Empty : childN.ChildNodes[1]["d:o"].InnerText;
                            
                            ec.AddressList = new List<ContactAddress>();

                            // Takes the first present of email1, email2 and email3, so each
                            // contact stores at most one email address.
                            if ((childN.ChildNodes[1]["d:email1"] != null) || (childN.ChildNodes[1]["d:email2"] != null) || (childN.ChildNodes[1]["d:email3"] != null))
                            {
                                string email = childN.ChildNodes[1]["d:email1"] == null ? (childN.ChildNodes[1]["d:email2"] == null ? childN.ChildNodes[1]["d:email3"].InnerText : childN.ChildNodes[1]["d:email2"].InnerText) : childN.ChildNodes[1]["d:email1"].InnerText;
                                if (email.Contains("\""))
                                {
                                    // Keeps text between the first and last quotes, e.g. "\"a@b\"
                                    // <x>" gives "a@b".
                                    email = email.Substring(email.IndexOf('"') + 1, email.LastIndexOf('"') - email.IndexOf('"') - 1);
                                }
                                // Addresses that fail the parser's IsValid check are dropped
                                // without notice; the FTP and fax entries below follow the same
                                // rule.
                                EmailParser em = new EmailParser(email);
                                if (em.IsValid)
                                {
                                    ContactAddress caEmail = new ContactAddress()
                                    {
                                        AddressTypeID = (int)ContactAddress.AddressTypes.Email,//email address
                                        CanonicalAddress = em.CanonicalAddr,
                                        DisplayAddress = em.DisplayAddr
                                    };
                                    ec.AddressList.Add(caEmail);
                                }
                            }

                            if (childN.ChildNodes[1]["d:ftpsite"] != null)
                            {
                                UrlParser url = new UrlParser(childN.ChildNodes[1]["d:ftpsite"].InnerText);
                                if (url.IsValid)
                                {
                                    ContactAddress caUrl = new ContactAddress()
                                    {
                                        AddressTypeID = 5,//ftp address
                                        CanonicalAddress = url.CanonicalAddr,
                                        DisplayAddress = url.DisplayAddr
                                    };
                                    ec.AddressList.Add(caUrl);
                                }
                            }
                            if (childN.ChildNodes[1]["d:facsimiletelephonenumber"] != null)
                            {
                                TelcoParser fax = new TelcoParser(childN.ChildNodes[1]["d:facsimiletelephonenumber"].InnerText);
                                if (fax.IsValid)
                                {
                                    ContactAddress caFax = new ContactAddress()
                                    {
                                        AddressTypeID = (int)ContactAddress.AddressTypes.TelCo,//facsimile address
                                        CanonicalAddress = fax.CanonicalAddr,
                                        DisplayAddress = fax.DisplayAddr
                                    };
                                    ec.AddressList.Add(caFax);
                                }
                            }
                        }

                        // Set for individuals and distribution lists alike; a:id must be present,
                        // because its InnerText is read without a null check.
                        ec.DisplayName = childN.ChildNodes[1]["a:displayname"] == null ? string.Empty : childN.ChildNodes[1]["a:displayname"].InnerText;
                        ec.SyncObjectID = childN.ChildNodes[1]["a:id"].InnerText;
                        break;
                    }
                }
                // Added even when no propstat matched, so the list holds one entry per response.
                _ExchContactList.Add(ec);
            }
        }

        private string BuildQueryString(string searchUri, string properties, string conditions, string sort)
        {
            string query = string.Empty;
            query = "<?xml version=\"1.0\"?>" +
                 "<D:searchrequest xmlns:D = \"DAV:\" >" +
                 "<D:sql>" +
                 string.Format("SELECT {0} FROM SCOPE ('SHALLOW TRAVERSAL OF \"{1}\"')"
                               , properties
                               , searchUri);
            if (!string.IsNullOrEmpty(conditions))
            {
                query = query + " WHERE " + conditions;
            }
            if (!string.IsNullOrEmpty(sort))
            {
                query = query + " ORDER BY " + sort;
            }
            query = query +
                    "</D:sql>" +
                    "</D:searchrequest>";

            return query;
        }

        private string BuildQueryString(string query, string conditions, string sort)
        {
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("<?xml version=\"1.0\"?>" +
                 "<D:searchrequest xmlns:D = \"DAV:\" >" +
                 "<D:sql>");
            sbQuery.Append(query);
            if (!string.IsNullOrEmpty(conditions))
            {
                if (sbQuery.ToString().Contains("WHERE"))
                {
                    sbQuery.Append(" AND ");
                }
                else
                {
                    sbQuery.Append(" WHERE ");
                }
                sbQuery.Append(conditions);
            }
            if (!string.IsNullOrEmpty(sort))
            {
                sbQuery.Append(" ORDER BY " + sort);
            }

            sbQuery.Append("</D:sql>" + "</D:searchrequest>");

            return sbQuery.ToString();
        }

        /// <summary>
        /// Appends conditions and sort to query, then writes the result as the text of a D:sql
        /// element inside a DAV searchrequest; the writer escapes characters such as &lt; and &amp;
        /// in the SQL. Any type other than "search" produces a propfind with allprop elements
        /// instead.
        /// </summary>
        private string BuildSearchQueryString(string query, string conditions, string sort, string type)
        {
            StringBuilder queryStr = new StringBuilder();
            Stream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);

            if (!string.IsNullOrEmpty(query))
            {
                queryStr.Append(query);
                if (!string.IsNullOrEmpty(conditions))
                {
                    // A plain, case-sensitive substring test: any WHERE already in query, even
                    // inside a quoted URL, makes the conditions join with AND. Example: conditions
                    // "x = 1" give "... WHERE x = 1" for a query without WHERE, and "... AND x =
                    // 1" otherwise.
                    if (queryStr.ToString().Contains("WHERE"))
                    {
                        queryStr.Append(" AND ");
                    }
                    else
                    {
                        queryStr.Append(" WHERE ");
                    }
                    queryStr.Append(conditions);
                }
                if (!string.IsNullOrEmpty(sort))
                {
                    queryStr.Append(" ORDER BY " + sort);
                }
            }

            writer.WriteStartDocument();
            if (type == "search")
            {
                writer.WriteStartElement("D", "searchrequest", "DAV:");
            }
            else
            {
                // The allprop elements are left open here, and WriteEndDocument closes every
                // element still open.
                writer.WriteStartElement("D", "propfind", "DAV:");
                writer.WriteAttributeString("xmlns:E", "http://schemas.microsoft.com/exchange/");
                writer.WriteStartElement("allprop", "DAV:");
                writer.WriteStartElement("allprop", "http://schemas.microsoft.com/exchange/");
            }
            if (!string.IsNullOrEmpty(query))
            {
                writer.WriteStartElement("D:sql");
                writer.WriteString(queryStr.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flush moves buffered output into the stream before it is rewound and read. Closing
            // the writer also closes the MemoryStream, so Close has to come after ReadToEnd.
            writer.Flush();
            stream.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(stream, Encoding.UTF8);
            string str = sr.ReadToEnd();
            writer.Close();
            sr.Close();

            return str;
        }

        /// <summary>
        /// Quotes each comma- or semicolon-separated name and joins the results with commas; empty
        /// input gives *. Example: d:sn;d:o gives "d:sn","d:o". Names are not trimmed, so "a, b"
        /// keeps the leading space of " b" inside its quotes.
        /// </summary>
        private string GetProperties(string properties)
        {
            StringBuilder props = new StringBuilder();

            if (!string.IsNullOrEmpty(properties))
            {
                string[] propItems = properties.Split(',', ';');
                foreach (string prop in propItems)
                {
                    props.Append("\"");
                    props.Append(prop);
                    props.Append("\"");
                    if (propItems.Length > 1 && prop != propItems[propItems.Length - 1])
                    {
                        props.Append(",");
                    }
                }
            }
            else
            {
                props.Append("*");
            }

            return props.ToString();
        }
        #endregion
    }
}
