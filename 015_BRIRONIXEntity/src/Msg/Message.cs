/*
 * Carries one message record: scalar properties tagged with DbField names, a list of Transact
 * records, a NameValueCollection of extra name/value pairs and a list of BarCode records. Setters
 * store values as given. The getters of SenderCompName, SenderName, Subject and Note pass the
 * stored text through ReplaceQuote, so text holding doubled single quotes reads back with single
 * ones. The other properties return their fields unchanged. Transact, MessageDoc, Owner and
 * TrackRec each have a MessageID under the same DbField name xMessageID.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Collections.Specialized;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Represent GARTEVIO_Message
    /// </summary>
    public class Message
    {
        private long _MessageID;
        private long _MessageNo;
        /// <summary>
        /// DateTime fields without an initializer start at DateTime.MinValue, so CrDate,
        /// ScheduleDate and CompleteDate read as that value until set.
        /// </summary>
        private DateTime _CrDate;
        private DateTime _ScheduleDate;
        /// <summary>
        /// Message type starts at 1 and visibility at true rather than the type defaults of 0 and
        /// false, so a new Message that never sets them carries these values.
        /// </summary>
        private int _MsgTypeID = 1;
        private long _DomainID;
        private long _UserID;
        private int _FolderID;
        private bool _IsViewable = true; 
        private string _SenderCompName = string.Empty;
        private string _SenderName = string.Empty;
        private string _Subject = string.Empty;
        private string _Note = string.Empty;
        private string _OverflowNote = string.Empty;
        private string _BillingCode = string.Empty;
        private bool _WithMergeDoc;
        private int _Priority;
        private string _AttachStoragePath = string.Empty;
        private DateTime _CompleteDate;
        private bool _IsPause;
        private bool _IsPurge;
        private int _StorageID;
        private string _ExchRefCode = string.Empty;
        /// <summary>
        /// Unlike the two collections below, the transaction list has no initializer and starts
        /// null; code walking TransactList on a fresh Message must set it or check for null first.
        /// </summary>
        private List<Transact> _TransactList;
        /// <summary>
        /// Starts as an empty collection, so callers can Add name/value pairs at once; the setter
        /// still accepts null.
        /// </summary>
        private NameValueCollection _AdditionalInfo  = new NameValueCollection();
        private List<BarCode> _BarCodeList = new List<BarCode>();
        private long _SourceMessageID;

        //==================DB Fields =============

        [DbField("xMessageID")]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        /// <summary>
        /// The property is MessageNo but its DbField name is xMsgNo.
        /// </summary>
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

        [DbField("xMsgTypeID")]
        public int MsgTypeID
        {
            get { return _MsgTypeID; }
            set { _MsgTypeID = value; }
        }

        [DbField("xDomainID")]
        public long DomainID
        {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        [DbField("xUserID")]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [DbField("xFolderID")]
        public int FolderID
        {
            get { return _FolderID; }
            set { _FolderID = value; }
        }

        [DbField("xIsViewable")]
        public bool IsViewable
        {
            get { return _IsViewable; }
            set { _IsViewable = value; }
        }

        /// <summary>
        /// Reads of this and the next three properties go through ReplaceQuote while the setter
        /// stores the raw value; the stored text itself is never changed, so reading twice gives
        /// the same result.
        /// </summary>
        [DbField("xSenderCompName")]        
        public string SenderCompName
        {
            get { return ReplaceQuote( _SenderCompName ); }
            set { _SenderCompName = value; }
        }

        [DbField("xSenderName")]
        public string SenderName
        {
            get { return ReplaceQuote(_SenderName); }
            set { _SenderName = value; }
        }

        [DbField("xSubject")]
        public string Subject
        {
            get { return ReplaceQuote(_Subject); }
            set { _Subject = value; }
        }

        [DbField("xNote")]
        public string Note
        {
            get { return ReplaceQuote(_Note); }
            set { _Note = value; }
        }

        /// <summary>
        /// OverflowNote is returned as stored, without the ReplaceQuote step that Note gets.
        /// </summary>
        [DbField("xOverflowNote")]
        public string OverflowNote
        {
            get { return _OverflowNote; }
            set { _OverflowNote = value; }
        }

        [DbField("xBillingCode")]
        public string BillingCode
        {
            get { return _BillingCode; }
            set { _BillingCode = value; }
        }

        [DbField("xWithMergeDoc")]
        public bool WithMergeDoc
        {
            get { return _WithMergeDoc; }
            set { _WithMergeDoc = value; }
        }

        [DbField("xPriority")]
        public int Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }

        [DbField("xAttachStoragePath")]
        public string AttachStoragePath
        {
            get { return _AttachStoragePath; }
            set { _AttachStoragePath = value; }
        }

        [DbField("xCompleteDate")]
        public DateTime CompleteDate
        {
            get { return _CompleteDate; }
            set { _CompleteDate = value; }
        }

        [DbField("xIsPause")]
        public bool IsPause
        {
            get { return _IsPause; }
            set { _IsPause = value; }
        }

        [DbField("xIsPurge")]
        public bool IsPurge
        {
            get { return _IsPurge; }
            set { _IsPurge = value; }
        }

        [DbField("xStorageID")]
        public int StorageID
        {
            get { return _StorageID; }
            set { _StorageID = value; }
        }

        [DbField("xExchRefCode")]
        public string ExchRefCode
        {
            get { return _ExchRefCode; }
            set { _ExchRefCode = value; }
        }

        /// <summary>
        /// No DbField attribute here or on BarCodeList, unlike the scalar properties around them.
        /// </summary>
        public List<Transact> TransactList
        {
            get { return _TransactList; }
            set { _TransactList = value; }
        }

        /// <summary>
        /// Its DbField name lacks the x prefix the other names share.
        /// </summary>
        [DbField("AdditionalInfo")]
        public NameValueCollection AdditionalInfo
        {
            get { return _AdditionalInfo; }
            set { _AdditionalInfo = value; }
        }

        public List<BarCode> BarCodeList
        {
            get { return _BarCodeList; }
            set { _BarCodeList = value; }
        }

        [DbField("xSourceMessageID")]
        public long SourceMessageID
        {
            get { return _SourceMessageID; }
            set { _SourceMessageID = value; }
        }

        /// <summary>
        /// Replaces each non-overlapping pair of single quotes with one, scanning left to right:
        /// it''s gives it's, and four quotes in a row give two, not one. Null and empty input come
        /// back as given, which keeps Replace from being called on null.
        /// </summary>
        private string ReplaceQuote(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;
            else return input.Replace("''", "'");
        }
    }

}
