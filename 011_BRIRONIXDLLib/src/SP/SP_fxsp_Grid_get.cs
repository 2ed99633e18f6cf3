/*
 * Collects the names of fourteen grid and search procedures with one shared pool of parameter
 * names. Nothing here ties a parameter to a procedure, so a caller must match each name it binds
 * against that procedure's own signature. Unlike the other classes in this namespace, it has no
 * SP_Name property, and each procedure property carries the "SP_fxsp_" prefix.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Grid_get
	{
		/// <summary>
		/// Procedure names have no "@" and go where a command name goes, while the p-prefixed
		/// values below go on parameters.
		/// </summary>
		public static string SP_fxsp_Grid_ActionTrail_get { get { return "fxsp_Grid_ActionTrail_get"; } }
		public static string SP_fxsp_Grid_AddrBook_get { get { return "fxsp_Grid_AddrBook_get"; } }
		public static string SP_fxsp_Grid_AddrBookShared_get { get { return "fxsp_Grid_AddrBookShared_get"; } }
		public static string SP_fxsp_Grid_Approval_get { get { return "fxsp_Grid_Approval_get"; } }
		public static string SP_fxsp_Grid_DocList_get { get { return "fxsp_Grid_DocList_get"; } }
		public static string SP_fxsp_Grid_DocSharedList_get { get { return "fxsp_Grid_DocSharedList_get"; } }
		public static string SP_fxsp_Grid_ErrLog_get { get { return "fxsp_Grid_ErrLog_get"; } }
		public static string SP_fxsp_Grid_MsgContact_get { get { return "fxsp_Grid_MsgContact_get"; } }
		public static string SP_fxsp_Grid_Srch_DomainMsg_get { get { return "fxsp_Grid_Srch_DomainMsg_get"; } }
		public static string SP_fxsp_Grid_Srch_UserMsg_get { get { return "fxsp_Grid_Srch_UserMsg_get"; } }
		public static string SP_fxsp_Grid_Srch_UserProf_get { get { return "fxsp_Grid_Srch_UserProf_get"; } }
		public static string SP_fxsp_Grid_UserMsgList_get { get { return "fxsp_Grid_UserMsgList_get"; } }

		public static string SP_fxsp_Grid_MsgHistory_get { get { return "fxsp_Grid_MsgHistory_get"; } }
		/// <summary>
		/// The only procedure name here that does not begin with "fxsp_Grid_".
		/// </summary>
		public static string SP_fxsp_Rendatra_Grid_UserInboxList_get { get { return "fxsp_Rendatra_Grid_UserInboxList_get"; } }

		/// <summary>
		/// Paging and sort inputs: page number, page size, order-by field and order-by direction,
		/// followed by an item count.
		/// </summary>
		public static string pPageNum { get { return "@xPageNum"; } }
		public static string pPageSize { get { return "@xPageSize"; } }
		public static string pOrderByField { get { return "@xOrderByField"; } }
		public static string pOrderByType { get { return "@xOrderByType"; } }
		public static string pItemCount { get { return "@xItemCount"; } }
		public static string pStartDate { get { return "@xStartDate"; } }
		public static string pEndDate { get { return "@xEndDate"; } }
		public static string pActionGrp { get { return "@xActionGrp"; } }
		public static string pActionTitle { get { return "@xActionTitle"; } }
		public static string pSrchField { get { return "@xSrchField"; } }
		public static string pFolderID { get { return "@xFolderID"; } }
		public static string pAddrBookID { get { return "@xAddrBookID"; } }
		public static string pDomainID { get { return "@xDomainID"; } }
		public static string pIncludeSubDomain { get { return "@xIncludeSubDomain"; } }
		/// <summary>
		/// User profile search fields: user name, display, first and last name, preferred address,
		/// company, and active, sync and external-auth flags, followed by a user ID.
		/// </summary>
		public static string pUserName { get { return "@xUserName"; } }
		public static string pDisplayName { get { return "@xDisplayName"; } }
		public static string pFirstName { get { return "@xFirstName"; } }
		public static string pLastName { get { return "@xLastName"; } }
		public static string pPreferAddress { get { return "@xPreferAddress"; } }
		public static string pCompanyName { get { return "@xCompanyName"; } }
		public static string pIsUserActive { get { return "@xIsUserActive"; } }
		public static string pIsUserSync { get { return "@xIsUserSync"; } }
		public static string pIsUserExtAuth { get { return "@xIsUserExtAuth"; } }
		public static string pUserID { get { return "@xUserID"; } }
		public static string pFromDate { get { return "@xFromDate"; } }
		public static string pToDate { get { return "@xToDate"; } }
		/// <summary>
		/// Message search fields. Each one that has a pFix counterpart below is a separate
		/// parameter name, so the plain and Fix forms bind independently, while status, message
		/// type, failed and held have no Fix form.
		/// </summary>
		public static string pMsgNo { get { return "@xMsgNo"; } }
		public static string pTrackValue { get { return "@xTrackValue"; } }
		public static string pRecpName { get { return "@xRecpName"; } }
		public static string pFaxAddr { get { return "@xFaxAddr"; } }
		public static string pEmail { get { return "@xEmail"; } }
		public static string pLocalCSID { get { return "@xLocalCSID"; } }
		public static string pSubject { get { return "@xSubject"; } }
		public static string pStatusState { get { return "@xStatusState"; } }
		public static string pMsgTypeID { get { return "@xMsgTypeID"; } }
		public static string pIsFailed { get { return "@xIsFailed"; } }
		public static string pIsHeld { get { return "@xIsHeld"; } }
		public static string pRoutingInfo { get { return "@xRoutingInfo"; } }
		/// <summary>
		/// The nine pFix values each pair with a plain name above: user name, message number,
		/// subject, track value, recipient, fax address, email, local CSID and routing info.
		/// </summary>
		public static string pFixUserName { get { return "@xFixUserName"; } }
		public static string pFixMsgNo { get { return "@xFixMsgNo"; } }
		public static string pFixSubject { get { return "@xFixSubject"; } }
		public static string pFixTrackValue { get { return "@xFixTrackValue"; } }
		public static string pFixRecpName { get { return "@xFixRecpName"; } }
		public static string pFixFaxAddr { get { return "@xFixFaxAddr"; } }
		public static string pFixEmail { get { return "@xFixEmail"; } }
		public static string pFixLocalCSID { get { return "@xFixLocalCSID"; } }
		public static string pFixRoutingInfo { get { return "@xFixRoutingInfo"; } }
		public static string pFilterByType { get { return "@xFilterByType"; } }		
		public static string pIsPrinted { get { return "@xIsPrinted"; } }
		public static string pIsSave { get { return "@xIsSave"; } }
		public static string pMessageID { get { return "@xMessageID"; } }

		/// <summary>
		/// Free-text search inputs, with an address-type selector and primary and secondary user
		/// search fields, followed by an error flag.
		/// </summary>
		public static string pSrchStr { get { return "@xSrchStr"; } }
		public static string pSpecifyAddrTypeID { get { return "@xSpecifyAddrTypeID"; } }
		public static string pSrchPriUser { get { return "@xSrchPriUser"; } }
		public static string pSrchSecUser { get { return "@xSrchSecUser"; } }
		public static string pIsError { get { return "@xIsError"; } }

		/// <summary>
		/// A keyword parameter, separate from both pSrchStr and pSrchField.
		/// </summary>
		public static string pKeywords { get { return "@xKeywords"; } }
		
	}
}
