/*
 * Supplies the procedure name and nine input parameter names as constant strings, with no output
 * names defined. Each property is a getter, not a const, so none can serve as a switch case label
 * or an attribute argument.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_Doc_cr {
		public static string SP_Name { get { return "fxsp_Msg_Doc_cr"; } }

		//`-- Input Parameters...
		public static string pDocumentID { get { return "@xDocumentID"; } }
		public static string pMessageID { get { return "@xMessageID"; } }
		public static string pIsMerge { get { return "@xIsMerge"; } }
		public static string pIsAdHocAttach { get { return "@xIsAdHocAttach"; } }
		public static string pFileName { get { return "@xFileName"; } }
		public static string pFileExt { get { return "@xFileExt"; } }
		public static string pPageCount { get { return "@xPageCount"; } }
		public static string pAttachSourcePath { get { return "@xAttachSourcePath"; } }
		public static string pStorageID { get { return "@xStorageID"; } }
	}
}
