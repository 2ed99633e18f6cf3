/*
 * Holds one link between a user and a message: user, domain and message IDs, a grant type, folder,
 * flags for deleted, printed, saved and forwarded, the granting user and a creation time. Each is
 * tagged with a DbField name, and every getter and setter passes its value through unchanged.
 */
using System;
using System.Web;
using BRIRONIX.DL.DC;


namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Represent GARTEVIO_MsgOwner
    /// </summary>
    public class Owner
    {
        private long _UserMsgID;
        private long _UserID;
        private long _DomainID;
        private long _MessageID;
        /// <summary>
        /// The grant type is stored as an int and starts as the SENDER member of FXMsgViewType cast
        /// to int, so an Owner created without setting it reads as a sender grant; any int can
        /// still be assigned, including values outside that enum.
        /// </summary>
        private int _GrantOwnerType = (int)FXMsgViewType.SENDER;
        private int _ProcessSignID;
        private int _FolderID;
        /// <summary>
        /// Deleted, printed, saved and forwarded all start false, so a new Owner reports none of
        /// these until set.
        /// </summary>
        private bool _IsDeleted;
        private bool _IsPrinted;
        private long _GrantByUserID;
        /// <summary>
        /// Starts at DateTime.MinValue until set.
        /// </summary>
        private DateTime _CrDate;
        private bool _IsSave;
        private bool _IsForwarded;


        [DbField("xUserMsgID")]
        public long UserMsgID
        {
            get { return _UserMsgID; }
            set { _UserMsgID = value; }
        }

        [DbField("xUserID")]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [DbField("xDomainID")]
        public long DomainID
        {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        [DbField("xMessageID")]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        [DbField("xGrantOwnerType")]
        public int GrantOwnerType
        {
            get { return _GrantOwnerType; }
            set { _GrantOwnerType = value; }
        }

        [DbField("xProcessSignID")]
        public int ProcessSignID
        {
            get { return _ProcessSignID; }
            set { _ProcessSignID = value; }
        }

        [DbField("xFolderID")]
        public int FolderID
        {
            get { return _FolderID; }
            set { _FolderID = value; }
        }

        [DbField("xIsDeleted")]
        public bool IsDeleted
        {
            get { return _IsDeleted; }
            set { _IsDeleted = value; }
        }

        [DbField("xIsPrinted")]
        public bool IsPrinted
        {
            get { return _IsPrinted; }
            set { _IsPrinted = value; }
        }

        [DbField("xGrantByUserID")]
        public long GrantByUserID
        {
            get { return _GrantByUserID; }
            set { _GrantByUserID = value; }
        }

        [DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xIsSave")]
        public bool IsSave
        {
            get { return _IsSave; }
            set { _IsSave = value; }
        }

        [DbField("xIsForwarded")]
        public bool IsForwarded
        {
            get { return _IsForwarded; }
            set { _IsForwarded = value; }
        }

    }
}
