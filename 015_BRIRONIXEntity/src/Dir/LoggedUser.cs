/*
 * Carries one sign-in row as plain properties, each backed by one private field and tied by a
 * DbField attribute to the column that supplies its value. Nothing is computed, parsed or checked
 * here; the object only holds values between the read that fills it and its callers. Every string
 * field starts as string.Empty, so a value that is never set reads back as empty text, not null.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir
{
    /// <summary>
    /// The user signing in, looked up by user name or sync user name, with the settings the
    /// session needs (culture, time zone, grid defaults).
    /// </summary>
    public class LoggedUser
    {
        /// <summary>
        /// Same long type as UserID in UserDetails and Contact, all three filled from a column
        /// named xUserID.
        /// </summary>
        private long _UserID;
        private string _UserName = string.Empty;
        private string _DisplayName = string.Empty;
        private int _RoleID;
        private bool _IsUserActive;
        /// <summary>
        /// _CrDate and _LastLoginDate have no initializer, so until set they hold
        /// DateTime.MinValue.
        /// </summary>
        private DateTime _CrDate;
        private DateTime _LastLoginDate;
        private long _DomainID;
        private string _DomainName = string.Empty;
        /// <summary>
        /// Kept apart from _IsUserActive: each flag comes from its own column, so a caller that
        /// needs both the user and the domain active must test both.
        /// </summary>
        private bool _IsDomainActive;
        private string _EmailAddr = string.Empty;
        private bool _IsExternalAuth;
        private bool _IsAutoLogin;
        private string _SyncObjectID = string.Empty;
        /// <summary>
        /// Held alongside _UserName and filled from a separate column; nothing here makes the two
        /// agree.
        /// </summary>
        private string _SyncUserName = string.Empty;
        /// <summary>
        /// _DateFormat, _Language, _TimeFormat and _TimeZone stay as stored text; no culture or
        /// time zone object is built here, so an unusable value only shows up where a caller parses
        /// it.
        /// </summary>
        private string _DateFormat = string.Empty;
        private string _Language = string.Empty;
        private string _TimeFormat = string.Empty;
        private string _TimeZone = string.Empty;
        private bool _AllowDelg;
        /// <summary>
        /// _DefaultPgSize and _DefaultRefreshInt are strings although they hold a size and an
        /// interval; a caller that needs numbers parses them, and an unset value is empty text,
        /// which int.Parse would reject.
        /// </summary>
        private string _DefaultPgSize = string.Empty;
        private string _DefaultRefreshInt = string.Empty;

        /// <summary>
        /// Parameterless and empty: the object starts at the field initializers and is filled only
        /// through the property setters.
        /// </summary>
        public LoggedUser()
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

        /// <summary>
        /// Raw role number; no role names or permission checks are attached in this class.
        /// </summary>
        [DbField("xRoleID")]
        public int RoleID
        {
            get { return _RoleID; }
            set { _RoleID = value; }
        }

        [DbField("xIsUserActive")]
        public bool IsUserActive
        {
            get { return _IsUserActive; }
            set { _IsUserActive = value; }
        }

        [DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xLastLoginDate")]
        public DateTime LastLoginDate
        {
            get { return _LastLoginDate; }
            set { _LastLoginDate = value; }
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

        [DbField("xIsDomainActive")]
        public bool IsDomainActive
        {
            get { return _IsDomainActive; }
            set { _IsDomainActive = value; }
        }

        /// <summary>
        /// The primary e-mail address of the user's self contact.
        /// </summary>
        [DbField("xEmailAddr")]
        public string EmailAddr
        {
            get { return _EmailAddr; }
            set { _EmailAddr = value; }
        }

        [DbField("xIsExternalAuth")]
        public bool IsExternalAuth
        {
            get { return _IsExternalAuth; }
            set { _IsExternalAuth = value; }
        }

        [DbField("xIsAutoLogin")]
        public bool IsAutoLogin
        {
            get { return _IsAutoLogin; }
            set { _IsAutoLogin = value; }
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

        [DbField("xDateFormat")]
        public string DateFormat
        {
            get { return _DateFormat; }
            set { _DateFormat = value; }
        }

        [DbField("xLanguage")]
        public string Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        [DbField("xTimeFormat")]
        public string TimeFormat
        {
            get { return _TimeFormat; }
            set { _TimeFormat = value; }
        }

        [DbField("xTimeZone")]
        public string TimeZone
        {
            get { return _TimeZone; }
            set { _TimeZone = value; }
        }

        [DbField("xAllowDelg")]
        public bool AllowDelg
        {
            get { return _AllowDelg; }
            set { _AllowDelg = value; }
        }

        /// <summary>
        /// USER.DEFAULT.GRID.PAGE.SIZE setting, as stored.
        /// </summary>
        [DbField("xDefaultPgSize")]
        public string DefaultPgSize
        {
            // Returns the text unchanged: for a stored "25" a caller gets the string "25", not the
            // number 25.
            get { return _DefaultPgSize; }
            set { _DefaultPgSize = value; }
        }

        /// <summary>
        /// USER.DEFAULT.GRID.REFRESH.INTERVAL setting, as stored.
        /// </summary>
        [DbField("xDefaultRefreshInt")]
        public string DefaultRefreshInt
        {
            get { return _DefaultRefreshInt; }
            set { _DefaultRefreshInt = value; }
        }
    }
}
