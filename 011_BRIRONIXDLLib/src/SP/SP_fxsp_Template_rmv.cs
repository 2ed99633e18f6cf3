/*
 * Gives the procedure name, one input name, pTemplateID, and one output name, pResultID, as fixed
 * strings.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Template_rmv {
		public static string SP_Name { get { return "fxsp_Template_rmv"; } }

		//`-- Input Parameters...
		public static string pTemplateID { get { return "@xTemplateID"; } }

		//--- Output Parameters...
		public static string pResultID { get { return "@xResultID"; } }
	}
}
