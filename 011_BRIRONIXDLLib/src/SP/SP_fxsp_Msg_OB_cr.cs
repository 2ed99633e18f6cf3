/*
 * Supplies the procedure name, sixteen input parameter names and two output names, pMsgNo and
 * pResultID, as fixed strings.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_OB_cr {
		public static string SP_Name { get { return "fxsp_Msg_OB_cr"; } }

		//`-- Input Parameters...
		public static string pUserID { get { return "@xUserID"; } }
		public static string pScheduleDate { get { return "@xScheduleDate"; } }
		public static string pSenderCompName { get { return "@xSenderCompName"; } }
		public static string pSenderName { get { return "@xSenderName"; } }
		public static string pSubject { get { return "@xSubject"; } }
		/// <summary>
		/// pNote and pOverflowNote are two distinct names, so each one needs its own entry wherever
		/// parameters are listed by these names.
		/// </summary>
		public static string pNote { get { return "@xNote"; } }
		public static string pOverflowNote { get { return "@xOverflowNote"; } }
		public static string pBillingCode { get { return "@xBillingCode"; } }
		public static string pWithMergeDoc { get { return "@xWithMergeDoc"; } }
		public static string pPriority { get { return "@xPriority"; } }
		public static string pMsgOverallStatus { get { return "@xMsgOverallStatus"; } }
		public static string pSourceMessageID { get { return "@xSourceMessageID"; } }
		/// <summary>
		/// The source message ID and message ID are separate inputs with distinct strings.
		/// </summary>
		public static string pMessageID { get { return "@xMessageID"; } }
		public static string pAttachStoragePath { get { return "@xAttachStoragePath"; } }
		/// <summary>
		/// pStorageID and pMaskPath match the strings in SP_fxsp_Msg_IB_cr.
		/// </summary>
		public static string pStorageID { get { return "@xStorageID"; } }
		public static string pMaskPath { get { return "@xMaskPath"; } }

		//--- Output Parameters...
		public static string pMsgNo { get { return "@xMsgNo"; } }
		public static string pResultID { get { return "@xResultID"; } }
	}
}
