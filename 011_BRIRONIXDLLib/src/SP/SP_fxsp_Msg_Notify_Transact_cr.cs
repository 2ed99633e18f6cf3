using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Notify_Transact_cr
    /// </summary>
    public static class SP_fxsp_Msg_Notify_Transact_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Notify_Transact_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Notify_Transact_cr"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xUserID'
        /// </summary>
        public static string pUserID { get { return "@xUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xParentMsgTransactID'
        /// </summary>
        public static string pParentMsgTransactID { get { return "@xParentMsgTransactID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xTemplateID'
        /// </summary>
        public static string pTemplateID { get { return "@xTemplateID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRecpCompName'
        /// </summary>
        public static string pRecpCompName { get { return "@xRecpCompName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRecpName'
        /// </summary>
        public static string pRecpName { get { return "@xRecpName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgDisplayAddr'
        /// </summary>
        public static string pMsgDisplayAddr { get { return "@xMsgDisplayAddr"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgCanonicalAddr'
        /// </summary>
        public static string pMsgCanonicalAddr { get { return "@xMsgCanonicalAddr"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xAddressTypeID'
        /// </summary>
        public static string pAddressTypeID { get { return "@xAddressTypeID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDocumentID'
        /// </summary>
        public static string pDocumentID { get { return "@xDocumentID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xNotifyID'
        /// </summary>
        public static string pNotifyID { get { return "@xNotifyID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDomainID'
        /// </summary>
        public static string pDomainID { get { return "@xDomainID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xNotifyByUserID'
        /// </summary>
        public static string pNotifyByUserID { get { return "@xNotifyByUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgTransactID'
        /// </summary>
        public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xIsNotifyTransaction'
        /// </summary>
        public static string pIsNotifyTransaction { get { return "@xIsNotifyTransaction"; } }
        #endregion /// Parameters
    }
}
