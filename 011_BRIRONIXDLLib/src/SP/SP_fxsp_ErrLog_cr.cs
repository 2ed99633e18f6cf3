/*
 * Names the fxsp_ErrLog_cr procedure and its six parameters: message, detail, group, level, source
 * file and stack trace of an error entry.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_ErrLog_cr
	{
		public static string SP_Name { get { return "fxsp_ErrLog_cr"; } }
		public static string pErrMsg { get { return "@xErrMsg"; } }
		public static string pErrDetail { get { return "@xErrDetail"; } }
		public static string pErrGroup { get { return "@xErrGroup"; } }
		public static string pErrLevel { get { return "@xErrLevel"; } }
		public static string pSourceFile { get { return "@xSourceFile"; } }
		public static string pStackTrace { get { return "@xStackTrace"; } }
	}
}
