/*
 * Returns the procedure name, five input parameter names and one output parameter name as fixed
 * strings.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_Folder_move {
		/// <summary>
		/// The returned procedure name ends in "_mov", while the class name ends in "_move".
		/// </summary>
		public static string SP_Name { get { return "fxsp_Msg_Folder_mov"; } }

		//Input Parameters...
		public static string pMessageID { get { return "@xMessageID"; } }
		public static string pFolderID { get { return "@xFolderID"; } }
		public static string pMoveType { get { return "@xMoveType"; } }
		public static string pUserID { get { return "@xUserID"; } }
		public static string pUserMsgID { get { return "@xUserMsgID"; } }

		//Output Parameters...
		public static string pResultID { get { return "@xResultID"; } }
	}
}
