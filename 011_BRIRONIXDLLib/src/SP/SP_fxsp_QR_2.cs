using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_QR_2
    /// </summary>
    public static class SP_fxsp_QR_2
    {
        /// <summary>
        /// Gets SP name: fxsp_QR_2
        /// </summary>
        public static string SP_Name { get { return "fxsp_QR_2"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xMsgTransmitID'
        /// </summary>
        public static string pMsgTransmitID { get { return "@xMsgTransmitID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResetType'
        /// </summary>
        public static string pResetType { get { return "@xResetType"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFaxDialString'
        /// </summary>
        public static string pFaxDialString { get { return "@xFaxDialString"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xAgentID'
        /// </summary>
        public static string pAgentID { get { return "@xAgentID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xServerIP'
        /// </summary>
        public static string pServerIP { get { return "@xServerIP"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xBoardID'
        /// </summary>
        public static string pBoardID { get { return "@xBoardID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xPortNo'
        /// </summary>
        public static string pPortNo { get { return "@xPortNo"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
