/*
 * Names the fxsp_Route_IB_rmv procedure and its inbound route ID and result ID parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_Route_IB_rmv
	{
		public static string SP_Name { get { return "fxsp_Route_IB_rmv"; } }
		public static string pIBRouteID { get { return "@xIBRouteID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
