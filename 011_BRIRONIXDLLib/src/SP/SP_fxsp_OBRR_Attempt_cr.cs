/*
 * Names the fxsp_OBRR_Attempt_cr procedure and its twelve parameters. It takes pOBRouteID where
 * SP_fxsp_OBRR_Attempt_upd takes pAttemptID, and its other eleven names match that class one for
 * one.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_OBRR_Attempt_cr
	{
		public static string SP_Name { get { return "fxsp_OBRR_Attempt_cr"; } }
		public static string pOBRouteID { get { return "@xOBRouteID"; } }
		public static string pIsActive { get { return "@xIsActive"; } }
		public static string pServerType { get { return "@xServerType"; } }
		public static string pFaxServerIP { get { return "@xFaxServerIP"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pPortAssignMethod { get { return "@xPortAssignMethod"; } }
		public static string pPortID { get { return "@xPortID"; } }
		/// <summary>
		/// Two numbered pairs of remote user name and password parameters, suffixed 1 and 2, with
		/// identical text in the outbound route classes.
		/// </summary>
		public static string pRmtUsn1 { get { return "@xRmtUsn1"; } }
		public static string pRmtPwd1 { get { return "@xRmtPwd1"; } }
		public static string pRmtUsn2 { get { return "@xRmtUsn2"; } }
		public static string pRmtPwd2 { get { return "@xRmtPwd2"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
