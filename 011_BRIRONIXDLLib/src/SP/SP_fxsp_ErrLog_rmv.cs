/*
 * Names the fxsp_ErrLog_rmv procedure and its clear-type, record UID and result ID parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_ErrLog_rmv
	{
		public static string SP_Name { get { return "fxsp_ErrLog_rmv"; } }
		public static string pClearType { get { return "@xClearType"; } }
		public static string pRecUID { get { return "@xRecUID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
