/*
 * Names the fxsp_Route_OB_upd procedure and its twenty-two parameters: pOBRouteID, followed by the
 * same twenty-one names as SP_fxsp_Route_OB_cr in the same order. A change to one list usually has
 * to be mirrored in the other to keep the two classes aligned.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Route_OB_upd
	{
		public static string SP_Name { get { return "fxsp_Route_OB_upd"; } }
		public static string pOBRouteID { get { return "@xOBRouteID"; } }
		public static string pIsActive { get { return "@xIsActive"; } }
		public static string pPriority { get { return "@xPriority"; } }
		public static string pRouteTypeID1 { get { return "@xRouteTypeID1"; } }
		public static string pRouteExpr1 { get { return "@xRouteExpr1"; } }
		public static string pRouteByString { get { return "@xRouteByString"; } }
		public static string pServerType { get { return "@xServerType"; } }
		public static string pFaxServerIP { get { return "@xFaxServerIP"; } }
		public static string pAgentID { get { return "@xAgentID"; } }
		public static string pPortAssignMethod { get { return "@xPortAssignMethod"; } }
		public static string pPortID { get { return "@xPortID"; } }
		public static string pIsRestrict { get { return "@xIsRestrict"; } }
		public static string pValidDay { get { return "@xValidDay"; } }
		public static string pValidBeginTime { get { return "@xValidBeginTime"; } }
		public static string pValidEndTime { get { return "@xValidEndTime"; } }
		/// <summary>
		/// These remote user name and password names are identical to those in the OBRR attempt
		/// create and update classes.
		/// </summary>
		public static string pRmtUsn1 { get { return "@xRmtUsn1"; } }
		public static string pRmtPwd1 { get { return "@xRmtPwd1"; } }
		public static string pRmtUsn2 { get { return "@xRmtUsn2"; } }
		public static string pRmtPwd2 { get { return "@xRmtPwd2"; } }
		public static string pOverridePriorityEnable { get { return "@xOverridePriorityEnable"; } }
		public static string pOverridePriority { get { return "@xOverridePriority"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
