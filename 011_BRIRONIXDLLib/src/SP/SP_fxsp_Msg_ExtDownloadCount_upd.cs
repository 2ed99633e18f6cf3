using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_ExtDownloadCount_upd
    /// </summary>
    public static class SP_fxsp_Msg_ExtDownloadCount_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_ExtDownloadCount_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_ExtDownloadCount_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xUserID'
        /// </summary>
        public static string pUserID { get { return "@xUserID"; } }
        #endregion /// Parameters
    }
}
