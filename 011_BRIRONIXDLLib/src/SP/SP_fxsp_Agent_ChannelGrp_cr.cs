/*
 * Names the fxsp_Agent_ChannelGrp_cr procedure and its five parameters: agent, group name,
 * description, result ID and group ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_ChannelGrp_cr
	{
		public static string SP_Name { get { return "fxsp_Agent_ChannelGrp_cr"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pChannelGrpName { get { return "@xChannelGrpName"; } }
		public static string pChannelGrpDesc { get { return "@xChannelGrpDesc"; } }
		public static string pResultID { get { return "@xResultID"; } }
		public static string pChannelGrpID { get { return "@xChannelGrpID"; } }
	}
}
