/*
 * Names the fxsp_OBRR_Attempt_rmv procedure and its attempt ID and result ID parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_OBRR_Attempt_rmv
	{
		public static string SP_Name { get { return "fxsp_OBRR_Attempt_rmv"; } }
		public static string pAttemptID { get { return "@xAttemptID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
