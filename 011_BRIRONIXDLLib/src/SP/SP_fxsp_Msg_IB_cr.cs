/*
 * Supplies the procedure name, seven input parameter names and two output names as fixed strings.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_IB_cr {
		public static string SP_Name { get { return "fxsp_Msg_IB_cr"; } }

		//`-- Input Parameters...
		public static string pRemoteCSID { get { return "@xRemoteCSID"; } }
		public static string pCallingNumber { get { return "@xCallingNumber"; } }
		public static string pCrDate { get { return "@xCrDate"; } }
		public static string pExchRefCode { get { return "@xExchRefCode"; } }
		/// <summary>
		/// pStorageID and pMaskPath, which follow, use the same strings as in SP_fxsp_Msg_OB_cr.
		/// </summary>
		public static string pIBStoragePath { get { return "@xIBStoragePath"; } }
		public static string pStorageID { get { return "@xStorageID"; } }
		public static string pMaskPath { get { return "@xMaskPath"; } }

		//--- Output Parameters...
		public static string pNewMessageID { get { return "@xNewMessageID"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
