/*
 * Names the fxsp_AgtCh_Config_upd procedure and its twelve parameters. They cover channel and
 * agent IDs, answer rings, dial and tone timeouts, tone digits, header style and custom string,
 * greeting type and wave file, local CSID and an update-all flag.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_AgtCh_Config_upd
	{
		public static string SP_Name { get { return "fxsp_AgtCh_Config_upd"; } }
		public static string pChannelID { get { return "@xChannelID"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pAnswerRings { get { return "@xAnswerRings"; } }
		public static string pDialTimeOut { get { return "@xDialTimeOut"; } }
		public static string pHeaderStyle { get { return "@xHeaderStyle"; } }
		public static string pLocalCSID { get { return "@xLocalCSID"; } }
		public static string pToneDetectDigits { get { return "@xToneDetectDigits"; } }
		public static string pToneWaitTimeOut { get { return "@xToneWaitTimeOut"; } }
		public static string pGreetingType { get { return "@xGreetingType"; } }
		public static string pGreetingWavFile { get { return "@xGreetingWavFile"; } }
		public static string pHeaderCustomStr { get { return "@xHeaderCustomStr"; } }
		public static string pIsUpdateAll { get { return "@xIsUpdateAll"; } }
	}
}
