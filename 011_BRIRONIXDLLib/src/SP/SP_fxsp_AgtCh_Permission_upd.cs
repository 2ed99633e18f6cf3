/*
 * Names the fxsp_AgtCh_Permission_upd procedure and its seven parameters: channel and agent IDs,
 * four enable flags (general, send, receive and tone detect) and an update-all flag.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_AgtCh_Permission_upd
	{
		public static string SP_Name { get { return "fxsp_AgtCh_Permission_upd"; } }
		public static string pChannelID { get { return "@xChannelID"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pEnabled { get { return "@xEnabled"; } }
		public static string pSendEnabled { get { return "@xSendEnabled"; } }
		public static string pReceiveEnabled { get { return "@xReceiveEnabled"; } }
		public static string pToneDetectEnabled { get { return "@xToneDetectEnabled"; } }
		public static string pIsUpdateAll { get { return "@xIsUpdateAll"; } }
	}
}
