using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Xsact_Action_exe
    /// </summary>
    public static class SP_fxsp_Xsact_Action_exe
    {
        /// <summary>
        /// Gets SP name: fxsp_Xsact_Action_exe
        /// </summary>
        public static string SP_Name { get { return "fxsp_Xsact_Action_exe"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xXsactActionID'
        /// </summary>
        public static string pXsactActionID { get { return "@xXsactActionID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMsgTransactID'
        /// </summary>
        public static string pMsgTransactID { get { return "@xMsgTransactID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
