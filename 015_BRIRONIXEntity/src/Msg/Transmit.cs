/*
 * Records one transmission attempt of a message. It holds creation and schedule times, retry
 * counters, page counts and status, the port, board, server and agent used, and line details such
 * as protocol, speed, resolution and numbers, plus error text. Each property maps its backing
 * field one to one with no validation, and most carry a DC.DbField column name for the DL layer.
 * AdditionalInfo, ContinueCrXmit and ContinueNotify have no column name, so they exist only on the
 * object. The class has no DataContract or Serializable attribute, unlike the message types beside
 * it.
 */
using System;
using System.Collections.Specialized;
using DC = BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    public class Transmit
    {
        #region private members

        private long _TransmitID;
        private long _TransactID;
        /// <summary>
        /// The DateTime fields have no initializer, so an unset CrDate, ScheduleDate or
        /// CompleteDate holds DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _CrDate;
        private DateTime _ScheduleDate;
        /// <summary>
        /// Priority starts at 0 here, whereas OBMessage.Priority defaults to 50, and this class
        /// copies neither into the other.
        /// </summary>
        private int _Priority;
        private int _AttemptMaxNo;
        private int _AttemptNo;
        private int _PageCountInit;
        private int _StartPageNo;
        private int _PageCountSent;
        private int _TransmitStatus;
        private DateTime _CompleteDate;
        private int _PortNo;
        private string _BoardID = string.Empty;
        private string _ServerIP = string.Empty;
        private int _AgentID;
        private string _FaxProtocol = string.Empty;
        private int _TransmitSpeed;
        private int _CallDuration;
        private int _TransmitDuration;
        private string _FaxResolution = string.Empty;
        private string _FaxDialString = string.Empty;
        private string _CalledNumber = string.Empty;
        private string _CallingNumber = string.Empty;
        private string _RemoteCSID = string.Empty;
        private string _RoutingInfo = string.Empty;
        private string _CompressionMode = string.Empty;
        private int _ErrorID;
        private string _ErrorInfo = string.Empty;
        private string _ErrorExtended = string.Empty;
        /// <summary>
        /// NameValueCollection keys are case-insensitive by default, and Add can store several
        /// values under one key, which the indexer returns joined with commas. For example,
        /// Add("k","a") then Add("k","b") reads back as a,b.
        /// </summary>
        private NameValueCollection _AdditionalInfo = new NameValueCollection();
        private bool _ContinueCrXmit;
        private bool _ContinueNotify;
        /// <summary>
        /// BaseAddressTypeID starts at 1, while the other counters and IDs start at 0.
        /// </summary>
        private int _BaseAddressTypeID = 1;

        #endregion
        #region getter / setters

        [DC.DbField("xMsgTransmitID")]
        public long TransmitID
        {
            get { return _TransmitID; }
            set { _TransmitID = value; }
        }
        /// <summary>
        /// Shares the xMsgTransactID column name with OBRecipient.TransactID.
        /// </summary>
        [DC.DbField("xMsgTransactID")]
        public long TransactID
        {
            get { return _TransactID; }
            set { _TransactID = value; }
        }
        [DC.DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }
        [DC.DbField("xScheduleDate")]
        public DateTime ScheduleDate
        {
            get { return _ScheduleDate; }
            set { _ScheduleDate = value; }
        }
        [DC.DbField("xPriority")]
        public int Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }
        /// <summary>
        /// AttemptMaxNo and AttemptNo are independent ints; nothing here stops AttemptNo from
        /// exceeding AttemptMaxNo or going negative.
        /// </summary>
        [DC.DbField("xAttemptMaxNo")]
        public int AttemptMaxNo
        {
            get { return _AttemptMaxNo; }
            set { _AttemptMaxNo = value; }
        }
        [DC.DbField("xAttemptNo")]
        public int AttemptNo
        {
            get { return _AttemptNo; }
            set { _AttemptNo = value; }
        }
        /// <summary>
        /// PageCountInit, StartPageNo and PageCountSent are stored as given, and the class derives
        /// nothing from them, so any sum or difference between them is left to the caller.
        /// </summary>
        [DC.DbField("xPageCountInit")]
        public int PageCountInit
        {
            get { return _PageCountInit; }
            set { _PageCountInit = value; }
        }
        [DC.DbField("xStartPageNo")]
        public int StartPageNo
        {
            get { return _StartPageNo; }
            set { _StartPageNo = value; }
        }
        [DC.DbField("xPageCountSent")]
        public int PageCountSent
        {
            get { return _PageCountSent; }
            set { _PageCountSent = value; }
        }
        /// <summary>
        /// TransmitStatus and ErrorID are plain ints; this class defines no meaning for their
        /// values.
        /// </summary>
        [DC.DbField("xTransmitStatus")]
        public int TransmitStatus
        {
            get { return _TransmitStatus; }
            set { _TransmitStatus = value; }
        }
        [DC.DbField("xCompleteDate")]
        public DateTime CompleteDate
        {
            get { return _CompleteDate; }
            set { _CompleteDate = value; }
        }
        /// <summary>
        /// PortNo is an int, while BoardID and ServerIP are strings that default to empty, not
        /// null.
        /// </summary>
        [DC.DbField("xPortNo")]
        public int PortNo
        {
            get { return _PortNo; }
            set { _PortNo = value; }
        }
        [DC.DbField("xBoardID")]
        public string BoardID
        {
            get { return _BoardID; }
            set { _BoardID = value; }
        }
        [DC.DbField("xServerIP")]
        public string ServerIP
        {
            get { return _ServerIP; }
            set { _ServerIP = value; }
        }
        [DC.DbField("xAgentID")]
        public int AgentID
        {
            get { return _AgentID; }
            set { _AgentID = value; }
        }
        [DC.DbField("xFaxProtocol")]
        public string FaxProtocol
        {
            get { return _FaxProtocol; }
            set { _FaxProtocol = value; }
        }
        [DC.DbField("xTransmitSpeed")]
        public int TransmitSpeed
        {
            get { return _TransmitSpeed; }
            set { _TransmitSpeed = value; }
        }
        [DC.DbField("xCallDuration")]
        public int CallDuration
        {
            get { return _CallDuration; }
            set { _CallDuration = value; }
        }
        [DC.DbField("xTransmitDuration")]
        public int TransmitDuration
        {
            get { return _TransmitDuration; }
            set { _TransmitDuration = value; }
        }
        [DC.DbField("xFaxResolution")]
        public string FaxResolution
        {
            get { return _FaxResolution; }
            set { _FaxResolution = value; }
        }
        [DC.DbField("xFaxDialString")]
        public string FaxDialString
        {
            get { return _FaxDialString; }
            set { _FaxDialString = value; }
        }
        [DC.DbField("xCalledNumber")]
        public string CalledNumber
        {
            get { return _CalledNumber; }
            set { _CalledNumber = value; }
        }
        [DC.DbField("xCallingNumber")]
        public string CallingNumber
        {
            get { return _CallingNumber; }
            set { _CallingNumber = value; }
        }
        [DC.DbField("xRemoteCSID")]
        public string RemoteCSID
        {
            get { return _RemoteCSID; }
            set { _RemoteCSID = value; }
        }
        [DC.DbField("xRoutingInfo")]
        public string RoutingInfo
        {
            get { return _RoutingInfo; }
            set { _RoutingInfo = value; }
        }
        [DC.DbField("xCompressionMode")]
        public string CompressionMode
        {
            get { return _CompressionMode; }
            set { _CompressionMode = value; }
        }
        [DC.DbField("xErrorID")]
        public int ErrorID
        {
            get { return _ErrorID; }
            set { _ErrorID = value; }
        }
        [DC.DbField("xErrorInfo")]
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }
        [DC.DbField("xErrorExtended")]
        public string ErrorExtended
        {
            get { return _ErrorExtended; }
            set { _ErrorExtended = value; }
        }
        /// <summary>
        /// The setter replaces the whole collection, so assigning null makes the getter return
        /// null; change the returned collection to keep existing entries.
        /// </summary>
        public NameValueCollection AdditionalInfo
        {
            get { return _AdditionalInfo; }
            set { _AdditionalInfo = value; }
        }
        /// <summary>
        /// These flags are not tied to a column, so they start false and keep whatever value the
        /// caller sets.
        /// </summary>
        public bool ContinueCrXmit
        {
            get { return _ContinueCrXmit; }
            set { _ContinueCrXmit = value; }
        }
        public bool ContinueNotify
        {
            get { return _ContinueNotify; }
            set { _ContinueNotify = value; }
        }

        /// <summary>
        /// The column name is shortened to xBaseAddrTypeID, so it differs from the property name.
        /// </summary>
        [DC.DbField("xBaseAddrTypeID")]
        public int BaseAddressTypeID
        {
            get { return _BaseAddressTypeID; }
            set { _BaseAddressTypeID = value; }
        }
        #endregion
    }
}
