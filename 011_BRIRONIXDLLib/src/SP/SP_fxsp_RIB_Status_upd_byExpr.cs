/*
 * Names the fxsp_RIB_Status_upd_byExpr procedure and its destination expression, destination type,
 * active flag and result ID parameters, all of which also appear in SP_fxsp_Route_IB_cr.
 */
namespace BRIRONIX.DL.Lib.SP
{
	public static class SP_fxsp_RIB_Status_upd_byExpr
	{
		public static string SP_Name { get { return "fxsp_RIB_Status_upd_byExpr"; } }
		public static string pDestExpr { get { return "@xDestExpr"; } }
		public static string pDestTypeID { get { return "@xDestTypeID"; } }
		public static string pIsActive { get { return "@xIsActive"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
