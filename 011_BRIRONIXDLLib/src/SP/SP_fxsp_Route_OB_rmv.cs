namespace BRIRONIX.DL.Lib.SP
{
	/// <summary>
	/// Names for removing one outbound route by its ID.
	/// </summary>
	public static class SP_fxsp_Route_OB_rmv
	{
		public static string SP_Name { get { return "fxsp_Route_OB_rmv"; } }
		public static string pOBRouteID { get { return "@xOBRouteID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
