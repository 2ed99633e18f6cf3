/*
 * Returns the procedure name and three parameter names. Unlike most classes here, it has no
 * heading that separates inputs from outputs.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_Priority_Reset {
		public static string SP_Name { get { return "fxsp_Msg_Priority_Reset"; } }
		public static string pMessageID { get { return "@xMessageID"; } }
		public static string pPriority { get { return "@xPriority"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
