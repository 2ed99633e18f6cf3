using System;
using System.Collections.Generic;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir {
    /// <summary>
    /// One address book entry (fxtb_Contacts): a person (ContactTypeID 1) or a contact group
    /// (ContactTypeID 2). A user's own entry is the self contact. Serializable, as User holds it.
    /// </summary>
    [Serializable()]
    public class Contact {
        public Contact() {
        }

        private long _ContactID;
        /// <summary>
        /// Contact identifier; a group's identifier when the entry is a group
        /// </summary>
        [DbField("xContactID")]
        public long ContactID {
            get { return _ContactID; }
            set { _ContactID = value; }
        }

        private int _AddrBookID;
        /// <summary>
        /// Address book the contact is kept in
        /// </summary>
        [DbField("xAddrBookID")]
        public int AddrBookID {
            get { return _AddrBookID; }
            set { _AddrBookID = value; }
        }

        private long _UserID;
        /// <summary>
        /// Owner of the contact
        /// </summary>
        [DbField("xUserID")]
        public long UserID {
            get { return _UserID; }
            set { _UserID = value; }
        }

        private long _DomainID;
        [DbField("xDomainID")]
        public long DomainID {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        private bool _IsSelfContact;
        /// <summary>
        /// Whether this is the user's own contact
        /// </summary>
        [DbField("xIsSelfContact")]
        public bool IsSelfContact {
            get { return _IsSelfContact; }
            set { _IsSelfContact = value; }
        }

        private string _DisplayName = string.Empty;
        /// <summary>
        /// Name for display; the group name when the entry is a group
        /// </summary>
        [DbField("xDisplayName")]
        public string DisplayName {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        private string _FirstName = string.Empty;
        [DbField("xFirstName")]
        public string FirstName {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        private string _MiddleName = string.Empty;
        [DbField("xMiddleName")]
        public string MiddleName {
            get { return _MiddleName; }
            set { _MiddleName = value; }
        }

        private string _LastName = string.Empty;
        [DbField("xLastName")]
        public string LastName {
            get { return _LastName; }
            set { _LastName = value; }
        }

        private string _CompName = string.Empty;
        /// <summary>
        /// Company name
        /// </summary>
        [DbField("xCompName")]
        public string CompName {
            get { return _CompName; }
            set { _CompName = value; }
        }

        private int _ContactTypeID;
        /// <summary>
        /// Contact type (1 - contact, 2 - contact group)
        /// </summary>
        [DbField("xContactTypeID")]
        public int ContactTypeID {
            get { return _ContactTypeID; }
            set { _ContactTypeID = value; }
        }

        private bool _IsContactGrpViewOnly;
        [DbField("xIsContactGrpViewOnly")]
        public bool IsContactGrpViewOnly {
            get { return _IsContactGrpViewOnly; }
            set { _IsContactGrpViewOnly = value; }
        }

        private string _SyncObjectID = string.Empty;
        /// <summary>
        /// Identifier of the object in the source the contact is synchronised from
        /// </summary>
        [DbField("xSyncObjectID")]
        public string SyncObjectID {
            get { return _SyncObjectID; }
            set { _SyncObjectID = value; }
        }

        private string _Desc = string.Empty;
        [DbField("xDesc")]
        public string Desc {
            get { return _Desc; }
            set { _Desc = value; }
        }

        private bool _IsRRFOn;
        /// <summary>
        /// Notify on failed delivery
        /// </summary>
        [DbField("xIsRRFOn")]
        public bool IsRRFOn {
            get { return _IsRRFOn; }
            set { _IsRRFOn = value; }
        }

        private bool _IsRRSOn;
        /// <summary>
        /// Notify on successful delivery
        /// </summary>
        [DbField("xIsRRSOn")]
        public bool IsRRSOn {
            get { return _IsRRSOn; }
            set { _IsRRSOn = value; }
        }

        private int _PreferAddressTypeID;
        /// <summary>
        /// Address type of the preferred address, numbered as ContactAddress.AddressTypeID
        /// </summary>
        [DbField("xPreferAddressTypeID")]
        public int PreferAddressTypeID {
            get { return _PreferAddressTypeID; }
            set { _PreferAddressTypeID = value; }
        }

        private int _VisibilityID;
        [DbField("xVisibilityID")]
        public int VisibilityID {
            get { return _VisibilityID; }
            set { _VisibilityID = value; }
        }

        /// <summary>
        /// Has no DbField attribute: the addresses are read separately. Starts empty, never null.
        /// </summary>
        private List<ContactAddress> _AddressList = new List<ContactAddress>();
        public List<ContactAddress> AddressList {
            get { return _AddressList; }
            set { _AddressList = value; }
        }
    }
}
