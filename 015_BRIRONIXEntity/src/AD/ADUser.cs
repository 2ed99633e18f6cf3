/*
 * Carries a directory user with the extra fields that the synchronization code fills in and reads,
 * on top of the members it inherits from BRIRONIX.Entity.Dir.User. Each property passes straight
 * through to its backing field with no checks. Every string starts as string.Empty, so a new
 * instance never yields null unless a caller assigns it.
 */
using System.Collections.Specialized;

namespace BRIRONIX.Entity.AD
{
    [System.Serializable]
    public class ADUser : BRIRONIX.Entity.Dir.User
    {
        #region Private Members
        private string _Path = string.Empty;
        private string _RoutingDigits = string.Empty;
        /// <summary>
        /// NameValueCollection can hold several values under one key and compares keys
        /// case-insensitively by default. The setter can replace it, including with null, so
        /// readers should not assume it is non-null.
        /// </summary>
        private NameValueCollection _PropToLoad = new NameValueCollection();
        /// <summary>
        /// SecurityGroups is held as one string rather than a list, so any splitting into separate
        /// groups is left to callers.
        /// </summary>
        private string _SecurityGroups = string.Empty;
        private string _DistinguishedName = string.Empty;
        private string _OrgUnit = string.Empty;
        private string _ADUserName = string.Empty;
        private string _CoverPage = string.Empty;
        private string _Priority = string.Empty;
        #endregion

        #region Public Properties
        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        public string RoutingDigits
        {
            get { return _RoutingDigits; }
            set { _RoutingDigits = value; }
        }
        public NameValueCollection PropToLoad
        {
            get { return _PropToLoad; }
            set { _PropToLoad = value; }
        }

        public string SecurityGroups
        {
            get { return _SecurityGroups; }
            set { _SecurityGroups = value; }
        }
        public string DistinguishedName
        {
            get { return _DistinguishedName; }
            set { _DistinguishedName = value; }
        }
        public string OrgUnit
        {
            get { return _OrgUnit; }
            set { _OrgUnit = value; }
        }
        public string ADUserName
        {
            get { return _ADUserName; }
            set { _ADUserName = value; }
        }

        /// <summary>
        /// Cover page ID associated to this user (can contain string.Empty or null if no Cover Page is associated with this user)
        /// </summary>
        public string CoverPage
        {
            get { return _CoverPage; }
            set { _CoverPage = value; }
        }

        /// <summary>
        /// The priority associated to this user
        /// </summary>
        public string Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }
        #endregion
    }
}
