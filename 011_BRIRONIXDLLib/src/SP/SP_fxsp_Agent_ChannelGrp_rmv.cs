/*
 * Names the fxsp_Agent_ChannelGrp_rmv procedure and its group ID and result ID parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_ChannelGrp_rmv
	{
		public static string SP_Name { get { return "fxsp_Agent_ChannelGrp_rmv"; } }
		public static string pChannelGrpID { get { return "@xChannelGrpID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
