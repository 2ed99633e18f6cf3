/*
 * Carries one message's header values, its summary counts and two child lists for transport out of
 * the SDK. The scalar properties are plain get/set wrappers over backing fields, each tagged with
 * a DbField name. The Transactions and Barcodes lists have no DbField tag and are filled by
 * separate code. Nothing here checks or derives a value, so the counts are only as consistent as
 * whoever fills them.
 */
using System;
using System.Collections.Generic;
using BRIRONIX.Entity.Sdk;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// A message's details with its transactions and barcodes, as given out by the SDK (XML
    /// serialised).
    /// </summary>
    public class MessageDetails
    {
        private long _MessageID;
        /// <summary>
        /// This is the message's number, distinct from MessageID; the property is named MessageNo
        /// while its DbField name is xMsgNo.
        /// </summary>
        private long _MessageNo;
        /// <summary>
        /// A DateTime field that is never set reads as DateTime.MinValue, the default of the type,
        /// not as null.
        /// </summary>
        private DateTime _CrDate;
        private DateTime _ScheduleDate;
        private DateTime _CompleteDate;
        private int _MsgTypeID;
        /// <summary>
        /// Every string field starts as an empty string, so readers see "" rather than null until a
        /// value is assigned.
        /// </summary>
        private string _Subject = string.Empty;
        private string _BillingCode = string.Empty;
        private string _MessageType = string.Empty;
        private string _OwnerUserName = string.Empty;
        private string _OwnerDomainName = string.Empty;
        private string _TrackValue = string.Empty;
        /// <summary>
        /// The counts are copied as given; nothing here checks that ComplCount, ProcessCount and
        /// FailCount add up to TransactCount.
        /// </summary>
        private int _DocCount;
        private int _TransactCount;
        private int _ComplCount;
        private int _ProcessCount;
        private int _FailCount;
        private string _SentBy = string.Empty;
        private string _Status = string.Empty;
        /// <summary>
        /// Both lists are created empty with the instance, so a message with no transactions or
        /// barcodes still gives a list to iterate.
        /// </summary>
        private List<TransactionDetails> _Transactions = new List<TransactionDetails>();
        private List<Barcode> _Barcodes = new List<Barcode>();

        /// <summary>
        /// Public parameterless constructor, which XML serialisation of this type needs; it leaves
        /// every field at its initial value.
        /// </summary>
        public MessageDetails()
        {
        }

        [DbField("xMessageID")]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        [DbField("xMsgNo")]
        public long MessageNo
        {
            get { return _MessageNo; }
            set { _MessageNo = value; }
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

        [DbField("xMsgTypeID")]
        public int MsgTypeID
        {
            get { return _MsgTypeID; }
            set { _MsgTypeID = value; }
        }

        [DbField("xSubject")]
        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        [DbField("xBillingCode")]
        public string BillingCode
        {
            get { return _BillingCode; }
            set { _BillingCode = value; }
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
        /// Filled separately, one entry per recipient transaction.
        /// </summary>
        public List<TransactionDetails> Transactions
        {
            get { return _Transactions; }
            // The setter stores the reference it is given and replaces the list created at
            // construction; assigning null here makes the getter return null.
            set { _Transactions = value; }
        }

        /// <summary>
        /// Filled separately from the message's barcode list.
        /// </summary>
        public List<Barcode> Barcodes
        {
            get { return _Barcodes; }
            set { _Barcodes = value; }
        }
    }
}
