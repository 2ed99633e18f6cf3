using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_QP_1
    /// </summary>
    public static class SP_fxsp_QP
    {
        /// <summary>
        /// Gets SP name: fxsp_QP_1
        /// </summary>
        public static string SP_Name_Email { get { return "fxsp_QP_1"; } }
        /// <summary>
        /// Gets SP name: fxsp_QP_3
        /// </summary>
        public static string SP_Name_Http { get { return "fxsp_QP_3"; } }
        /// <summary>
        /// Gets SP name: fxsp_QP_4
        /// </summary>
        public static string SP_Name_Ftp { get { return "fxsp_QP_4"; } }
        /// <summary>
        /// Gets SP name: fxsp_QP_5
        /// </summary>
        public static string SP_Name_File { get { return "fxsp_QP_5"; } }
        /// <summary>
        /// Gets SP name: fxsp_QP_6
        /// </summary>
        public static string SP_Name_Printer { get { return "fxsp_QP_6"; } }
        /// <summary>
        /// Gets SP name: fxsp_QP_11
        /// </summary>
        public static string SP_Name_Internal { get { return "fxsp_QP_11"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xMsgTransmitID'
        /// </summary>
        public static string pMsgTransmitID { get { return "@xMsgTransmitID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgTransactID'
        /// </summary>
        public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgCanonicalAddr'
        /// </summary>
        public static string pMsgCanonicalAddr { get { return "@xMsgCanonicalAddr"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDomainID'
        /// </summary>
        public static string pDomainID { get { return "@xDomainID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xSenderName'
        /// </summary>
        public static string pSenderName { get { return "@xSenderName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRecpName'
        /// </summary>
        public static string pRecpName { get { return "@xRecpName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xPrioLevel'
        /// </summary>
        public static string pPrioLevel { get { return "@xPrioLevel"; } }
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
        /// Gets Parameter name for Param 'xLocalCSID'
        /// </summary>
        public static string pLocalCSID { get { return "@xLocalCSID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xLocalCallerID'
        /// </summary>
        public static string pLocalCallerID { get { return "@xLocalCallerID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xUserID'
        /// </summary>
        public static string pUserID { get { return "@xUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xStorageID'
        /// </summary>
        public static string pStorageID { get { return "@xStorageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgDisplayAddr'
        /// </summary>
        public static string pMsgDisplayAddr { get { return "@xMsgDisplayAddr"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRecpUserID'
        /// </summary>
        public static string pRecpUserID { get { return "@xRecpUserID"; } }
        #endregion /// Parameters
    }
}
