/*
 * Names the fxsp_OBRR_Attempt_swap procedure and its attempt ID, move command and result ID
 * parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_OBRR_Attempt_swap
	{
		public static string SP_Name { get { return "fxsp_OBRR_Attempt_swap"; } }
		public static string pAttemptID { get { return "@xAttemptID"; } }
		public static string pMoveCmd { get { return "@xMoveCmd"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
