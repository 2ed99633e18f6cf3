/*
 * Returns the procedure name, two input parameter names and the shared "@xResultID" output name as
 * fixed strings.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Template_mov {
		public static string SP_Name { get { return "fxsp_Template_mov"; } }

		//`-- Input Parameters...
		public static string pTemplateID { get { return "@xTemplateID"; } }
		/// <summary>
		/// pMoveToDomainID is a distinct string from the pDomainID name in the template create and
		/// update classes.
		/// </summary>
		public static string pMoveToDomainID { get { return "@xMoveToDomainID"; } }

		//--- Output Parameters...
		public static string pResultID { get { return "@xResultID"; } }
	}
}
