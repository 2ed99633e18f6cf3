using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_ApprovalReqList_upd
    /// </summary>
    public static class SP_fxsp_ApprovalReqList_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_ApprovalReqList_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_ApprovalReqList_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xApproverUserID'
        /// </summary>
        public static string pApproverUserID { get { return "@xApproverUserID"; } }
        #endregion /// Parameters
    }
}
