/*
 * Turns configuration strings (a domain, semicolon-separated org units, security groups, filter
 * parts and attribute names) into LDAP distinguished names, search paths and one filter, runs
 * directory searches, and maps each result to an ADUser through a SyncMap list. Search is the main
 * entry: it merges control filters and mapped attribute names from the mapping list, calls
 * Initialize, checks authentication, then runs one subtree FindAll per search path. Initialize
 * calls the builders in a fixed order because they talk through private fields: the group builder
 * reads the domain and org units, the filter builder reads the groups, and the path builder reads
 * the domain and org units. AuthenticateUser and GetUserPropValue instead set the filter and
 * property fields directly and run a single FindOne from the connection root. All of this state
 * stays on the instance between calls.
 */
#region Using Directives
using System;
using System.Data;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

using BRIRONIX.BL.UT.Parser;
using BRIRONIX.Entity.AD;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Lib;
using Domain = System.DirectoryServices.ActiveDirectory.Domain;
#endregion

namespace BRIRONIX.EA.LDAP
{
    /// <summary>
    /// Each public call overwrites some of the fields below and leaves others as the last call set
    /// them, so one instance carries filter, paths and properties from one call into the next.
    /// </summary>
    public class ADSearcher
    {

        #region Declaration Region

        /// <summary>
        /// Zero means no limit is applied; CreateDirectorySearcher sets DirectorySearcher.SizeLimit
        /// only for nonzero values.
        /// </summary>
        private int _SizeLimit = 0;
        /// <summary>
        /// Holds the domain in "DC=a,DC=b" form as built by BuildSearchDomain, or empty when no
        /// domain was given.
        /// </summary>
        private string _SearchDomain = string.Empty;
        /// <summary>
        /// When empty, CreateDirectorySearcher leaves the searcher's default filter in place, which
        /// matches any object.
        /// </summary>
        private string _SearchFilter = string.Empty;
        /// <summary>
        /// Holds one path per org unit, or a single root or root-plus-domain path when there are no
        /// org units.
        /// </summary>
        private string[] _SearchPaths = new string[0];
        private string[] _PropertiesToLoad = new string[0];
        private string[] _SearchSecGrps = new string[0];
        private string[] _SearchOrgUnits = new string[0];
        /// <summary>
        /// Lists attribute names whose values are all copied into each user's PropToLoad;
        /// GetADUserProp tolerates null here.
        /// </summary>
        private string[] _PropertiesToRead = new string[0];
        private ADConnection _AdConnection = null;
        /// <summary>
        /// Must be set before any mapping lookup, because GetSyncMapValue calls Find on this list.
        /// </summary>
        private List<SyncMap> _MappingAttributes = null;
        /// <summary>
        /// Search replaces this with a new list on each call, so a reference taken from ADUserList
        /// earlier keeps the older results.
        /// </summary>
        private List<ADUser> _ADUserList = new List<ADUser>();
        /// <summary>
        /// Set to true on failure by Search and AuthenticateUser; no shown code sets it back to
        /// false.
        /// </summary>
        private bool _HasError = false;
        /// <summary>
        /// The value 2 makes GetADUserProp drop everything from the first '@' of the mapped user
        /// name.
        /// </summary>
        private int _FormatUserName = 1;
        /// <summary>
        /// Handed to EmailParser as its default format when the mapped email attribute is parsed.
        /// </summary>
        private string _DefaultEmailFormat = "TIF";
        /// <summary>
        /// Compared with each address type ID in GetADUserProp; the matching address gets
        /// IsPrimary.
        /// </summary>
        private int _PreferAddrType = 1;
        /// <summary>
        /// Copied unchanged into the RoleID of every ADUser built by GetADUserProp.
        /// </summary>
        private int _RoleID = 4;

        #endregion

        #region Properties Region

        public string SearchDomain
        {
            get { return _SearchDomain; }
        }

        public string SearchFilter
        {
            get { return _SearchFilter; }
        }

        /// <summary>
        /// Read-only from outside; only Initialize assigns the underlying array, through
        /// BuildSearchPaths.
        /// </summary>
        public string[] SearchPaths
        {
            get { return _SearchPaths; }
        }

        public string[] PropertiesToLoad
        {
            get { return _PropertiesToLoad; }
        }

        public string[] SearchSecGrps
        {
            get { return _SearchSecGrps; }
        }

        public string[] SearchOrgUnits
        {
            get { return _SearchOrgUnits; }
        }

        /// <summary>
        /// A value set here is overwritten by the sizeLimit argument the next time Search runs
        /// Initialize.
        /// </summary>
        public int SizeLimit
        {
            get { return _SizeLimit; }
            set { _SizeLimit = value; }
        }

        public ADConnection AdConnection
        {
            get { return _AdConnection; }
            set { _AdConnection = value; }
        }

        public List<SyncMap> MappingAttributes
        {
            get { return _MappingAttributes; }
            set { _MappingAttributes = value; }
        }

        /// <summary>
        /// Stays true after the first failure on this instance, even when a later call succeeds.
        /// </summary>
        public bool HasError
        {
            get { return _HasError; }
        }

        /// <summary>
        /// Initialize replaces this only when its propToRead argument is non-empty; otherwise an
        /// earlier value stays.
        /// </summary>
        public string[] PropertiesToRead
        {
            get { return _PropertiesToRead; }
            set { _PropertiesToRead = value; }
        }

        /// <summary>
        /// Filled by Search; after a search fails partway, it holds the users from the paths that
        /// finished first.
        /// </summary>
        public List<ADUser> ADUserList
        {
            get { return _ADUserList; }
        }

        #endregion

        #region Search Filter Builder Methods

        /// <summary>
        /// Resolves the name through FriendlyDomainToLdapDomain, splits it on dots and commas, and
        /// prefixes "DC=" where missing; for example "corp.local" becomes "DC=corp,DC=local", and
        /// blank input gives "".
        /// </summary>
        private string BuildSearchDomain(string data)
        {
            StringBuilder searchDomain = new StringBuilder();

            if (!string.IsNullOrWhiteSpace(data))
            {
                string ldapDomain = FriendlyDomainToLdapDomain(data.Trim());
                // Both a DNS name and an existing "DC=corp,DC=local" string reach the split
                // branch; the existing DN yields parts already starting with "DC=" and so comes
                // out unchanged.
                if (ldapDomain.Trim().Contains(".") || ldapDomain.Trim().Contains(","))
                {
                    string[] partialDomains = ldapDomain.Trim().Split(new char[] { ',', '.' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < partialDomains.Length; i++)
                    {
                        // Puts a comma before every part after the first, so "a.b.c" becomes
                        // "DC=a,DC=b,DC=c".
                        if (i > 0 && i < partialDomains.Length) { searchDomain.Append(","); }
                        searchDomain.AppendFormat("{0}{1}", partialDomains[i].ToUpperInvariant().StartsWith("DC=") ? string.Empty : "DC=", partialDomains[i].Trim());
                    }
                }
                else
                {
                    // A single label such as "corp" becomes "DC=corp"; a part already starting
                    // with "DC=" in any case is kept as written.
                    searchDomain.AppendFormat("{0}{1}", ldapDomain.ToUpperInvariant().StartsWith("DC=") ? string.Empty : "DC=", ldapDomain.Trim());
                }
            }

            return searchDomain.ToString().Trim();
        }

        /// <summary>
        /// Expects a non-null string, since Trim runs before the blank check. Semicolons separate
        /// org units and commas separate levels inside one, so "Sales,Europe;IT" gives
        /// "OU=Sales,OU=Europe" and "OU=IT".
        /// </summary>
        private string[] BuildSearchOrgUnits(string data)
        {
            string[] orgUnits = new string[0];

            if (!string.IsNullOrWhiteSpace(data.Trim()))
            {
                // Empty segments such as those from "Sales;;IT" or a trailing ';' are dropped, so
                // the array length counts real org units only.
                string[] parentOrgUnit = data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                orgUnits = new string[parentOrgUnit.Length];

                for (int i = 0; i < parentOrgUnit.Length; i++)
                {
                    StringBuilder orgUnit = new StringBuilder();
                    string[] childOrgUnit = parentOrgUnit[i].Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < childOrgUnit.Length; j++)
                    {
                        if (j > 0 && j < childOrgUnit.Length) { orgUnit.Append(","); }
                        // Needs _AdConnection to be set already, which Initialize does first; with
                        // the LN header, parts get the "O=" prefix instead of "OU=".
                        if (_AdConnection.DirHeader == DirectoryHeader.LN)
                        {
                            orgUnit.AppendFormat("{0}{1}", childOrgUnit[j].Trim().ToLowerInvariant().StartsWith("o=") ? "" : "O=", childOrgUnit[j].Trim());
                        }
                        else
                        {
                            orgUnit.AppendFormat("{0}{1}", childOrgUnit[j].Trim().ToLowerInvariant().StartsWith("ou=") ? "" : "OU=", childOrgUnit[j].Trim());
                        }
                    }
                    // Each entry is one relative org-unit DN; BuildSearchPaths and
                    // BuildSearchSecurityGroup append the domain to it later.
                    orgUnits[i] = orgUnit.ToString().Trim();
                }
            }

            return orgUnits;
        }

        /// <summary>
        /// Reads SearchDomain and SearchOrgUnits, so it must run after both builders. With root
        /// path R, org unit "OU=Sales" and domain "DC=corp,DC=local", the path is
        /// "R/OU=Sales,DC=corp,DC=local".
        /// </summary>
        private string[] BuildSearchPaths()
        {
            string outerDomain = SearchDomain;
            string[] orgUnits = SearchOrgUnits;

            string[] searchPaths = new string[orgUnits.Length];
            // The root comes from the connection's Path and is trimmed before each join, so a
            // trailing space in it does not end up in the path.
            string rootPath = AdConnection.Path;

            // Every org unit gets its own path, and Search runs one search per path.
            if (orgUnits.Length > 0)
            {
                for (int i = 0; i < orgUnits.Length; i++)
                {
                    searchPaths[i] = string.Format("{0}{1}{2}{3}",
                                                    rootPath.Trim(),
                                                    "/",
                                                    orgUnits[i].Trim(),
                                                    string.IsNullOrWhiteSpace(outerDomain) ? string.Empty : string.Format("{0}{1}",
                                                                                                                            ",",
                                                                                                                            outerDomain));
                }
            }
            else
            {
                // With no org units, the search covers the whole domain under the root, or the
                // bare root when no domain was given.
                searchPaths = new string[1];
                if (string.IsNullOrWhiteSpace(outerDomain))
                {
                    searchPaths[0] = rootPath.Trim();
                }
                else
                {
                    searchPaths[0] = string.Format("{0}{1}{2}", rootPath.Trim(),
                                                                "/",
                                                                outerDomain);
                }
            }

            return searchPaths;
        }

        /// <summary>
        /// Splits on ';', trims each name and drops later duplicates compared without case, keeping
        /// the first spelling: "mail;cn;Mail;" gives "mail" and "cn". Blank input gives an empty
        /// array; null input is not accepted.
        /// </summary>
        private string[] BuildPropertiesToLoad(string data)
        {
            string[] properties = new string[0];
            ArrayList uniqueProps = new ArrayList();

            if (!string.IsNullOrWhiteSpace(data.Trim()))
            {
                foreach (string prop in data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    bool isExist = false;
                    foreach (string item in uniqueProps)
                    {
                        // Compares each new name with every name kept so far, so the cost grows
                        // with the square of the list length, which is fine for short attribute
                        // lists.
                        if (prop.Trim().ToLower().Equals(item.Trim().ToLower())) { isExist = true; break; }
                    }

                    if (!isExist)
                    {
                        uniqueProps.Add(prop.Trim());
                    }
                }

                properties = new string[uniqueProps.Count];
                uniqueProps.CopyTo(properties);
            }

            return properties;
        }

        /// <summary>
        /// Builds one group DN per group, or per group and org unit when org units exist. Groups
        /// "Admins;Staff", org unit "OU=IT" and domain "DC=corp,DC=local" give
        /// "CN=Admins,OU=IT,DC=corp,DC=local" and "CN=Staff,OU=IT,DC=corp,DC=local".
        /// </summary>
        private string[] BuildSearchSecurityGroup(string data)
        {
            // The input must not be null; blank input yields no groups and therefore an empty
            // result array.
            string[] secGrps = data.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int size = secGrps.Length;
            // With org units present, each group is repeated once per org unit, so 2 groups and 3
            // org units give 6 entries.
            if (SearchOrgUnits.Length > 0) { size = size * SearchOrgUnits.Length; }

            string[] secGrpSearchQuery = new string[size];
            int idx = 0;

            for (int i = 0; i < secGrps.Length; i++)
            {
                StringBuilder searchQuery = new StringBuilder();
                string[] subParts = secGrps[i].Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < subParts.Length; j++)
                {
                    if (j > 0 && j < subParts.Length) { searchQuery.Append(","); }
                    // Any comma-separated part without '=' is treated as a common name, so
                    // "Admins,Groups" becomes "CN=Admins,CN=Groups".
                    searchQuery.AppendFormat("{0}{1}", subParts[j].Contains("=") ? string.Empty : "CN=", subParts[j].Trim());
                }

                string cn = searchQuery.ToString();

                string baseDn = string.Empty;
                // The domain is appended only when the group does not name its own "DC=" parts and
                // a domain is known.
                if (!cn.ToUpper().Contains("DC=") && !string.IsNullOrWhiteSpace(SearchDomain))
                {
                    // The comma is added only in front of a non-empty group name, so an empty name
                    // gives just the domain.
                    if (!string.IsNullOrWhiteSpace(cn)) { baseDn = ","; };
                    baseDn = string.Format("{0}{1}", baseDn, SearchDomain);
                }

                if (SearchOrgUnits.Length > 0)
                {
                    for (int j = 0; j < SearchOrgUnits.Length; j++)
                    {
                        StringBuilder ouSearchQuery = new StringBuilder();
                        ouSearchQuery.Append(searchQuery.ToString().Trim());

                        // A group that already names its own org unit is not joined to the
                        // configured org units, but it is still repeated once per org unit.
                        if (!searchQuery.ToString().ToLower().Contains("ou=") && 
                            !searchQuery.ToString().ToLower().Contains("o="))
                        {
                            ouSearchQuery.AppendFormat(",{0}", SearchOrgUnits[j].Trim());
                        }

                        // idx runs across all groups, so entries are ordered by group first and by
                        // org unit second.
                        secGrpSearchQuery[idx] = string.Format("{0}{1}", ouSearchQuery.ToString(), baseDn);
                        idx++;
                    }
                }
                else
                {
                    // Without org units, each group lands at its own index, one-to-one with the
                    // input order.
                    secGrpSearchQuery[i] = string.Format("{0}{1}", searchQuery.ToString(), baseDn);
                }
            }

            return secGrpSearchQuery;
        }

        /// <summary>
        /// Combines ';'-separated filter parts and the groups in SearchSecGrps, so it must run
        /// after BuildSearchSecurityGroup. "objectClass=user;mail=*" becomes
        /// "(&amp;(objectClass=user)(mail=*))", while a single part such as "objectClass=user" is
        /// kept bare.
        /// </summary>
        private string BuildSearchFilter(string data)
        {
            string customFilter = string.Empty;
            string groupFilter = string.Empty;

            if (!string.IsNullOrWhiteSpace(data.Trim()))
            {
                string[] propertyPart;

                StringBuilder properties = new StringBuilder();
                // Splitting the trimmed input with RemoveEmptyEntries makes a trailing ';'
                // harmless, which Search relies on when it appends an empty custom filter.
                propertyPart = data.Trim().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string prop in propertyPart)
                {
                    // Parentheses are added around each part only when there are at least two
                    // parts, so a single part keeps its exact text.
                    properties.AppendFormat("{0}{1}{2}",
                                            propertyPart.Length > 1 ? "(" : string.Empty,
                                            prop.Trim(),
                                            propertyPart.Length > 1 ? ")" : string.Empty);
                }

                // Several parts are wrapped in "(&...)", so all of them must match.
                customFilter = string.Format("{0}{1}{2}",
                                            propertyPart.Length > 1 ? "(&" : string.Empty,
                                            properties.ToString().Trim(),
                                            propertyPart.Length > 1 ? ")" : string.Empty);
            }

            // Each group DN becomes a memberOf test; one group gives "(memberOf=G)", several give
            // "(|(memberOf=A)(memberOf=B))", so membership in any one group is enough.
            if (SearchSecGrps.Length > 0)
            {
                string[] secGrps = SearchSecGrps;

                StringBuilder grps = new StringBuilder();
                foreach (string sec in secGrps)
                {
                    grps.AppendFormat("(memberOf={0})", sec.Trim());
                }

                groupFilter = string.Format("{0}{1}{2}", secGrps.Length == 1 ? string.Empty : "(|",
                                                        grps.ToString().Trim(),
                                                        secGrps.Length == 1 ? string.Empty : ")");

                // With no custom parts, the group filter becomes the whole filter; with neither,
                // the result stays empty and the searcher's default filter applies.
                if (string.IsNullOrWhiteSpace(customFilter))
                {
                    customFilter = groupFilter;
                }
                else
                {
                    // A single bare part such as "objectClass=user" is wrapped in parentheses to
                    // become a valid item: "(&(objectClass=user)(memberOf=G))"; a part already
                    // wrapped, such as "(&(a)(b))", is taken as it is.
                    customFilter = string.Format(customFilter.StartsWith("(") ? "(&{0}{1})" : "(&({0}){1})",
                                                customFilter,
                                                groupFilter);
                }
            }

            return customFilter;
        }

        #endregion

        #region Connection Related Method

        /// <summary>
        /// Asks the directory for the domain named by the input, using the connection's
        /// credentials, and returns its DNS name. If that fails, it asks the connection's server
        /// for its own domain; if that fails too, it returns the input unchanged.
        /// </summary>
        private string FriendlyDomainToLdapDomain(string friendlyDomainName)
        {
            string ldapDomainName = friendlyDomainName;
            try
            {
                // Domain.Name is a dotted DNS name such as "corp.local", which BuildSearchDomain
                // then splits on dots.
                ldapDomainName = Domain.GetDomain(new DirectoryContext(DirectoryContextType.Domain, friendlyDomainName, _AdConnection.UserName, _AdConnection.Password)).Name;
            }
            catch (System.Exception)
            {
                try
                {
                    // Lets a name the domain lookup cannot resolve, such as an existing "DC=..."
                    // string, still be replaced by the domain of the configured server.
                    ldapDomainName = Domain.GetDomain(new DirectoryContext(DirectoryContextType.DirectoryServer, _AdConnection.Server, _AdConnection.UserName, _AdConnection.Password)).Name;
                }
                catch (System.Exception)
                {
                    // ignored
                }
            }
            
            // Exceptions from both lookups are swallowed, so this method never throws; its caller
            // only sees the fallback value.
            return ldapDomainName;
        }

        /// <summary>
        /// Configures a subtree search rooted at the given path, using the filter, attribute list
        /// and size limit already stored on the instance.
        /// </summary>
        private DirectorySearcher CreateDirectorySearcher(string path)
        {
            DirectorySearcher ldapSearcher = new DirectorySearcher();

            try
            {
                // The search root is bound with the connection's own settings through
                // CreateADConnection.
                ldapSearcher.SearchRoot = AdConnection.CreateADConnection(path);
                // A nonzero PageSize turns on paged results, letting FindAll return more entries
                // than the server's per-page limit; it is set only for the AD directory header.
                if (_AdConnection.DirHeader == DirectoryHeader.AD) { ldapSearcher.PageSize = 1000; }
                ldapSearcher.SearchScope = SearchScope.Subtree;
                // An empty filter is skipped, leaving DirectorySearcher's default filter, which
                // matches any object.
                if (!string.IsNullOrEmpty(SearchFilter)) { ldapSearcher.Filter = SearchFilter; }
                if (PropertiesToLoad != null) { ldapSearcher.PropertiesToLoad.AddRange(PropertiesToLoad); }
                // SizeLimit caps the number of results; zero leaves the searcher's default in
                // place.
                if (SizeLimit != 0) { ldapSearcher.SizeLimit = SizeLimit; }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return ldapSearcher;
        }

        /// <summary>
        /// Runs a FindOne from the connection's root path, using the filter and properties the
        /// caller stored first. FindOne returns null when nothing matches.
        /// </summary>
        private SearchResult GetSearchResult()
        {
            try
            {
                // The root entry is created only to read its Path; the searcher then binds its own
                // entry to that same path.
                DirectoryEntry rootConnection = _AdConnection.CreateADConnection();
                DirectorySearcher ldapSearcher = CreateDirectorySearcher(rootConnection.Path);
                return ldapSearcher.FindOne();
            }
            catch (ActiveDirectoryObjectNotFoundException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the stored filter under one search path and returns every match; other exceptions
        /// pass through unchanged for Search to wrap.
        /// </summary>
        private SearchResultCollection GetSearchResults(string path)
        {
            SearchResultCollection searchResults;
            try
            {
                DirectorySearcher ldapSearcher = CreateDirectorySearcher(path);
                searchResults = ldapSearcher.FindAll();
            }
            catch (ActiveDirectoryObjectNotFoundException ex)
            {
                // Only the directory-not-found case is turned into a plain exception carrying its
                // inner exception.
                throw new System.Exception("Active Directory server not found!", ex.InnerException);
            }
            return searchResults;
        }

        #endregion

        #region Search User Methods

        /// <summary>
        /// Builds all search state for Search. The order of the builder calls matters, because each
        /// later builder reads fields set by the earlier ones.
        /// </summary>
        private void Initialize(ADConnection adConnection, string domain, string orgUnits, string securityGrps, string searchFilter, string propertiesToLoad, int sizeLimit, List<SyncMap> mappingAttributes, string propToRead, int formatUserName, string defaultEmailFormat, int preferAddrType, int roleID)
        {
            // Set first, because BuildSearchDomain uses its credentials and server and
            // BuildSearchOrgUnits reads its DirHeader.
            _AdConnection = adConnection;
            _SearchDomain = BuildSearchDomain(domain);
            // Org units must exist before the groups are built, since groups are repeated once per
            // org unit.
            _SearchOrgUnits = BuildSearchOrgUnits(orgUnits);
            _SearchSecGrps = BuildSearchSecurityGroup(securityGrps);
            // The filter is built after the groups because it turns SearchSecGrps into memberOf
            // tests.
            _SearchFilter = BuildSearchFilter(searchFilter);
            _PropertiesToLoad = BuildPropertiesToLoad(propertiesToLoad);
            // Paths are built last from the domain and org units set above.
            _SearchPaths = BuildSearchPaths();
            _SizeLimit = sizeLimit;
            _FormatUserName = formatUserName;
            _DefaultEmailFormat = defaultEmailFormat;
            _MappingAttributes = mappingAttributes;
            // An empty propToRead leaves the previous _PropertiesToRead in place; the split names
            // are not trimmed here, and GetADUserProp trims them when it reads them.
            if (!string.IsNullOrEmpty(propToRead))
            {
                _PropertiesToRead = propToRead.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }

            // Collects a readable summary of the domain, org units, groups, filter, properties and
            // paths that were just built.
            StringBuilder traceLog = new StringBuilder();
            traceLog.AppendLine(string.Format("--Search Domain: {0}", _SearchDomain));
            traceLog.AppendLine("--Search Org Units: ");
            foreach (string str in _SearchOrgUnits)
            {
                traceLog.Append(str.Trim());
                // A comma follows each item whose text differs from the trimmed last item, so the
                // separator falls between items.
                if (!str.Equals(_SearchOrgUnits[_SearchOrgUnits.Length - 1].Trim()))
                {
                    traceLog.Append(",");
                }
            }
            traceLog.AppendLine("--Search Security Groups: ");
            foreach (string str in _SearchSecGrps)
            {
                traceLog.Append(str.Trim());
                if (!str.Equals(_SearchSecGrps[_SearchSecGrps.Length - 1].Trim()))
                {
                    traceLog.Append(",");
                }
            }
            traceLog.AppendLine("--Search Filter: " + _SearchFilter);
            traceLog.AppendLine("--Properties to Read: ");
            foreach (string str in _PropertiesToLoad)
            {
                traceLog.Append(str.Trim());
                if (!str.Equals(_PropertiesToLoad[_PropertiesToLoad.Length - 1].Trim()))
                {
                    traceLog.Append(",");
                }
            }
            traceLog.AppendLine("--Search Paths: ");
            for (int i = 0; i < _SearchPaths.Length; i++)
            {
                int counter = i + 1;
                traceLog.AppendLine(string.Format("--{0}:{1}", counter.ToString(), _SearchPaths[i].Trim()));
            }
            // Stored for GetADUserProp, which sets the primary address flag and RoleID on every
            // user.
            _PreferAddrType = preferAddrType;
            _RoleID = roleID;
        }

        /// <summary>
        /// Builds a table with a "Path" column plus one column per loaded property, each named as
        /// trimmed.
        /// </summary>
        private DataTable BuildDt()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Path");

            foreach (string prop in PropertiesToLoad)
            {
                dt.Columns.Add(prop.Trim());
            }

            return dt;
        }

        /// <summary>
        /// Uses reflection over the public fields of SyncDictionary, read with a null target as
        /// static string keys. For each key whose mapped attribute is in the result, the first
        /// value goes into the column named by the key, so the table must have such columns.
        /// </summary>
        private DataRow FillUpRow(string path, ResultPropertyCollection prop, DataTable dt)
        {
            DataRow row = dt.NewRow();
            row["Path"] = path.Trim();

            FieldInfo[] myInfo = typeof(SyncDictionary).GetFields();
            foreach (FieldInfo info in myInfo)
            {
                string fieldValue = info.GetValue(null) as string;
                // GetSyncMapValue returns "" for an unmapped key, and that name is looked up like
                // any other attribute name.
                if (prop.Contains(GetSyncMapValue(_MappingAttributes, fieldValue)))
                {
                    Object drProp = prop[GetSyncMapValue(_MappingAttributes, fieldValue)][0];
                    if (drProp != null)
                    {
                        // Binary values are read as 16-byte GUIDs; a byte array of any other
                        // length makes the Guid constructor throw.
                        if (drProp.GetType().Name == typeof(byte[]).Name)
                        {
                            Byte[] bytes = drProp as Byte[];
                            Guid guid = new Guid(bytes);
                            row[fieldValue] = guid.ToString();
                        }
                        else
                        {
                            row[fieldValue] = drProp.ToString().Trim();
                        }
                    }
                }
            }

            return row;
        }

        /// <summary>
        /// Maps one search result to an ADUser. For each mapping key, it looks up the attribute
        /// name and, when the result has that attribute, reads the first value trimmed; keys that
        /// are not mapped or not present leave the user field unset.
        /// </summary>
        private ADUser GetADUserProp(string path, ResultPropertyCollection prop)
        {
            ADUser user = new ADUser();
            user.Path = path;
            string attr = string.Empty;

            // Sync.Map.USERNAME
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.USERNAME");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                string userNameFromAD = prop[attr][0].ToString().Trim();
                user.SyncUserName = userNameFromAD;
                if (_FormatUserName == 2 && userNameFromAD.Contains("@"))
                {
                    userNameFromAD = userNameFromAD.Substring(0, userNameFromAD.IndexOf("@")).Trim();
                }
                // Spaces, backslashes and slashes become underscores, so "Dept\J Doe" becomes
                // "Dept_J_Doe".
                user.ADUserName = userNameFromAD.Replace(" ", "_").Replace("\\", "_").Replace("/", "_").Trim();
            }

            // Sync.Map.SYNCUSERNAME
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.SYNCUSERNAME");
            // Runs after the user-name block, so a mapped SYNCUSERNAME attribute overrides the
            // SyncUserName set there.
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                user.SyncUserName = prop[attr][0].ToString().Trim();
            }

            user.UserContact = new Contact();

            // Sync.Map.FIRSTNAME
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.FIRSTNAME");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                user.UserContact.FirstName = prop[attr][0].ToString().Trim();
            }

            // Sync.Map.MIDDLENAME
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.MIDDLENAME");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                user.UserContact.MiddleName = prop[attr][0].ToString().Trim();
            }

            // Sync.Map.LASTNAME
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.LASTNAME");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                user.UserContact.LastName = prop[attr][0].ToString().Trim();
            }

            // Sync.Map.COMPANY
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.COMPANY");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                user.UserContact.CompName = prop[attr][0].ToString().Trim();
            }


            // Sync.Map.DISPLAYNAME
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.DISPLAYNAME");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                user.UserContact.DisplayName = prop[attr][0].ToString().Trim();
            }

            // Sync.Map.DESC
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.DESC");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                user.Description = prop[attr][0].ToString().Trim();
            }

            // Sync.Map.ROUTINGDIGITS
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.ROUTINGDIGITS");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                string oPrp = prop[attr][0].ToString().Trim();
                // Removes plus signs, brackets, dashes, dots, commas and spaces: "+1 (212)
                // 555-0100" becomes "12125550100"; letters and other characters are kept.
                user.RoutingDigits = oPrp.Replace("+", "")
                                        .Replace("(", "")
                                        .Replace(")", "")
                                        .Replace("-", "")
                                        .Replace(".", "")
                                        .Replace(",", "")
                                        .Replace(" ", "")
                                        .Trim();
            }


            // Sync.Map.SYNCID
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.SYNCID");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                Object oSyncId = prop[attr][0];
                string strSyncId = oSyncId.ToString().Trim();
                // A binary identifier such as a GUID attribute is turned into its standard text
                // form; any other value keeps its ToString text.
                if (oSyncId != null && oSyncId.GetType().Name == typeof(byte[]).Name)
                {
                    Byte[] bytes = oSyncId as Byte[];
                    Guid guid = new Guid(bytes);
                    strSyncId = guid.ToString();
                }

                user.SyncObjectID = strSyncId;
            }

            // Sync.Map.GROUP
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.GROUP");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                StringBuilder bld = new StringBuilder();
                // Every value of the group attribute is kept, one per line, and each value must be
                // a string.
                foreach (string item in prop[attr])
                {
                    bld.AppendLine(item);
                }

                user.SecurityGroups = bld.ToString();
            }

          
            // Properties to Read
            NameValueCollection propToLoad = new NameValueCollection();
            // Each requested name always gets an entry, an empty one when the result lacks the
            // attribute, so consumers can index PropToLoad by any configured name.
            if (_PropertiesToRead != null)
            {
                foreach (string pRead in _PropertiesToRead)
                {
                    // Attribute names are trimmed here because Initialize splits the list without
                    // trimming.
                    if (prop.Contains(pRead.Trim()))
                    {
                        StringBuilder bld = new StringBuilder();
                        for (int i = 0; i < prop[pRead.Trim()].Count; i++)
                        {
                            try
                            {
                                Object oPrp = prop[pRead.Trim()][i];
                                if (oPrp != null)
                                {
                                    // Each value of the attribute is read: a byte array is shown
                                    // as a GUID, an object array is expanded one line per item,
                                    // and anything else is cast to string.
                                    if (oPrp.GetType().Name == typeof(byte[]).Name)
                                    {
                                        Byte[] bytes = oPrp as Byte[];
                                        Guid guid = new Guid(bytes);
                                        bld.AppendLine(guid.ToString());
                                    }
                                    else if (oPrp.GetType().IsArray)
                                    {
                                        Object[] values = oPrp as Object[];
                                        foreach (string item in values)
                                        {
                                            bld.AppendLine(item);
                                        }
                                    }
                                    else
                                    {
                                        // A value of another type, such as an integer, fails this
                                        // cast and the catch below skips it, so only the readable
                                        // values are kept.
                                        bld.AppendLine((string)oPrp);
                                    }
                                }
                            }
                            catch (System.Exception)
                            {
                                // ignored
                            }
                        }
                        // The collected values are joined by newlines with the trailing newline
                        // trimmed.
                        propToLoad.Add(pRead.Trim(), bld.ToString().Trim());
                    }
                    else
                    {
                        propToLoad.Add(pRead.Trim(), string.Empty);
                    }
                }
            }

            user.PropToLoad = propToLoad;

            // Sync.Map.DISTINGUISHEDNAME
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.DISTINGUISHEDNAME");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                string dn = prop[attr][0].ToString().Trim();
                user.DistinguishedName = dn;
                // Splits the DN on commas and keeps the "OU=" parts in their order:
                // "CN=Jane,OU=Sales,OU=Europe,DC=corp,DC=local" gives "OU=Sales,OU=Europe".
                string[] dnParts = dn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder orgUnitBuilder = new StringBuilder();
                foreach (string item in dnParts)
                {
                    if (item.Trim().ToUpper().StartsWith("OU="))
                    {
                        orgUnitBuilder.AppendFormat("{0},", item.Trim());
                    }
                }

                string derivedOu = orgUnitBuilder.ToString().Trim();

                // Removes the comma left after the last org unit; a DN with no org units gives an
                // empty OrgUnit.
                if (derivedOu.EndsWith(","))
                {
                    derivedOu = derivedOu.Remove(derivedOu.Length - 1).Trim();
                }

                user.OrgUnit = derivedOu;
            }


            // Contacts
            user.UserContact.PreferAddressTypeID = _PreferAddrType;
            // A fresh list is filled below with at most one fax, one email and one phone address,
            // each added only when its attribute is mapped and present.
            user.UserContact.AddressList = new List<ContactAddress>();


            // Sync.Map.FAX
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.FAX");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                TelcoParser fax = new TelcoParser(prop[attr][0].ToString().Trim());

                ContactAddress faxAddr = new ContactAddress();
                faxAddr.AddressTypeID = (int)ContactAddress.AddressTypes.TelCo;
                faxAddr.CanonicalAddress = fax.CanonicalAddr;
                faxAddr.DisplayAddress = fax.DisplayAddr;
                faxAddr.IsSync = true;
                // An address is primary only when _PreferAddrType equals its address type ID.
                if (_PreferAddrType == (int)ContactAddress.AddressTypes.TelCo) { faxAddr.IsPrimary = true; }

                user.UserContact.AddressList.Add(faxAddr);
            }

            // Sync.Map.EMAIL
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.EMAIL");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                EmailParser email = new EmailParser(prop[attr][0].ToString().Trim(), _DefaultEmailFormat);

                ContactAddress emailAddr = new ContactAddress();
                emailAddr.AddressTypeID = (int)ContactAddress.AddressTypes.Email;
                emailAddr.CanonicalAddress = email.CanonicalAddr;
                emailAddr.DisplayAddress = email.DisplayAddr;
                emailAddr.NOR = true;
                emailAddr.NOS = true;
                emailAddr.IsSync = true;
                if (_PreferAddrType == (int)ContactAddress.AddressTypes.Email) { emailAddr.IsPrimary = true; }


                user.UserContact.AddressList.Add(emailAddr);
            }

            // Sync.Map.PHONE
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.PHONE");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                TelcoParser phone = new TelcoParser(prop[attr][0].ToString().Trim());

                ContactAddress phoneAddr = new ContactAddress();
                phoneAddr.AddressTypeID = 10;
                phoneAddr.CanonicalAddress = phone.CanonicalAddr;
                phoneAddr.DisplayAddress = phone.DisplayAddr;
                phoneAddr.IsSync = true;
                if (_PreferAddrType == 10) { phoneAddr.IsPrimary = true; }

                user.UserContact.AddressList.Add(phoneAddr);
            }

            // Every user from this search gets the same role given to Search.
            user.RoleID = _RoleID;
            
            
            // Sync.Map.COVERPAGE
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.COVERPAGE");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                user.CoverPage = prop[attr][0].ToString().Trim();
            }

            // Sync.Map.PRIORITY
            attr = GetSyncMapValue(_MappingAttributes, "SYNC.MAP.PRIORITY");
            if (!string.IsNullOrWhiteSpace(attr) && prop.Contains(attr))
            {
                int priority = 0;
                // Only whole numbers are kept, re-written from the parsed value, so " 007" becomes
                // "7"; text that does not parse leaves Priority unset.
                if (int.TryParse(prop[attr][0].ToString().Trim(), out priority))
                {
                    user.Priority = priority.ToString();
                }
            }


            return user;
        }

        /// <summary>
        /// Runs one subtree search per search path and collects every result into a fresh
        /// ADUserList. mappingAttributes must not be null. Failures surface as GARTEVIOException,
        /// with 4003001 for authentication and 4003002 for other errors, and HasError is set.
        /// </summary>
        public void Search(ADConnection connection, string searchDomain, string searchOU, string searchSecGrps, string customFilter, string propToLoad, int sizeLimit, List<SyncMap> mappingAttributes, int formatUserName, string defaultEmailFormat, int preferAddrType, int roleID)
        {
            // The control filter and group filter come from the mapping list, and only when the
            // list has entries.
            string ldapFilter = string.Empty;
            string ldapGroups = string.Empty;
            if (mappingAttributes.Count > 0)
            {
                ldapFilter = GetSyncMapValue(mappingAttributes, "SYNC.CTRL.FILTER");
                ldapGroups = GetSyncMapValue(mappingAttributes, "SYNC.CTRL.FILTER.GROUP");
            }

            string ldapFilterToLoad = ldapFilter;

            // The parts are joined with ';' so that BuildSearchFilter ANDs them as separate parts.
            if (!string.IsNullOrWhiteSpace(ldapGroups))
            {
                ldapFilterToLoad = string.Format("{0};{1}", ldapFilter, ldapGroups);
            }

            // With FILTER "objectClass=user", FILTER.GROUP "memberOf=X" and custom "mail=*", the
            // string is "objectClass=user;memberOf=X;mail=*" and becomes
            // "(&(objectClass=user)(memberOf=X)(mail=*))"; an empty custom filter leaves a
            // trailing ';' that the split drops.
            string searchFilter = string.Format("{0}{1}", string.IsNullOrWhiteSpace(ldapFilterToLoad) ? string.Empty : string.Format("{0};", ldapFilterToLoad), customFilter);

            try
            {
                // Gathers every mapped attribute name, each followed by ';', so the search loads
                // all the attributes GetADUserProp later reads.
                StringBuilder additionalPropToLoad = new StringBuilder();
                string val = string.Empty;
                // Unmapped keys add nothing; names repeated here or in propToLoad are removed by
                // BuildPropertiesToLoad without regard to case.
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.PHONE")) ? string.Format("{0};", val) : string.Empty);                  // only for db and sync to phone
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.COMPANY")) ? string.Format("{0};", val) : string.Empty);                // only for db
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.DESC")) ? string.Format("{0};", val) : string.Empty);                    // only for db
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.DISPLAYNAME")) ? string.Format("{0};", val) : string.Empty);          // only for db
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.DISTINGUISHEDNAME")) ? string.Format("{0};", val) : string.Empty);                    // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.EMAIL")) ? string.Format("{0};", val) : string.Empty);                  // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.FAX")) ? string.Format("{0};", val) : string.Empty);                    // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.FIRSTNAME")) ? string.Format("{0};", val) : string.Empty);             // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.GROUP")) ? string.Format("{0};", val) : string.Empty);                  // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.LASTNAME")) ? string.Format("{0};", val) : string.Empty);              // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.MIDDLENAME")) ? string.Format("{0};", val) : string.Empty);            // only for db
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.PAGER")) ? string.Format("{0};", val) : string.Empty);                 // only for db
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.ROUTINGDIGITS")) ? string.Format("{0};", val) : string.Empty);             // only for db and sync to phone
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.SYNCID")) ? string.Format("{0};", val) : string.Empty);                 // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.SYNCUSERNAME")) ? string.Format("{0};", val) : string.Empty);         // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.USERNAME")) ? string.Format("{0};", val) : string.Empty);                 // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.COVERPAGE")) ? string.Format("{0};", val) : string.Empty);           // mandatory
                additionalPropToLoad.AppendFormat("{0}", !string.IsNullOrWhiteSpace(val = GetSyncMapValue(mappingAttributes, "SYNC.MAP.PRIORITY")) ? string.Format("{0};", val) : string.Empty);              // mandatory


                // "title" joined with "mail;cn;" gives "title;mail;cn;"; a blank propToLoad leaves
                // only the mapped names.
                string propertiesToLoad = string.IsNullOrWhiteSpace(propToLoad) ? additionalPropToLoad.ToString() : string.Format("{0}{1}{2}",
                                                                                                                                  propToLoad,
                                                                                                                                  propToLoad.EndsWith(";") ? string.Empty : ";",
                                                                                                                                  additionalPropToLoad.ToString().Trim());

                // The caller's propToLoad alone is also passed as the properties to read, so those
                // names, and not the mapped ones, appear in each user's PropToLoad.
                Initialize(connection, searchDomain, searchOU, searchSecGrps, searchFilter, propertiesToLoad, sizeLimit, mappingAttributes, propToLoad, formatUserName, defaultEmailFormat, preferAddrType, roleID);
                // The list is replaced only after Initialize succeeds, so a failure while building
                // the search leaves the earlier results in place.
                _ADUserList = new List<ADUser>();

                // No search runs unless the connection authenticates; failure raises the
                // connection error code with AuthError as the inner message.
                if (_AdConnection.Authentication())
                {
                    // Paths are searched in order and all users are appended to one list;
                    // overlapping paths can add the same entry more than once.
                    foreach (string path in SearchPaths)
                    {
                        try
                        {
                            SearchResultCollection results = GetSearchResults(path.Trim());
                            foreach (SearchResult searchResult in results)
                            {
                                try
                                {
                                    // Any exception while mapping one result drops only that user,
                                    // and the remaining results are still processed.
                                    ADUser user = GetADUserProp(searchResult.Path, searchResult.Properties);
                                    _ADUserList.Add(user);
                                }
                                catch (System.Exception)
                                {
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // A failing path stops the whole search; the outer handler wraps this
                            // in the search error code.
                            _HasError = true;
                            throw ex;
                        }
                    }
                }
                else
                {
                    throw new GARTEVIOException(ErrorCodeRef.ADConn, "Connection to external directory failed!", new System.Exception(_AdConnection.AuthError));
                }
            }
            catch (GARTEVIOException ex)
            {
                // An exception already carrying an error code is passed on as it is, so the
                // authentication code is not replaced by the search code.
                _HasError = true;
                throw ex;
            }
            catch (System.Exception ex)
            {
                _HasError = true;
                throw new GARTEVIOException(ErrorCodeRef.ADSearch, "Error occurred during searching external directory!", ex);
            }
        }

        /// <summary>
        /// Succeeds silently when the connection authenticates and, if a filter property is given,
        /// an entry with that escaped value exists under the connection root; otherwise it sets
        /// HasError and throws.
        /// </summary>
        public void AuthenticateUser(ADConnection connection, string filterProp, string filterValue)
        {
            try
            {
                _AdConnection = connection;
                if (_AdConnection.Authentication())
                {
                    // A blank filterProp leaves _SearchFilter as a previous call set it, or empty,
                    // which then matches any object.
                    if (!string.IsNullOrWhiteSpace(filterProp)) { _SearchFilter = string.Format("{0}={1}", filterProp, EscapeFilterValue(filterValue)); }
                    // Only "cn" is requested, since the search is needed only to see whether the
                    // entry exists.
                    _PropertiesToLoad = new string[] { "cn" };
                    // Uses the connection's root path, not the search paths that Search builds.
                    SearchResult userRes = GetSearchResult();
                    if (userRes == null)
                    {
                        throw new System.Exception("User not found!");
                    }
                }
                else
                {
                    throw new System.Exception(connection.AuthError);
                }
            }
            catch (System.Exception ex)
            {
                _HasError = true;
                throw ex;
            }
        }

        /// <summary>
        /// Looks up one attribute of one user by the mapped user-name attribute and returns its
        /// first value trimmed, or "" when the user or the attribute is missing.
        /// </summary>
        public string GetUserPropValue(ADConnection connection, List<SyncMap> mappingAttributes, string username, string propToGet)
        {
            string retVal = string.Empty;
            try
            {
                _AdConnection = connection;
                // An unmapped USERNAME key yields "", which makes the filter start with "=".
                string logonName = GetSyncMapValue(mappingAttributes, "SYNC.MAP.USERNAME");
                // Escaping the user name keeps characters such as '*' or '(' from changing the
                // filter.
                _SearchFilter = string.Format("{0}={1}", logonName, EscapeFilterValue(username));
                _PropertiesToLoad = new string[] { propToGet };

                SearchResult userRes = GetSearchResult();
                // The authentication check used by Search and AuthenticateUser is not done here;
                // bind failures surface from FindOne and are rethrown to the caller.
                if (userRes != null && userRes.Properties.Contains(propToGet))
                {
                    retVal = userRes.Properties[propToGet][0].ToString().Trim();
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return retVal;
        }

        #endregion


        #region Helper Methods

        /// <summary>
        /// Returns the value of the first active mapping whose ID, after the provider-type prefix
        /// and one separator character, matches the key; for example, provider "AD" and ID
        /// "AD.SYNC.MAP.EMAIL" give "SYNC.MAP.EMAIL".
        /// </summary>
        private string GetSyncMapValue(List<SyncMap> mappingAttributes, string searchValue)
        {
            // The list must not be null, and every entry it checks, active or not, needs a
            // SyncMapID longer than its ProviderType, or Substring throws.
            SyncMap sm = mappingAttributes.Find(delegate(SyncMap map)
            {
                // The ID part is upper-cased but the key is not, so callers must pass upper-case
                // keys as this file does.
                return map.SyncMapID.Substring(map.ProviderType.Length + 1).ToString().Trim().ToUpperInvariant().Equals(searchValue) && map.IsActive;
            }
            );

            // An empty string means not mapped, and every caller checks for blank before using the
            // value.
            return sm != null ? sm.SyncMapValue : string.Empty;
        }

        /// <summary>
        /// Replaces the characters that have a meaning in LDAP filter values with a backslash and
        /// two hex digits: "Smith (IT)*" becomes "Smith \28IT\29\2a".
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Null or empty input is returned as it is, so a null value ends up as nothing after
            // the '=' in the filter.
            if (string.IsNullOrEmpty(value)) { return value; }

            StringBuilder escaped = new StringBuilder();
            // Each character is mapped once, so the backslashes added here are never escaped
            // again; all other characters, including non-ASCII ones, are kept unchanged.
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }

            return escaped.ToString();
        }


        #endregion

    }
}
