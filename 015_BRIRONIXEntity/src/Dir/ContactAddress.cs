using System;
using BRIRONIX.DL.DC;
using System.ComponentModel;

namespace BRIRONIX.Entity.Dir {
    /// <summary>
    /// One address of a contact. Marked Serializable, so every field is carried along when an
    /// instance is binary-serialized. All string fields start as empty strings rather than null.
    /// </summary>
    [Serializable()]
    public class ContactAddress {
        public ContactAddress() {
        }

        private long _AddressID;
        /// <summary>
        /// Contact Address Identifier
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xAddressID")]
        public long AddressID {
            get { return _AddressID; }
            set { _AddressID = value; }
        }

        private long _ContactID;
        /// <summary>
        /// Contact identifier
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xContactID")]
        public long ContactID {
            get { return _ContactID; }
            set { _ContactID = value; }
        }

        private DateTime _CrDate;
        /// <summary>
        /// Contact Creation Date
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xCrDate")]
        public DateTime CrDate {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        /// <summary>
        /// Starts at 2, the fax type in the list below, so a new address is a fax address unless it
        /// is set otherwise.
        /// </summary>
        private int _AddressTypeID = (int)AddressTypes.TelCo;
        /// <summary>
        /// Address Type (0 - unknown, 1 - telephone, 2 - Fax, 3- Email, 4 - Postal)
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xAddressTypeID")]
        public int AddressTypeID {
            get { return _AddressTypeID; }
            set { _AddressTypeID = value; }
        }

        /// <summary>
        /// IsPrimary, NOR, NOS and IsSync all start false, so a new address is not primary, not
        /// synced and used for no notification.
        /// </summary>
        private bool _IsPrimary = false;
        /// <summary>
        /// Whether it is primary address
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xIsPrimary")]
        public bool IsPrimary {
            get { return _IsPrimary; }
            set { _IsPrimary = value; }
        }

        private bool _NOR = false;
        /// <summary>
        /// Send notification for inbound message
        /// </summary>
        /// <value>0 - off, 1 - on</value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xUseInInboundNotify")]
        public bool NOR {
            get { return _NOR; }
            set { _NOR = value; }
        }

        private bool _NOS = false;
        /// <summary>
        /// Send notification for outbound message
        /// </summary>
        /// <value>0 - off, 1 - on</value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xUseInOutboundNotify")]
        public bool NOS {
            get { return _NOS; }
            set { _NOS = value; }
        }

        private bool _IsSync = false;
        /// <summary>
        /// Whether the Domain of Current Contact Address will be sync
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xIsSync")]
        public bool IsSync {
            get { return _IsSync; }
            set { _IsSync = value; }
        }

        private string _DisplayAddress = string.Empty;
        /// <summary>
        /// Display Address
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDisplayAddress")]
        public string DisplayAddress {
            get { return _DisplayAddress; }
            set { _DisplayAddress = value; }
        }

        /// <summary>
        /// Kept apart from DisplayAddress. Nothing here derives one from the other, so both must be
        /// set.
        /// </summary>
        private string _CanonicalAddress = string.Empty;
        /// <summary>
        /// Canonical address (country code without -, space, etc)
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xCanonicalAddress")]
        public string CanonicalAddress {
            get { return _CanonicalAddress; }
            set { _CanonicalAddress = value; }
        }

        private string _DisplayName = string.Empty;
        /// <summary>
        /// Name for display
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDisplayName")]
        public string DisplayName {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        /// <summary>
        /// Has no DbField attribute, so no column fills or stores it. It lives only on the object.
        /// </summary>
        private bool _IsRemoved = false;

        public bool IsRemoved {
            get { return _IsRemoved; }
            set { _IsRemoved = value; }
        }

        /// <summary>
        /// The field initializer is what sets the starting 1. DefaultValue(1) only records the
        /// default for designers and serializers and never assigns the value itself.
        /// </summary>
        private int _Sequence = 1;
        [DefaultValue(1)]
        public int Sequence {
            get { return _Sequence; }
            set { _Sequence = value; }
        }

        /// <summary>
        /// An int, while GroupContactID and the other identifiers here are long.
        /// </summary>
        private int _GroupListID;
        [DbField("xGroupListID")]
        public int GroupListID {
            get { return _GroupListID; }
            set { _GroupListID = value; }
        }

        private long _GroupContactID;
        [DbField("xGroupContactID")]
        public long GroupContactID {
            get { return _GroupContactID; }
            set { _GroupContactID = value; }
        }

        private string _NotifyAddress = string.Empty;
        [DbField("xNotifyAddr")]
        public string NotifyAddress {
            get { return _NotifyAddress; }
            set { _NotifyAddress = value; }
        }

        private string _CompanyName = string.Empty;
        [DbField("xCompanyName")]
        public string CompanyName {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        /// <summary>
        /// AddressTypeID values: 1 e-mail, 2 a telephone-line (fax) number.
        /// </summary>
        public enum AddressTypes {
            Email = 1,
            TelCo = 2
        }
    }
}
