/*
 * Reads message data at three levels: messages, the transactions each message holds (Xsact), and
 * the transmissions under each transaction (Xmit). Recipients, components, documents, barcodes,
 * tracking records, history, owners and approvals attach at these levels. Folder, search, approval
 * and reply grids return paged DataTables with the total through out itemCount. The two search
 * methods take criteria as strings, a paired bool flag for several of them, and a CultureInfo.
 * Access checks, token helpers and a group of web-method calls complete the interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;

using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Sdk;
using BRIRONIX.Entity.Msg;

namespace BRIRONIX.BL.IF.Data
{
    public interface IMsgRetrieval
    {
        DataTable GetUserMsgDt(long userID, int folderID,
                   string quickSearch, int pageNum, int pageSize,
                   string orderByField, string orderByType,
                   out int itemCount);
        /// <summary>
        /// Each fix flag pairs with the same-named criterion: msgNo, subject, trackValue, recpName,
        /// faxAddr, email, localCSID and routingInfo. status, msgType, isFailed, isHeld, isPrinted
        /// and isSave are strings with no flag.
        /// </summary>
        DataTable SearchUserMsgDt(long userID, string fromDate, string toDate, string msgNo, string trackValue, string recpName,
            string faxAddr, string email, string localCSID, string subject,
            string status, string msgType, string isFailed, string isHeld, string routingInfo,
            string keywords,
            bool fixMsgNo, bool fixSubject, bool fixTrackValue, bool fixRecpName, bool fixFaxAddr, bool fixEmail, bool fixLocalCSID, bool fixRoutingInfo, 
            string isPrinted, string isSave,
            int pageNum, int pageSize,
            string orderByField, string orderByType,
            out int itemCount, CultureInfo ci);
        /// <summary>
        /// Takes the same criteria as SearchUserMsgDt, but scoped to a domain and optionally its
        /// sub-domains, with a userName and fixUserName pair added at the front.
        /// </summary>
        DataTable SearchDomainMsgDt(long domainID, bool inclSubDomain, string userName, bool fixUserName,
            string fromDate, string toDate, string msgNo, string trackValue, string recpName,
            string faxAddr, string email, string localCSID, string subject,
            string status, string msgType, string isFailed, string isHeld, string routingInfo, string keywords,
            bool fixMsgNo, bool fixSubject, bool fixTrackValue, bool fixRecpName, bool fixFaxAddr, bool fixEmail, bool fixLocalCSID, bool fixRoutingInfo,
            string isPrinted, string isSave,
            int pageNum, int pageSize, string orderByField, string orderByType, out int itemCount, CultureInfo ci);

        OBMessage GetOBMessageByID(long msgID);
        Message GetMessageByXsact(long xsactID);
        MsgDetails GetMessageInfoByID(long msgID);
        MsgDetails GetMsgDetailsByID(long msgID);
        MessageDetails GetMessageDetailsByID(long msgID);
        MessageDetails2 GetMessageDetailsByMIDnUID(long msgID, long userID);
        string GetMessageStatusByID(long msgID);

        List<Component> GetComponentListByXsact(long xsactID);
        List<OBRecipient> GetRecpListByMsg(long msgID);

        Transact GetXsactByID(long xsactID);
        /// <summary>
        /// Finds a transaction within a message by its int sequence number.
        /// </summary>
        long GetXsactIDByMsgAndSeq(long msgID, int seq);

        List<Transact> GetNotifyListByParent(long xsactID);
        DataTable GetNotifyDtByParent(long xsactID);

        Int64 Get1stXsactIDByMsg(Int64 msgID);
        List<Transact> GetXsactListByEvoke(long evokeSourceID, int evokeType);
        /// <summary>
        /// The inbound and outbound notify lists filter a transaction's notifications by an int
        /// transmit status; the AF variant takes a message and a transaction instead.
        /// </summary>
        List<Transact> GetIBNotifyList(long xsactID, int xmitStatus);
        List<Transact> GetOBNotifyList(long xsactID, int xmitStatus);
        List<Transact> GetAFNotifyList(long msgID, long xsactID);
        XsactDetails GetXsactDetailsByID(long xsactID);
        List<OBNotify> GetRecpNotifyList(long xsactID);
        List<TransactionDetails> GetXsactDetailsListByMsg(long msgID);
        List<XsactDetails> GetXsactListByMsg(long msgID); 
        string GetXsactFilePath(long xsactID);

        List<Transmit> GetXmitListByXsact(long xsactID);
        DataTable GetXmitDtByXsact(long xsactID);
        /// <summary>
        /// The three transmission lookups here all take a transmission id plus an address type and
        /// differ only in the type they return.
        /// </summary>
        Transmit GetXmitByIDAndAddrType(long xmitID, int addrTypeID);
        XmitDetails GetXmitDetailsByID(long xmitID, int addrTypeID);
        TransmissionDetails GetXmitDetailsByIDAndAddrType(long xmitID, int addrTypeID);

        DataTable GetMsgHistory(long msgID);
        Owner GetOwnerByUserMsg(long userMsgID);
        /// <summary>
        /// forViewer defaults to false. Callers through this interface get the default declared
        /// here, whatever default an implementation declares.
        /// </summary>
        Owner GetOwnerByMsgAndUser(long msgID, long userID, bool forViewer = false);

        List<TrackRec> GetTrackRecListByMsg(long msgID);
        DataTable GetTrackRecDtByMsg(long msgID);
        int GetCountTrackRec(long msgID);
        TrackRec GetTrackRecByID(long trackRecID);

        List<OBDocument> GetDocListByMsg(long msgID);

        /// <summary>
        /// BarCode and Barcode are distinct types, because C# names are case-sensitive, so the two
        /// methods return different things.
        /// </summary>
        List<BarCode> GetBarCodeListByMsg(long msgID);
        List<Barcode> GetBarcodeListByMsg(long msgID);

        DataTable GetMessageInSchedule(int addrTypeID);
        DataTable GetMessageInQueue(int addrTypeID);

        /// <summary>
        /// IsMsgAccessibleBy and IsMessagePermitted take the user first, but IsMessageDeleted takes
        /// the message first. All the ids are long, so swapped arguments still compile.
        /// </summary>
        bool IsMsgAccessibleBy(long userID, long msgID);
        bool IsMessageDeleted(Int64 msgID, long userID);
        bool IsMessagePermitted(Int64 userID, Int64 msgID);


        /// <summary>
        /// Both storage lookups return their paths as named string entries, keyed by message or by
        /// transaction.
        /// </summary>
        NameValueCollection GetPathStorageByMsg(Int64 msgID);
        NameValueCollection GetPathStorageByXsact(Int64 xsactID);

        bool IsMsgConvertionFit(long msgID);

        /// <summary>
        /// appFilter is an int that selects which approvals appear, before the usual paging
        /// arguments.
        /// </summary>
        DataTable GetApprovalGrid(long userID, int appFilter, string quickSearch,
            int pageNum, int pageSize,
            string orderByField, string orderByType,
            out int itemCount);

        Approval GetApprovalByID(long approvalReqID);
        NameValueCollection GetApprovalCountByApprover(long userID);
        int GetTotalApprovalCount(long userID);

        List<WFRenderJob> GetFailedRenderByJob(long jobID);

        //web methods specific
        string[] GetMessageIDList(long userID, int folderID, int isRead, string startDate, string endDate, bool sortDesc, int maxResults, int downloadOption);
        int GetNewMsgCount(long userID, int folderID);
        string GetMsgStatus(long msgID);

        /// <summary>
        /// Both token helpers read from the supplied IDictionary with a delimiter; one returns a
        /// single named value and the other returns all pairs.
        /// </summary>
        string GetTokenValue(string tokenName, string delimiter, IDictionary tokenSetValues);
        List<KeyValuePair<string, string>> GetTokenList(string delimiter, IDictionary tokenSetValues);

        DataTable GetMessageContent(long xsactID);
        string GetApprovalReqList(long messageID);
        /// <summary>
        /// Returns an int rather than a bool.
        /// </summary>
        int IsNotifySuccess(long xsactID);

        DataTable GetReplyGrid(long userID, int pageNum, int pageSize,
           string orderByField, string orderByType,
           out int itemCount);
    }
}
