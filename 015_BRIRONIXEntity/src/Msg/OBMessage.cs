/*
 * Holds the sender, subject, notes, notification flags, scheduling, priority and billing data for
 * an outgoing message. SenderName, SenderCompName, Subject and Notes pass their stored value
 * through ReplaceQuote on every read. Callers and data-contract serialization therefore see
 * doubled single quotes collapsed, while the field keeps exactly what was assigned. Values come
 * either from the field initializers plus setters or from the twelve-argument constructor. The
 * class is a DataContract but, unlike OBDocument and OBRecipient, not Serializable.
 */
using System;
using System.Runtime.Serialization;
using DC = BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    [DataContract]
    public class OBMessage  
    {
        #region Private Properties
        private long _OBMessageID;
        private string _SenderName = string.Empty;
        private string _SenderCompName = string.Empty;
        private string _Subject = string.Empty;
        private string _Notes = string.Empty;
        /// <summary>
        /// Both send-result notifications and UseDefaultNotify default to true, while
        /// NotifySendBatch and HoldPreview default to false.
        /// </summary>
        private bool _NotifySendSuccess = true;
        private bool _NotifySendFailed = true;
        private bool _NotifySendBatch;
        private bool _HoldPreview;
        private string _ScheduleDate = string.Empty;
        /// <summary>
        /// Defaults to 50 when neither a setter nor the constructor supplies a priority.
        /// </summary>
        private int _Priority =50;
        private string _BillingCode = string.Empty;
        private string _ApprovalDesc = string.Empty;
        private bool _UseDefaultNotify =true;
        private int _MsgTypeID = 1;
        private long _SourceMsgID;
        #endregion Private Properties

        #region Getters / Setters

        /// <summary>
        /// The getter returns the collapsed form: after setting it''s, reading gives it's.
        /// </summary>
        [DataMember, DC.DbField("xSenderName")]
        public string SenderName
        {
            get { return ReplaceQuote(_SenderName); }
            set { _SenderName = value; }
        }
        [DataMember, DC.DbField("xSenderCompName")]
        public string SenderCompName
        {
            get { return ReplaceQuote(_SenderCompName); }
            set { _SenderCompName =value; }
        }
        [DataMember, DC.DbField("xSubject")]
        public string Subject
        {
            get { return ReplaceQuote(_Subject); }
            set { _Subject = value; }
        }
        [DataMember, DC.DbField("xMsgNote")]
        public string Notes
        {
            get { return ReplaceQuote(_Notes); }
            set { _Notes = value; }
        }

        [DataMember]
        public bool NotifySendSuccess
        {
            get { return _NotifySendSuccess; }
            set { _NotifySendSuccess = value; }
        }
        [DataMember]
        public bool NotifySendFailed
        {
            get { return _NotifySendFailed; }
            set { _NotifySendFailed = value; }
        }
        [DataMember]
        public bool NotifySendBatch
        {
            get { return _NotifySendBatch; }
            set { _NotifySendBatch = value; }
        }
        [DataMember]
        public bool HoldPreview
        {
            get { return _HoldPreview; }
            set { _HoldPreview = value; }
        }
        /// <summary>
        /// Kept as a string with no DbField, unlike Transmit.ScheduleDate, which is a DateTime; the
        /// text is not parsed here.
        /// </summary>
        [DataMember]
        public string ScheduleDate
        {
            get { return _ScheduleDate; }
            set { _ScheduleDate = value; }
        }
        [DataMember, DC.DbField("xPriority")]
        public int Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }
        [DataMember, DC.DbField("xBillingCode")]
        public string BillingCode
        {
            get { return _BillingCode; }
            set { _BillingCode = value; }
        }
        
        [DataMember]
        public string ApprovalDesc
        {
            get { return _ApprovalDesc; }
            set { _ApprovalDesc = value; }
        }
        [DataMember]
        public bool UseDefaultNotify
        {
            get { return _UseDefaultNotify; }
            set { _UseDefaultNotify = value; }
        }
        [DataMember, DC.DbField("xMsgTypeID")]
        public int MsgTypeID
        {
            get { return _MsgTypeID; }
            set { _MsgTypeID = value; }
        }

        #endregion Getters / Setters
        [DataMember, DC.DbField("xSourceMessageID")]
        public long SourceMessageID
        {
            get { return _SourceMsgID; }
            set { _SourceMsgID = value; }
        }
        public OBMessage()
        {
        }

        /// <summary>
        /// Sets twelve fields directly, without ReplaceQuote or null checks; MsgTypeID,
        /// SourceMessageID and NotifySendBatch keep their defaults of 1, 0 and false.
        /// </summary>
        public OBMessage(string senderName, string senderCompName, string subject,
            string notes, bool notifySendSuccess, bool notifySendFailed, bool holdPreview,
            string scheduleDate, int priority, string billingCode, string approvalReqDesc, bool useDefaultNotify)
        {
            _SenderName = senderName;
            _SenderCompName = senderCompName;
            _Subject = subject;
            _Notes = notes;
            _NotifySendSuccess = notifySendSuccess;
            _NotifySendFailed = notifySendFailed;
            _HoldPreview = holdPreview;
            _ScheduleDate = scheduleDate;
            _Priority = priority ;
            _BillingCode = billingCode;
            _ApprovalDesc = approvalReqDesc;
            _UseDefaultNotify = useDefaultNotify;
        }
        /// <summary>
        /// String.Replace scans left to right without overlap, so a''b becomes a'b and a''''b
        /// becomes a''b, not a'b; a lone single quote is left alone.
        /// </summary>
        private string ReplaceQuote(string input)
        {
            // Null and empty pass through unchanged, so a null stored by the constructor or a
            // setter reads back as null.
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            else
            {
                return input.Replace("''", "'");
            }
        }
    }
}
