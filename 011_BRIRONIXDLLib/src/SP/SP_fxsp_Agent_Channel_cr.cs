/*
 * Names the fxsp_Agent_Channel_cr procedure and its agent ID, module number and port count
 * parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_Channel_cr
	{
		public static string SP_Name { get { return "fxsp_Agent_Channel_cr"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pModuleNo { get { return "@xModuleNo"; } }
		public static string pPortCount { get { return "@xPortCount"; } }
	}
}
