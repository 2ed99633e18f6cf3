using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Notify_Transact_upd
    /// </summary>
    public static class SP_fxsp_Msg_Notify_Transact_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Notify_Transact_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Notify_Transact_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xMsgTransactID'
        /// </summary>
        public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgDisplayAddr'
        /// </summary>
        public static string pMsgDisplayAddr { get { return "@xMsgDisplayAddr"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgCanonicalAddr'
        /// </summary>
        public static string pMsgCanonicalAddr { get { return "@xMsgCanonicalAddr"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDocumentID'
        /// </summary>
        public static string pDocumentID { get { return "@xDocumentID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xAddressTypeID'
        /// </summary>
        public static string pAddressTypeID { get { return "@xAddressTypeID"; } }
        #endregion /// Parameters
    }
}
