/*
 * Enums of reset kinds, adhoc types, message sends, transmission actions, evoke kinds, user
 * actions, send sources, sort order, gateways, log positions and approval filters. Most number
 * their members implicitly from a first value, so inserting a member shifts every value after it.
 */
using System;

namespace BRIRONIX.BP
{
	#region Enum
	internal enum ResetType
	{
		NormalReset=1,
		NormalReschedule,
		ForceReset,
		ForceReschedule
	}

	public enum AdhocType
	{
		PASSWORD=0,
		APPROVALREQUEST,
		APPROVEDMESSAGE,
		DISAPPROVEDMESSAGE,
		RESETPASSWORD
	}

	internal enum MsgTypes
	{
		Send=1,
		Resend,
		Retry,
		RetryNotify,
		RetryXsactNotify
	}

	internal enum XmitAction {
		Pause=0,
		Resume,
		Cancel,
		Purge,
		RescheduleQ,
		RescheduleS,
		ResetQ,
		ResetS
	}

	/// <summary>
	/// Numbering starts at 2, so Retry is 3 and RetryNotifyByXsact is 8.
	/// </summary>
	internal enum EvokeType {
		Normal=2,
		Retry,
		CreateNextXmit,
		Resend,
		RenderFailed,
		RetryNotifyByMsg,
		RetryNotifyByXsact
	}

	/// <summary>
	/// Values are explicit and listed out of numeric order; together they cover 1 to 18, each once.
	/// </summary>
	internal enum ActionType
	{
		MoveToFolder = 15,
		MoveToTrash = 16,
		DeletePermanent = 9,
		DeleteFromTrash = 3,
		ForwardToUser = 1,
		Assign = 2,
		Cancel = 4,
		Pause = 5,
		Resume = 6,
		Resend = 10,
		RetryFailed = 11,
		Approve = 12,
		Disapprove = 13,
		Purge = 7,
		RetryNotify = 17,
		RetryFailedNotify = 18,
		Copy = 8,
		MarkDestroy = 14
	}

	internal enum SendFromType
	{
		Web=0,
		SDK,
		Gateway,
		PrintDriver
	}

	public enum OrderBy
	{
		ASC=0,
		DESC,
		NONE
	}

	public enum GatewayType
	{
		Smtp=1,
		FileGateway
	}

	public enum LogPosition
	{
		Previous=0,
		Current,
		Next
	}

	public enum ApprovalFilter
	{ 
		Everything=0, Awaiting, Approved, Disapproved, Cancelled 
	}
	#endregion
}
