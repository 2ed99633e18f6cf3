/*
 * Carries one user account as a serializable record. DbField-tagged values cover identity, domain,
 * role, login options, password, address book and names. Untagged values include the contact
 * object, extra name/value data, group memberships and the login, sync and update dates. Every
 * member is a plain get/set pair except IDValue, which joins UserID and DomainID into one key
 * string. Nothing validates or links the values: DomainID is not checked against any Domain, and
 * GroupEntryList entries are not checked to belong to this user.
 */
using System;
using System.Collections.Generic;
using BRIRONIX.DL.DC;
using System.Collections.Specialized;

namespace BRIRONIX.Entity.Dir {
    [Serializable()]
    public class User {
        public User() {
        }

        private long _UserID;

        [DbField("xUserID")]
        public long UserID {
            get { return _UserID; }
            set { _UserID = value; }
        }

        private long _DomainID;
        /// <summary>
        /// Domain Identifier
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDomainID")]
        public long DomainID {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        private string _UserName = string.Empty;
        /// <summary>
        /// User Name
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xUserName")]
        public string UserName {
            get { return _UserName; }
            set { _UserName = value; }
        }

        /// <summary>
        /// Defaults to role 4, the same default that ImportUser.DefaultRole uses; a User built
        /// without setting RoleID keeps 4.
        /// </summary>
        private int _RoleID = 4;
        /// <summary>
        /// Role Identifier
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xRoleID")]
        public int RoleID {
            get { return _RoleID; }
            set { _RoleID = value; }
        }

        private bool _IsMultipleLogin = false;
        /// <summary>
        /// Whether multiple usage is allowed
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xIsMultipleLogin")]
        public bool IsMultipleLogin {
            get { return _IsMultipleLogin; }
            set { _IsMultipleLogin = value; }
        }

        private bool _IsExternalAuth = false;
        /// <summary>
        /// Whether external authentication is required for current user
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xIsExternalAuth")]
        public bool IsExternalAuth {
            get { return _IsExternalAuth; }
            set { _IsExternalAuth = value; }
        }

        private bool _IsUserActive = true;
        /// <summary>
        /// Whether user is currently active
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xIsUserActive")]
        public bool IsUserActive {
            get { return _IsUserActive; }
            set { _IsUserActive = value; }
        }

        private DateTime _CrDate;
        /// <summary>
        /// Creation Date
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xCrDate")]
        public DateTime CrDate {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        private string _SyncObjectID = string.Empty;

        [DbField("xSyncObjectID")]
        public string SyncObjectID {
            get { return _SyncObjectID; }
            set { _SyncObjectID = value; }
        }

        /// <summary>
        /// Defaults to 1, as InternalUser.UserType does, and is tagged xUserTypeID rather than the
        /// property's own name.
        /// </summary>
        private int _UserType = 1;
        [DbField("xUserTypeID")]
        public int UserType {
            get { return _UserType; }
            set { _UserType = value; }
        }

        private string _SyncUserName = string.Empty;
        [DbField("xSyncUserName")]
        public string SyncUserName {
            get { return _SyncUserName; }
            set { _SyncUserName = value; }
        }

        #region contact fields
        /// <summary>
        /// Left null on construction, unlike the collection members below, so readers must check
        /// for null before use.
        /// </summary>
        private Contact _UserContact;
        public Contact UserContact {
            get { return _UserContact; }
            set { _UserContact = value; }
        }

        /// <summary>
        /// Held as a plain string; this class applies no processing to the value on get or set.
        /// </summary>
        private string _Password = string.Empty;

        [DbField("xUserPwd")]
        public string Password {
            get { return _Password; }
            set { _Password = value; }
        }

        private int _AddrBookID;

        [DbField("xAddrBookID")]
        public int AddrBookID {
            get { return _AddrBookID; }
            set { _AddrBookID = value; }
        }

        private string _Description = string.Empty;

        [DbField("xDesc")]
        public string Description {
            get { return _Description; }
            set { _Description = value; }
        }

        #endregion



        /// <summary>
        /// Created empty on construction; a NameValueCollection can hold several values under one
        /// key, and the setter may replace it with null.
        /// </summary>
        private NameValueCollection _AdditionalInfo = new NameValueCollection();

        public NameValueCollection AdditionalInfo {
            get { return _AdditionalInfo; }
            set { _AdditionalInfo = value; }
        }

        /// <summary>
        /// Starts as an empty list. UserGroupEntry builds its IDValue in the same UserID|DomainID
        /// form, so entries can be matched against this user's IDValue.
        /// </summary>
        private List<UserGroupEntry> _GroupEntryList = new List<UserGroupEntry>();
        public List<UserGroupEntry> GroupEntryList {
            get { return _GroupEntryList; }
            set { _GroupEntryList = value; }
        }

        /// <summary>
        /// This date and the two below carry no DbField tag and stay at DateTime.MinValue until
        /// set.
        /// </summary>
        private DateTime _LastLoginDate;
        public DateTime LastLoginDate {
            get { return _LastLoginDate; }
            set { _LastLoginDate = value; }
        }

        private DateTime _LastSyncDate;
        public DateTime LastSyncDate {
            get { return _LastSyncDate; }
            set { _LastSyncDate = value; }
        }

        private DateTime _LastUpdateDate;
        public DateTime LastUpdateDate {
            get { return _LastUpdateDate; }
            set { _LastUpdateDate = value; }
        }

        private string _DisplayName = string.Empty;
        /// <summary>
        /// Protected, so only User and derived classes can read or set it, though it still carries
        /// a DbField tag.
        /// </summary>
        [DbField("xDisplayName")]
        protected string DisplayName {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        private string _Name = string.Empty;
        [DbField("xName")]
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        private bool _ExistInAD;
        public bool ExistInAD {
            get { return _ExistInAD; }
            set { _ExistInAD = value; }
        }

        private string _IDValue = string.Empty;
        /// <summary>
        /// Built on every read from the current UserID and DomainID; for example, UserID 42 and
        /// DomainID 7 give "42|7". It has no setter and changes whenever either identifier changes.
        /// </summary>
        public string IDValue {
            get { return string.Format("{0}|{1}",_UserID,_DomainID); }
        }
    }
}
