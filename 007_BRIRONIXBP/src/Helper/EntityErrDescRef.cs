/*
 * Gathers the program's fixed text into two static classes of string constants. ErrorDescRef holds
 * user-facing error and failure messages, grouped by feature area. RawComponentRef holds camelCase
 * identifiers, grouped by delivery channel. Neither class has state, methods or instances, so
 * there is no call order to keep; the constants are read directly. Being const, every value is
 * fixed at compile time and copied into each place that uses it, and being internal, only this
 * assembly can reach them.
 */
using System.Linq;

namespace BRIRONIX.BP.Helper
{
    #region Internal use
    /// <summary>
    /// Holds only constants, so as a static class it can't be instantiated or inherited and carries
    /// no runtime state. Regions are editor folding only and do not scope names, so every member
    /// name must be unique across the whole class whatever region it sits in. Because the members
    /// are const, they may also serve as switch case labels and attribute arguments.
    /// </summary>
    internal static class ErrorDescRef
    {
        #region Login
        /// <summary>
        /// The two login texts differ only in scope: the first names both username and password,
        /// the second names only the username.
        /// </summary>
        public const string LoginInvalid = "Invalid username and password!";
        public const string LoginInvalidUsn = "Invalid username!";
        #endregion
        #region user
        /// <summary>
        /// Permission refusals: these state that the user may not do something, rather than that an
        /// attempted operation failed, so none of them starts with 'Failed to'.
        /// </summary>
        public const string UserPermInactive = "User is inactive!";
        public const string UserPermDelPermanent = "User not allow to delete permanently!";
        public const string UserPermSend = "User has no permission to send!";
        public const string UserPermEditAB = "User not allow to edit domain address book!";
        #endregion
        #region Line route
        /// <summary>
        /// These two report empty input, not a failure, and both use '(s)' so one text fits one
        /// recipient or document as well as many.
        /// </summary>
        public const string MsgNoRecp = "No recipient(s) added!";
        public const string MsgNoDoc = "No document(s) added!";
        /// <summary>
        /// From here the line route texts start with 'Failed to', so each tells what was attempted
        /// but carries no cause.
        /// </summary>
        public const string MsgSend = "Failed to send message!";
        public const string MsgBroadcast = "Failed to send broadcast message(s)!";
        public const string MsgRecv = "Failed to receive message!";
        public const string MsgWFRendering = "Failed to update wf rendering!";
        public const string MsgSendApprReq = "Failed to send approval request!";
        /// <summary>
        /// The outbound-result pair is split by where the result came from: the fax agent, or any
        /// other address type.
        /// </summary>
        public const string MsgOBResultFA = "Failed to update outbound result returned by fax agent!";
        public const string MsgOBResultOth = "Failed to update outbound result returned by other address types!";
        public const string MsgPickJob = "Failed to pick job from rendering!";
        public const string MsgDropJob = "Failed to drop job to rendering!";
        /// <summary>
        /// Begins with 'Failed' instead of the Msg prefix its neighbours carry; only the name is
        /// referenced in code, so its place in this region has no effect.
        /// </summary>
        public const string FailedRenderList = "Failed to retrieve list of rendering failed!";
        /// <summary>
        /// Constants ending in List cover an action on a list of messages. Most have a
        /// single-message counterpart below, for example MsgActDelList here and MsgActDel further
        /// down. Move, Trash and Resend have list forms only.
        /// </summary>
        public const string MsgActMoveList = "Failed to move list of messages to other folder!";
        public const string MsgActTrashList = "Failed to move list of messages to trash!";
        public const string MsgActDelPermList = "Failed to delete list of messages permanently!";
        public const string MsgActDelList = "Failed to delete list of messages!";
        public const string MsgActFwdUsrList = "Failed to forward list of messages to internal users!";
        public const string MsgActPrintLocalList = "Failed to print list of messages locally!";
        public const string MsgActPrintNetworkList = "Failed to print list of messages to network printer!";
        public const string MsgActCancelList = "Failed to cancel list of messages!";
        public const string MsgActPauseList = "Failed to Pause list of messages!";
        public const string MsgActResumeList = "Failed to resume list of messages!";
        public const string MsgActResendList = "Failed to resend list of messages!";
        /// <summary>
        /// Covers retrying messages whose delivery failed; the List text after MarkListUnread
        /// covers messages whose notification failed instead.
        /// </summary>
        public const string MsgActRetryList = "Failed to retry list of failed messages!";
        public const string MsgActAssignList = "Failed to assign list of messages!";
        public const string MsgActApproveList = "Failed to approve list of messages!";
        public const string MsgActDisapproveList = "Failed to disapprove list of messages!";
        public const string MsgActMarkListRead = "Failed to mark list of messages as read!";
        public const string MsgActMarkListUnread = "Failed to mark list of messages as unread!";
        public const string MsgActRetryListFailedNotify = "Failed to retry list of messages that have failed notification!";
        /// <summary>
        /// Reports an invalid printer ID given as input, not a failed action like the texts around
        /// it.
        /// </summary>
        public const string MsgActInvalidPrinter = "Invalid printer ID!";
        /// <summary>
        /// Single-message counterparts of the List texts above; the wording drops 'list of' and
        /// puts 'message' in the singular.
        /// </summary>
        public const string MsgActDelPerm = "Failed to delete message permanently!";
        public const string MsgActDel = "Failed to delete message!";
        public const string MsgActFwdUsr = "Failed to forward message to internal users!";
        public const string MsgActPrintLocal = "Failed to print message locally!";
        public const string MsgActPrintNetwork = "Failed to print message to network printer!";
        public const string MsgActCancel = "Failed to cancel message!";
        /// <summary>
        /// Same text as PauseMessage in the queue region, so from the text alone a caller can't
        /// tell which of the two constants was used.
        /// </summary>
        public const string MsgActPause = "Failed to pause message!";
        public const string MsgActResume = "Failed to resume message!";
        public const string MsgActRetry = "Failed to retry message!";
        public const string MsgActAssign = "Failed to assign message!";
        public const string MsgActApprove = "Failed to approve message!";
        public const string MsgActDisapprove = "Failed to disapprove message!";
        public const string MsgActSaveFile = "Failed to save message!";
        /// <summary>
        /// Creating and updating a message's track record have separate texts, so the create step
        /// and the update step can be reported apart.
        /// </summary>
        public const string MsgActTrackRecCr = "Failed to create message's track record!";
        public const string MsgActTrackRecUp = "Failed to update message's track record!";
        public const string MsgActMarkRead = "Failed to mark message as read!";
        public const string MsgActMarkUnread = "Failed to mark message as unread!";
        public const string MsgActRetryMsgFailedNotify = "Failed to retry message that has failed notification!";

        /// <summary>
        /// Transaction texts cover print (local and network), cancel, pause, resume, retry and
        /// save, with no list forms.
        /// </summary>
        public const string XsactActPrintLocal = "Failed to print transaction locally!";
        public const string XsactActPrintNetwork = "Failed to print transaction to network printer!";
        public const string XsactActCancel = "Failed to cancel transaction!";
        public const string XsactActPause = "Failed to pause transaction!";
        public const string XsactActResume = "Failed to resume transaction!";
        public const string XsactActRetry = "Failed to retry failed transaction!";
        public const string XsactActSaveFile = "Failed to save transaction file!";
        /// <summary>
        /// Two retry texts: this one for a transaction whose notifications failed, the next for a
        /// single failed notification.
        /// </summary>
        public const string XsactActXsactRetryNotify = "Failed to retry transaction that has failed notifications!";
        public const string XsactActRetryNotify = "Failed to retry failed notification!";
        #endregion
        #region client personal folder
        /// <summary>
        /// Personal folder, personal address book and document folder each get the same create,
        /// rename and delete trio; only the noun in the text changes.
        /// </summary>
        public const string PFolderCr = "Failed to create new personal folder!";
        public const string PFolderRename = "Failed to rename personal folder!";
        public const string PFolderDel = "Failed to delete personal folder!";
        #endregion
        #region client personal address book
        public const string AddrBookCr = "Failed to create new address book!";
        public const string AddrBookRename = "Failed to rename address book!";
        public const string AddrBookDel = "Failed to delete address book!";
        #endregion
        #region client document folder
        public const string DFolderCr = "Failed to create new document folder!";
        public const string DFolderRename = "Failed to rename document folder!";
        public const string DFolderDel = "Failed to delete document folder!";
        #endregion
        #region client document
        /// <summary>
        /// Document texts add update, list delete, list move and upload. DocStorage is the one text
        /// in this group that does not start with 'Failed to'.
        /// </summary>
        public const string DocCr = "Failed to create new document!";
        public const string DocUp = "Failed to update document!";
        public const string DocDelList = "Failed to delete list of documents!";
        public const string DocMoveList = "Failed to move list of documents!";
        public const string DocUpload = "Failed to upload document to server!";
        public const string DocStorage = "Storage for uploading document is setup!";
        #endregion
        #region user profile
        /// <summary>
        /// Profile and password updates have separate texts, so a failed password change is not
        /// reported as a general profile failure.
        /// </summary>
        public const string UserProUp = "Failed to update user profile!";
        public const string UserPwdUp = "Failed to update user password!";
        #endregion
        #region admin common
        /// <summary>
        /// One text reports an invalid admin role, the other a role that is not an admin role at
        /// all.
        /// </summary>
        public const string InvalidAdmin = "Invalid admin role!";
        public const string NonAdminRole = "Non admin role!";
        #endregion
        #region admin server setting
        /// <summary>
        /// Save texts for single admin settings. Six of the seven have an ApplyAll counterpart
        /// further down; the raw dialing rules save has none.
        /// </summary>
        public const string SaveServerSetting = "Failed to save Server Setting!";
        #endregion
        #region admin domain setting
        public const string SaveDomainSetting = "Failed to save Domain Setting!";
        #endregion
        #region admin domain permission
        public const string SaveDomainPermission = "Failed to save Domain Permission!";
        #endregion
        #region admin user permission
        public const string SaveUserPermission = "Failed to save User Permission!";
        #endregion
        #region admin fax setting
        public const string SaveFaxSetting = "Failed to save Fax Setting!";
        #endregion
        #region admin smtp relay setting
        public const string SaveSMTPRelay = "Failed to save SMTP Relay Setting!";
        #endregion
        #region admin domain custom rule 
        /// <summary>
        /// The text speaks of raw fax dialing rules while the name says DomainCustomRule; code uses
        /// the name, users see the text.
        /// </summary>
        public const string SaveDomainCustomRule = "Failed to save raw fax dialing rules!";
        #endregion
        #region admin apply all setting
        /// <summary>
        /// One apply-all text per setting saved above, except the raw dialing rules; each names its
        /// setting after 'apply all on'.
        /// </summary>
        public const string ApplyAllServerSetting = "Failed to apply all on Server Setting!";
        public const string ApplyAllDomainSetting = "Failed to apply all on Domain Setting!";
        public const string ApplyAllDomainPermission = "Failed to apply all on Domain Permission!";
        public const string ApplyAllUserPermission = "Failed to apply all on User Permission!";
        public const string ApplyAllFaxSetting = "Failed to apply all on Fax Setting!";
        public const string ApplyAllSMTPRelay = "Failed to apply all on SMTP Relay Setting!";
        #endregion

        #region admin delivery common
        /// <summary>
        /// Most admin entity regions from here repeat a four-text set: Cr, Up, Del and DelList,
        /// whose texts cover create, update, delete one, and delete a list.
        /// </summary>
        public const string DocStoreCr = "Failed to create new document store!";
        public const string DocStoreUp = "Failed to update document store!";
        public const string DocStoreDel = "Failed to delete document store!";
        public const string DocStoreDelList = "Failed to delete list of document stores!";
        #endregion
        #region admin email map
        public const string EmailMapCr = "Failed to create new email mapping!";
        public const string EmailMapUp = "Failed to update email mapping!";
        public const string EmailMapDel = "Failed to delete email mapping!";
        public const string EmailMapDelList = "Failed to delete list of email mappings!";
        #endregion
        #region admin inbound route
        public const string IBRouteCr = "Failed to create new inbound route!";
        public const string IBRouteUp = "Failed to update inbound route!";
        public const string IBRouteDel = "Failed to delete inbound route!";
        public const string IBRouteDelList = "Failed to delete list of inbound routes!";
        /// <summary>
        /// A duplicate check rather than a failure: it reports that an inbound route with the same
        /// routing info already exists.
        /// </summary>
        public const string IBRouteDup = "Inbound route with similiar routing info already exist in server!";
        #endregion
        #region admin addr route
        public const string OBRouteCr = "Failed to create new outbound route!";
        public const string OBRouteUp = "Failed to update outbound route!";
        public const string OBRouteDel = "Failed to delete outbound route!";
        public const string OBRouteDelList = "Failed to delete list of outbound routes!";
        #endregion
        #region admin addr route attempt
        /// <summary>
        /// Route attempts add a Swap text to the four-text set. DomainCDRSwap and FaxAgentCDRSwap
        /// further down are the only other Swap texts.
        /// </summary>
        public const string OBRouteAttemptCr = "Failed to create new outbound route attempt!";
        public const string OBRouteAttemptUp = "Failed to update outbound route attempt!";
        public const string OBRouteAttemptDel = "Failed to delete outbound route attempt!";
        public const string OBRouteAttemptDelList = "Failed to delete list of outbound route attempts!";
        public const string OBRouteAttemptSwap = "Failed to swap outbound route attempt!";
        #endregion
        #region admin printer
        public const string PrinterCr = "Failed to create new printer!";
        public const string PrinterUp = "Failed to update printer!";
        public const string PrinterDel = "Failed to delete printer!";
        public const string PrinterDelList = "Failed to delete list of printers!";
        /// <summary>
        /// A test print has its own text, apart from the create, update and delete texts above.
        /// </summary>
        public const string PrinterTest = "Failed to test printing!";
        #endregion
        #region admin black list publication 
        public const string BLPubCr = "Failed to create new blacklist publication!";
        public const string BLPubUp = "Failed to update blacklist publication!";
        public const string BLPubDel = "Failed to delete blacklist publication!";
        public const string BLPubDelList = "Failed to delete list of blacklist publications!";
        #endregion
        #region admin black list entry 
        /// <summary>
        /// Blacklist entries and subscriptions have create and delete texts only, with no update
        /// text for either.
        /// </summary>
        public const string BLEntryCr = "Failed to create new blacklist entry!";
        public const string BLEntryDel = "Failed to delete blacklist entry!";
        #endregion
        #region admin black list sub
        public const string BLSubCr = "Failed to create black list subscriptions!";
        public const string BLSubDel = "Failed to delete black list subscriptions!";
        #endregion
        #region admin directory sync profile 
        /// <summary>
        /// Directory sync profiles have create and update texts plus four operations:
        /// authentication test, read, simulation and full sync. DirSyncTest has the same text as
        /// DmnAddrBookTest further down.
        /// </summary>
        public const string DirSyncCr = "Failed to create new directory sync profile!";
        public const string DirSyncUp = "Failed to update directory sync profile!";
        public const string DirSyncTest = "Failed to test authentication!";
        public const string DirSyncRead = "Failed to read directory sync!";
        public const string DirSyncSimulate = "Failed to sync simulation!";
        public const string DirSyncFull = "Failed to execute full sync!";
        #endregion
        #region admin track config
        /// <summary>
        /// Track config, track dictionary and track dictionary value each carry the full four-text
        /// set.
        /// </summary>
        public const string TrackCfgCr = "Failed to create new track config!";
        public const string TrackCfgUp = "Failed to update track config!";
        public const string TrackCfgDel = "Failed to delete track config!";
        public const string TrackCfgDelList = "Failed to delete list of track configs!";
        #endregion   
        #region admin track dictionary
        public const string TrackDictCr = "Failed to create new track dictionary!";
        public const string TrackDictUp = "Failed to update track dictionary!";
        public const string TrackDictDel = "Failed to delete track dictionary!";
        public const string TrackDictDelList = "Failed to delete list of track dictionaries!";
        #endregion
        #region admin track dictionary value
        public const string TrackDictValCr = "Failed to create new track dictionary value!";
        public const string TrackDictValUp = "Failed to update track dictionary value!";
        public const string TrackDictValDel = "Failed to delete track dictionary value!";
        public const string TrackDictValDelList = "Failed to delete list of track dictionary values!";
        #endregion
        #region admin domain custom dialing rule
        /// <summary>
        /// Domain dialing rules add move, swap, import and export to create, update and delete,
        /// seven in all. The fax agent set below has the same seven plus a list delete.
        /// </summary>
        public const string DomainCDRCr = "Failed to create new domain custom dialing rule!";
        public const string DomainCDRUp = "Failed to update domain custom dialing rule!";
        public const string DomainCDRDel = "Failed to delete domain custom dialing rule!";
        public const string DomainCDRMove = "Failed to move domain custom dialing rule!";
        public const string DomainCDRSwap = "Failed to swap domain custom dialing rule!";
        public const string DomainCDRImport = "Failed to import domain custom dialing rule!";
        public const string DomainCDRExport = "Failed to export domain custom dialing rule!";
        #endregion
        #region admin smtp relay setting
        /// <summary>
        /// Shares its region label with the save text above, but regions do not affect compilation.
        /// Test and TestErr split a send test that reported failure from an error raised during the
        /// test. NoSMTPServer covers the case where no relay server is set up.
        /// </summary>
        public const string SMTPRelayTest = "Failed to test send email!";
        public const string SMTPRelayTestErr = "Error occurred during test send email!";
        public const string NoSMTPServer = "No SMTP relay server is setup!";
        #endregion
        #region admin domain
        /// <summary>
        /// DomainInvalid reports a bad domain ID, while InvalidDomain in the common region reports
        /// a bad domain name.
        /// </summary>
        public const string DomainCr = "Failed to create new domain!";
        public const string DomainUp = "Failed to update domain!";
        public const string DomainDel = "Failed delete domain!";
        public const string DomainRename = "Failed to rename domain!";
        public const string DomainMove = "Failed to move domain!";
        public const string DomainInvalid = "Invalid domain ID!";
        #endregion
        #region admin user
        /// <summary>
        /// Among the bulk user actions below, which change state, role and authentication type,
        /// only password reset also has a single-user text, UserResetPwd.
        /// </summary>
        public const string UserCr = "Failed to create new user!";
        public const string UserUp = "Failed to update user!";
        public const string UserDelList = "Failed delete list of users!";
        public const string UserMoveList = "Failed move list of users!";
        public const string UserListSetActive = "Failed set list of users to active!";
        public const string UserListSetInactive = "Failed set list of users to inactive!";
        public const string UserListSetStd = "Failed set list of users to standard user!";
        public const string UserListSetSuper = "Failed set list of users to super user!";
        public const string UserListSetAdmin = "Failed set list of users to administrator!";
        public const string UserListSetExtAuth = "Failed set list of users to external authentication!";
        public const string UserListSetIntAuth = "Failed set list of users to internal authentication!";
        public const string UserListResetPwd = "Failed reset list of users password!";
        public const string UserResetPwd = "Failed reset user password!";
        public const string UserImport = "Failed to import users!";
        /// <summary>
        /// Composite format string with {0} used twice. string.Format(UserPriNotSet, "fax") fills
        /// both places from one argument and gives 'Your prefered address is set to fax. Please
        /// create/select a fax to be primary.' Calling Format with no argument throws
        /// FormatException.
        /// </summary>
        public const string UserPriNotSet = "Your prefered address is set to {0}. Please create/select a {0} to be primary.";
        #endregion
        #region admin user group
        /// <summary>
        /// Group entry create and delete texts cover membership changes. UserGrpNotFound reports a
        /// failed lookup rather than a failed operation.
        /// </summary>
        public const string UserGrpCr = "Failed to create new user group!";
        public const string UserGrpUp = "Failed to update user group!";
        public const string UserGrpDelList = "Failed to delete list of user group!";
        public const string UserGrpMoveList = "Failed to move list of user group!";
        public const string UserGrpEntryCr = "Failed to create new user group entry!";
        public const string UserGrpEntryDel = "Failed to remove user group entry!";
        public const string UserGrpNotFound = "User group not found!";
        #endregion
        #region admin domain address book
        /// <summary>
        /// Domain address book create and list texts are here. Its update, test, read and
        /// not-supported texts are in the Domain Address Book region further down, but in the same
        /// class.
        /// </summary>
        public const string DmnAddrBookCr = "Failed to create new domain address book!";
        public const string DmnAddrBookDelList = "Failed to delete list of domain address books!";
        public const string DmnAddrBookMoveList = "Failed to move list of domain address books!";
        #endregion
        #region delivery template
        public const string TemplateCr = "Failed to create a new delivery template!";
        public const string TemplateUp = "Failed to update delivery template!";
        public const string TemplateDelList = "Failed to delete list of delivery template!";
        public const string TemplateMoveList = "Failed to move list of delivery template!";
        #endregion
        #region fax agent
        /// <summary>
        /// Two regions carry the fax agent label. This one has create, update, delete, dialing rule
        /// save and register; the next has invoke, channel invoke and config update.
        /// </summary>
        public const string FaxAgentCr = "Failed to create a new fax agent!";
        public const string FaxAgentUp = "Failed to update fax agent!";
        public const string FaxAgentDel = "Failed to delete fax agent!";
        public const string FaxAgentDialRuleUp = "Failed to save fax agent dialing rule!";
        public const string FaxAgentRegister = "Failed to register fax agent!";
        #endregion
        #region fax agent
        public const string FaxAgentInvoke = "Failed to invoke fax agent!";
        public const string FaxAgentInvokeChannel = "Failed to invoke channels!";
        public const string FaxAgentCfgUp = "Failed to update fax agent configurations!";
        #endregion
        #region fax channel controls
        /// <summary>
        /// Permission and config updates for fax channels have separate texts.
        /// </summary>
        public const string FaxChannelPermUp = "Failed to update fax channel permission!";
        public const string FaxChannelCfgUp = "Failed to update fax channel config!";
        #endregion
        #region admin agent custom rule 
        public const string FaxAgentCDRCr = "Failed to create new fax agent custom dialing rule!";
        public const string FaxAgentCDRUp = "Failed to update fax agent custom dialing rule!";
        public const string FaxAgentCDRDel = "Failed to delete fax agent custom dialing rule!";
        public const string FaxAgentCDRMove = "Failed to move fax agent custom dialing rule!";
        public const string FaxAgentCDRSwap = "Failed to swap fax agent custom dialing rule!";
        public const string FaxAgentCDRImport = "Failed to import fax agent custom dialing rule!";
        public const string FaxAgentCDRExport = "Failed to export fax agent custom dialing rule!";
        public const string FaxAgentCDRDelList = "Failed to delete list of fax agent custom dialing rules!";
        #endregion
        #region admin fax channel group 
        /// <summary>
        /// FaxChannelLicAssign reports assigning license channels, the one text in this region that
        /// is not about channel groups.
        /// </summary>
        public const string FaxChannelGrpCr = "Failed to create new fax channel group!";
        public const string FaxChannelGrpUp = "Failed to update fax channel group!";
        public const string FaxChannelGrpDel = "Failed to delete fax channel group!";
        public const string FaxChannelGrpAssign = "Failed to assign channel to group!";
        public const string FaxChannelGrpDelList = "Failed to delete list of fax channel groups!";
        public const string FaxChannelLicAssign = "Failed to assigned license channels!";
        #endregion
        #region admin logQueue messages
        /// <summary>
        /// Queue and schedule operation texts. PauseMessage has exactly the same text as
        /// MsgActPause, and it is the only text in this region that leaves out the word 'queue'.
        /// </summary>
        public const string PauseMessage = "Failed to pause message!";
        public const string ResumeMessage = "Failed to resume queue message!";
        public const string CancelMessage = "Failed to cancel queue message!";
        public const string PurgeMessage = "Failed to purge queue message!";
        /// <summary>
        /// Reschedule and reset each come in three forms: queue, forced queue and schedule.
        /// </summary>
        public const string RescheduleQMessage = "Failed to reschedule queue message!";
        public const string ForceRescheduleQMessage = "Failed to force reschedule queue message!";
        public const string RescheduleSchMessage = "Failed to reschedule schedule message!";

        public const string ResetQMessage = "Failed to reset queue message!";
        public const string ForceResetQMessage = "Failed to force reset queue message!";
        public const string ResetSchMessage = "Failed to reset schedule message!";
        #endregion
        #region fax agent gp
        /// <summary>
        /// Its text speaks of saving a fax agents group, not of creating one.
        /// </summary>
        public const string FaxAgentGrpCr = "Failed to save fax agents group!";
        #endregion

        #region admin domain document folder
        /// <summary>
        /// The Mv and Del texts speak of a list of folders, although their names have no List
        /// ending.
        /// </summary>
        public const string DmnDocFolderCr = "Failed to create domain document folder!";
        public const string DmnDocFolderUp = "Failed to update domain document folder!";
        public const string DmnDocFolderMv = "Failed to move list of domain document folders!";
        public const string DmnDocFolderDel = "Failed to delete list of domain document folders!";
        #endregion

        #region Log action
        /// <summary>
        /// Action log deletes come in three scopes: one log, a list, and all logs. Error logs below
        /// use the same three.
        /// </summary>
        public const string ActionLogUp = "Failed to update action log!";
        public const string ActionLogDel = "Failed to delete action log!";
        public const string ActionLogDelList = "Failed to delete list of action logs!";
        public const string ActionLogDelAll = "Failed to delete all action logs!";
        #endregion

        #region Log purge profile
        /// <summary>
        /// PurgeProUpInclChild is the update text that also mentions child items, next to the plain
        /// update.
        /// </summary>
        public const string PurgeProCr = "Failed to create new purge profile!";
        public const string PurgeProUp = "Failed to update purge profile!";
        public const string PurgeProUpInclChild = "Failed to update purge profile include child!";
        #endregion

        #region Log error
        public const string ErrorLogDel = "Failed to delete error log!";
        public const string ErrorLogDelList = "Failed to delete list of error logs!";
        public const string ErrorLogDelAll = "Failed to delete all error logs!";
        /// <summary>
        /// Reports a bad log position given as input, not a failed delete like the three texts
        /// before it.
        /// </summary>
        public const string LogInvalidPos = "Invalid log position!";
        #endregion

        #region User settings
        /// <summary>
        /// UserCfgNotSupport reports a config type that is not handled, not a failed save.
        /// </summary>
        public const string UserCfgSave = "Failed save user config!";
        public const string UserCfgNotSupport = "User config type not supported!";
        #endregion

        #region User Contact
        /// <summary>
        /// Contacts have create, update, list delete, list move and import texts.
        /// </summary>
        public const string ContactCr = "Failed to create new contact!";
        public const string ContactUp = "Failed to update contact!";
        public const string ContactDelList = "Failed to delete list of contacts!";
        public const string ContactMoveList = "Failed to move list of contacts!";
        public const string ContactImport = "Failed to import contacts!";
        #endregion

        #region User Contact Group
        /// <summary>
        /// Contact group entries have their own create and delete texts, apart from the group's own
        /// create, update and list delete.
        /// </summary>
        public const string ContactGrpCr = "Failed to create new contact group!";
        public const string ContactGrpUp = "Failed to update contact group!";
        public const string ContactGrpDelList = "Failed to delete list of contact groups!";
        public const string ContactGrpEntryCr = "Failed to create new contact group entry!";
        public const string ContactGrpEntryDel = "Failed to delete contact group entry!";
        #endregion

        #region User Contact Address
        public const string ContactAddrCr = "Failed to create new contact address!";
        public const string ContactAddrUp = "Failed to update contact address!";
        public const string ContactAddrDel = "Failed to delete contact address!";
        #endregion

        #region User Delegation Profile
        /// <summary>
        /// The delegation profile texts cover the profile itself and the assigning and unassigning
        /// of delegatees.
        /// </summary>
        public const string DelgProfileCr = "Failed to create new delegation profile!";
        public const string DelgProfileUp = "Failed to update delegation profile!";
        public const string DelgProfileDel = "Failed to delete delegation profile!";
        public const string DelgProfileAssign = "Failed to assign delegatee to profile!";
        public const string DelgProfileUnassign = "Failed to unassign delegatee!";
        /// <summary>
        /// One placeholder in brackets: string.Format(DelgNotAllow, "user1") gives 'User[user1] is
        /// not allow to do delegation!'.
        /// </summary>
        public const string DelgNotAllow = "User[{0}] is not allow to do delegation!";
        #endregion

        #region Domain Address Book
        /// <summary>
        /// DmnAddrBookTest has the same text as DirSyncTest, so the text alone does not say which
        /// feature's authentication test failed.
        /// </summary>
        public const string DmnAddrBookUp = "Failed to update domain address book!";
        public const string DmnAddrBookTest = "Failed to test authentication!";
        public const string DmnAddrBookRead = "Failed to read domain address book!";
        public const string DmnAddrBookIntNotSupport = "Internal address book not supported!";
        #endregion


        #region General
        /// <summary>
        /// General texts that name no feature area: an internal error, an instance that could not
        /// be created, and something not implemented.
        /// </summary>
        public const string InternalErr = "Internal error!";
        public const string ProviderNotCreate = "Could not create an instance!";
        public const string ProviderNotImplement = "Does not implemented!";
        #endregion

        #region Upload
        /// <summary>
        /// Two placeholders: string.Format(UploadExceedQuota, "document", "10 MB") gives 'Upload
        /// file has exceeded the document allow quota(10 MB)!'. With only one argument Format
        /// throws FormatException.
        /// </summary>
        public const string UploadExceedQuota = "Upload file has exceeded the {0} allow quota({1})!";
        #endregion
        #region Gateway
        /// <summary>
        /// Gateway authentication, filter and invoke failures each have their own text.
        /// </summary>
        public const string AuthenticateGateway = "Failed to authenticate user via gateway!";
        public const string FilterGateway = "Failed to filter gateway!";
        public const string InvokeGateway = "Failed to invoke gateway!";

        #endregion
        #region
        /// <summary>
        /// Sits in a region with no label. Its text starts with 'Error during', not the 'Error
        /// occurred during' used in the Get region.
        /// </summary>
        public const string PurgeItems = "Error during getting purge items!";
        #endregion
        #region common
        /// <summary>
        /// Common checks that belong to no single feature area: invalid IDs or names, ownership and
        /// permission refusals, and message, folder and route states.
        /// </summary>
        public const string InvalidUsrID = "Invalid user ID!";
        public const string InvalidAdminID = "Invalid admin ID!";
        public const string AdminNotAllow = "Admin not allow to update!";
        public const string AdminNotPerm = "Admin no permission to access other domain!";
        /// <summary>
        /// Reports a bad domain name; DomainInvalid in the admin domain region reports a bad domain
        /// ID.
        /// </summary>
        public const string InvalidDomain = "Invalid domain name!";
        public const string NotMsgOwner = "Not message owner!";
        public const string MsgNotFound = "Message not found!";
        /// <summary>
        /// These three describe a state that blocks an action, not a failure inside the action.
        /// </summary>
        public const string MsgInProcess = "Message in process!";
        public const string CancelNotAllow = "Cancel message is not allow!";
        public const string AssignNotAllow = "Assign message is not allow!";
        public const string InvalidUnassignUser = "Invalid unassigned user!";
        public const string FolderNotFound = "Found name not found!";
        public const string NoRouteString = "No route by string created!";
        public const string RouteNotFound = "Route not found!";
        #endregion
        #region delegation
        /// <summary>
        /// Delegation input checks: a bad delegator ID and a bad forward user name.
        /// </summary>
        public const string InvalidDelegator = "Invalid delegator ID!";
        public const string InvalidFwdUsn = "Invalid forward user name!";
        #endregion
        #region Get
        /// <summary>
        /// Retrieval errors. Most texts here start with 'Error occurred during retrieving' and name
        /// what was being read, which sets them apart from the 'Failed to' texts used for changes.
        /// </summary>
        public const string GetServerSetting = "Error occurred during retrieving server setting!";
        public const string GetDomainSetting = "Error occurred during retrieving domain setting!";
        public const string GetDomainPermission = "Error occurred during retrieving domain permission!";
        public const string GetUserPermission = "Error occurred during retrieving user permission!";
        public const string GetFaxSetting = "Error occurred during retrieving fax setting!";
        public const string GetSmtpRelay = "Error occurred during retrieving smtp relay setting!";
        public const string GetDomainCustRule = "Error occurred during retrieving domain custom dialing rule!";
        public const string GetDocStore = "Error occurred during retrieving document store!";
        public const string GetEmailMap = "Error occurred during retrieving email mapping!";
        public const string GetIBRoute = "Error occurred during retrieving inbound route!";
        public const string GetOBRoute = "Error occurred during retrieving outbound route!";
        public const string GetOBRouteAttempt = "Error occurred during retrieving alternative outbound route!";
        public const string GetPrinter = "Error occurred during retrieving network printer!";
        public const string GetBLPub = "Error occurred during retrieving black list publication!";
        public const string GetBLEntryList = "Error occurred during retrieving list of black list entry!";
        public const string GetExtProfile = "Error occurred during retrieving directory sync profile!";
        public const string GetTrackConfig = "Error occurred during retrieving tracking config!";
        public const string GetTrackDictionary = "Error occurred during retrieving track dictionary!";
        public const string GetTrackDictionaryEntry = "Error occurred during retrieving track dictionary entry!";
        public const string GetDomain = "Error occurred during retrieving domain!";
        public const string GetUserGroup = "Error occurred during retrieving user group!";
        public const string GetTemplate = "Error occurred during retrieving delivery template!";
        public const string GetUserConfigList = "Error occurred during retrieving list of user settings!";
        public const string GetUser = "Error occurred during retrieving user!";
        public const string GetActiveUserList = "Error occurred during retrieving list of active users!";
        public const string GetFaxAgentByID = "Error occurred during retrieving fax agent!";
        public const string GetChannelByID = "Error occurred during retrieving fax channel!";
        public const string GetDialingRuleByAgent = "Error occurred during retrieving agent's dialing rule!";
        /// <summary>
        /// Unlicensed and licensed port counts have separate texts.
        /// </summary>
        public const string GetUnlicensedPortCount = "Error occurred during retrieving total count of unlicensend ports!";
        public const string GetTotalLicensedPort = "Error occurred during retrieving total count of licensed ports!";
        public const string GetAgentGroup = "Error occurred during retrieving agent group!";
        public const string GetDmnDocFolder = "Error occurred during retrieving domain's document folder";
        public const string GetUserDisplay = "Error occurred during retrieving user's display.";
        public const string GetActionLog = "Error occurred during retrieving action log!";
        public const string GetErrorLog = "Error occurred during retrieving error log!";
        public const string GetPurgeProfile = "Error occurred during retrieving purge profile!";
        public const string GetSystemSerial = "Error occurred during retrieving system serial!";
        public const string GetUnassignedDelegatee = "Error occurred during retriving list of unassigned delegatee!";
        public const string GetDelegatee = "Error occurred during retriving list of delegatees!";
        public const string GetFaxChannelGrp = "Error occurred during retriving fax channel groups!";
        public const string GetMsgInQueue = "Error occurred during retrieving messages in queue!";
        public const string GetMsgInSchedule = "Error occurred during retrieving messages in schedule!";

        /// <summary>
        /// The message and user search errors sit inside the Get region but name a search, not a
        /// retrieval.
        /// </summary>
        public const string SearchMsg = "Error occurred during searching message!";
        public const string SearchUser = "Error occurred during searching users!";

        public const string GetAddress = "Error occurred during retrieving address!";
        public const string GetDomainAddrBook = "Error occurred during retrieving domain address book!";
        public const string GetConfigValue = "Error occurred during retrieving config value!";
        public const string GetUserName = "Error occurred during retrieving username!";
        public const string GetDelgProfile = "Error occurred during retrieving delegation profile!";
        public const string GetApproval = "Error occurred during retrieving approval!";
        public const string GetTrackRecList = "Error occurred during retrieving list of tracking records!";
        public const string GetTrackRec = "Error occurred during retrieving tracking record!";


        /// <summary>
        /// GetTransactDetailsList, a few lines down, has exactly the same text as GetXsactList
        /// further on.
        /// </summary>
        public const string GetMessage = "Error occurred during retrieving message!";
        public const string GetTransactDetails = "Error occurred during retrieving transaction details!";
        public const string GetTransmitDetails = "Error occurred during retrieving transmission details!";
        public const string GetTransactDetailsList = "Error occurred during retrieving list of transactions!";
        public const string GetUserPreference = "Error occurred during retrieving user preference!";
        public const string GetRFMessage = "Error occurred during retrieving message config for resend/forward!";
        public const string GetSharedDocList = "Error occurred during retrieving list of shared documents!";
        /// <summary>
        /// Same text as GetDocumentList near the end of this region.
        /// </summary>
        public const string GetDocListByFolder = "Error occurred during retrieving list of documents!";
        public const string GetSendMsgSetting = "Error occurred during retrieving send message setting!";
        public const string GetMsgImage = "Error occurred during retrieving message's image!";
        public const string GetXsactImage = "Error occurred during retrieving transction's image!";
        public const string GetImage = "Error occurred during retrieving image!";
        public const string GetNewMsgCount = "Error occurred during retrieving total count of unread messages!";
        public const string GetInternalUserList = "Error occurred during retrieving list of internal users!";
        public const string GetContact = "Error occurred during retrieving contact!";
        public const string GetDocument = "Error occurred during retrieving document!";
        public const string GetCoverPageContent = "Error occurred during retrieving cover page content!";
        public const string GetDocumentImage = "Error occurred during retrieving document image!";
        public const string GetImageListByFolder = "Error occurred during retrieving list of images!";
        public const string GetSharedImageList = "Error occurred during retrieving list of shared images!";
        public const string GetUserGeneralSetting = "Error occurred during retrieving user's general setting!";
        public const string GetUserContact = "Error occurred during retrieving user profile!";
        public const string GetMsgHistory = "Error occurred during retriving message history!";
        public const string GetDelgActionTrail = "Error occurred during retriving delegation's action trail!";
        public const string GetSharedContact = "Error occurred during retrieving shared contacts!";
        public const string GetExchangeContact = "Error occurred during retrieving exchange contacts!";
        public const string GetUserRouteSetting = "Error occurred during retrieving user's route setting!";
        public const string GetPageCount = "Error occurred during retrieving page count info!";
        public const string GetMsgContent = "Error occurred during retrieving message content!";
        /// <summary>
        /// Reports an error while checking access, not a refusal; NotMsgOwner in the common region
        /// is the refusal text.
        /// </summary>
        public const string IsMsgAccessible = "Error occurred during checking message is accessible!";
        public const string GetMsgOwner = "Error occurred during retrieving message's ownership!";
        public const string GetDelegator = "Error occurred during retrieving delgator!";
        /// <summary>
        /// These two reset-password texts don't use the retrieval wording: one reports an expired
        /// reset, the other an error during the reset.
        /// </summary>
        public const string ResetPwdExpired = "Reset password has expired!";
        public const string ResetPwdError = "Error occured during reset password!";
        public const string GetDefaultUserRole = "Error occurred during retrieving default user role!";
        public const string AllowToUploadDoc = "Error occurred during retrieving user's permission to upload document!";
        public const string GetMsgFolders = "Error occurred during retrieving user's message folders!";
        public const string GetAddrBooks = "Error occurred during retrieving user's address books!";
        public const string GetDocFolders = "Error occurred during retrieving user's document folders!";
        public const string GetDomainList = "Error occurred during retrieving list of domains!";
        public const string GetXsactList = "Error occurred during retrieving list of transactions!";
        public const string GetDelgMsgFolders = "Error occurred during retrieving delegator's message folders!";
        public const string GetExchAddrBook = "Error occurred during retrieving exchange address books!";
        public const string GetXmitList = "Error occurred during retrieving list of transmissions!";
        public const string GetNotifyList = "Error occurred during retrieving list of notifications!";
        public const string GetDocumentList = "Error occurred during retrieving list of documents!";
        public const string GetDmnDocFolderList = "Error occurred during retrieving list of domain document folders!";
        #endregion
        /// <summary>
        /// These three sit outside any inner region but still belong to ErrorDescRef: contact not
        /// found, username not found, and an error retrieving a password.
        /// </summary>
        public const string ContactNotFound = "Contact not found!";
        public const string UsnNotFound = "User name not found!";
        public const string RetrievePwd = "Error in retrieving password!";
    }
    #endregion
    #region Raw component used
    /// <summary>
    /// Holds camelCase identifier strings grouped by channel: email, fax, HTTP, FTP, file and
    /// print. Each value is the member name with its first letter lowercased; for example,
    /// EmailFrom holds "emailFrom".
    /// </summary>
    internal static class RawComponentRef
    {
        /// <summary>
        /// Email identifiers: sender, subject, body, image file name and body format, plus the
        /// border set.
        /// </summary>
        public const string EmailFrom = "emailFrom";
        public const string EmailSubject = "emailSubject";
        public const string EmailBody = "emailBody";
        public const string EmailImageFileName = "emailImageFileName";
        /// <summary>
        /// Each of the six channels has BorderText1 to BorderText4 and BorderTextLoc1 to
        /// BorderTextLoc4, so text n and location n share the same number.
        /// </summary>
        public const string EmailBorderText1 = "emailBorderText1";
        public const string EmailBorderText2 = "emailBorderText2";
        public const string EmailBorderText3 = "emailBorderText3";
        public const string EmailBorderText4 = "emailBorderText4";
        public const string EmailBorderTextLoc1 = "emailBorderTextLoc1";
        public const string EmailBorderTextLoc2 = "emailBorderTextLoc2";
        public const string EmailBorderTextLoc3 = "emailBorderTextLoc3";
        public const string EmailBorderTextLoc4 = "emailBorderTextLoc4";
        public const string EmailBodyFormat = "emailBodyFormat";

        /// <summary>
        /// Fax has the most identifiers: header, footer, dial prefix and suffix, subject, note,
        /// cover page, image file name, priority, recipient, raw flag and user profile, plus the
        /// border set.
        /// </summary>
        public const string FaxHeader = "faxHeader";
        public const string FaxFooter = "faxFooter";
        public const string FaxDialPrefix = "faxDialPrefix";
        public const string FaxDialSuffix = "faxDialSuffix";
        public const string FaxSubject = "faxSubject";
        public const string FaxNote = "faxNote";
        public const string FaxCoverPage = "faxCoverPage";
        public const string FaxImageFileName = "faxImageFileName";
        public const string FaxPriority = "faxPriority";
        public const string FaxRecipient = "faxRecipient";
        public const string FaxIsRaw = "faxIsRaw";
        public const string FaxUserProfile = "faxUserProfile";
        public const string FaxBorderText1 = "faxBorderText1";
        public const string FaxBorderText2 = "faxBorderText2";
        public const string FaxBorderText3 = "faxBorderText3";
        public const string FaxBorderText4 = "faxBorderText4";
        public const string FaxBorderTextLoc1 = "faxBorderTextLoc1";
        public const string FaxBorderTextLoc2 = "faxBorderTextLoc2";
        public const string FaxBorderTextLoc3 = "faxBorderTextLoc3";
        public const string FaxBorderTextLoc4 = "faxBorderTextLoc4";

        /// <summary>
        /// HTTP identifiers cover query strings for the report and the image, the report body and
        /// the method.
        /// </summary>
        public const string HttpQueryString = "httpQueryString";
        public const string HttpReportBody = "httpReportBody";
        public const string HttpImageQueryString = "httpImageQueryString";
        public const string HttpMethod = "httpMethod";
        public const string HttpBorderText1 = "httpBorderText1";
        public const string HttpBorderText2 = "httpBorderText2";
        public const string HttpBorderText3 = "httpBorderText3";
        public const string HttpBorderText4 = "httpBorderText4";
        public const string HttpBorderTextLoc1 = "httpBorderTextLoc1";
        public const string HttpBorderTextLoc2 = "httpBorderTextLoc2";
        public const string HttpBorderTextLoc3 = "httpBorderTextLoc3";
        public const string HttpBorderTextLoc4 = "httpBorderTextLoc4";

        /// <summary>
        /// FTP identifiers cover the trigger, document and report file names and the report body.
        /// </summary>
        public const string FtpTriggerFileName = "ftpTriggerFileName";
        public const string FtpDocumentFileName = "ftpDocumentFileName";
        public const string FtpReportFileName = "ftpReportFileName";
        public const string FtpReportBody = "ftpReportBody";
        public const string FtpBorderText1 = "ftpBorderText1";
        public const string FtpBorderText2 = "ftpBorderText2";
        public const string FtpBorderText3 = "ftpBorderText3";
        public const string FtpBorderText4 = "ftpBorderText4";
        public const string FtpBorderTextLoc1 = "ftpBorderTextLoc1";
        public const string FtpBorderTextLoc2 = "ftpBorderTextLoc2";
        public const string FtpBorderTextLoc3 = "ftpBorderTextLoc3";
        public const string FtpBorderTextLoc4 = "ftpBorderTextLoc4";

        /// <summary>
        /// File uses the same four identifiers as FTP in a different order; only the prefix
        /// differs.
        /// </summary>
        public const string FileDocumentFileName = "fileDocumentFileName";
        public const string FileReportFileName = "fileReportFileName";
        public const string FileReportBody = "fileReportBody";
        public const string FileTriggerFileName = "fileTriggerFileName";
        public const string FileBorderText1 = "fileBorderText1";
        public const string FileBorderText2 = "fileBorderText2";
        public const string FileBorderText3 = "fileBorderText3";
        public const string FileBorderText4 = "fileBorderText4";
        public const string FileBorderTextLoc1 = "fileBorderTextLoc1";
        public const string FileBorderTextLoc2 = "fileBorderTextLoc2";
        public const string FileBorderTextLoc3 = "fileBorderTextLoc3";
        public const string FileBorderTextLoc4 = "fileBorderTextLoc4";

        /// <summary>
        /// Print has the same border set as the other channels.
        /// </summary>
        public const string PrintBorderText1 = "printBorderText1";
        public const string PrintBorderText2 = "printBorderText2";
        public const string PrintBorderText3 = "printBorderText3";
        public const string PrintBorderText4 = "printBorderText4";
        public const string PrintBorderTextLoc1 = "printBorderTextLoc1";
        public const string PrintBorderTextLoc2 = "printBorderTextLoc2";
        public const string PrintBorderTextLoc3 = "printBorderTextLoc3";
        public const string PrintBorderTextLoc4 = "printBorderTextLoc4";

        /// <summary>
        /// Print is the only channel with banner page body and printWith identifiers on top of its
        /// border set.
        /// </summary>
        public const string PrintBannerPageBody = "printBannerPageBody";
        public const string PrintWith = "printWith";
    }
    #endregion
}
