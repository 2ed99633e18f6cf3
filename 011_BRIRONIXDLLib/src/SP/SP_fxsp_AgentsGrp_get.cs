/*
 * Names the fxsp_AgentsGrp_get procedure and its single primary agent parameter.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_AgentsGrp_get
	{
		public static string SP_Name { get { return "fxsp_AgentsGrp_get"; } }
		public static string pPriAgentID { get { return "@xPriAgentID"; } }
	}
}
