/*
 * Names the fxsp_Agent_ChannelGrp_upd procedure and the two parameters that pair a channel group
 * ID with a channel ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_ChannelGrp_upd
	{
		public static string SP_Name { get { return "fxsp_Agent_ChannelGrp_upd"; } }
		public static string pChannelGrpID { get { return "@xChannelGrpID"; } }
		public static string pChannelID { get { return "@xChannelID"; } }
	}
}
