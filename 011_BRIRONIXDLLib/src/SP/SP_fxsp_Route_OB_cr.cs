/*
 * Names the fxsp_Route_OB_cr procedure and its twenty-one parameters. They fall into route
 * matching (type and expression 1, route-by string), server type and IP, agent, port assignment
 * method and port, a restrict flag with day and time window, two remote user name and password
 * pairs, a priority override and a result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Route_OB_cr
	{
		public static string SP_Name { get { return "fxsp_Route_OB_cr"; } }
		public static string pIsActive { get { return "@xIsActive"; } }
		public static string pPriority { get { return "@xPriority"; } }
		/// <summary>
		/// Only one numbered type-and-expression pair, suffixed 1, is declared here, and the same
		/// holds in SP_fxsp_Route_OB_upd.
		/// </summary>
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
		public static string pRmtUsn1 { get { return "@xRmtUsn1"; } }
		public static string pRmtPwd1 { get { return "@xRmtPwd1"; } }
		public static string pRmtUsn2 { get { return "@xRmtUsn2"; } }
		public static string pRmtPwd2 { get { return "@xRmtPwd2"; } }
		/// <summary>
		/// An enable flag and a value for the priority override, alongside the plain pPriority
		/// above.
		/// </summary>
		public static string pOverridePriorityEnable { get { return "@xOverridePriorityEnable"; } }
		public static string pOverridePriority { get { return "@xOverridePriority"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
