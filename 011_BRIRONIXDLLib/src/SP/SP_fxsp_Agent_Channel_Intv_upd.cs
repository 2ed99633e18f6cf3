/*
 * Names the fxsp_Agent_Channel_Intv_upd procedure and its nine parameters. The agent, module and
 * port names are the same trio SP_fxsp_Duplicate_FaxAddr uses, and the other six carry remote
 * CSID, speed, connect time, current page, port status and an active flag.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_Channel_Intv_upd
	{
		public static string SP_Name { get { return "fxsp_Agent_Channel_Intv_upd"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pModuleNo { get { return "@xModuleNo"; } }
		public static string pPortNo { get { return "@xPortNo"; } }
		public static string pRemoteCSID { get { return "@xRemoteCSID"; } }
		public static string pConnectSpeed { get { return "@xConnectSpeed"; } }
		public static string pConnectTime { get { return "@xConnectTime"; } }
		public static string pCurrentPage { get { return "@xCurrentPage"; } }
		public static string pPortStatus { get { return "@xPortStatus"; } }
		public static string pIsActive { get { return "@xIsActive"; } }
	}
}
