/*
 * Names the fxsp_Agent_ChannelGrp_Profile_upd procedure and its parameters. Unlike
 * SP_fxsp_Agent_ChannelGrp_upd, it carries a description and a result ID rather than a channel ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Agent_ChannelGrp_Profile_upd
	{
		public static string SP_Name { get { return "fxsp_Agent_ChannelGrp_Profile_upd"; } }
		public static string pChannelGrpID { get { return "@xChannelGrpID"; } }
		public static string pChannelGrpDesc { get { return "@xChannelGrpDesc"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
