/*
 * Holds the procedure name and fifteen parameter names as fixed strings. All fifteen sit under the
 * input heading, and the class has no output heading.
 */
namespace BRIRONIX.DL.Lib.SP {
	public static class SP_fxsp_Msg_OB_Transact_cr {
		public static string SP_Name { get { return "fxsp_Msg_OB_Transact_cr"; } }

		//`-- Input Parameters...
		public static string pUserID { get { return "@xUserID"; } }
		public static string pMessageID { get { return "@xMessageID"; } }
		public static string pTransactStatus { get { return "@xTransactStatus"; } }
		public static string pTransactAsTypeID { get { return "@xTransactAsTypeID"; } }
		public static string pRecpCompName { get { return "@xRecpCompName"; } }
		public static string pRecpName { get { return "@xRecpName"; } }
		/// <summary>
		/// The display address and canonical address are separate names, and only the display name
		/// also exists in SP_fxsp_Msg_IB_Transact_cr.
		/// </summary>
		public static string pMsgDisplayAddr { get { return "@xMsgDisplayAddr"; } }
		public static string pMsgCanonicalAddr { get { return "@xMsgCanonicalAddr"; } }
		public static string pAddressTypeID { get { return "@xAddressTypeID"; } }
		public static string pIncludeRawDoc { get { return "@xIncludeRawDoc"; } }
		/// <summary>
		/// pFaxDialString is the same string that SP_fxsp_Msg_DialStr_upd takes as an input.
		/// </summary>
		public static string pFaxDialString { get { return "@xFaxDialString"; } }
		public static string pDocumentID { get { return "@xDocumentID"; } }
		/// <summary>
		/// pMsgTransactID is listed among the inputs here, while SP_fxsp_Msg_IB_Transact_cr lists
		/// the same name as an output.
		/// </summary>
		public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
		public static string pIsNotifyTransaction { get { return "@xIsNotifyTransaction"; } }
		public static string pTemplateID { get { return "@xTemplateID"; } }
	}
}
