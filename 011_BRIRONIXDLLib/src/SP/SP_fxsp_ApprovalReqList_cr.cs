using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_ApprovalReqList_cr
    /// </summary>
    public static class SP_fxsp_ApprovalReqList_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_ApprovalReqList_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_ApprovalReqList_cr"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xFromUserID'
        /// </summary>
        public static string pFromUserID { get { return "@xFromUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xAssignToUserID'
        /// </summary>
        public static string pAssignToUserID { get { return "@xAssignToUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDesc'
        /// </summary>
        public static string pDesc { get { return "@xDesc"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
