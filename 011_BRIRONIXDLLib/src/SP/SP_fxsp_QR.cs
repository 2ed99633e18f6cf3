using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_QR
    /// </summary>
    public static class SP_fxsp_QR
    {
        /// <summary>
        /// Gets SP name: fxsp_QR
        /// </summary>
        public static string SP_Name { get { return "fxsp_QR"; } }
        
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
        /// Gets Parameter name for Param 'xAddrTypeID'
        /// </summary>
        public static string pAddrTypeID { get { return "@xAddrTypeID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
