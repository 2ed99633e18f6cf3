/*
 * Holds one approval request and its answer: who asked, who it is assigned to, which message, when
 * it was made and approved, its status and the texts exchanged. Each property is a get/set pair
 * over a private field, bound through a DbField attribute.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// A request for a message to be approved, and the approver's reply.
    /// </summary>
    public class Approval
    {
        private long _ApprovalReqID;
        /// <summary>
        /// The three user and message IDs are longs that default to 0; nothing here checks that
        /// FromUserID and AssignToUserID differ.
        /// </summary>
        private long _FromUserID;
        private long _AssignToUserID;
        private long _MessageID;
        private DateTime _CrDate;
        /// <summary>
        /// ApprovedDate has no nullable form, so a request not yet approved reads as
        /// DateTime.MinValue rather than null unless a value is set.
        /// </summary>
        private DateTime _ApprovedDate;
        /// <summary>
        /// Status binds to "xReqStatus" while StatusDef binds to "xStatus", so the field named for
        /// status holds the text and the int lives under the other name; swapping the attributes
        /// would mix the number and the name.
        /// </summary>
        private int _Status;
        private string _StatusDef = string.Empty;
        private string _Desc = string.Empty;
        private string _Reply = string.Empty;
        private string _RequestBy = string.Empty;

        public Approval()
        {
        }

        [DbField("xApprovalReqID")]
        public long ApprovalReqID
        {
            get { return _ApprovalReqID; }
            set { _ApprovalReqID = value; }
        }

        [DbField("xFromUserID")]
        public long FromUserID
        {
            get { return _FromUserID; }
            set { _FromUserID = value; }
        }

        [DbField("xAssignToUserID")]
        public long AssignToUserID
        {
            get { return _AssignToUserID; }
            set { _AssignToUserID = value; }
        }

        [DbField("xMessageID")]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        [DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xApprovedDate")]
        public DateTime ApprovedDate
        {
            get { return _ApprovedDate; }
            set { _ApprovedDate = value; }
        }

        /// <summary>
        /// Request status, a message status number.
        /// </summary>
        [DbField("xReqStatus")]
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        /// <summary>
        /// Name of the status.
        /// </summary>
        [DbField("xStatus")]
        public string StatusDef
        {
            get { return _StatusDef; }
            set { _StatusDef = value; }
        }

        [DbField("xDesc")]
        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }

        [DbField("xReply")]
        public string Reply
        {
            get { return _Reply; }
            set { _Reply = value; }
        }

        /// <summary>
        /// User name of the requester.
        /// </summary>
        [DbField("xRequestBy")]
        public string RequestBy
        {
            get { return _RequestBy; }
            set { _RequestBy = value; }
        }
    }
}
