/*
 * Gives the procedure name and three parameter names as fixed strings, with no input or output
 * headings.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_Status_Transmit_upd {
		public static string SP_Name { get { return "fxsp_Msg_Status_Transmit_upd"; } }
		public static string pMsgTransmitID { get { return "@xMsgTransmitID"; } }
		public static string pTransmitStatus { get { return "@xTransmitStatus"; } }
		public static string pCurrPageNo { get { return "@xCurrPageNo"; } }
	}
}
