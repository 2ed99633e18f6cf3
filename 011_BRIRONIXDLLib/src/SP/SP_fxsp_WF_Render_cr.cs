using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_WF_Render_cr
    /// </summary>
    public static class SP_fxsp_WF_Render_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_WF_Render_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_WF_Render_cr"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xRenderJobID'
        /// </summary>
        public static string pRenderJobID { get { return "@xRenderJobID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xOpSizeBytes'
        /// </summary>
        public static string pOpSizeBytes { get { return "@xOpSizeBytes"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xPageCount'
        /// </summary>
        public static string pPageCount { get { return "@xPageCount"; } }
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
        /// <summary>
        /// Gets Parameter name for Param 'xSourceID'
        /// </summary>
        public static string pSourceID { get { return "@xSourceID"; } }
        #endregion /// Parameters
    }
}
