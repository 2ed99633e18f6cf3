using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_QP_2
    /// </summary>
    public static class SP_fxsp_QP_2
    {
        /// <summary>
        /// Gets SP name: fxsp_QP_2
        /// </summary>
        public static string SP_Name { get { return "fxsp_QP_2"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xAgentID'
        /// </summary>
        public static string pAgentID { get { return "@xAgentID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xModuleNo'
        /// </summary>
        public static string pModuleNo { get { return "@xModuleNo"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgTransmitID'
        /// </summary>
        public static string pMsgTransmitID { get { return "@xMsgTransmitID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgTransactID'
        /// </summary>
        public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xPortNo'
        /// </summary>
        public static string pPortNo { get { return "@xPortNo"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFaxDialString'
        /// </summary>
        public static string pFaxDialString { get { return "@xFaxDialString"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xLocalCSID'
        /// </summary>
        public static string pLocalCSID { get { return "@xLocalCSID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFaxResolution'
        /// </summary>
        public static string pFaxResolution { get { return "@xFaxResolution"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xCurrAttemptNo'
        /// </summary>
        public static string pCurrAttemptNo { get { return "@xCurrAttemptNo"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFinalFileName'
        /// </summary>
        public static string pFinalFileName { get { return "@xFinalFileName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFinalFilePath'
        /// </summary>
        public static string pFinalFilePath { get { return "@xFinalFilePath"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xStorageID'
        /// </summary>
        public static string pStorageID { get { return "@xStorageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xLocalCallerID'
        /// </summary>
        public static string pLocalCallerID { get { return "@xLocalCallerID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgCreateDate'
        /// </summary>
        public static string pMsgCreateDate { get { return "@xMsgCreateDate"; } }
        #endregion /// Parameters
    }
}
