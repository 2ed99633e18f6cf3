/*
 * Names the fxsp_ActionTrailLog_upd procedure and its two parameters, a log ID and an extra
 * comment.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_ActionTrailLog_upd
	{
		public static string SP_Name { get { return "fxsp_ActionTrailLog_upd"; } }
		public static string pLogID { get { return "@xLogID"; } }
		public static string pExtraComment { get { return "@xExtraComment"; } }
	}
}
