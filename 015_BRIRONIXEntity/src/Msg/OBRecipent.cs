/*
 * Describes one recipient of an outgoing message, OBRecipient, together with OBNotify, the type of
 * the entries in a recipient's NotifyList. Both types are plain property bags marked DataContract
 * and Serializable. Name, company, the two addresses, address type, the RRF and RRS flags and
 * TransactID carry a DC.DbField column name. Address-book, contact, user and tracking values are
 * DataMember only. The two lists start empty and their getters return the stored list, so callers
 * add entries in place.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DC = BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    [DataContract, Serializable]
    public class OBRecipient
    {
        #region Private Variables
        private string _Name = string.Empty;
        private string _CompanyName = string.Empty;
        private long _ContactID;
        private string _DisplayAddr = string.Empty;
        private string _CanonicalAddr = string.Empty;
        /// <summary>
        /// Stored as an int cast from FXGenericAddressType.FAX, so setters take the raw number and
        /// nothing ties later values to that enum.
        /// </summary>
        private int _AddressType = (int)FXGenericAddressType.FAX;
        /// <summary>
        /// Has no initializer, so it starts at the RecvType value 0.
        /// </summary>
        private RecvType _RecvType;
        private List<OBNotify> _NotifyList = new List<OBNotify>();
        private bool _IncludeRawDoc;
        private bool _IsRRFOn;
        private bool _IsRRSOn;
        private long _TransactID;
        /// <summary>
        /// Seq defaults to 0, unlike OBDocument.Sequence, which starts at 1.
        /// </summary>
        private int _Seq;
        private int _AddrBookID;
        private long _AddressID;
        private int _ExtAddrBookSeq;
        /// <summary>
        /// ContactTypeID starts at 1 rather than 0.
        /// </summary>
        private int _ContactTypeID = 1;
        private long _UserID;
        /// <summary>
        /// Unlike the int AddrBookID, the external address-book ID is text and starts empty.
        /// </summary>
        private string _ExtAddrBookID = string.Empty;
        private List<TrackRec> _TrackRecList = new List<TrackRec>();
        #endregion Private Variables

        #region Getter/Setter

        [DataMember, DC.DbField("xRecpName")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        [DataMember, DC.DbField("xRecpCompName")]
        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }
        [DataMember]
        public long ContactID
        {
            get { return _ContactID; }
            set { _ContactID = value; }
        }
        [DataMember, DC.DbField("xMsgDisplayAddr")]
        public string DisplayAddr
        {
            get { return _DisplayAddr; }
            set { _DisplayAddr = value; }
        }
        [DataMember, DC.DbField("xMsgCanonicalAddr")]
        public string CanonicalAddr
        {
            get { return _CanonicalAddr; }
            set { _CanonicalAddr = value; }
        }
        [DataMember, DC.DbField("xAddressTypeID")]
        public int AddressType
        {
            get { return _AddressType; }
            set { _AddressType = value; }
        }
        [DataMember]
        public RecvType RecvType
        {
            get { return _RecvType; }
            set { _RecvType = value; }
        }
        [DataMember]
        public List<OBNotify> NotifyList
        {
            get { return _NotifyList; }
            set { _NotifyList = value; }
        }
        [DataMember]
        public bool IncludeRawDoc
        {
            get { return _IncludeRawDoc; }
            set { _IncludeRawDoc = value; }
        }
        [DataMember, DC.DbField("xIsRRFOn")]
        public bool IsRRFOn
        {
            get { return _IsRRFOn; }
            set { _IsRRFOn = value; }
        }
        [DataMember, DC.DbField("xIsRRSOn")]
        public bool IsRRSOn
        {
            get { return _IsRRSOn; }
            set { _IsRRSOn = value; }
        }
        /// <summary>
        /// Shares the column name xMsgTransactID with Transmit.TransactID.
        /// </summary>
        [DataMember, DC.DbField("xMsgTransactID")]
        public long TransactID
        {
            get { return _TransactID; }
            set { _TransactID = value; }
        }
        [DataMember]
        public int Seq
        {
            get { return _Seq; }
            set { _Seq = value; }
        }
        [DataMember]
        public int AddrBookID
        {
            get { return _AddrBookID; }
            set { _AddrBookID = value; }
        }
        [DataMember]
        public long AddressID
        {
            get { return _AddressID; }
            set { _AddressID = value; }
        }
        [DataMember]
        public int ExtAddrBookSeq
        {
            get { return _ExtAddrBookSeq; }
            set { _ExtAddrBookSeq = value; }
        }
        [DataMember]
        public int ContactTypeID
        {
            get { return _ContactTypeID; }
            set { _ContactTypeID = value; }
        }
        [DataMember]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        [DataMember]
        public string ExtAddrBookID
        {
            get { return _ExtAddrBookID; }
            set { _ExtAddrBookID = value; }
        }
        /// <summary>
        /// Starts empty; the setter replaces the whole list, including with null, which the getter
        /// then returns.
        /// </summary>
        [DataMember]
        public List<TrackRec> TrackRecList
        {
            get { return _TrackRecList; }
            set { _TrackRecList = value; }
        }
        #endregion Getter/Setter
    }

    #region object for notify list
    /// <summary>
    /// Holds one notification target as a display address, a canonical address and an address type;
    /// its backing fields follow the properties, which has no effect on behaviour.
    /// </summary>
    [DataContract, Serializable]
    public class OBNotify
    {
        [DataMember, DC.DbField("xDisplayAddress")]
        public string DisplayAddress
        {
            get { return _DisplayAddress; }
            set { _DisplayAddress = value; }
        }
        [DataMember, DC.DbField("xCanonicalAddress")]
        public string CanonicalAddress
        {
            get { return _CanonicalAddress; }
            set { _CanonicalAddress = value; }
        }
        /// <summary>
        /// Uses the same column name, xAddressTypeID, as OBRecipient.AddressType, but defaults to 1
        /// instead of the cast FAX value.
        /// </summary>
        [DataMember, DC.DbField("xAddressTypeID")]
        public int AddressTypeID
        {
            get { return _AddressTypeID; }
            set { _AddressTypeID = value; }
        }
        private string _DisplayAddress = string.Empty;
        private string _CanonicalAddress = string.Empty;
        private int _AddressTypeID = 1;
    }
    #endregion
}
