/*
 * Holds one transaction of a message: recipient names and address forms, template, status, timing,
 * notification IDs, owning user and domain, page count and error text, each tagged with a DbField
 * name. It also holds an untagged Transmit list and a name/value collection. MessageID links it to
 * Message, and ParentTransactID can hold another Transact's ID. Several property names drop the
 * Msg part kept in their DbField names: TransactID, Seq, CompleteDate, DisplayAddr, CanonicalAddr
 * and ParentTransactID.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BRIRONIX.DL.DC;
using System.Collections.Specialized;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Represent GARTEVIO_MsgTransact
    /// </summary>
    public class Transact
    {
        private long _TransactID;
        private long _MessageID;
        private int _Seq;
        /// <summary>
        /// CrDate and CompleteDate start at DateTime.MinValue until set.
        /// </summary>
        private DateTime _CrDate;
        private long _TemplateID;
        /// <summary>
        /// Status is a plain int starting at 0; no enum or range is enforced here.
        /// </summary>
        private int _Status;
        private DateTime _CompleteDate;
        private int _TransactAsTypeID;
        private string _RecpCompName = string.Empty;
        private string _RecpName = string.Empty;
        /// <summary>
        /// Display and canonical address are plain strings set separately, so nothing here derives
        /// one from the other.
        /// </summary>
        private string _DisplayAddr = string.Empty;
        private string _CanonicalAddr = string.Empty;
        private string _AddrFormatType = string.Empty;
        /// <summary>
        /// Address type starts as the FAX member of FXGenericAddressType cast to int, so a new
        /// Transact is a fax transaction unless set otherwise; the int setter accepts any value.
        /// </summary>
        private int _AddressTypeID = (int)FXGenericAddressType.FAX;
        private bool _IncludeRawDoc;
        /// <summary>
        /// IsNotifyTransaction starts false and ParentTransactID starts at 0; the two are set
        /// independently.
        /// </summary>
        private bool _IsNotifyTransaction;
        private long _ParentTransactID;

        /// <summary>
        /// The local CSID, cleansed address and dial string start empty and are filled only by
        /// callers; changing AddressTypeID does not clear them.
        /// </summary>
        private string _LocalCSID = string.Empty;
        private string _FaxCleansedAddr = string.Empty;
        private string _FaxDialString = string.Empty;

        private long _DocumentID;

        private int _ProcessSignID;

         /// <summary>
         /// The four Notify IDs start at 0 and are independent of IsNotifyTransaction; nothing here
         /// ties them together.
         /// </summary>
         private long _NotifyID;
         private long _NotifyUserID;
         private long _NotifyDomainID;
         private long _NotifyByUserID;

         /// <summary>
         /// Starts null, with no initializer and no DbField attribute, unlike AdditionalInfo below,
         /// so code walking TransmitList must set it or check for null.
         /// </summary>
         private List<Transmit> _TransmitList;

         /// <summary>
         /// Starts as an empty collection ready for Add; its DbField name has no x prefix, matching
         /// Message.AdditionalInfo.
         /// </summary>
         private NameValueCollection _AdditionalInfo  = new NameValueCollection();

         private long _UserID;
         private long _DomainID;

         private string _ExchRefCode = string.Empty;
         private int _PageCount;
         private string _ErrorInfo = string.Empty;
         /// <summary>
         /// Defaults to true, as MessageDoc.IsOutbound does, but here the property carries a
         /// DbField name.
         /// </summary>
         private bool _IsOutbound = true;
         private string _NotifyDefCode = string.Empty;
         
         
          [DbField("xMsgTransactID")]
         public long TransactID
         {
             get { return _TransactID; }
             set { _TransactID = value; }
         }

          [DbField("xMessageID")]
         public long MessageID
         {
             get { return _MessageID; }
             set { _MessageID = value; }
         }

          /// <summary>
          /// Seq maps to xMsgTransactSeq.
          /// </summary>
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

          [DbField("xTemplateID")]
         public long TemplateID
         {
             get { return _TemplateID; }
             set { _TemplateID = value; }
         }

          /// <summary>
          /// The property is Status while the DbField name is xTransactStatus.
          /// </summary>
          [DbField("xTransactStatus")]
         public int Status
         {
             get { return _Status; }
             set { _Status = value; }
         }

          [DbField("xMsgCompleteDate")]
         public DateTime CompleteDate
         {
             get { return _CompleteDate; }
             set { _CompleteDate = value; }
         }

          [DbField("xTransactAsTypeID")]
          public int TransactAsTypeID
         {
             get { return _TransactAsTypeID; }
             set { _TransactAsTypeID = value; }
         }

          [DbField("xRecpCompName")]
         public string RecpCompName
         {
             get { return _RecpCompName; }
             set { _RecpCompName = value; }
         }

          [DbField("xRecpName")]
         public string RecpName
         {
             get { return _RecpName; }
             set { _RecpName = value; }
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

          [DbField("xAddrFormatType")]
         public string AddrFormatType
         {
             get { return _AddrFormatType; }
             set { _AddrFormatType = value; }
         }

          [DbField("xAddressTypeID")]
         public int AddressTypeID
         {
             get { return _AddressTypeID; }
             set { _AddressTypeID = value; }
         }

          [DbField("xIncludeRawDoc")]
         public bool IncludeRawDoc
         {
             get { return _IncludeRawDoc; }
             set { _IncludeRawDoc = value; }
         }

          [DbField("xIsNotifyTransaction")]
         public bool IsNotifyTransaction
         {
             get { return _IsNotifyTransaction; }
             set { _IsNotifyTransaction = value; }
         }

          [DbField("xParentMsgTransactID")]
         public long ParentTransactID
         {
             get { return _ParentTransactID; }
             set { _ParentTransactID = value; }
         }

          [DbField("xLocalCSID")]
         public string LocalCSID
         {
             get { return _LocalCSID; }
             set { _LocalCSID = value; }
         }

          [DbField("xFaxCleansedAddr")]
         public string FaxCleansedAddr
         {
             get { return _FaxCleansedAddr; }
             set { _FaxCleansedAddr = value; }
         }

          [DbField("xFaxDialString")]
         public string FaxDialString
         {
             get { return _FaxDialString; }
             set { _FaxDialString = value; }
         }

          [DbField("xDocumentID")]
         public long DocumentID
         {
             get { return _DocumentID; }
             set { _DocumentID = value; }
         }

          [DbField("xProcessSignID")]
         public int ProcessSignID
         {
             get { return _ProcessSignID; }
             set { _ProcessSignID = value; }
         }

          [DbField("xNotifyID")]
         public long NotifyID
         {
             get { return _NotifyID; }
             set { _NotifyID = value; }
         }

          [DbField("xNotifyUserID")]
         public long NotifyUserID
         {
             get { return _NotifyUserID; }
             set { _NotifyUserID = value; }
         }

          [DbField("xNotifyDomainID")]
         public long NotifyDomainID
         {
             get { return _NotifyDomainID; }
             set { _NotifyDomainID = value; }
         }

          [DbField("xNotifyByUserID")]
         public long NotifyByUserID
         {
             get { return _NotifyByUserID; }
             set { _NotifyByUserID = value; }
         }

         public List<Transmit> TransmitList
         {
             get { return _TransmitList; }
             set { _TransmitList = value; }
         }

         [DbField("AdditionalInfo")]
         public NameValueCollection AdditionalInfo
         {
             get { return _AdditionalInfo; }
             set { _AdditionalInfo = value; }
         }

         [DbField("xUserID")]
         public long UserID
         {
             get { return _UserID; }
             set { _UserID = value; }
         }

          [DbField("xDomainID")]
         public long DomainID
         {
             get { return _DomainID; }
             set { _DomainID = value; }
         }

          [DbField("xExchRefCode")]
          public string ExchRefCode
         {
             get { return _ExchRefCode; }
             set { _ExchRefCode = value; }
         }

          /// <summary>
          /// This count is separate from MessageDoc.PageCount; nothing here sums or copies document
          /// counts into it.
          /// </summary>
          [DbField("xPageCount")]
          public int PageCount
          {
              get { return _PageCount; }
              set { _PageCount = value; }
          }

          /// <summary>
          /// ErrorInfo starts empty, so an empty string means no error text has been set.
          /// </summary>
          [DbField("xErrorInfo")]
          public string ErrorInfo
          {
              get { return _ErrorInfo; }
              set { _ErrorInfo = value; }
          }

          [DbField("xIsOutbound")]
          public bool IsOutbound
          {
              get { return _IsOutbound; }
              set { _IsOutbound = value; }
          }

          /// <summary>
          /// NotifyDefCode starts empty and, like the Notify IDs, is independent of
          /// IsNotifyTransaction.
          /// </summary>
          [DbField("xNotifyDefCode")]
          public string NotifyDefCode
          {
              get { return _NotifyDefCode; }
              set { _NotifyDefCode = value; }
          }

    }
}
