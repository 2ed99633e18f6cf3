namespace BRIRONIX.Entity.Uti {
    /// <summary>
    /// Settings for importing contacts into one user's address book. The constructor sets
    /// ImportType to Contact, so the base field matches the subclass from the start.
    /// </summary>
    public class ImportContact:ImportInfo {
        public ImportContact() {
            ImportType = ImportTypes.Contact;
        }

        /// <summary>
        /// UserID, AddrBookID and ContactGrpID all start at 0 until they are set.
        /// </summary>
        private long _UserID;
        /// <summary>
        /// Identifier of user whose address book will be importd to
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public long UserID {
            get { return _UserID; }
            set { _UserID = value; }
        }

        private int _AddrBookID;
        /// <summary>
        /// Identifier of address book that will be importd to
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int AddrBookID {
            get { return _AddrBookID; }
            set { _AddrBookID = value; }
        }

        /// <summary>
        /// The address book and contact group are each given by an ID field and a name field.
        /// Nothing here keeps the pairs consistent with each other.
        /// </summary>
        private string _AddrBookName = string.Empty;
        public string AddrBookName {
            get { return _AddrBookName; }
            set { _AddrBookName = value; }
        }

        private long _ContactGrpID;
        /// <summary>
        /// Identifier of contact group that the imported data belongs to
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public long ContactGrpID {
            get { return _ContactGrpID; }
            set { _ContactGrpID = value; }
        }

        private string _ContactGrpName = string.Empty;
        /// <summary>
        /// Name of contact group that the imported data belongs to. Must be unique
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string ContactGrpName {
            get { return _ContactGrpName; }
            set { _ContactGrpName = value; }
        }

        private string _ContactGrpDesc = string.Empty;
        /// <summary>
        /// Brief description of contact group when created
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string ContactGrpDesc {
            get { return _ContactGrpDesc; }
            set { _ContactGrpDesc = value; }
        }

        /// <summary>
        /// Starts at 0, Private in the list below, so a created address book is private unless this
        /// is changed.
        /// </summary>
        private int _VisibilityID = 0;
        /// <summary>
        /// Visibility of created address book
        /// Private-0,Global-1
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int VisibilityID {
            get { return _VisibilityID; }
            set { _VisibilityID = value; }
        }

        /// <summary>
        /// Both notification flags start false, so imported contacts get no email notification
        /// unless one is turned on.
        /// </summary>
        private bool _NotifySendSuccess = false;
        /// <summary>
        /// Send email notification to newly imported contacts when successfully sent a message
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool NotifySendSuccess {
            get { return _NotifySendSuccess; }
            set { _NotifySendSuccess = value; }
        }

        private bool _NotifySendFail = false;
        /// <summary>
        /// Send email notification to newly imported contacts when failure to send message
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool NotifySendFail {
            get { return _NotifySendFail; }
            set { _NotifySendFail = value; }
        }

        /// <summary>
        /// Starts false, so a newly created contact group is not view-only by default.
        /// </summary>
        private bool _IsContactGrpViewOnly;
        /// <summary>
        /// Whether newly created contact group is viewonly
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool IsContactGrpViewOnly {
            get { return _IsContactGrpViewOnly; }
            set { _IsContactGrpViewOnly = value; }
        }

    }
}
