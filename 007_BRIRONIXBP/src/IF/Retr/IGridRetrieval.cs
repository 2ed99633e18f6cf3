/*
 * Declares tabular lookups for admin and user screens, and every method returns a
 * System.Data.DataTable, so callers read results by column name rather than through typed
 * entities. Lookups are keyed by domain, user, agent, route or folder ids plus optional filter
 * strings. The larger listings also take a page number, a page size, a sort column and an OrderBy
 * direction. Several names are overloaded, with one form taking an explicit user or address-type
 * argument and the other leaving it out.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity.Uti;

namespace BRIRONIX.BP.IF.Retr
{
    /// <summary>
    /// The admin and user regions reuse some method names with different parameter lists, so which
    /// overload runs depends on the arguments the caller passes.
    /// </summary>
    public interface IGridRetrieval
    {
        #region Parameters

        /// <summary>
        /// Has only a getter, so callers cannot set it through this interface. The paged methods
        /// return just a DataTable, and GetUserReplyGrid is the one member that returns an item
        /// count directly, through its out parameter.
        /// </summary>
        int ItemCount { get; }

        #endregion

        #region Retrieval without parameters

        #region ITF Admin

        DataTable GetDocStoreDt();
        DataTable GetEmailMapDt();
        /// <summary>
        /// Both route listings take only a filter string, while GetIBRouteDtByDomain further down
        /// adds a domain id.
        /// </summary>
        DataTable GetIBRouteDt(string filter);
        DataTable GetOBRouteDt(string filter);
        DataTable GetOBRouteAttemptDt(Int32 routeID);
        DataTable GetPrinterDt();
        DataTable GetBLPublicationDt();

        /// <summary>
        /// The tracking lookups differ in key: configuration and dictionary take an Int64 domain
        /// id, while dictionary entries take an Int32 value id.
        /// </summary>
        DataTable GetTrackConfigDt(Int64 domainID);
        DataTable GetTrackDictionaryDt(Int64 domainID);
        DataTable GetTrackDictEntryDt(Int32 dictValueID);

        #endregion

        #region ITF Admin2 - Domain

        DataTable GetDomainCustomDialRuleDt(Int64 domainID);
        DataTable GetActiveBlackListPubDt(string filter);
        DataTable GetUserDtForBLSub(Int64 domainID, Int64 blPubID, string search);

        #endregion

        #region ITF Admin3 - User

        /// <summary>
        /// Takes no arguments, so the administrator it lists users for cannot come from the call
        /// itself.
        /// </summary>
        DataTable GetActiveUserDtByAdminID();
        DataTable GetAllActiveUserDtByDomain(Int64 domainID, string filter);
        DataTable GetIBRouteDtByDomain(Int64 domainID, string filter);
        DataTable GetUserDt(Int64 domainID, string filter);
        DataTable GetActiveUserDt(Int64 domainID, string filter);
        DataTable GetUserGroupDt(Int64 domainID, string filter);
        DataTable GetActiveUserGrpDt(Int64 domainID, string filter);
        DataTable GetDomainAddrBookDt(Int64 domainID); 
        DataTable GetTemplateDt(Int64 domainID);
        /// <summary>
        /// Takes an explicit user id, and so does the Admin3 form of each of the next three
        /// methods; the Preference region declares overloads of them without the user id.
        /// </summary>
        DataTable GetUserAddressDt(Int64 userID);
        DataTable GetUserDelgProfileDt(Int64 userID);
        DataTable GetUnassignedDelegateeDt(Int64 userID, Int64 domainID, string filter);
        DataTable GetDelegateeDt(Int64 userID, Int32 profileID);

        #endregion

        #region ITF Admin4 - Distribution

        DataTable GetDmnDocFolderDt(Int64 domainID);
        /// <summary>
        /// Channels, dialing rules and channel groups are keyed by an Int32 agent id, while queued
        /// and scheduled messages are keyed by an Int32 address type id.
        /// </summary>
        DataTable GetChannelDt(Int32 agentID);
        DataTable GetAgentCustomDialRuleDt(Int32 agentID);
        DataTable GetChannelGroupDt(Int32 agentID);
        DataTable GetMsgInQueueDt(Int32 addrTypeID);
        DataTable GetMsgInScheduleDt(Int32 addrTypeID);

        #endregion

        #region ITF Admin 91 - Transaction Retrieval

        /// <summary>
        /// Each text criterion is followed by its own bool flag and the dates are strings, so
        /// positional calls must keep the declared order. SearchUsrMsgDt in the Rerouting region
        /// takes the same criteria in the same order, but a single searchDomain flag replaces
        /// domainID and inclSubDomain.
        /// </summary>
        DataTable SearchDmnMsgDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            Int64 domainID,
            bool inclSubDomain,
            string userName,
            bool fixUserName,
            string fromDate,
            string toDate,
            string msgNo,
            bool fixMsgNo,
            string trackValue,
            bool fixTrackValue,
            string recpName,
            bool fixRecpName,
            string faxAddr,
            bool fixFaxAddr,
            string email,
            bool fixEmail,
            string localCSID,
            bool fixLocalCSID,
            string subject,
            bool fixSubject,
            string status,
            MsgType msgType,
            YesNoOption isFailed,
            YesNoOption isHeld,
            string routingInfo,
            bool fixRoutingInfo,
            YesNoOption isPrinted,
            YesNoOption isSave,
            string keywords);

        /// <summary>
        /// Uses the same paging and domain scope arguments as SearchDmnMsgDt, followed by name and
        /// address text filters and three YesNoOption filters.
        /// </summary>
        DataTable SearchUserDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            Int64 domainID,
            bool inclSubDomain,
            string userName,
            string displayName,
            string firstName,
            string lastName,
            string preferAddr,
            string compName,
            YesNoOption isActive,
            YesNoOption isSync,
            YesNoOption isExtAuth);

        #endregion

        #region ITF Admin 93 - Monitoring

        /// <summary>
        /// The error filter here is a plain int rather than a YesNoOption, and the start and end
        /// dates are strings.
        /// </summary>
        DataTable GetActionLogDt(
           int pageNum,
           int pageSize,
           string orderByField,
           OrderBy orderByType,
           string startDate,
           string endDate,
           string actionGrp,
           string actionTitle,
           string searchPriUser,
           string searchSecUser,
           int isError);

        DataTable GetErrorLogDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType);

        DataTable GetFaxAgentStatusDt();

        #endregion

        #region ITF User 01 - User Message

        DataTable GetUserMsgDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            Int32 folderID,
            string quickSearch);

        /// <summary>
        /// Puts the filter and quick search first and the paging arguments last, the reverse of
        /// GetUserMsgDt, so positional calls must follow this order.
        /// </summary>
        DataTable GetApprovalMsgDt(
          ApprovalFilter appFilter,
          string quickSearch,
          int pageNum,
          int pageSize,
          string orderByField,
          OrderBy orderByType);

        DataTable GetMsgHistory(Int64 msgID);
        DataTable GetDelgActionTrail(Int64 msgID);
        /// <summary>
        /// Keyed by a transaction id, while the history and delegation trail above take a message
        /// id.
        /// </summary>
        DataTable GetMessageContent(Int64 xsactID);

        // User Reply Complete/In Progress
        DataTable GetUserReplyGrid(
            int pageNum,
            int pageSize,
            string orderByField,
            string orderByType,
            out int itemCount);

        #endregion

        #region ITF User 03 - Contact

        // Address Book
        DataTable GetFaxAddrDt(string addrBookID, string filter, List<byte[]> csvBytes);

        /// <summary>
        /// GetFaxAddrDt just above takes its address book id as a string along with a list of byte
        /// arrays, whereas this paged lookup takes an Int32 id.
        /// </summary>
        DataTable GetAddrBookContactDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            Int32 addrBookID,
            string filter);

        DataTable GetGroupContactDt(Int64 grpID);

        // Shared Contact
        DataTable GetSharedContactDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            string filter);

        // Select Contact
        DataTable GetExtDmnABContactDt(int addrBookID, string filter, int filterAddrType);

        DataTable GetIntDmnABContactDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            Int32 addrBookID,
            string searchStr);

        /// <summary>
        /// The Select Contact members take a filterAddrType int. The External Address Book region
        /// repeats GetExtDmnABContactDt, GetExchContactsDt, GetMsgContactAddrDt and
        /// GetSharedContactAddrDt without that int, so calls that leave it out resolve to those
        /// overloads.
        /// </summary>
        DataTable GetExchContactsDt(string exchFolderID, int filterAddrType);
        DataTable GetMsgContactAddrDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            Int32 addrBookID,
            string filter,
            int filterAddrType);
        DataTable GetSharedContactAddrDt(int filterAddrType);

        // External Address Book
        DataTable GetExtDmnABContactDt(
            int addrBookID, 
            string filter);

        DataTable GetExchContactsDt(string exchFolderID);
        DataTable GetMsgContactAddrDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            Int32 addrBookID,
            string filter);

        DataTable GetSharedContactAddrDt();

        #endregion

        #region ITF User 04 - Outbound

        // Document
        DataTable GetDocumentDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            int folderID,
            string filter);

        DataTable GetSharedDocumentDt(
          int pageNum,
          int pageSize,
          string orderByField,
          OrderBy orderByType,
          string filter);

        #endregion

        #region ITF User 06 - Preference

        /// <summary>
        /// These overloads take no user id, unlike their Admin3 counterparts, so the user they
        /// cover cannot come from the arguments.
        /// </summary>
        DataTable GetUserAddressDt();
        DataTable GetUserDelgProfileDt();
        DataTable GetUnassignedDelegateeDt(long domainID, string filter);
        DataTable GetDelegateeDt(int profileID);


        #endregion

        #region ITF User 08 - Rerouting

        DataTable GetUserRouteSetting();

        // Send Msg
        DataTable SearchUsrMsgDt(
            int pageNum,
            int pageSize,
            string orderByField,
            OrderBy orderByType,
            bool searchDomain,
            string userName,
            bool fixUserName,
            string fromDate,
            string toDate,
            string msgNo,
            bool fixMsgNo,
            string trackValue,
            bool fixTrackValue,
            string recpName,
            bool fixRecpName,
            string faxAddr,
            bool fixFaxAddr,
            string email,
            bool fixEmail,
            string localCSID,
            bool fixLocalCSID,
            string subject,
            bool fixSubject,
            string status,
            MsgType msgType,
            YesNoOption isFailed,
            YesNoOption isHeld,
            string routingInfo,
            bool fixRoutingInfo,
            YesNoOption isPrinted,
            YesNoOption isSave,
            string keywords);

        #endregion

        #endregion
    }
}
