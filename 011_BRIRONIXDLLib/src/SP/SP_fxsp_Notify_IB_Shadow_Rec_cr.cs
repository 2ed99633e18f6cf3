using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Notify_IB_Shadow_Rec_cr
    /// </summary>
    public static class SP_fxsp_Notify_IB_Shadow_Rec_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_Notify_IB_Shadow_Rec_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_Notify_IB_Shadow_Rec_cr"; } }
        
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
        /// Gets Parameter name for Param 'xNotifyType'
        /// </summary>
        public static string pNotifyType { get { return "@xNotifyType"; } }
        #endregion /// Parameters
    }
}
