/*
 * Names the fxsp_Agent_DialRule_upd procedure and its nine parameters: an agent ID, plus a prefix
 * and a suffix for each of four kinds (international, domestic, custom and raw).
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_DialRule_upd
	{
		public static string SP_Name { get { return "fxsp_Agent_DialRule_upd"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pIntlDialPrefix { get { return "@xIntlDialPrefix"; } }
		public static string pDomsDialPrefix { get { return "@xDomsDialPrefix"; } }
		public static string pCustomlDialPrefix { get { return "@xCustomDialPrefix"; } }
		public static string pRawDialPrefix { get { return "@xRawDialPrefix"; } }
		public static string pIntlDialSuffix { get { return "@xIntlDialSuffix"; } }
		public static string pDomsDialSuffix { get { return "@xDomsDialSuffix"; } }
		public static string pCustomlDialSuffix { get { return "@xCustomDialSuffix"; } }
		public static string pRawDialSuffix { get { return "@xRawDialSuffix"; } }
	}
}
