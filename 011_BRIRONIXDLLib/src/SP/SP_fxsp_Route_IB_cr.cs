/*
 * Names the fxsp_Route_IB_cr procedure and its twelve parameters. They cover an active flag,
 * priority, destination type and expression, route-by string, restrict flag, sync object ID, valid
 * day with begin and end time, a loop-back flag and a result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Route_IB_cr
	{
		public static string SP_Name { get { return "fxsp_Route_IB_cr"; } }
		public static string pIsActive { get { return "@xIsActive"; } }
		public static string pPriority { get { return "@xPriority"; } }
		public static string pDestTypeID { get { return "@xDestTypeID"; } }
		public static string pDestExpr { get { return "@xDestExpr"; } }
		public static string pRouteByString { get { return "@xRouteByString"; } }
		public static string pIsRestrict { get { return "@xIsRestrict"; } }
		/// <summary>
		/// pSyncObjectID appears only on this create class, and SP_fxsp_Route_IB_upd has no
		/// counterpart for it.
		/// </summary>
		public static string pSyncObjectID { get { return "@xSyncObjectID"; } }
		public static string pValidDay { get { return "@xValidDay"; } }
		public static string pValidBeginTime { get { return "@xValidBeginTime"; } }
		public static string pValidEndTime { get { return "@xValidEndTime"; } }
		public static string pAllowLoopBack { get { return "@xAllowLoopBack"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
