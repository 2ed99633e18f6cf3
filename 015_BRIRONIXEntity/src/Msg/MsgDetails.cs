/*
 * Extends Message with the values shown for one message: its type name, image paths, status,
 * approval details, sender, assignee and summary counts. Most properties wrap a backing field and
 * carry a DbField name, but ExtImagePath has none and MessageTypeID has no field of its own.
 * MessageTypeID always returns the current value of MsgTypeID, so the two cannot drift apart.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// A message with its current status, approval state and summary counts, as shown for one
    /// message.
    /// </summary>
    public class MsgDetails : Message
    {
        /// <summary>
        /// All string fields start as empty strings and all numeric fields at zero, so a partly
        /// filled instance reads as "" and 0 rather than null.
        /// </summary>
        private string _MsgTypeDef = string.Empty;
        private string _ImagePath = string.Empty;
        private string _ExtImagePath = string.Empty;
        /// <summary>
        /// The property over this field is StatusID while its DbField name is xMsgStatusID, so a
        /// search by either name alone misses the other.
        /// </summary>
        private int _StatusID;
        private string _MsgStatus = string.Empty;
        private string _ApprovalDesc = string.Empty;
        private string _ApprovalReply = string.Empty;
        /// <summary>
        /// ApprovalStatusID and ApprovalStatus are stored independently; nothing here keeps them in
        /// step, so setting one does not change the other.
        /// </summary>
        private int _ApprovalStatusID;
        private string _ApprovalStatus = string.Empty;
        private string _ApprovalReqList = string.Empty;
        private string _ApprovalBy = string.Empty;
        /// <summary>
        /// FromUserID and FromUser are separate fields, a number and a string, each with its own
        /// DbField name; updating one leaves the other as it was.
        /// </summary>
        private long _FromUserID;
        private string _FromUser = string.Empty;
        private long _AssignToUserID;
        private int _TrackRecCount;
        /// <summary>
        /// From here to Status, the fields carry the same DbField names as the same-named
        /// properties of MessageDetails, xMessageType through xStatus, but they are declared
        /// separately in this class.
        /// </summary>
        private string _MessageType = string.Empty;
        private string _OwnerUserName = string.Empty;
        private string _OwnerDomainName = string.Empty;
        private string _TrackValue = string.Empty;
        private int _DocCount;
        /// <summary>
        /// As in MessageDetails, these counts are stored as given and are not checked against each
        /// other or against TrackRecCount.
        /// </summary>
        private int _TransactCount;
        private int _ComplCount;
        private int _ProcessCount;
        private int _FailCount;
        private string _SentBy = string.Empty;
        private string _Status = string.Empty;

        /// <summary>
        /// Public parameterless constructor; every field keeps its initial value until a setter
        /// runs.
        /// </summary>
        public MsgDetails()
        {
        }

        [DbField("xMsgTypeDef")]
        public string MsgTypeDef
        {
            get { return _MsgTypeDef; }
            set { _MsgTypeDef = value; }
        }

        /// <summary>
        /// Path of the first transaction's rendered image, within StorageID.
        /// </summary>
        [DbField("xImagePath")]
        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }

        /// <summary>
        /// ImagePath in the encrypted external form; no column holds it.
        /// </summary>
        public string ExtImagePath
        {
            get { return _ExtImagePath; }
            set { _ExtImagePath = value; }
        }

        [DbField("xMsgStatusID")]
        public int StatusID
        {
            get { return _StatusID; }
            set { _StatusID = value; }
        }

        [DbField("xMsgStatus")]
        public string MsgStatus
        {
            get { return _MsgStatus; }
            set { _MsgStatus = value; }
        }

        [DbField("xApprovalDesc")]
        public string ApprovalDesc
        {
            get { return _ApprovalDesc; }
            set { _ApprovalDesc = value; }
        }

        [DbField("xApprovalReply")]
        public string ApprovalReply
        {
            get { return _ApprovalReply; }
            set { _ApprovalReply = value; }
        }

        [DbField("xApprovalStatusID")]
        public int ApprovalStatusID
        {
            get { return _ApprovalStatusID; }
            set { _ApprovalStatusID = value; }
        }

        [DbField("xApprovalStatus")]
        public string ApprovalStatus
        {
            get { return _ApprovalStatus; }
            set { _ApprovalStatus = value; }
        }

        [DbField("xApprovalReqList")]
        public string ApprovalReqList
        {
            get { return _ApprovalReqList; }
            set { _ApprovalReqList = value; }
        }

        [DbField("xApprovalBy")]
        public string ApprovalBy
        {
            get { return _ApprovalBy; }
            set { _ApprovalBy = value; }
        }

        [DbField("xFromUserID")]
        public long FromUserID
        {
            get { return _FromUserID; }
            set { _FromUserID = value; }
        }

        [DbField("xFromUser")]
        public string FromUser
        {
            get { return _FromUser; }
            set { _FromUser = value; }
        }

        [DbField("xAssignToUserID")]
        public long AssignToUserID
        {
            get { return _AssignToUserID; }
            set { _AssignToUserID = value; }
        }

        /// <summary>
        /// TrackRecCount is a separate figure from TransactCount, and neither is derived from the
        /// other here.
        /// </summary>
        [DbField("xTrackRecCount")]
        public int TrackRecCount
        {
            get { return _TrackRecCount; }
            set { _TrackRecCount = value; }
        }

        [DbField("xMessageType")]
        public string MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }

        [DbField("xOwnerUserName")]
        public string OwnerUserName
        {
            get { return _OwnerUserName; }
            set { _OwnerUserName = value; }
        }

        [DbField("xOwnerDomainName")]
        public string OwnerDomainName
        {
            get { return _OwnerDomainName; }
            set { _OwnerDomainName = value; }
        }

        [DbField("xTrackValue")]
        public string TrackValue
        {
            get { return _TrackValue; }
            set { _TrackValue = value; }
        }

        [DbField("xDocCount")]
        public int DocCount
        {
            get { return _DocCount; }
            set { _DocCount = value; }
        }

        [DbField("xTransactCount")]
        public int TransactCount
        {
            get { return _TransactCount; }
            set { _TransactCount = value; }
        }

        [DbField("xComplCount")]
        public int ComplCount
        {
            get { return _ComplCount; }
            set { _ComplCount = value; }
        }

        [DbField("xProcessCount")]
        public int ProcessCount
        {
            get { return _ProcessCount; }
            set { _ProcessCount = value; }
        }

        [DbField("xFailCount")]
        public int FailCount
        {
            get { return _FailCount; }
            set { _FailCount = value; }
        }

        [DbField("xSentBy")]
        public string SentBy
        {
            get { return _SentBy; }
            set { _SentBy = value; }
        }

        [DbField("xStatus")]
        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// The message type; the same value as MsgTypeID.
        /// </summary>
        public int MessageTypeID
        {
            // There is no setter and no DbField tag, so to change this value, set MsgTypeID
            // instead.
            get { return MsgTypeID; }
        }
    }
}
