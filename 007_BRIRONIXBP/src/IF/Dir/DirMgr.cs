/*
 * Declares the contracts that callers code against for administration, login, password handling,
 * an SDK surface and per-user actions. None of the members has a body here. IAdminManager and
 * IUserManager both extend IDirManager, so a class that implements either one must also supply
 * IDirManager's members. ILoginManager, IPwdManager and ISDKManager stand alone. Many operations
 * come in a single-item form and a list form, for example DeleteOBRoute(int) beside
 * DeleteOBRouteList(List<int>), and the list forms take bare ids rather than entities.
 */
using System.Collections.Generic;
using System.Data;

using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.AD;

namespace BRIRONIX.BP.IF.Dir
{
    /// <summary>
    /// Admin-level contract layered on IDirManager, so a reference of this type can be passed
    /// wherever IDirManager is expected. Its members cover domain settings, stores, routes,
    /// printers, blacklists, directory sync, tracking, dialing rules, users, groups, fax agents and
    /// channels, queued messages and logs.
    /// </summary>
    public interface IAdminManager : IDirManager
    {
        /// <summary>
        /// Has exactly the same parameter list as ApplyToAll on the next line, so a caller tells
        /// the two apart by name alone.
        /// </summary>
        void SaveSetting(DomainConfigType cfgType, List<DomainConfig> configList);
        void ApplyToAll(DomainConfigType cfgType, List<DomainConfig> configList);
        void SaveDocStore(DocStore docStore);
        void DeleteDocStore(int storageID);
        void DeleteDocStoreList(List<int> storageList);
        /// <summary>
        /// Returns an int, while SaveDocStore above returns nothing. The ids taken by
        /// DeleteEmailMap and DeleteEmailMapList are int as well.
        /// </summary>
        int SaveEmailMap(EmailMap emailMap);
        void DeleteEmailMap(int emailMapID);
        void DeleteEmailMapList(List<int> emailMapList);
        void SaveIBRoute(IBRoute route);
        void DeleteIBRoute(int routeID);
        void DeleteIBRouteList(List<int> routeList);
        void SaveOBRoute(OBRoute route);
        void DeleteOBRoute(int routeID);
        void DeleteOBRouteList(List<int> routeList);
        void SaveOBRouteAttempt(OBRouteAttempt attempt);
        /// <summary>
        /// moveCmd is a plain int, so this contract does not fix which values it accepts.
        /// SwapDmnCustomDialingRule and SwapAgentCustomDialingRule have the same (id, moveCmd)
        /// shape.
        /// </summary>
        void SwapOBRouteAttempt(int attemptID, int moveCmd);
        void DeleteOBRouteAttempt(int attemptID);
        void DeleteOBRouteAttemptList(List<int> attemptList);
        void SavePrinter(Printer printer);
        void DeletePrinter(int printerID);
        /// <summary>
        /// Unlike the void Save and Delete members around it, returns an int to the caller.
        /// </summary>
        int TestPrinting(Printer printer);
        void DeletePrinterList(List<int> printerList);
        /// <summary>
        /// Takes the publication and its entry list together in one call and returns a long. The
        /// Delete members below take int ids.
        /// </summary>
        long SaveBLPub(BlackListPub blPub, List<BlackListEntry> entryList);
        void DeleteBLPub(int bLPubID);
        void DeleteBLPubList(List<int> bLPubList);
        void SaveDirectorySync(ExtProfile extProfile);
        /// <summary>
        /// Takes provider, server and credentials as plain strings rather than the ExtProfile that
        /// the neighbouring sync members take.
        /// </summary>
        bool TestSyncAuthentication(string provider, string server, string userName, string password);
        ReadResult ReadDirectorySync(ExtProfile extProfile, string propToLoad, int sizeLimit);
        /// <summary>
        /// SimulateSync and FullExecution share one signature and both return a SyncResult.
        /// AutoExecution below returns void, so its caller gets no result object.
        /// </summary>
        SyncResult SimulateSync(ExtProfile extProfile);
        SyncResult FullExecution(ExtProfile extProfile);
        void AutoExecution(ExtProfile extProfile);
        /// <summary>
        /// Track configs use long ids here and in DeleteTrackConfigList, while dictionaries and
        /// dictionary entries below use int ids.
        /// </summary>
        long SaveTrackConfig(TrackCfg trackCfg);
        void DeleteTrackConfigList(List<long> trackCfgList);
        int SaveTrackDictionary(TrackDict trackDict);
        void DeleteTrackDictionaryList(List<int> trackDictList);
        int SaveTrackDictEntry(TrackDictValue dictValue);
        void DeleteTrackEntryList(List<int> list);
        /// <summary>
        /// Takes both the ids to subscribe and the ids to unsubscribe for one publication id in a
        /// single call.
        /// </summary>
        void BLSubscription(long blpID, List<long> subscribeList, List<long> unsubscribeList);
        void SaveDmnCustomDialingRule(DomainCustomRule customRule);
        /// <summary>
        /// Swap takes a moveCmd, while Move on the next line takes a target seq. Both address a
        /// rule by its int customID.
        /// </summary>
        void SwapDmnCustomDialingRule(int customID, int moveCmd);
        void MoveDmnCustomDialingRule(int customID, int seq);
        void DeleteDmnCustomDialingRule(int customID);
        /// <summary>
        /// Import takes the rules as a string, but Export on the next line returns byte[]. A caller
        /// moving rules from one to the other has to convert between the two types itself.
        /// </summary>
        void ImportDmnCustomDialingRule(long domainID, string importStr);
        byte[] ExportDmnCustomDialingRule(long domainID);
        void DeleteDmnCustomDialingRuleList(List<int> customList);
        /// <summary>
        /// To, cc and bcc are each one string here. IXporter.SendAdhocEmail takes them as
        /// List&lt;string&gt;.
        /// </summary>
        void TestSendEmail(long domainID, string senderEmail, string toEmail, string ccEmail, string bccEmail, int prioLevel, string subject, string emailBody);
        /// <summary>
        /// Domain ids are long throughout this group, and SaveDomain returns one.
        /// </summary>
        long SaveDomain(Domain domain);
        void RenameDomain(long domainID, string domainName);
        void MoveDomain(long domainID, long parentDomainID);
        void DeleteDomain(long domainID);
        void DeleteUserList(List<long> userList);
        void MoveUserList(List<long> userList, long domainID);
        /// <summary>
        /// Each of these setters takes only a list of user ids. The state it sets comes from the
        /// member name, not from a parameter.
        /// </summary>
        void SetUserListToActive(List<long> userList);
        void SetUserListToInactive(List<long> userList);
        void SetUserListToStandardUser(List<long> userList);
        void SetUserListToSuperUser(List<long> userList);
        void SetUserListToAdminUser(List<long> userList);
        void SetUserListToExtAuth(List<long> userList);
        void SetUserListToIntAuth(List<long> userList);
        /// <summary>
        /// List form of ResetUserPwd on the next line. Both apply a single newPwd to every id
        /// given.
        /// </summary>
        void ResetUserListPwd(List<long> userList, string newPwd);
        void ResetUserPwd(long userID, string newPwd);
        /// <summary>
        /// UserConfig is named by its full namespace, which keeps it apart from
        /// BRIRONIX.Entity.Sdk.UserConfig used by ISDKManager.UpdateUser.
        /// </summary>
        long SaveUser(User user, List<ContactAddress> addrList, List<BRIRONIX.Entity.Cfg.UserConfig> configList);
        /// <summary>
        /// A group is passed as a User entity, with its members given as a list of long ids.
        /// </summary>
        long SaveUserGroup(User group, List<long> entryList);
        void DeleteUserGroupList(List<long> userGrpList);
        void MoveUserGroupList(List<long> groupList, long domainID);
        int SaveDomainAddrBook(AddrBook addrBook);
        void DeleteDomainAddrBookList(List<int> addrBookList);
        void MoveDomainAddrBookList(List<int> addrBookList, long domainID);
        /// <summary>
        /// Folder is qualified with BRIRONIX.Entity.Doc, unlike the other entity types here, which
        /// resolve through the using directives.
        /// </summary>
        int SaveDocFolder(BRIRONIX.Entity.Doc.Folder folder);
        void DeleteDocFolderList(List<int> list);
        void MoveDocFolderList(List<int> list, long domainID);
        long SaveTemplate(Template template);
        void DeleteTemplateList(List<long> templateList);
        void MoveTemplateList(List<long> templateList, long domainID);
        void SaveFaxAgent(FaxAgent agent);
        void DeleteFaxAgent(int agentID);
        void UpdateChannelListPermission(List<FaxChannel> channelList);
        /// <summary>
        /// applyAll is the only input besides the channel itself.
        /// </summary>
        void UpdateChannelConfig(FaxChannel channel, bool applyAll);
        void SaveDialingRule(DialingRule dialingRule);
        void SaveAgentCustomDialingRule(AgentCustomRule customRule);
        void SwapAgentCustomDialingRule(int customRuleID, int moveCmd);
        void MoveAgentCustomDialingRule(int customRuleID, int seq);
        void DeleteAgentCustomDialingRule(int customRuleID);
        void DeleteAgentCustomDialingRuleList(List<int> customRuleList);
        void ImportAgentCustomDialingRule(int agentID, string importStr);
        byte[] ExportAgentCustomDialingRule(int agentID);
        void SaveChannelGrp(FaxChannelGroup channelGrp, List<int> channelList);
        void DeleteChannelGrp(int channelGrpID);
        void DeleteChannelGrpList(List<int> channelGrpList);
        /// <summary>
        /// Takes LicChannel entities rather than ids, unlike the other list members.
        /// </summary>
        void AssignLicChannelList(List<LicChannel> channelList);
        /// <summary>
        /// Each queue action from here to ResetSchMessage takes transmission ids plus one
        /// addrTypeID that covers the whole list. Only CancelMessage returns a value, a
        /// List&lt;string&gt;.
        /// </summary>
        void PauseMessage(List<long> xmitList, int addrTypeID);
        void ResumeMessage(List<long> xmitList, int addrTypeID);
        List<string> CancelMessage(List<long> xmitList, int addrTypeID);
        void PurgeMessage(List<long> xmitList, int addrTypeID);
        /// <summary>
        /// The Q variants take a withForce flag, while RescheduleSchMessage and ResetSchMessage do
        /// not.
        /// </summary>
        void RescheduleQMessage(List<long> xmitList, int addrTypeID, bool withForce);
        void ResetQMessage(List<long> xmitList, int addrTypeID, bool withForce);
        void RescheduleSchMessage(List<long> xmitList, int addrTypeID);
        void ResetSchMessage(List<long> xmitList, int addrTypeID);
        void CreateAgentGroup(int agentID, List<int> agentList);
        /// <summary>
        /// Uti is not among the imported namespaces, so ImportUser is written with its full name.
        /// The result comes back as an untyped DataTable.
        /// </summary>
        DataTable ImportUser(BRIRONIX.Entity.Uti.ImportUser importInfo);
        void SaveActionLog(ActionLog log);
        void DeleteActionLog(long logID);
        void DeleteActionLogList(List<long> logList);
        /// <summary>
        /// Takes no arguments, unlike the id and list forms above it.
        /// </summary>
        void DeleteAllActionLog();
        void SavePurgeProfile(PurgeProfile profile);
        /// <summary>
        /// Same parameter as SavePurgeProfile, so a caller picks between them by name alone.
        /// </summary>
        void ApplyAllPurgeProfile(PurgeProfile profile);
        void DeleteErrorLog(long logID);
        void DeleteErrorLogList(List<long> logList);
        void DeleteAllErrorLog();
    }

    /// <summary>
    /// UserID, UserName and AllowAutoLogin are get-only, so they can't be assigned through this
    /// interface. Login reports only a bool. GetLoggedUser looks a user up by name, while Logoff
    /// takes the numeric id.
    /// </summary>
    public interface ILoginManager
    {
        long UserID { get; }
        string UserName { get; }
        bool AllowAutoLogin { get; }
        bool Login(string userName, string password);
        LoggedUser GetLoggedUser(string username);
        void Logoff(long userID);
    }

    /// <summary>
    /// RetrievePwd works from a username, while ResetPassword takes a numeric id. ResetPassword has
    /// the same parameters as IAdminManager.ResetUserPwd.
    /// </summary>
    public interface IPwdManager
    {
        bool RetrievePwd(string username);
        void ResetPassword(long userID, string newPwd);
    }

    /// <summary>
    /// Uses arrays and strings rather than the List and entity types of the other contracts here.
    /// Many of its queries return string or string[]. AuthenticatedUID is get-only, and
    /// AuthenticateUser returns a long.
    /// </summary>
    public interface ISDKManager
    {
        long AuthenticatedUID { get; }
        long AuthenticateUser(string userName, string password);
        /// <summary>
        /// Takes documents, recipients, trackings and preset agents as arrays of Sdk entity types.
        /// </summary>
        OBMsgCreated SendMessage(string senderName, string senderCompName, string subject, string note, string billingCode, int priority, string scheduleDate, bool isOnHold, bool mss, bool msf, bool msb, bool useDefaultNotify, bool useDefaultCP, BRIRONIX.Entity.Sdk.MsgDocument[] documents, BRIRONIX.Entity.Sdk.MsgRecipient[] recipients, BRIRONIX.Entity.Sdk.MsgTracking[] trackings, string delegatorUsn, BRIRONIX.Entity.Sdk.PresetAgent[] presetAgents, bool byPassRender);
        /// <summary>
        /// This overload puts scheduleDate (string) before priority (int), the reverse of the
        /// overload above. Overload resolution depends on these argument types. Each recipient,
        /// document, tracking and preset field comes as its own array, and the contract does not
        /// tie their lengths together.
        /// </summary>
        OBMsgCreated SendMessage(string senderName, string senderCompName, string subject, string note, string billingCode, string scheduleDate, int priority, bool isOnHold, bool mss, bool msf, bool msb, bool useDefaultNotify, bool useDefaultCP, string[] trackLabel, string[] trackValue, string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn, string[] documentName, string[] documentPath, object[] documentBytes, bool[] documentIsMerge, int[] agentID, int[] presetType, int[] presetValue, bool byPassRender);
        /// <summary>
        /// Same parameter list as the array-based SendMessage, with a leading userName.
        /// </summary>
        OBMsgCreated DelegateMessage(string userName, string senderName, string senderCompName, string subject, string note, string billingCode, string scheduleDate, int priority, bool isOnHold, bool mss, bool msf, bool msb, bool useDefaultNotify, bool useDefaultCP, string[] trackLabel, string[] trackValue, string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn, string[] documentName, string[] documentPath, object[] documentBytes, bool[] documentIsMerge, int[] agentID, int[] presetType, int[] presetValue, bool byPassRender);
        /// <summary>
        /// One id with an isMsg flag, a delivery number, a download type string, a start page index
        /// and pages to exclude.
        /// </summary>
        byte[] DownloadMessage(long id, bool isMsg, int deliveryNum, string downloadType, int startPageIndex, int[] excludedPageList);
        string GetMessageDetails(long msgID);
        string GetMessageStatus(long msgID);
        bool IsMessageDeleted(long msgID);
        string PerformMsgAction(int actionID, long msgID, string[] usnList);
        /// <summary>
        /// isRead is an int rather than a bool, and both dates are passed as strings.
        /// </summary>
        string[] GetMessageList(string folder, int isRead, string startDate, string endDate, bool sortDesc, int maxResults, int downloadOption);
        void MarkMessage(long msgID, int markAsType);
        bool IsMessageRead(long msgID);
        string[] GetMsgFolders();
        BRIRONIX.Entity.Sdk.MsgTracking[] GetTrackRecords(long msgID);
        void UpdateTrackRecord(long msgID, long trackID, string trackValue);
        void MoveMessage(long msgID, string folderName);
        int CreateAddrBook(string addrBookName);
        void UpdateAddrBook(int addrBookID, string addrBookName);
        void DeleteAddrBook(int addrBookID);
        string[] GetAddressBookList();
        long CreateContact(int addrBookID, string displayName, string firstName, string middleName, string lastName, string compName, BRIRONIX.Entity.Sdk.AddressType preferAddressType, int visibility, string description, bool notifyOnFailed, bool notifyOnSuccess, List<BRIRONIX.Entity.Sdk.AddressDetail> addressList);
        void UpdateContact(long contactID, string displayName, string firstName, string middleName, string lastName, string compName, BRIRONIX.Entity.Sdk.AddressType preferAddressType, int visibility, string description, bool notifyOnFailed, bool notifyOnSuccess, List<BRIRONIX.Entity.Sdk.AddressDetail> addressList);
        void MoveContact(List<long> contactList, int newAddrBookID);
        void DeleteContact(long contactID);
        string[] GetContactList(int addrBookID);
        string GetContactDetails(long contactID);
        string[] GetCoverPageList();
        /// <summary>
        /// This overload takes preferAddrType as an int with separate email, fax and rawFax
        /// strings. The next overload takes an AddressType and an AddressDetail array instead.
        /// </summary>
        long CreateUser(string domainName, string userName, string password, int roleID, bool isExternalAuth, bool isActive, string displayName, string firstName, string middleName, string lastName, string companyName, int preferAddrType, string email, string fax, string rawFax, bool NOR, bool NOS, string desc, string callerID, string csid);
        long CreateUser(string domainName, string userName, string password, int roleID, bool isExternalAuth, bool isActive, string displayName, string firstName, string middleName, string lastName, string companyName, BRIRONIX.Entity.Sdk.AddressType preferAddrType, string desc, BRIRONIX.Entity.Sdk.AddressDetail[] addressList, string callerID, string csid);
        /// <summary>
        /// Takes preferAddrType as an int, like the first CreateUser overload, and Sdk UserConfig
        /// entries for config.
        /// </summary>
        void UpdateUser(long userID, int role, bool isExternalAuth, bool isActive, string displayName, string firstName, string middleName, string lastName, string companyName, int preferAddrType, string desc, BRIRONIX.Entity.Sdk.AddressDetail[] addressList, BRIRONIX.Entity.Sdk.UserConfig[] config);
        void DeleteUser(long userID);
        void SetUserActive(long userID, bool setToActive);
        /// <summary>
        /// Returns a bool for the whole list, while SetUserActive above returns void.
        /// </summary>
        bool SetUserListActive(long[] userIDList, bool setToActive);
        string[] GetUserList(string domain);
        string GetUserDetails(string user, bool isID);
        void CreateIBRouteRule(string forwardedUserName, int condition1, string conditionExp1, bool isAndOperator, int condition2, string conditionExp2, bool isActive, int priority);
        string SearchIBRouteRules(string input);
        void DisabledIBRouteRule(int routeID);
        string[] GetDomainList();
        string GetUserFaxSetting(string user);
    }

    /// <summary>
    /// Per-user contract on top of IDirManager. DelegatorID and DelgProfileID are set-only, so
    /// callers can assign them but can't read them back through this interface.
    /// </summary>
    public interface IUserManager : IDirManager
    {
        long DelegatorID { set; }
        int DelgProfileID { set; }
        /// <summary>
        /// The Send members up to SendWebMessage each return an OBMsgCreated. BroadcastMessage
        /// returns void and adds a sendAsOne flag.
        /// </summary>
        OBMsgCreated SendPDMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList, List<TrackRec> trackList);
        OBMsgCreated SendSDKMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList, List<TrackRec> trackList, bool byPassRender);
        OBMsgCreated SendGatewayMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList, List<TrackRec> trackList);
        /// <summary>
        /// Adds a SendType to the common message, document, recipient and track lists.
        /// </summary>
        OBMsgCreated SendWebMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList, List<TrackRec> trackList, SendType sendType);
        void BroadcastMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList, List<TrackRec> trackList, bool sendAsOne);
        /// <summary>
        /// Moving, trashing and marking take Owner entries, while printing and approval below take
        /// plain long ids.
        /// </summary>
        void MoveMsgListToFolder(List<Owner> msgList, int folderID);
        void MoveMsgListToTrash(List<Owner> msgList);
        /// <summary>
        /// Unlike PrintMsgLocal, the list form has no deselectPages. Local printing returns bytes,
        /// and network printing returns an int.
        /// </summary>
        byte[] PrintMsgListLocal(List<long> msgList, DownloadFileType fileType, bool skipBrokenPage);
        int PrintMsgListNetwork(List<long> msgList, int printerID, string pageSize, bool printBanner);
        void ApproveMsgList(List<long> approvalList);
        void DisapproveMsgList(List<long> approvalList);
        void MarkMsgListAsRead(List<Owner> msgList);
        void MarkMsgListAsUnread(List<Owner> msgList);
        void DeleteMsgPermanently(Owner msg);
        void DeleteMsg(Owner msg);
        void ForwardMsgToUser(Owner msg, List<long> userList);
        /// <summary>
        /// deselectPages lists the pages to leave out. SaveMsgFile and the Xsact members reuse the
        /// same parameter shape.
        /// </summary>
        byte[] PrintMsgLocal(long msgID, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage);
        byte[] SaveMsgFile(long msgID, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage);
        int PrintMsgNetwork(long msgID, int printerID, string pageSize, bool printBanner, List<int> deselectPages);
        List<string> CancelMsg(Owner msg);
        void PauseMsg(Owner msg);
        void ResumeMsg(Owner msg);
        void RetryFailedMsg(Owner msg);
        void AssignMsg(Owner msg, List<long> userList);
        void ApproveMsg(long appReqID, string reply);
        void DisapproveMsg(long appReqID, string reply);
        void SaveMsgTrackRec(long msgID, List<TrackRec> trackList);
        void MoveMsgToTrash(Owner msg);
        void MarkMsgAsRead(Owner msg);
        void MarkMsgAsUnread(Owner msg);
        void RetryMsgFailedNotify(Owner msg);
        /// <summary>
        /// The Xsact members mirror the Msg ones but address the item by a long xsactID instead of
        /// an Owner.
        /// </summary>
        byte[] PrintXsactLocal(long xsactID, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage);
        byte[] SaveXsactFile(long xsactID, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage);
        int PrintXsactNetwork(long xsactID, int printerID, string pageSize, bool printBanner, List<int> deselectPages);
        List<string> CancelXsact(long xsactID);
        void PauseXsact(long xsactID);
        void ResumeXsact(long xsactID);
        void RetryFailedXsact(long xsactID);
        /// <summary>
        /// Same signature as RetryFailedNotify on the next line, so the two differ only by name.
        /// </summary>
        void RetryXsactFailedNotify(long xsactID);
        void RetryFailedNotify(long xsactID);
        /// <summary>
        /// Returns an int. The new folder is placed under parentFolderID.
        /// </summary>
        int CreatePersonalFolder(string folderName, int parentFolderID);
        void RenamePersonalFolder(int folderID, string folderName);
        void DeletePersonalFolder(int folderID);
        int CreateAddrBook(string addrBookName);
        void RenameAddrBook(int addrBookID, string addrBookName);
        void DeleteAddrBook(int addrBookID);
        void EditDomainAddrBook(AddrBook addrBook);
        int CreateDocFolder(string folderName);
        void RenameDocFolder(int folderID, string folderName);
        void DeleteDocFolder(int folderID);
        /// <summary>
        /// Takes a Contact with its addresses and returns void, unlike IAdminManager.SaveUser,
        /// which takes a User and returns a long.
        /// </summary>
        void SaveUser(Contact userContact, List<ContactAddress> addrList);
        /// <summary>
        /// Requires the current password alongside the new one, unlike ResetPassword and
        /// ResetUserPwd.
        /// </summary>
        void SaveNewPassword(string currentPwd, string newPwd);
        string UploadPDDoc(byte[] fileBytes, string fileName);
    }
}
