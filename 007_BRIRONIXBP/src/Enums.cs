namespace BRIRONIX.BP {
	public enum UserConfigType {All, FaxSetting, General, Permission, SendMessage};

	public enum DownloadFileType {PDF, TIF}

	/// <summary>
	/// Values are explicit from 0 so a stored send type survives reordering.
	/// </summary>
	public enum SendType {Normal = 0, Resend = 1, Forward = 2, ForwardReceive = 3 }

    /// <summary>
    /// No is 0 and Yes is 1 so the values match boolean storage; None is 2 for an unset option.
    /// </summary>
    public enum YesNoOption { Yes = 1, No = 0, None = 2 }
}

namespace BRIRONIX.BP {
	/// <summary>
	/// The system message folders; their IDs are fixed (see XmlRetrieval's default folder tree).
	/// </summary>
	public enum MsgFolders {
		Inbox = 1001,
		Outbox = 1002,
		Sent = 1003,
		Failed = 1004,
		Cancelled = 1005,
		Hold = 1006,
		Trash = 1007,
		Unrouted = 1008,
		PersonalFolder = 1009,
		Spam = 1010,
		Approval = 1011
	}

	/// <summary>
	/// Message, transaction and transmission status codes: 1 failed, 9 queued, 10 awaiting
	/// approval (as MsgAction and MsgHelper.GetMsgStatus read them).
	/// </summary>
	public enum MessageStatus {
		MsgError = 1,
		Queued = 9,
		APPROVALREQUIRED = 10
	}

	/// <summary>
	/// What was done with a message by its owner, recorded by MsgAction.UpdateMsgOwner: 2 after
	/// it was passed on, 3 after it was printed locally.
	/// </summary>
	public enum ViewType {
		Sent = 2,
		Print = 3,
		Save = 4
	}

	/// <summary>
	/// Flags of a network print: the banner (logo) page and the fax image (with its barcode).
	/// Their sum is the print mode MsgAction.PrintMsgNetwork reads: 1 banner, 2 image, 3 both.
	/// </summary>
	public enum PrintWith {
		Logo = 1,
		Barcode = 2
	}

	/// <summary>
	/// "printWith" template values: 1 client printing, 2 server printing.
	/// </summary>
	public enum PrintingType {
		PRINTSERVER = 2
	}

	/// <summary>
	/// Action-trail codes of viewing, delivering and printing a message. They follow the
	/// user-view code 960 (Entity.Log.LogType.UserViewMsg).
	/// </summary>
	public enum LogCtrlNum {
		VIEWMSGTIF = 960,
		VIEWMSGTIFFAILED = 961,
		VIEWMSGPDF = 962,
		VIEWMSGPDFFAILED = 963,
		DELIVERMSGTIF = 964,
		DELIVERMSGTIFFAILED = 965,
		DELIVERMSGPDF = 966,
		DELIVERMSGPDFFAILED = 967
	}

	public enum EventCode {
		PrintSucceed = 968,
		PrintFailed = 969
	}

	/// <summary>
	/// Delegation history codes (70xx) other than those MsgAction writes as numbers.
	/// </summary>
	public enum MessageActions {
		Track = 7016
	}

	/// <summary>
	/// A contact (1, "Contact") as against a distribution list.
	/// </summary>
	public enum ContactType {
		Individual = 1
	}

	/// <summary>
	/// A user (1, the default of User.UserType) as against a user group.
	/// </summary>
	public enum UserGroupType {
		USER = 1
	}

	/// <summary>
	/// Route server types; a device (1, OBRoute's default) is a fax board server.
	/// </summary>
	public enum ServerTypes {
		Device = 1
	}

	/// <summary>
	/// Preset agent types of a message; a port group preset (2) is load-balanced over its ports.
	/// </summary>
	public enum LBType {
		PortGroup = 2
	}

	/// <summary>
	/// How the port of an outbound route is chosen; read and written by name.
	/// </summary>
	public enum AssignMethod {
		PORT,
		PORTGROUP
	}

	/// <summary>
	/// Import file types: 1 a CSV file (ImportInfo.FileType), else an Access table.
	/// </summary>
	public enum ImportFileType {
		CSV = 1
	}

	/// <summary>
	/// Message priority levels: 1 low, 2 normal, above 2 high.
	/// </summary>
	public enum FlagPriority {
		Low = 1
	}

	/// <summary>
	/// SMTP relay security (SmtpRelay.IsSSLOn).
	/// </summary>
	public enum SmtpIsSSL {
		NONE = 0,
		SSL = 1,
		STARTTLS = 2
	}

	/// <summary>
	/// Kinds of address book in the "ID|kind" values ObjRetrieval lists for the fax address
	/// picker.
	/// </summary>
	public enum AddrBookRefType {
		PersonalAddrBook = 0,
		SharedContactGroup = 1,
		LDAPType = 3,
		DomainAddrBook = 4,
		Exchange = 5,
		SQLType = 6,
		BroadcastCSV = 7
	}

	/// <summary>
	/// Error codes of the user operations, from Helper.ErrorCodeRef.
	/// </summary>
	internal enum CommonErrors {
		UserIsNotActive = Helper.ErrorCodeRef.UserPermInactive,
		NotAllowed = Helper.ErrorCodeRef.UserPermDelPermanent,
		NoRights = Helper.ErrorCodeRef.UserPermEditAB,
		CustError = Helper.ErrorCodeRef.InternalErr
	}

	internal enum MessageErrors {
		MoveMsgFolder = Helper.ErrorCodeRef.MsgActMoveList,
		MoveMsgTrash = Helper.ErrorCodeRef.MsgActTrashList,
		ForwardMsgToUser = Helper.ErrorCodeRef.MsgActFwdUsr,
		PrintMsgListLocal = Helper.ErrorCodeRef.MsgActPrintLocalList,
		PrintMsgListNetwork = Helper.ErrorCodeRef.MsgActPrintNetworkList,
		ApproveMsgList = Helper.ErrorCodeRef.MsgActApproveList,
		DisapproveMsgList = Helper.ErrorCodeRef.MsgActDisapproveList,
		MarkMsgListAsRead = Helper.ErrorCodeRef.MsgActMarkListRead,
		MarkMsgListAsUnread = Helper.ErrorCodeRef.MsgActMarkListUnread,
		DeleteMsgPermanent = Helper.ErrorCodeRef.MsgActDelPerm,
		DeleteMsg = Helper.ErrorCodeRef.MsgActDel,
		PrintMsgLocal = Helper.ErrorCodeRef.MsgActPrintLocal,
		PrintMsgNetwork = Helper.ErrorCodeRef.MsgActPrintNetwork,
		CancelMsg = Helper.ErrorCodeRef.MsgActCancel,
		PauseMsg = Helper.ErrorCodeRef.MsgActPause,
		ResumeMsg = Helper.ErrorCodeRef.MsgActResume,
		RetryMsgFailedSend = Helper.ErrorCodeRef.MsgActRetry,
		AssignMsg = Helper.ErrorCodeRef.MsgActAssign,
		ApproveMsg = Helper.ErrorCodeRef.MsgActApprove,
		DisapproveMsg = Helper.ErrorCodeRef.MsgActDisapprove,
		SaveMsgFile = Helper.ErrorCodeRef.MsgActSaveFile,
		SaveMsgTrackRec = Helper.ErrorCodeRef.MsgActTrackRecCr,
		UpdateMsgTrackRec = Helper.ErrorCodeRef.MsgActTrackRecUp,
		InvalidPrinterID = Helper.ErrorCodeRef.MsgActInvalidPrinter,
		MarkMsgAsRead = Helper.ErrorCodeRef.MsgActMarkRead,
		MarkMsgAsUnread = Helper.ErrorCodeRef.MsgActMarkUnread,
		RetryMsgFailedNotify = Helper.ErrorCodeRef.MsgActRetryMsgFailedNotify
	}

	internal enum TransactionErrors {
		PrintXactLocal = Helper.ErrorCodeRef.XsactActPrintLocal,
		PrintXactNetwork = Helper.ErrorCodeRef.XsactActPrintNetwork,
		CancelXact = Helper.ErrorCodeRef.XsactActCancel,
		PauseXact = Helper.ErrorCodeRef.XsactActPause,
		ResumeXact = Helper.ErrorCodeRef.XsactActResume,
		RetryXactFailedSend = Helper.ErrorCodeRef.XsactActRetry,
		SaveXsactFile = Helper.ErrorCodeRef.XsactActSaveFile,
		RetryXactFailedNotify = Helper.ErrorCodeRef.XsactActXsactRetryNotify,
		RetryFailedNotify = Helper.ErrorCodeRef.XsactActRetryNotify
	}

	internal enum FolderErrors {
		CreatePersonal = Helper.ErrorCodeRef.PFolderCr,
		RenamePersonal = Helper.ErrorCodeRef.PFolderRename,
		DeletePersonal = Helper.ErrorCodeRef.PFolderDel,
		CreateDocument = Helper.ErrorCodeRef.DFolderCr,
		RenameDocument = Helper.ErrorCodeRef.DFolderRename,
		DeleteDocument = Helper.ErrorCodeRef.DFolderDel
	}

	internal enum ContactErrors {
		CreateAddrBook = Helper.ErrorCodeRef.AddrBookCr,
		RenameAddrBook = Helper.ErrorCodeRef.AddrBookRename,
		DeleteAddrBook = Helper.ErrorCodeRef.AddrBookDel
	}

	internal enum UserErrors {
		UpdateMyProfile = Helper.ErrorCodeRef.UserProUp,
		UpdateMyPassword = Helper.ErrorCodeRef.UserPwdUp,
		InconsistentPrefAddress = Helper.ErrorCodeRef.UserPriNotSet
	}

	internal enum DirectoryErrors {
		UpdateDomainBook = Helper.ErrorCodeRef.DmnAddrBookUp
	}
}
