/*
 * Names the fxsp_Agent_Intv_upd procedure and its agent ID, active channel count, utilization and
 * started-flag parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_Intv_upd
	{
		public static string SP_Name { get { return "fxsp_Agent_Intv_upd"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pActiveChannels { get { return "@xActiveChannels"; } }
		public static string pUtilization { get { return "@xUtilization"; } }
		public static string pIsStarted { get { return "@xIsStarted"; } }
	}
}
