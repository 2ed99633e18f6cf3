/*
 * Declares single-object lookups: most members take an id and return one typed entity, a list of
 * entities, a string, a count or raw image bytes. Id types vary between Int32 and Int64 from
 * entity to entity, so callers must pass the matching width. Some members take no id at all, such
 * as the system serial, the general settings, the user contact and the shared document list, so
 * their scope cannot come from the arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity.Uti;
using BRIRONIX.Network.IO;

namespace BRIRONIX.BP.IF.Retr
{
    public interface IObjRetrieval
    {
        #region Retrieval without parameters

        #region ITF Admin

        /// <summary>
        /// Returns a list rather than one object, selected by a DomainConfigType as well as the
        /// domain id.
        /// </summary>
        List<DomainConfig> GetDomainConfigList(DomainConfigType cfgType, Int64 domainID);
        DocStore GetDocStore(Int32 storageID);
        EmailMap GetEmailMap(Int32 emailMapID);

        IBRoute GetIBRoute(Int32 routeID);
        OBRoute GetOBRoute(Int32 routeID);
        OBRouteAttempt GetOBRouteAttempt(Int32 attemptID);

        Printer GetPrinter(Int32 printerID);

        BlackListPub GetBLPub(Int64 blPubID);
        List<BlackListEntry> GetBLEntryList(Int64 blPubID);

        ExtProfile GetExtProfile(Int64 domainID);

        TrackCfg GetTrackConfig(Int64 trackCfgID);
        TrackDict GetTrackDictionary(Int32 trackDictID);
        TrackDictValue GetTrackDictionaryEntry(Int32 dictValueID);

        /// <summary>
        /// Returns plain strings rather than Domain objects for one blacklist publication id.
        /// </summary>
        List<string> GetDomainListSubsByBLPub(Int64 blpID);


        #endregion

        #region ITF Admin2 - Domain

        Domain GetDomain(Int64 domainID);
        /// <summary>
        /// A user group comes back as a User object, not as a separate group type.
        /// </summary>
        User GetUserGroup(Int64 usrGrpID);
        Template GetTemplate(Int64 templateID);

        #endregion

        #region ITF Admin3 - User

        List<UserConfig> GetUserConfigList(Int64 userID);
        User GetUser(Int64 userID);
        List<User> GetActiveUserListByDmnNotInGrp(Int64 domainID, Int64 usrGrpID);

        #endregion

        #region ITF Admin4 - Dsitribution

        Folder GetDmnDocFolder(Int32 folderID);
        FaxAgent GetFaxAgentByID(Int32 agentID);
        FaxChannel GetChannelByID(Int32 channelID);
        DialingRule GetDialingRuleByAgent(Int32 agentID);
        /// <summary>
        /// These are two separate int counts per agent, so callers that need both must make two
        /// calls.
        /// </summary>
        int GetUnlicensedPortCount(Int32 agentID);
        int GetTotalLicensedPort(Int32 agentID);
        List<FaxAgentGroup> GetAgentGroupList(Int32 agentID);

        #endregion

        #region ITF Admin - 90 Administration

        PurgeProfile GetPurgeProfile(Int64 domainID);
        SysSerial GetSystemSerial();

        #endregion

        #region ITF Admin 92 - System Information

        /// <summary>
        /// Each version getter takes no parameters and returns a string; the components are told
        /// apart only by method name.
        /// </summary>
        string GetDbVersion();
        string GetFXCBLVersionInfo();
        string GetFXCBPVersionInfo();
        string GetFXCDLVersionInfo();
        string GetFXCDLLibVersionInfo();
        string GetGARTEVIODocFactoryVersionInfo();
        string GetFXCEAExtSrcVersionInfo();
        string GetFXCEALDAPVersionInfo();
        string GetGARTEVIOEntityVersionInfo();
        string GetGARTEVIOExceptionVersionInfo();
        string GetGARTEVIOImgVersionInfo();
        string GetGARTEVIOLicVersionInfo();
        string GetGARTEVIOLogVersionInfo();
        string GetGARTEVIONetworkVersionInfo();
        string GetGARTEVIOSecureVersionInfo();
        string GetGARTEVIOUtilityVersionInfo();

        #endregion

        #region ITF Admin 93 - Monitoring

        /// <summary>
        /// Both log getters take a LogPosition in addition to the log id, and callers must supply
        /// both.
        /// </summary>
        ActionLog GetActionLog(Int64 logID, LogPosition logPosition);
        ErrorLog GetErrorLog(Int64 logID, LogPosition logPosition);

        #endregion

        #region ITF User 01 - User Message

        ContactAddress GetAddress(Int64 addrID);
        AddrBook GetDomainAddrBook(Int32 addrBookID);
        /// <summary>
        /// Takes a generic Int64 id plus a config key string and returns the value as a string,
        /// leaving any conversion to the caller.
        /// </summary>
        string GetConfigValue(Int64 id, string configID);
        string GetUserName(Int64 userID);

        #endregion

        #region ITF User 02 - Approval

        DelgProfile GetDelgProfile(Int32 profileID);
        /// <summary>
        /// Takes the same id and config key pair as GetConfigValue but returns a bool.
        /// </summary>
        bool GetUserPermission(Int64 userID, string configID);
        string GetUserDisplay(Int64 userID);
        Approval GetApproval(Int64 approvalReqID);

        #endregion

        #region ITF User 11 - Inbox

        List<TrackRec> GetTrackRecList(
            Int64 msgID);

        TrackRec GetTrackRec(Int64 trackRecID);
        /// <summary>
        /// The getDetails flag is passed along with the message id. The transaction and
        /// transmission getters below take their own ids, and the transmission getter also needs an
        /// address type id.
        /// </summary>
        MsgDetails GetMessage(Int64 msgID, bool getDetails);
        XsactDetails GetTransactDetails(Int64 xsactID);
        XmitDetails GetTransmitDetails(Int64 xmitID, Int32 addrTypeID);
        List<XsactDetails> GetTransactDetailsList(
            Int64 msgID);

        #endregion

        #region ITF User 51 - Send Msg

        UserPreference GetUserPreference(Int64 delegatorID, Int32 profileID);
        /// <summary>
        /// Combines the user message id with a resend flag and the delegator id.
        /// </summary>
        RFMessage GetRFMessage(Int64 userMsgID, bool resend, Int64 delegatorID);
        List<Document> GetSharedDocList();
        List<Document> GetDocListByFolder(int folderID);
        List<UserConfig> GetSendMsgSetting(Int64 delegatorID);

        #endregion

        #region ITF User 91 - Transaction Retrieval

        /// <summary>
        /// The four image getters return raw byte arrays keyed by a message or transaction id, and
        /// the return type carries no format information.
        /// </summary>
        byte[] GetMsgImage(Int64 msgID);
        byte[] GetXsactImage(Int64 xsactID);
        byte[] GetUnroutedImage(Int64 msgID);
        byte[] GetApprovalImage(Int64 msgID);

        #endregion

        #region Others

        /// <summary>
        /// The count is scoped by both a folder id and a delegator id.
        /// </summary>
        int GetNewMsgCount(Int32 folderID, Int64 delegatorID);
        List<User> GetActiveUsrListByDomain(Int64 domainID);

        /// <summary>
        /// Get list of internal user by passing user name in semicolon delimited string
        /// </summary>
        /// <param name="userList">semicolon delimited user name string</param>
        /// <returns>internal user list</returns>
        List<InternalUser> GetInternalUserList(string userList);
        PageCount GetPageCountInfo();
        bool IsMsgAccessible(Int64 msgID);
        /// <summary>
        /// forViewer defaults to false, so calls that pass only the message id get that value.
        /// </summary>
        Owner GetMsgOwner(Int64 msgID, bool forViewer = false);
        string GetDelegator(Int64 msgID);
        /// <summary>
        /// Returns the non-generic IDictionary, so keys and values come back as object and need
        /// casts.
        /// </summary>
        IDictionary GetBroadcastAddrBooks();

        #endregion

        #region ITF User 03 - Contact

        // Conctact Details
        Contact GetContact(long contactID);

        #endregion

        #region ITF User 04 - Outbound

        Document GetDocument(Int64 documentID);
        string GetCoverPageContent(Int64 documentID);
        byte[] GetDocumentImage(long documentID);
        byte[] GetRenderedDoc(long documentID);
        List<Document> GetImageListByFolder(Int32 folderID);
        List<Document> GetSharedImageList();

        // Send From PageSetter
        byte[] GetPDImage(string filePath);
        /// <summary>
        /// Takes a file path string instead of an id, like GetPDImage above it.
        /// </summary>
        ImageMetaInfo GetImageMetaInfo(string filePath);
        
        #endregion

        #region ITF User 06 - Preference

        // General Settings
        List<UserConfig> GetUserGeneralSetting();

        // Reset Credentials
        Contact GetUserContact();
        /// <summary>
        /// Takes a string and a double setting and returns a long; nothing in the signature ties it
        /// to a user or an id.
        /// </summary>
        long CheckResetExpiry(string input, double expSetting);

        #endregion

        #region ITF User 08 - Rerouting

        string GetDefaultUserRole(long domainID); // For message submission 
        bool AllowToUploadDoc(); // for upload document

        #endregion

        string GetUserTelco(); // retrieve user telco for contact informaton check

        /// <summary>
        /// Takes no arguments and returns the value as a bare int.
        /// </summary>
        int GetABEditMinReqUserRole();

        #endregion
    }
}
