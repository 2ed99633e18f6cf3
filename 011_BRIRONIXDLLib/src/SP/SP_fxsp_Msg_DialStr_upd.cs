/*
 * Gives the procedure name and its two input parameter names as fixed strings, each already
 * carrying the "@x" prefix.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_DialStr_upd {
		public static string SP_Name { get { return "fxsp_Msg_DialStr_upd"; } }

		//`-- Input Parameters...
		public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
		public static string pFaxDialString { get { return "@xFaxDialString"; } }
	}
}
