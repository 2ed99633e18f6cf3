/*
 * Extends Transact with the sending figures, status texts, image location, notification settings
 * and message summary shown for one transaction. Each property wraps a backing field under a
 * DbField name, and none is computed here. Many of its members repeat members of
 * TransactionDetails under the same DbField names, but they are declared separately here, so a
 * change to one class does not reach the other.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// A transaction (one recipient of a message) with its sending figures and message summary.
    /// </summary>
    public class XsactDetails : Transact
    {
        /// <summary>
        /// Strings start empty and numbers at zero, so unfilled values read as "" and 0.
        /// </summary>
        private string _TransactTitle = string.Empty;
        /// <summary>
        /// BaseAddrTypeID is a plain int stored next to the AddressTypeDef and TransactAsTypeDef
        /// strings; nothing here turns an ID into a text.
        /// </summary>
        private int _BaseAddrTypeID;
        private string _AddressTypeDef = string.Empty;
        private string _TransactAsTypeDef = string.Empty;
        /// <summary>
        /// The counts and totals are stored as given, and this class has no attempt list to
        /// recompute them from.
        /// </summary>
        private int _AttemptCount;
        private int _InitPageCount;
        private int _SentPageCount;
        private int _TransmitTimeTotal;
        /// <summary>
        /// TransmitErrID and TransmitErrInfo are independent; they read 0 and "" until set.
        /// </summary>
        private int _TransmitErrID;
        private string _TransmitErrInfo = string.Empty;
        private string _RemoteCSID = string.Empty;
        /// <summary>
        /// TransmitSpeed is held as a string, as in TransactionDetails, and not as the int used in
        /// TransmissionDetails.
        /// </summary>
        private string _TransmitSpeed = string.Empty;
        private string _MsgTransactStatusDef = string.Empty;
        /// <summary>
        /// DocImagePath is stored next to StorageID, a separate int, and the path alone does not
        /// say which storage it lies in.
        /// </summary>
        private string _DocImagePath = string.Empty;
        private int _StorageID;
        private string _NotifyAddress = string.Empty;
        /// <summary>
        /// Two flags bound to xIsRRSOn and xIsRRFOn, false until set, with NotifyAddress stored
        /// beside them as a plain string.
        /// </summary>
        private bool _IsRRSOn;
        private bool _IsRRFOn;
        /// <summary>
        /// TransactStatusDef is a separate field from MsgTransactStatusDef, and each has its own
        /// DbField name.
        /// </summary>
        private string _TransactStatusDef = string.Empty;
        /// <summary>
        /// These are message values kept on the transaction; the message number here is MsgNo,
        /// bound to xMsgNo like MessageDetails.MessageNo.
        /// </summary>
        private string _MessageType = string.Empty;
        private long _MsgNo;
        /// <summary>
        /// MsgTypeID is stored as a plain int alongside the MessageType string, and nothing here
        /// keeps the two in step.
        /// </summary>
        private int _MsgTypeID;
        private string _TrackValue = string.Empty;
        /// <summary>
        /// This is a double, so a fractional size such as 12.5 is kept rather than rounded.
        /// </summary>
        private double _FileSizes;

        /// <summary>
        /// Public parameterless constructor; the fields keep their initial values until set.
        /// </summary>
        public XsactDetails()
        {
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
        /// Error text of a failed transaction; empty otherwise.
        /// </summary>
        [DbField("xTransactStatusDef")]
        public string TransactStatusDef
        {
            get { return _TransactStatusDef; }
            set { _TransactStatusDef = value; }
        }

        [DbField("xMessageType")]
        public string MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }

        [DbField("xMsgNo")]
        public long MsgNo
        {
            get { return _MsgNo; }
            set { _MsgNo = value; }
        }

        [DbField("xMsgTypeID")]
        public int MsgTypeID
        {
            get { return _MsgTypeID; }
            set { _MsgTypeID = value; }
        }

        [DbField("xTrackValue")]
        public string TrackValue
        {
            get { return _TrackValue; }
            set { _TrackValue = value; }
        }

        /// <summary>
        /// Rendered size in kilobytes.
        /// </summary>
        [DbField("xFileSizes")]
        public double FileSizes
        {
            get { return _FileSizes; }
            set { _FileSizes = value; }
        }
    }
}
