using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_WF_Render_upd
    /// </summary>
    public static class SP_fxsp_WF_Render_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_WF_Render_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_WF_Render_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xRenderingID'
        /// </summary>
        public static string pRenderingID { get { return "@xRenderingID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xPageCount'
        /// </summary>
        public static string pPageCount { get { return "@xPageCount"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xOpSizeBytes'
        /// </summary>
        public static string pOpSizeBytes { get { return "@xOpSizeBytes"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFinalTifPath'
        /// </summary>
        public static string pFinalTifPath { get { return "@xFinalTifPath"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xStorageID'
        /// </summary>
        public static string pStorageID { get { return "@xStorageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRenderStatus'
        /// </summary>
        public static string pRenderStatus { get { return "@xRenderStatus"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xErrorInfo'
        /// </summary>
        public static string pErrorInfo { get { return "@xErrorInfo"; } }
        #endregion /// Parameters
    }
}
