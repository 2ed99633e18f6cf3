/*
 * Holds the procedure name and four input parameter names as read-only strings. Each getter
 * returns a string literal, so every call returns the same interned instance.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_BarCode_cr {
		public static string SP_Name { get { return "fxsp_Msg_BarCode_cr"; } }

		//`-- Input Parameters...
		public static string pMessageID { get { return "@xMessageID"; } }
		public static string pAppearInPage { get { return "@xAppearInPage"; } }
		public static string pBarCodeValue { get { return "@xBarCodeValue"; } }
		public static string pBarCodeType { get { return "@xBarCodeType"; } }
	}
}
