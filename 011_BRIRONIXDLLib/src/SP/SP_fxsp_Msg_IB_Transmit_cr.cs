/*
 * Holds the procedure name, seventeen input parameter names and a single output name,
 * "@xMsgTransmitID", as fixed strings. Most of the inputs repeat, character for character, names
 * that SP_fxsp_Msg_OB_Transmit_upd also lists as inputs.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_IB_Transmit_cr {
		public static string SP_Name { get { return "fxsp_Msg_IB_Transmit_cr"; } }

		//`-- Input Parameters...
		public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
		/// <summary>
		/// The called and calling numbers are two separate names in this order, and
		/// SP_fxsp_Msg_OB_Transmit_upd lists the same pair in the same order.
		/// </summary>
		public static string pCalledNumber { get { return "@xCalledNumber"; } }
		public static string pCallingNumber { get { return "@xCallingNumber"; } }
		public static string pPageCountInit { get { return "@xPageCountInit"; } }
		public static string pPortNo { get { return "@xPortNo"; } }
		public static string pServerIP { get { return "@xServerIP"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		/// <summary>
		/// The speed, call duration and transmit duration names match those in
		/// SP_fxsp_Msg_OB_Transmit_upd exactly.
		/// </summary>
		public static string pTransmitSpeed { get { return "@xTransmitSpeed"; } }
		public static string pCallDuration { get { return "@xCallDuration"; } }
		public static string pTransmitDuration { get { return "@xTransmitDuration"; } }
		public static string pRemoteCSID { get { return "@xRemoteCSID"; } }
		public static string pRoutingInfo { get { return "@xRoutingInfo"; } }
		public static string pTransmitStatus { get { return "@xTransmitStatus"; } }
		public static string pCompressionMode { get { return "@xCompressionMode"; } }
		/// <summary>
		/// The error ID and error info names are separate strings, and each matches its counterpart
		/// in SP_fxsp_Msg_OB_Transmit_upd.
		/// </summary>
		public static string pErrorID { get { return "@xErrorID"; } }
		public static string pErrorInfo { get { return "@xErrorInfo"; } }
		/// <summary>
		/// pCrDate is the last input, and it is spelled the same as in SP_fxsp_Msg_IB_cr and
		/// SP_fxsp_Msg_IB_Transact_cr.
		/// </summary>
		public static string pCrDate { get { return "@xCrDate"; } }

		//--- Output Parameters...
		public static string pMsgTransmitID { get { return "@xMsgTransmitID"; } }
	}
}
