/*
 * Holds the business layer's error codes as integer constants, grouped in blocks by area. Each
 * code has seven digits: a category digit, a three-digit area and a three-digit item. For example,
 * 1002203 is category 1, area 002 (messages), item 203. Because the values are const, the error
 * enums of this namespace, such as MessageErrors and FolderErrors, can use them as member values.
 * Changing a number here therefore also changes the matching enum value.
 */
namespace BRIRONIX.BP.Helper
{
	internal static class ErrorCodeRef
	{
		/// <summary>
		/// Category 1 holds the user-side operations. Area 000 is login.
		/// </summary>
		public const
		int LoginInvalid = 1000001,
			 LoginInvalidUsn = 1000002;

		/// <summary>
		/// Area 001 holds the user permission checks. CommonErrors maps the inactive,
		/// delete-permanent and edit-address-book codes to its own members.
		/// </summary>
		public const
		int UserPermInactive = 1001001,
		  UserPermDelPermanent = 1001002,
		  UserPermSend = 1001003,
		  UserPermEditAB = 1001004;

		/// <summary>
		/// Message errors that belong to no action use items 001 to 012 of area 002. The action
		/// blocks below start at item 101.
		/// </summary>
		public const
		int MsgNoRecp = 1002001,
			MsgNoDoc = 1002002,
			MsgSend = 1002003,
			MsgBroadcast = 1002004,
			MsgRecv = 1002005,
			MsgWFRendering = 1002006,
			MsgSendApprReq = 1002007,
			MsgOBResultFA = 1002008,
			MsgOBResultOth = 1002009,
			MsgPickJob = 1002010,
			MsgDropJob = 1002011,
			FailedRenderList = 1002012;

		/// <summary>
		/// Actions on a list of messages use items 1xx. For the same action, the last two digits
		/// match the single-message block (2xx) and the transaction block (3xx). Printing locally,
		/// for example, is 1002106, 1002206 and 1002306.
		/// </summary>
		public const
		int MsgActMoveList = 1002101,
			MsgActTrashList = 1002102,
			MsgActDelPermList = 1002103,
			MsgActDelList = 1002104,
			MsgActFwdUsrList = 1002105,
			MsgActPrintLocalList = 1002106,
			MsgActPrintNetworkList = 1002107,
			MsgActCancelList = 1002108,
			MsgActPauseList = 1002109,
			MsgActResumeList = 1002110,
			MsgActResendList = 1002111,
			MsgActRetryList = 1002112,
			MsgActAssignList = 1002113,
			MsgActApproveList = 1002114,
			MsgActDisapproveList = 1002115,
			MsgActMarkListRead = 1002116,
			MsgActMarkListUnread = 1002117,
			MsgActRetryListFailedNotify = 1002118;

		/// <summary>
		/// Single-message actions use items 2xx, and MessageErrors takes most of its members from
		/// here. Items 201, 202 and 211 are unused, so moving, trashing and resending appear only
		/// as list codes.
		/// </summary>
		public const
		int MsgActDelPerm = 1002203,
			MsgActDel = 1002204,
			MsgActFwdUsr = 1002205,
			MsgActPrintLocal = 1002206,
			MsgActPrintNetwork = 1002207,
			MsgActCancel = 1002208,
			MsgActPause = 1002209,
			MsgActResume = 1002210,
			MsgActRetry = 1002212,
			MsgActAssign = 1002213,
			MsgActApprove = 1002214,
			MsgActDisapprove = 1002215,
			MsgActSaveFile = 1002216,
			MsgActTrackRecCr = 1002217,
			MsgActTrackRecUp = 1002218,
			MsgActInvalidPrinter = 1002219,
			MsgActMarkRead = 1002220,
			MsgActMarkUnread = 1002221,
		    MsgActRetryMsgFailedNotify = 1002222;

		/// <summary>
		/// Transaction actions use items 3xx and are mapped by TransactionErrors. Items 306 to 316
		/// repeat the last two digits of the matching message action; for instance, saving a file
		/// is 216 and 316.
		/// </summary>
		public const
		int XsactActPrintLocal = 1002306,
			XsactActPrintNetwork = 1002307,
			XsactActCancel = 1002308,
			XsactActPause = 1002309,
			XsactActResume = 1002310,
			XsactActRetry = 1002312,
			XsactActSaveFile = 1002316,
			XsactActXsactRetryNotify = 1002317,
			XsactActRetryNotify = 1002318;

		/// <summary>
		/// Personal folders use items 4xx of area 002. FolderErrors maps them together with the
		/// document folder codes 1004001 to 1004003.
		/// </summary>
		public const
		int PFolderCr = 1002401,
			PFolderRename = 1002402,
			PFolderDel = 1002403;

		/// <summary>
		/// Address book codes form area 003 and are mapped one-to-one by ContactErrors.
		/// </summary>
		public const
		int AddrBookCr = 1003001,
			AddrBookRename = 1003002,
			AddrBookDel = 1003003;

		public const
		int DFolderCr = 1004001,
			DFolderRename = 1004002,
			DFolderDel = 1004003;

		/// <summary>
		/// Document codes share area 004 with the document folders, starting at item 101.
		/// </summary>
		public const
		int DocCr = 1004101,
			DocUp = 1004102,
			DocDelList = 1004103,
			DocMoveList = 1004104,
			DocUpload = 1004105,
			DocStorage = 1004106;

		/// <summary>
		/// Area 005 holds the user's profile and password updates. UserErrors pairs them with
		/// UserPriNotSet, which comes from category 2.
		/// </summary>
		public const
		int UserProUp = 1005001,
			UserPwdUp = 1005002;

		/// <summary>
		/// Category 2 holds administrative operations. Its area 000 holds the administrator checks.
		/// </summary>
		public const
		int InvalidAdmin = 2000001,
			NonAdminRole = 2000002;

		/// <summary>
		/// Each save code has an ApplyAll code below with the same last digit. Fax settings, for
		/// example, are 2001005 and 2001105. The custom rule code (007) has no apply-all
		/// counterpart.
		/// </summary>
		public const
		int SaveServerSetting = 2001001,
			SaveDomainSetting = 2001002,
			SaveDomainPermission = 2001003,
			SaveUserPermission = 2001004,
			SaveFaxSetting = 2001005,
			SaveSMTPRelay = 2001006,
			SaveDomainCustomRule = 2001007;

		public const
		int ApplyAllServerSetting = 2001101,
			ApplyAllDomainSetting = 2001102,
			ApplyAllDomainPermission = 2001103,
			ApplyAllUserPermission = 2001104,
			ApplyAllFaxSetting = 2001105,
			ApplyAllSMTPRelay = 2001106;

		public const
		int DocStoreCr = 2002001,
			DocStoreUp = 2002002,
			DocStoreDel = 2002003,
			DocStoreDelList = 2002004;

		public const
		int EmailMapCr = 2003001,
			EmailMapUp = 2003002,
			EmailMapDel = 2003003,
			EmailMapDelList = 2003004;

		public const
		int IBRouteCr = 2004001,
			IBRouteUp = 2004002,
			IBRouteDel = 2004003,
			IBRouteDelList = 2004004,
			IBRouteDup = 2004005;

		/// <summary>
		/// Outbound routes use items 0xx of area 005, and their attempts use items 1xx of the same
		/// area.
		/// </summary>
		public const
		int OBRouteCr = 2005001,
			OBRouteUp = 2005002,
			OBRouteDel = 2005003,
			OBRouteDelList = 2005004,
			OBRouteAttemptCr = 2005101,
			OBRouteAttemptUp = 2005102,
			OBRouteAttemptDel = 2005103,
			OBRouteAttemptDelList = 2005104,
			OBRouteAttemptSwap = 2005105;

		public const
		int PrinterCr = 2006001,
			PrinterUp = 2006002,
			PrinterDel = 2006003,
			PrinterDelList = 2006004,
			PrinterTest = 2006005;

		/// <summary>
		/// BLPub codes are items 0xx, BLEntry items 1xx and BLSub items 2xx.
		/// </summary>
		public const
		int BLPubCr = 2007001,
			BLPubUp = 2007002,
			BLPubDel = 2007003,
			BLPubDelList = 2007004,
			BLEntryCr = 2007101,
			BLEntryDel = 2007102,
			BLSubCr = 2007201,
			BLSubDel = 2007202;

		public const
		int DirSyncCr = 2008001,
			DirSyncUp = 2008002,
			DirSyncTest = 2008003,
			DirSyncRead = 2008004,
			DirSyncSimulate = 2008005,
			DirSyncFull = 2008006;

		/// <summary>
		/// TrackCfg, TrackDict and TrackDictVal take the hundreds 0, 1 and 2. Each has create,
		/// update, delete and delete-list codes at items 1 to 4.
		/// </summary>
		public const
		int TrackCfgCr = 2009001,
			TrackCfgUp = 2009002,
			TrackCfgDel = 2009003,
			TrackCfgDelList = 2009004,
			TrackDictCr = 2009101,
			TrackDictUp = 2009102,
			TrackDictDel = 2009103,
			TrackDictDelList = 2009104,
			TrackDictValCr = 2009201,
			TrackDictValUp = 2009202,
			TrackDictValDel = 2009203,
			TrackDictValDelList = 2009204;

		public const
		int DomainCDRCr = 2010001,
			DomainCDRUp = 2010002,
			DomainCDRDel = 2010003,
			DomainCDRMove = 2010004,
			DomainCDRSwap = 2010005,
			DomainCDRImport = 2010006,
			DomainCDRExport = 2010007;

		public const
		int SMTPRelayTest = 2011001,
			SMTPRelayTestErr = 2011002,
			NoSMTPServer = 2011003;

		public const
		int DomainCr = 2012001,
			DomainUp = 2012002,
			DomainDel = 2012003,
			DomainRename = 2012004,
			DomainMove = 2012005,
			DomainInvalid = 2012006;

		/// <summary>
		/// User codes are items 0xx and user group codes items 1xx of area 013. UserErrors takes
		/// UserPriNotSet (2013015) from this block.
		/// </summary>
		public const
		int UserCr = 2013001,
			UserUp = 2013002,
			UserDelList = 2013003,
			UserMoveList = 2013004,
			UserListSetActive = 2013005,
			UserListSetInactive = 2013006,
			UserListSetStd = 2013007,
			UserListSetSuper = 2013008,
			UserListSetAdmin = 2013009,
			UserListSetExtAuth = 2013010,
			UserListSetIntAuth = 2013011,
			UserListResetPwd = 2013012,
			UserResetPwd = 2013013,
			UserImport = 2013014,
			UserPriNotSet = 2013015,

			UserGrpCr = 2013101,
			UserGrpUp = 2013102,
			UserGrpDelList = 2013103,
			UserGrpMoveList = 2013104,
			UserGrpEntryCr = 2013105,
			UserGrpEntryDel = 2013106,
			UserGrpNotFound = 2013107;

		public const
		int DmnAddrBookCr = 2014001,
			DmnAddrBookDelList = 2014003,
			DmnAddrBookMoveList = 2014004;

		public const
		int TemplateCr = 2015001,
            TemplateUp = 2015002,
			TemplateDelList = 2015003,
			TemplateMoveList = 2015004;

		/// <summary>
		/// Area 016 is split by hundreds: agents, channels (1xx), agent CDR (2xx), channel groups
		/// (3xx), licences (4xx), message controls (5xx) and agent groups (6xx).
		/// </summary>
		public const
		int FaxAgentCr = 2016001,
			FaxAgentUp = 2016002,
			FaxAgentDel = 2016003,
			FaxAgentDialRuleUp = 2016004,
			FaxAgentRegister = 2016005,
			FaxAgentInvoke = 2016006,
			FaxAgentInvokeChannel = 2016007,
            FaxAgentCfgUp = 2016008;

		public const
		int FaxChannelPermUp = 2016101,
			FaxChannelCfgUp = 2016102;

		public const
		int FaxAgentCDRCr = 2016201,
			FaxAgentCDRUp = 2016202,
			FaxAgentCDRDel = 2016203,
			FaxAgentCDRMove = 2016204,
			FaxAgentCDRSwap = 2016205,
			FaxAgentCDRImport = 2016206,
			FaxAgentCDRExport = 2016207,
			FaxAgentCDRDelList = 2016208;

		public const
		int FaxChannelGrpCr = 2016301,
			FaxChannelGrpUp = 2016302,
			FaxChannelGrpDel = 2016303,
			FaxChannelGrpAssign = 2016304,
			FaxChannelGrpDelList = 2016305;

		public const
		int FaxChannelLicAssign = 2016401;

		/// <summary>
		/// Queued (Q) and scheduled (Sch) messages get separate reschedule and reset codes, and
		/// only the queued ones have Force variants (506 and 509).
		/// </summary>
		public const
		int PauseMessage = 2016501,
			ResumeMessage = 2016502,
			CancelMessage = 2016503,
			PurgeMessage = 2016504,
			RescheduleQMessage = 2016505,
			ForceRescheduleQMessage = 2016506,
			RescheduleSchMessage = 2016507,
			ResetQMessage = 2016508,
			ForceResetQMessage = 2016509,
			ResetSchMessage = 2016510;

		public const
		int FaxAgentGrpCr = 2016601;

		public const
		int DmnDocFolderCr = 2017001,
			DmnDocFolderUp = 2017002,
			DmnDocFolderMv = 2017003,
			DmnDocFolderDel = 2017003;

		/// <summary>
		/// Both action logs and error logs can be deleted singly, as a list, or all at once.
		/// </summary>
		public const
		int ActionLogUp = 2018001,
			ActionLogDel = 2018002,
			ActionLogDelList = 2018003,
			ActionLogDelAll = 2018004;

		public const
		int PurgeProCr = 2019001,
			PurgeProUp = 2019002,
			PurgeProUpInclChild = 2019003;

		public const
		int ErrorLogDel = 2020001,
			ErrorLogDelList = 2020002,
			ErrorLogDelAll = 2020003;

		public const int LogInvalidPos = 2021001;

		/// <summary>
		/// Category 3 covers user configuration, contacts, delegation, the domain address book,
		/// internal errors, providers and upload quota.
		/// </summary>
		public const
		int UserCfgSave = 3001001,
			UserCfgNotSupport = 3001002;

		/// <summary>
		/// Area 002 is divided into contacts (0xx), contact groups (1xx) and contact addresses
		/// (2xx).
		/// </summary>
		public const
		int ContactCr = 3002001,
			ContactUp = 3002002,
			ContactDelList = 3002003,
			ContactMoveList = 3002004,
			ContactImport = 3002005,

			ContactGrpCr = 3002101,
			ContactGrpUp = 3002102,
			ContactGrpDelList = 3002103,
			ContactGrpEntryCr = 3002104,
			ContactGrpEntryDel = 3002105,

			ContactAddrCr = 3002201,
			ContactAddrUp = 3002202,
			ContactAddrDel = 3002203;

		public const
		int DelgProfileCr = 3003001,
			DelgProfileUp = 3003002,
			DelgProfileDel = 3003003,
			DelgProfileAssign = 3003004,
			DelgProfileUnassign = 3003005,
			DelgNotAllow = 3003006;

		/// <summary>
		/// DirectoryErrors maps DmnAddrBookUp. The create, delete-list and move-list codes with the
		/// same prefix are in category 2, under 2014xxx.
		/// </summary>
		public const
		int DmnAddrBookUp = 3004001,
			DmnAddrBookTest = 3004002,
			DmnAddrBookRead = 3004003,
			DmnAddrBookIntNotSupport = 3004004;

		/// <summary>
		/// CommonErrors.CustError maps to this general code.
		/// </summary>
		public const
		int InternalErr = 3005001;

		public const
		int ProviderNotCreate = 3006001,
			ProviderNotImplement = 3006002;

		public const
		int UploadExceedQuota = 3007001;

		/// <summary>
		/// Category 4 holds the gateway steps and purging.
		/// </summary>
		public const
		int AuthenticateGateway = 4001001,
			FilterGateway = 4001002,
			InvokeGateway = 4001003;

		public const
		int PurgeItems = 4002001;

		/// <summary>
		/// Category 5 holds rejected input: invalid IDs, message ownership and state, routes, and
		/// delegation.
		/// </summary>
		public const
		int InvalidUsrID = 5000001,
			InvalidAdminID = 5000002,
			AdminNotAllow = 5000003,
			AdminNotPerm = 5000004,
			InvalidDomain = 5000005;

		public const
		int NotMsgOwner = 5001001,
			MsgNotFound = 5001002,
			MsgInProcess = 5001003,
			CancelNotAllow = 5001004,
			AssignNotAllow = 5001005,
			InvalidUnassignUser = 5001006,
			FolderNotFound = 5001007;

		public const
		int NoRouteString = 5002001,
			RouteNotFound = 5002002;

		public const
		int InvalidDelegator = 5003001,
			InvalidFwdUsn = 5003002;

		/// <summary>
		/// Category 6 holds failures while reading a single item or setting. Area 000 runs as one
		/// sequence from item 001 to item 044.
		/// </summary>
		public const
		int GetServerSetting = 6000001,
			GetDomainSetting = 6000002,
			GetDomainPermission = 6000003,
			GetUserPermission = 6000004,
			GetFaxSetting = 6000005,
			GetSmtpRelay = 6000006,
			GetDomainCustRule = 6000007,

			GetDocStore = 6000008,
			GetEmailMap = 6000009,
			GetIBRoute = 6000010,
			GetOBRoute = 6000011,
			GetOBRouteAttempt = 6000012,
			GetPrinter = 6000013,
			GetBLPub = 6000014,
			GetBLEntryList = 6000015,
			GetExtProfile = 6000016,

			GetTrackConfig = 6000017,
			GetTrackDictionary = 6000018,
			GetTrackDictionaryEntry = 6000019,

			GetDomain = 6000020,
			GetUserGroup = 6000021,

			GetTemplate = 6000022,
			GetUserConfigList = 6000023,
			GetUser = 6000024,

			GetActiveUserList = 6000025,

			GetFaxAgentByID = 6000026,
			GetChannelByID = 6000027,
			GetDialingRuleByAgent = 6000028,
			GetUnlicensedPortCount = 6000029,
			GetTotalLicensedPort = 6000030,

			GetActionLog = 6000031,
			GetErrorLog = 6000032,
			GetPurgeProfile = 6000033,

			GetSystemSerial = 6000034,
			GetUnassignedDelegatee = 6000035,
			GetDelegatee = 6000036,
			GetFaxChannelGrp = 6000037,
			GetMsgInQueue = 6000038,
			GetMsgInSchedule = 6000039,
			SearchMsg = 6000040,
			SearchUser = 6000041,
			GetAgentGroup = 6000042,
			GetDmnDocFolder = 6000043,

            GetUserDisplay = 6000044;

		public const
		int GetAddress = 6001001,
			GetDomainAddrBook = 6001002,
			GetConfigValue = 6001003,
			GetUserName = 6001004,
			GetDelgProfile = 6001005;

		/// <summary>
		/// Area 002 holds reads of the user's messages, images, documents and contacts, ending with
		/// the two reset-password codes 036 and 037.
		/// </summary>
		public const
		int GetApproval = 6002001,
			GetTrackRecList = 6002002,
			GetTrackRec = 6002003,
			GetMessage = 6002004,
			GetTransactDetails = 6002005,
			GetTransmitDetails = 6002006,
			GetTransactDetailsList = 6002007,

			GetUserPreference = 6002008,
			GetRFMessage = 6002009,

			GetSharedDocList = 6002010,
			GetDocListByFolder = 6002011,
			GetSendMsgSetting = 6002012,

			GetMsgImage = 6002013,
			GetXsactImage = 6002014,
			GetImage = 6002015,
			GetNewMsgCount = 6002016,

			GetInternalUserList = 6002017,
			GetContact = 6002018,

			GetDocument = 6002019,
			GetCoverPageContent = 6002020,
			GetDocumentImage = 6002021,
			GetImageListByFolder = 6002022,
			GetSharedImageList = 6002023,
			GetUserGeneralSetting = 6002024,

			GetUserContact = 6002025,
			GetMsgHistory = 6002026,
			GetDelgActionTrail = 6002027,
			GetSharedContact = 6002028,

			GetExchangeContact = 6002029,
            GetUserRouteSetting = 6002030,

            GetPageCount = 6002031,

            GetMsgContent = 6002032,
            IsMsgAccessible = 6002033,
            GetMsgOwner=6002034,
            GetDelegator = 6002035,

			ResetPwdExpired = 6002036,
            ResetPwdError = 6002037;

		public const
		int GetDefaultUserRole = 6003001,
			AllowToUploadDoc = 6003002;

		/// <summary>
		/// Category 7 holds failures while reading lists and folder trees.
		/// </summary>
		public const
		int GetMsgFolders = 7000001,
			GetAddrBooks = 7000002,
			GetDocFolders = 7000003,
			GetDomainList = 7000004,
			GetXsactList = 7000005,
			GetDelgMsgFolders = 7000006,

			GetExchAddrBook = 7000007,
			GetXmitList = 7000008,
			GetNotifyList = 7000009,
			GetDocumentList = 7000010,
			GetDmnDocFolderList = 7000011;

		/// <summary>
		/// Category 9 holds lookups that find nothing, plus password retrieval at 9001001.
		/// </summary>
		public const
		int ContactNotFound = 9000001,
		    UsnNotFound = 9000002;

		public const
		int RetrievePwd = 9001001;
	}
}
