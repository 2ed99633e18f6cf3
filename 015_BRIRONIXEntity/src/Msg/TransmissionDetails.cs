/*
 * Carries one sending attempt of a transaction for transport out of the SDK: its identifiers,
 * schedule and completion times, attempt and page counters, status, line and server details, fax
 * call figures and error details. Each property wraps a backing field and carries a DbField name,
 * and none is computed or validated. An instance is the element type of
 * TransactionDetails.Attempts and is tied to its transaction through TransactID.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// One sending attempt of a transaction, as given out by the SDK (XML serialised).
    /// </summary>
    public class TransmissionDetails
    {
        /// <summary>
        /// TransmitID is bound to xMsgTransmitID, and TransactID is bound to xMsgTransactID, the
        /// DbField name of TransactionDetails.TransactionID.
        /// </summary>
        private long _TransmitID;
        private long _TransactID;
        /// <summary>
        /// An unset DateTime, such as CompleteDate, reads as DateTime.MinValue, not null.
        /// </summary>
        private DateTime _CrDate;
        private DateTime _ScheduleDate;
        private DateTime _CompleteDate;
        /// <summary>
        /// AttemptNo and AttemptMaxNo are independent ints, and nothing here keeps AttemptNo at or
        /// below AttemptMaxNo.
        /// </summary>
        private int _AttemptMaxNo;
        private int _AttemptNo;
        /// <summary>
        /// PageCountInit, StartPageNo and PageCountSent are stored as given and are not derived
        /// from earlier attempts here.
        /// </summary>
        private int _PageCountInit;
        private int _StartPageNo;
        private int _PageCountSent;
        /// <summary>
        /// TransmitStatus is numeric and TransmitStatusDef is a separate string; setting one does
        /// not update the other.
        /// </summary>
        private int _TransmitStatus;
        private string _TransmitStatusDef = string.Empty;
        /// <summary>
        /// PortNo, BoardID, ServerIP and AgentID are stored independently, and ServerIP is kept as
        /// a string with no parsing or format check.
        /// </summary>
        private int _PortNo;
        private string _BoardID = string.Empty;
        private string _ServerIP = string.Empty;
        private int _AgentID;
        private string _FaxProtocol = string.Empty;
        /// <summary>
        /// TransmitSpeed is an int here, while TransactionDetails and XsactDetails hold their
        /// TransmitSpeed as a string under the same DbField name.
        /// </summary>
        private int _TransmitSpeed;
        /// <summary>
        /// CallDuration and TransmitDuration are separate ints with no unit given here; neither is
        /// derived from the other or from the dates.
        /// </summary>
        private int _CallDuration;
        private int _TransmitDuration;
        private string _FaxResolution = string.Empty;
        /// <summary>
        /// The called and calling numbers and RemoteCSID are kept as strings, so leading zeros and
        /// symbols stay exactly as given.
        /// </summary>
        private string _CalledNumber = string.Empty;
        private string _CallingNumber = string.Empty;
        private string _RemoteCSID = string.Empty;
        private string _RoutingInfo = string.Empty;
        private string _CompressionMode = string.Empty;
        /// <summary>
        /// ErrorID and ErrorInfo are stored independently; they stay at 0 and "" until set.
        /// </summary>
        private int _ErrorID;
        private string _ErrorInfo = string.Empty;

        /// <summary>
        /// Public parameterless constructor, as XML serialisation needs.
        /// </summary>
        public TransmissionDetails()
        {
        }

        [DbField("xMsgTransmitID")]
        public long TransmitID
        {
            get { return _TransmitID; }
            set { _TransmitID = value; }
        }

        [DbField("xMsgTransactID")]
        public long TransactID
        {
            get { return _TransactID; }
            set { _TransactID = value; }
        }

        [DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xScheduleDate")]
        public DateTime ScheduleDate
        {
            get { return _ScheduleDate; }
            set { _ScheduleDate = value; }
        }

        [DbField("xCompleteDate")]
        public DateTime CompleteDate
        {
            get { return _CompleteDate; }
            set { _CompleteDate = value; }
        }

        [DbField("xAttemptMaxNo")]
        public int AttemptMaxNo
        {
            get { return _AttemptMaxNo; }
            set { _AttemptMaxNo = value; }
        }

        [DbField("xAttemptNo")]
        public int AttemptNo
        {
            get { return _AttemptNo; }
            set { _AttemptNo = value; }
        }

        [DbField("xPageCountInit")]
        public int PageCountInit
        {
            get { return _PageCountInit; }
            set { _PageCountInit = value; }
        }

        [DbField("xStartPageNo")]
        public int StartPageNo
        {
            get { return _StartPageNo; }
            set { _StartPageNo = value; }
        }

        [DbField("xPageCountSent")]
        public int PageCountSent
        {
            get { return _PageCountSent; }
            set { _PageCountSent = value; }
        }

        [DbField("xTransmitStatus")]
        public int TransmitStatus
        {
            get { return _TransmitStatus; }
            set { _TransmitStatus = value; }
        }

        [DbField("xTransmitStatusDef")]
        public string TransmitStatusDef
        {
            get { return _TransmitStatusDef; }
            set { _TransmitStatusDef = value; }
        }

        [DbField("xPortNo")]
        public int PortNo
        {
            get { return _PortNo; }
            set { _PortNo = value; }
        }

        [DbField("xBoardID")]
        public string BoardID
        {
            get { return _BoardID; }
            set { _BoardID = value; }
        }

        [DbField("xServerIP")]
        public string ServerIP
        {
            get { return _ServerIP; }
            set { _ServerIP = value; }
        }

        [DbField("xAgentID")]
        public int AgentID
        {
            get { return _AgentID; }
            set { _AgentID = value; }
        }

        [DbField("xFaxProtocol")]
        public string FaxProtocol
        {
            get { return _FaxProtocol; }
            set { _FaxProtocol = value; }
        }

        [DbField("xTransmitSpeed")]
        public int TransmitSpeed
        {
            get { return _TransmitSpeed; }
            set { _TransmitSpeed = value; }
        }

        [DbField("xCallDuration")]
        public int CallDuration
        {
            get { return _CallDuration; }
            set { _CallDuration = value; }
        }

        [DbField("xTransmitDuration")]
        public int TransmitDuration
        {
            get { return _TransmitDuration; }
            set { _TransmitDuration = value; }
        }

        [DbField("xFaxResolution")]
        public string FaxResolution
        {
            get { return _FaxResolution; }
            set { _FaxResolution = value; }
        }

        [DbField("xCalledNumber")]
        public string CalledNumber
        {
            get { return _CalledNumber; }
            set { _CalledNumber = value; }
        }

        [DbField("xCallingNumber")]
        public string CallingNumber
        {
            get { return _CallingNumber; }
            set { _CallingNumber = value; }
        }

        [DbField("xRemoteCSID")]
        public string RemoteCSID
        {
            get { return _RemoteCSID; }
            set { _RemoteCSID = value; }
        }

        [DbField("xRoutingInfo")]
        public string RoutingInfo
        {
            get { return _RoutingInfo; }
            set { _RoutingInfo = value; }
        }

        [DbField("xCompressionMode")]
        public string CompressionMode
        {
            get { return _CompressionMode; }
            set { _CompressionMode = value; }
        }

        [DbField("xErrorID")]
        public int ErrorID
        {
            get { return _ErrorID; }
            set { _ErrorID = value; }
        }

        [DbField("xErrorInfo")]
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }
    }
}
