/*
 * Carries one recipient transaction of a message for transport out of the SDK: its identifiers,
 * recipient and address, fax settings, sending totals, status text, image location, notification
 * flags and the list of sending attempts. Each scalar property wraps a backing field and carries a
 * DbField name, and several of those names differ from the property name. The Attempts list has no
 * DbField tag and is filled by separate code, with one TransmissionDetails per attempt. No value
 * is derived or checked here.
 */
using System;
using System.Collections.Generic;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// A transaction (one recipient of a message) with its sending attempts, as given out by the
    /// SDK (XML serialised).
    /// </summary>
    public class TransactionDetails
    {
        /// <summary>
        /// TransactionID is bound to xMsgTransactID, the same DbField name that
        /// TransmissionDetails.TransactID carries.
        /// </summary>
        private long _TransactionID;
        /// <summary>
        /// MessageID refers back to the owning message, whose MessageDetails.Transactions list
        /// holds this object.
        /// </summary>
        private long _MessageID;
        /// <summary>
        /// Seq is bound to xMsgTransactSeq; it is stored as given and is not derived from the
        /// position in MessageDetails.Transactions.
        /// </summary>
        private int _Seq;
        /// <summary>
        /// A DateTime field left unset reads as DateTime.MinValue. CompleteDate is bound to
        /// xMsgCompleteDate, unlike the xCompleteDate name used in MessageDetails and
        /// TransmissionDetails.
        /// </summary>
        private DateTime _CrDate;
        private DateTime _CompleteDate;
        /// <summary>
        /// TransactStatus is numeric and MsgTransactStatusDef is a separate string field; setting
        /// one leaves the other unchanged.
        /// </summary>
        private int _TransactStatus;
        private string _RecpName = string.Empty;
        private string _RecpCompName = string.Empty;
        /// <summary>
        /// Two forms of the recipient address are kept side by side, bound to xMsgDisplayAddr and
        /// xMsgCanonicalAddr; nothing here converts one into the other.
        /// </summary>
        private string _DisplayAddr = string.Empty;
        private string _CanonicalAddr = string.Empty;
        /// <summary>
        /// AddressTypeID is a plain int; FXGenericAddressType gives 2 for FAX, but the property
        /// accepts any number.
        /// </summary>
        private int _AddressTypeID;
        private string _LocalCSID = string.Empty;
        private long _DocumentID;
        private string _FaxDialString = string.Empty;
        /// <summary>
        /// TransactAsTypeID and BaseAddrTypeID are plain ints, and the strings TransactAsTypeDef
        /// and AddressTypeDef are stored next to them; this type does not tie the IDs to the
        /// strings.
        /// </summary>
        private int _TransactAsTypeID;
        private string _TransactTitle = string.Empty;
        private int _BaseAddrTypeID;
        private string _AddressTypeDef = string.Empty;
        private string _TransactAsTypeDef = string.Empty;
        /// <summary>
        /// These totals are stored as given and are not recomputed from Attempts, so AttemptCount
        /// and Attempts.Count can differ if only one of them is filled.
        /// </summary>
        private int _AttemptCount;
        private int _InitPageCount;
        private int _SentPageCount;
        private int _TransmitTimeTotal;
        private int _TransmitErrID;
        private string _TransmitErrInfo = string.Empty;
        private string _RemoteCSID = string.Empty;
        /// <summary>
        /// TransmitSpeed is a string here, whereas TransmissionDetails.TransmitSpeed is an int
        /// under the same DbField name, xTransmitSpeed.
        /// </summary>
        private string _TransmitSpeed = string.Empty;
        private string _MsgTransactStatusDef = string.Empty;
        /// <summary>
        /// DocImagePath is paired with StorageID, a separate int, and the path alone does not name
        /// the storage it lies in.
        /// </summary>
        private string _DocImagePath = string.Empty;
        private int _StorageID;
        private string _NotifyAddress = string.Empty;
        /// <summary>
        /// Two flags stored as given, bound to xIsRRSOn and xIsRRFOn; both are false until set.
        /// </summary>
        private bool _IsRRSOn;
        private bool _IsRRFOn;
        /// <summary>
        /// The list is created empty with the instance, so a transaction with no attempts still
        /// returns an empty list.
        /// </summary>
        private List<TransmissionDetails> _Attempts = new List<TransmissionDetails>();

        /// <summary>
        /// Public parameterless constructor, as XML serialisation needs; the fields keep their
        /// initial values.
        /// </summary>
        public TransactionDetails()
        {
        }

        [DbField("xMsgTransactID")]
        public long TransactionID
        {
            get { return _TransactionID; }
            set { _TransactionID = value; }
        }

        [DbField("xMessageID")]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        [DbField("xMsgTransactSeq")]
        public int Seq
        {
            get { return _Seq; }
            set { _Seq = value; }
        }

        [DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xMsgCompleteDate")]
        public DateTime CompleteDate
        {
            get { return _CompleteDate; }
            set { _CompleteDate = value; }
        }

        [DbField("xTransactStatus")]
        public int TransactStatus
        {
            get { return _TransactStatus; }
            set { _TransactStatus = value; }
        }

        [DbField("xRecpName")]
        public string RecpName
        {
            get { return _RecpName; }
            set { _RecpName = value; }
        }

        [DbField("xRecpCompName")]
        public string RecpCompName
        {
            get { return _RecpCompName; }
            set { _RecpCompName = value; }
        }

        [DbField("xMsgDisplayAddr")]
        public string DisplayAddr
        {
            get { return _DisplayAddr; }
            set { _DisplayAddr = value; }
        }

        [DbField("xMsgCanonicalAddr")]
        public string CanonicalAddr
        {
            get { return _CanonicalAddr; }
            set { _CanonicalAddr = value; }
        }

        [DbField("xAddressTypeID")]
        public int AddressTypeID
        {
            get { return _AddressTypeID; }
            set { _AddressTypeID = value; }
        }

        [DbField("xLocalCSID")]
        public string LocalCSID
        {
            get { return _LocalCSID; }
            set { _LocalCSID = value; }
        }

        [DbField("xDocumentID")]
        public long DocumentID
        {
            get { return _DocumentID; }
            set { _DocumentID = value; }
        }

        [DbField("xFaxDialString")]
        public string FaxDialString
        {
            get { return _FaxDialString; }
            set { _FaxDialString = value; }
        }

        [DbField("xTransactAsTypeID")]
        public int TransactAsTypeID
        {
            get { return _TransactAsTypeID; }
            set { _TransactAsTypeID = value; }
        }

        [DbField("xTransactTitle")]
        public string TransactTitle
        {
            get { return _TransactTitle; }
            set { _TransactTitle = value; }
        }

        [DbField("xBaseAddrTypeID")]
        public int BaseAddrTypeID
        {
            get { return _BaseAddrTypeID; }
            set { _BaseAddrTypeID = value; }
        }

        [DbField("xAddressTypeDef")]
        public string AddressTypeDef
        {
            get { return _AddressTypeDef; }
            set { _AddressTypeDef = value; }
        }

        [DbField("xTransactAsTypeDef")]
        public string TransactAsTypeDef
        {
            get { return _TransactAsTypeDef; }
            set { _TransactAsTypeDef = value; }
        }

        [DbField("xAttemptCount")]
        public int AttemptCount
        {
            get { return _AttemptCount; }
            set { _AttemptCount = value; }
        }

        [DbField("xInitPageCount")]
        public int InitPageCount
        {
            get { return _InitPageCount; }
            set { _InitPageCount = value; }
        }

        [DbField("xSentPageCount")]
        public int SentPageCount
        {
            get { return _SentPageCount; }
            set { _SentPageCount = value; }
        }

        [DbField("xTransmitTimeTotal")]
        public int TransmitTimeTotal
        {
            get { return _TransmitTimeTotal; }
            set { _TransmitTimeTotal = value; }
        }

        [DbField("xTransmitErrID")]
        public int TransmitErrID
        {
            get { return _TransmitErrID; }
            set { _TransmitErrID = value; }
        }

        [DbField("xTransmitErrInfo")]
        public string TransmitErrInfo
        {
            get { return _TransmitErrInfo; }
            set { _TransmitErrInfo = value; }
        }

        [DbField("xRemoteCSID")]
        public string RemoteCSID
        {
            get { return _RemoteCSID; }
            set { _RemoteCSID = value; }
        }

        [DbField("xTransmitSpeed")]
        public string TransmitSpeed
        {
            get { return _TransmitSpeed; }
            set { _TransmitSpeed = value; }
        }

        [DbField("xMsgTransactStatusDef")]
        public string MsgTransactStatusDef
        {
            get { return _MsgTransactStatusDef; }
            set { _MsgTransactStatusDef = value; }
        }

        [DbField("xDocImagePath")]
        public string DocImagePath
        {
            get { return _DocImagePath; }
            set { _DocImagePath = value; }
        }

        [DbField("xStorageID")]
        public int StorageID
        {
            get { return _StorageID; }
            set { _StorageID = value; }
        }

        [DbField("xNotifyAddress")]
        public string NotifyAddress
        {
            get { return _NotifyAddress; }
            set { _NotifyAddress = value; }
        }

        [DbField("xIsRRSOn")]
        public bool IsRRSOn
        {
            get { return _IsRRSOn; }
            set { _IsRRSOn = value; }
        }

        [DbField("xIsRRFOn")]
        public bool IsRRFOn
        {
            get { return _IsRRFOn; }
            set { _IsRRFOn = value; }
        }

        /// <summary>
        /// Filled separately, one entry per transmission attempt.
        /// </summary>
        public List<TransmissionDetails> Attempts
        {
            get { return _Attempts; }
            // The setter replaces the list reference, and assigning null makes the getter return
            // null.
            set { _Attempts = value; }
        }
    }
}
