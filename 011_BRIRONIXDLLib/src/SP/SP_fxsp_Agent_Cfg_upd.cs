/*
 * Names the fxsp_Agent_Cfg_upd procedure and the agent ID, configuration path and service path
 * parameters it is bound with.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_Cfg_upd
	{
		public static string SP_Name { get { return "fxsp_Agent_Cfg_upd"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pConfigurationPath { get { return "@xConfigurationPath"; } }
		public static string pServicePath { get { return "@xServicePath"; } }
	}
}
