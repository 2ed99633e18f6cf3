/*
 * Names the fxsp_Agent_rmv procedure and its agent ID and result ID parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_rmv
	{
		public static string SP_Name { get { return "fxsp_Agent_rmv"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
