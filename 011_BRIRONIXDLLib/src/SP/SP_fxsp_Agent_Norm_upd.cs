/*
 * Names the fxsp_Agent_Norm_upd procedure and its seven parameters. It shares the agent ID, label,
 * country code, area code, server IP and result ID names with SP_fxsp_Agent_cr, and adds a
 * fax-pooling flag.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_Norm_upd
	{
		public static string SP_Name { get { return "fxsp_Agent_Norm_upd"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pServerLabel { get { return "@xServerLabel"; } }
		public static string pCountryCode { get { return "@xCountryCode"; } }
		public static string pAreaCode { get { return "@xAreaCode"; } }
		public static string pServerIP { get { return "@xServerIP"; } }
		public static string pIsFaxPoolingOn { get { return "@xIsFaxPoolingOn"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
