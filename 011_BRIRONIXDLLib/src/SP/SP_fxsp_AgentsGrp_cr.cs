/*
 * Names the fxsp_AgentsGrp_cr procedure and its primary agent, secondary agent string and result
 * ID parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_AgentsGrp_cr
	{
		public static string SP_Name { get { return "fxsp_AgentsGrp_cr"; } }
		public static string pPriAgentID { get { return "@xPriAgentID"; } }
		public static string pSecAgentID_str { get { return "@xSecAgentID_str"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
