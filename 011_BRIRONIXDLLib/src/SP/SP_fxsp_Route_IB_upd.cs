/*
 * Names the fxsp_Route_IB_upd procedure and its twelve parameters. It adds pIBRouteID and omits
 * the pSyncObjectID that SP_fxsp_Route_IB_cr carries, and its other eleven names are the same
 * strings as in that class.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Route_IB_upd
	{
		public static string SP_Name { get { return "fxsp_Route_IB_upd"; } }
		public static string pIBRouteID { get { return "@xIBRouteID"; } }
		public static string pIsActive { get { return "@xIsActive"; } }
		public static string pPriority { get { return "@xPriority"; } }
		public static string pDestTypeID { get { return "@xDestTypeID"; } }
		public static string pDestExpr { get { return "@xDestExpr"; } }
		public static string pRouteByString { get { return "@xRouteByString"; } }
		public static string pIsRestrict { get { return "@xIsRestrict"; } }
		/// <summary>
		/// A day plus a begin and end time window, sharing these names with both outbound route
		/// classes.
		/// </summary>
		public static string pValidDay { get { return "@xValidDay"; } }
		public static string pValidBeginTime { get { return "@xValidBeginTime"; } }
		public static string pValidEndTime { get { return "@xValidEndTime"; } }
		public static string pAllowLoopBack { get { return "@xAllowLoopBack"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
