/*
 * Gives the procedure name, six input parameter names and one output name as fixed strings. The
 * output name "@xMsgTransactID" is the same string that SP_fxsp_Msg_IB_Transmit_cr lists as its
 * first input.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_IB_Transact_cr {
		public static string SP_Name { get { return "fxsp_Msg_IB_Transact_cr"; } }

		//`-- Input Parameters...
		public static string pMessageID { get { return "@xMessageID"; } }
		public static string pMsgDisplayAddr { get { return "@xMsgDisplayAddr"; } }
		public static string pAddressTypeID { get { return "@xAddressTypeID"; } }
		public static string pDocumentID { get { return "@xDocumentID"; } }
		public static string pCrDate { get { return "@xCrDate"; } }
		public static string pPrevMsgID { get { return "@xPrevMsgID"; } }

		//--- Output Parameters...
		public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
	}
}
