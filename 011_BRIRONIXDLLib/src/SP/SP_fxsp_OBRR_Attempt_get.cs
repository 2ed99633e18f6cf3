/*
 * Names the fxsp_OBRR_Attempt_get procedure and its message transact ID and outbound route ID
 * parameters.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_OBRR_Attempt_get
	{
		public static string SP_Name { get { return "fxsp_OBRR_Attempt_get"; } }
		public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
		public static string pOBRouteID { get { return "@xOBRouteID"; } }		
	}
}
