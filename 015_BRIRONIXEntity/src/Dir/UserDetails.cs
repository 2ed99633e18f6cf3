/*
 * Carries one user's account fields and self-contact fields as flat properties, each tied by a
 * DbField attribute to a result column, plus an address list that has no column. The values
 * therefore come from two steps: the mapping sets the scalar properties, and Addresses stays an
 * empty list until a caller assigns or adds to it. Some properties pair a number or flag with a
 * text form (RoleID and UserRoleType, IsUserActive and UserStatusType), each read from its own
 * column, so the pair is only consistent if the query selects both.
 */
using System;
using System.Collections.Generic;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir
{
    /// <summary>
    /// A user's account and self-contact details, as given out by the SDK (XML serialised).
    /// </summary>
    public class UserDetails
    {
        private long _UserID;
        private string _UserName = string.Empty;
        private string _DisplayName = string.Empty;
        private string _FirstName = string.Empty;
        private string _MiddleName = string.Empty;
        private string _LastName = string.Empty;
        private string _CompName = string.Empty;
        private int _UserTypeID;
        private string _Description = string.Empty;
        private long _DomainID;
        private string _DomainName = string.Empty;
        private int _RoleID;
        private string _UserRoleType = string.Empty;
        private bool _IsMultipleLogin;
        private bool _IsExternalAuth;
        private string _AuthType = string.Empty;
        private bool _IsUserActive;
        private string _UserStatusType = string.Empty;
        /// <summary>
        /// No initializer, so DateTime.MinValue until set.
        /// </summary>
        private DateTime _CrDate;
        private string _SyncObjectID = string.Empty;
        private string _SyncUserName = string.Empty;
        /// <summary>
        /// The preferred address type as text, where Contact keeps it as the int
        /// PreferAddressTypeID; it can be compared with the AddrTypeDef of an entry in Addresses.
        /// </summary>
        private string _PreferAddrTypeDef = string.Empty;
        /// <summary>
        /// Starts as an empty list so callers can loop over it or add to it without a null check;
        /// the setter still accepts null, which would undo that.
        /// </summary>
        private List<UserAddress> _Addresses = new List<UserAddress>();

        /// <summary>
        /// Parameterless and empty, so the object can be built before any property is set.
        /// </summary>
        public UserDetails()
        {
        }

        [DbField("xUserID")]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [DbField("xUserName")]
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        [DbField("xDisplayName")]
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        [DbField("xFirstName")]
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        [DbField("xMiddleName")]
        public string MiddleName
        {
            get { return _MiddleName; }
            set { _MiddleName = value; }
        }

        [DbField("xLastName")]
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        [DbField("xCompName")]
        public string CompName
        {
            get { return _CompName; }
            set { _CompName = value; }
        }

        [DbField("xUserTypeID")]
        public int UserTypeID
        {
            get { return _UserTypeID; }
            set { _UserTypeID = value; }
        }

        /// <summary>
        /// Filled from xDesc: the names differ, so it is the column name in the attribute, not the
        /// property name, that the query has to match.
        /// </summary>
        [DbField("xDesc")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        [DbField("xDomainID")]
        public long DomainID
        {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        [DbField("xDomainName")]
        public string DomainName
        {
            get { return _DomainName; }
            set { _DomainName = value; }
        }

        [DbField("xRoleID")]
        public int RoleID
        {
            get { return _RoleID; }
            set { _RoleID = value; }
        }

        /// <summary>
        /// A separate column from RoleID; nothing here derives one from the other.
        /// </summary>
        [DbField("xUserRoleType")]
        public string UserRoleType
        {
            get { return _UserRoleType; }
            set { _UserRoleType = value; }
        }

        [DbField("xIsMultipleLogin")]
        public bool IsMultipleLogin
        {
            get { return _IsMultipleLogin; }
            set { _IsMultipleLogin = value; }
        }

        [DbField("xIsExternalAuth")]
        public bool IsExternalAuth
        {
            get { return _IsExternalAuth; }
            set { _IsExternalAuth = value; }
        }

        [DbField("xAuthType")]
        public string AuthType
        {
            get { return _AuthType; }
            set { _AuthType = value; }
        }

        [DbField("xIsUserActive")]
        public bool IsUserActive
        {
            get { return _IsUserActive; }
            set { _IsUserActive = value; }
        }

        /// <summary>
        /// Read independently of IsUserActive; changing one does not update the other.
        /// </summary>
        [DbField("xUserStatusType")]
        public string UserStatusType
        {
            get { return _UserStatusType; }
            set { _UserStatusType = value; }
        }

        /// <summary>
        /// Mapped from xUserCrDate, whereas LoggedUser.CrDate uses xCrDate; a query feeding this
        /// class has to name the column xUserCrDate.
        /// </summary>
        [DbField("xUserCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xSyncObjectID")]
        public string SyncObjectID
        {
            get { return _SyncObjectID; }
            set { _SyncObjectID = value; }
        }

        [DbField("xSyncUserName")]
        public string SyncUserName
        {
            get { return _SyncUserName; }
            set { _SyncUserName = value; }
        }

        [DbField("xPreferAddrTypeDef")]
        public string PreferAddrTypeDef
        {
            get { return _PreferAddrTypeDef; }
            set { _PreferAddrTypeDef = value; }
        }

        /// <summary>
        /// Filled separately from the user's address list.
        /// </summary>
        public List<UserAddress> Addresses
        {
            // Returns the list object itself, not a copy, so changes a caller makes to it change
            // this object.
            get { return _Addresses; }
            set { _Addresses = value; }
        }
    }
}
