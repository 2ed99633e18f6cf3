/*
 * Names the fxsp_OBRR_Attempt_upd procedure and its twelve parameters, keyed by pAttemptID. The
 * remaining names, from the active flag through the result ID, are the same strings used by the
 * _cr class and by SP_fxsp_Route_OB_upd.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_OBRR_Attempt_upd
	{
		public static string SP_Name { get { return "fxsp_OBRR_Attempt_upd"; } }
		public static string pAttemptID { get { return "@xAttemptID"; } }
		public static string pIsActive { get { return "@xIsActive"; } }
		public static string pServerType { get { return "@xServerType"; } }
		public static string pFaxServerIP { get { return "@xFaxServerIP"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pPortAssignMethod { get { return "@xPortAssignMethod"; } }
		/// <summary>
		/// pPortID pairs with pPortAssignMethod on the line above, as it does in both outbound
		/// route classes.
		/// </summary>
		public static string pPortID { get { return "@xPortID"; } }
		public static string pRmtUsn1 { get { return "@xRmtUsn1"; } }
		public static string pRmtPwd1 { get { return "@xRmtPwd1"; } }
		public static string pRmtUsn2 { get { return "@xRmtUsn2"; } }
		public static string pRmtPwd2 { get { return "@xRmtPwd2"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
