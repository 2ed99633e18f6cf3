/*
 * Gives the procedure name, eight input parameter names and two output names as fixed strings.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_OB_Transmit_cr {
		public static string SP_Name { get { return "fxsp_Msg_OB_Transmit_cr"; } }

		//`-- Input Parameters...
		public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
		public static string pTransmitCrType { get { return "@xTransmitCrType"; } }
		/// <summary>
		/// SP_fxsp_Msg_OB_Transmit_upd has outputs named with "Post_" and "Pre_" stems that end in
		/// this and the next three input names.
		/// </summary>
		public static string pStartPageNo { get { return "@xStartPageNo"; } }
		public static string pPortNo { get { return "@xPortNo"; } }
		public static string pBoardID { get { return "@xBoardID"; } }
		public static string pServerIP { get { return "@xServerIP"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pServerType { get { return "@xServerType"; } }

		//--- Output Parameters...
		public static string pMsgTransmitID { get { return "@xMsgTransmitID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
