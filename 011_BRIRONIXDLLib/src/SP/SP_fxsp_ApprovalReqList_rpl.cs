using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_ApprovalReqList_rpl
    /// </summary>
    public static class SP_fxsp_ApprovalReqList_rpl
    {
        /// <summary>
        /// Gets SP name: fxsp_ApprovalReqList_rpl
        /// </summary>
        public static string SP_Name { get { return "fxsp_ApprovalReqList_rpl"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xApprovalReqID'
        /// </summary>
        public static string pApprovalReqID { get { return "@xApprovalReqID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xReqStatus'
        /// </summary>
        public static string pReqStatus { get { return "@xReqStatus"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xReply'
        /// </summary>
        public static string pReply { get { return "@xReply"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        #endregion /// Parameters
    }
}
