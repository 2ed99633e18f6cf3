/*
 * Names the fxsp_ActionTrailLog_rmv procedure and its clear-type, log ID and result ID parameters,
 * each returned as a fixed string.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_ActionTrailLog_rmv
	{
		public static string SP_Name { get { return "fxsp_ActionTrailLog_rmv"; } }
		public static string pClearType { get { return "@xClearType"; } }
		public static string pLogID { get { return "@xLogID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
