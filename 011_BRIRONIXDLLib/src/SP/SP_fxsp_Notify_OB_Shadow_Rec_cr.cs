using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Notify_OB_Shadow_Rec_cr
    /// </summary>
    public static class SP_fxsp_Notify_OB_Shadow_Rec_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_Notify_OB_Shadow_Rec_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_Notify_OB_Shadow_Rec_cr"; } }
        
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
        /// Gets Parameter name for Param 'xMsgTransactID'
        /// </summary>
        public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRecpName'
        /// </summary>
        public static string pRecpName { get { return "@xRecpName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRecpCompName'
        /// </summary>
        public static string pRecpCompName { get { return "@xRecpCompName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xAddressTypeID'
        /// </summary>
        public static string pAddressTypeID { get { return "@xAddressTypeID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xNotifyDisplayAddr'
        /// </summary>
        public static string pNotifyDisplayAddr { get { return "@xNotifyDisplayAddr"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xNotifyCanonicalAddr'
        /// </summary>
        public static string pNotifyCanonicalAddr { get { return "@xNotifyCanonicalAddr"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMSF'
        /// </summary>
        public static string pMSF { get { return "@xMSF"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMSS'
        /// </summary>
        public static string pMSS { get { return "@xMSS"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRRF'
        /// </summary>
        public static string pRRF { get { return "@xRRF"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRRS'
        /// </summary>
        public static string pRRS { get { return "@xRRS"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMSB'
        /// </summary>
        public static string pMSB { get { return "@xMSB"; } }
        #endregion /// Parameters
    }
}
