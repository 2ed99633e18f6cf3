using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Action_Exe
    /// </summary>
    public static class SP_fxsp_Msg_Action_Exe
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Action_Exe
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Action_Exe"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xMsgActionID'
        /// </summary>
        public static string pMsgActionID { get { return "@xMsgActionID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xExecuteByUserID'
        /// </summary>
        public static string pExecuteByUserID { get { return "@xExecuteByUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xExecuteToUserID'
        /// </summary>
        public static string pExecuteToUserID { get { return "@xExecuteToUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xUserMsgID'
        /// </summary>
        public static string pUserMsgID { get { return "@xUserMsgID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xApproverUserID'
        /// </summary>
        public static string pApproverUserID { get { return "@xApproverUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
