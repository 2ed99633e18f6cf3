/*
 * Gives the procedure name and seven input parameter names as fixed strings; no output name is
 * defined.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_OB_Templ_Compt_cr {
		public static string SP_Name { get { return "fxsp_Msg_OB_Templ_Compt_cr"; } }

		//`-- Input Parameters...
		public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
		/// <summary>
		/// pTemplateID and pAddressTypeID reuse the exact strings found in the template and
		/// transaction classes.
		/// </summary>
		public static string pTemplateID { get { return "@xTemplateID"; } }
		public static string pAddressTypeID { get { return "@xAddressTypeID"; } }
		public static string pComptSeq { get { return "@xComptSeq"; } }
		public static string pUsageRef { get { return "@xUsageRef"; } }
		public static string pFileExtension { get { return "@xFileExtension"; } }
		public static string pData { get { return "@xData"; } }
	}
}
