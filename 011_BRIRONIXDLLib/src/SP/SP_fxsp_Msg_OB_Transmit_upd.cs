/*
 * Holds the procedure name, thirteen input parameter names and ten output names as fixed strings.
 * The outputs include "@xMsgTransactID" and names with the same stems as the inputs of
 * SP_fxsp_Msg_OB_Transmit_cr.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_OB_Transmit_upd {
		public static string SP_Name { get { return "fxsp_Msg_OB_Transmit_upd"; } }

		//`-- Input Parameters...
		public static string pMsgTransmitID { get { return "@xMsgTransmitID"; } }
		/// <summary>
		/// The input names after pMsgTransmitID match, in most cases, the transmit names in
		/// SP_fxsp_Msg_IB_Transmit_cr, with pPageCountSent and pCompleteDate as the exceptions.
		/// </summary>
		public static string pPageCountSent { get { return "@xPageCountSent"; } }
		public static string pTransmitStatus { get { return "@xTransmitStatus"; } }
		public static string pTransmitSpeed { get { return "@xTransmitSpeed"; } }
		public static string pCallDuration { get { return "@xCallDuration"; } }
		public static string pTransmitDuration { get { return "@xTransmitDuration"; } }
		public static string pCalledNumber { get { return "@xCalledNumber"; } }
		public static string pCallingNumber { get { return "@xCallingNumber"; } }
		public static string pRemoteCSID { get { return "@xRemoteCSID"; } }
		public static string pCompressionMode { get { return "@xCompressionMode"; } }
		public static string pErrorID { get { return "@xErrorID"; } }
		public static string pErrorInfo { get { return "@xErrorInfo"; } }
		public static string pCompleteDate { get { return "@xCompleteDate"; } }

		//--- Output Parameters...
		public static string pResultID { get { return "@xResultID"; } }
		/// <summary>
		/// The output names that start with "Cont" have no counterpart among the inputs of any
		/// class shown here.
		/// </summary>
		public static string pContNotifyProc { get { return "@xContNotifyProc"; } }
		/// <summary>
		/// This output name is the string used as the first input of SP_fxsp_Msg_OB_Transmit_cr.
		/// </summary>
		public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
		public static string pContTransmitCr { get { return "@xContTransmitCr"; } }
		/// <summary>
		/// pPost_StartPageNo carries the "Post_" stem, while the four names that follow carry
		/// "Pre_". Their stems match SP_fxsp_Msg_OB_Transmit_cr's pStartPageNo, pPortNo, pBoardID,
		/// pServerIP and pAgentID.
		/// </summary>
		public static string pPost_StartPageNo { get { return "@xPost_StartPageNo"; } }
		public static string pPre_PortNo { get { return "@xPre_PortNo"; } }
		public static string pPre_BoardID { get { return "@xPre_BoardID"; } }
		public static string pPre_ServerIP { get { return "@xPre_ServerIP"; } }
		public static string pPre_AgentID { get { return "@xPre_AgentID"; } }
		public static string pXmitServerType { get { return "@xXmitServerType"; } }
	}
}
