using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_WF_Render_IB_cr
    /// </summary>
    public static class SP_fxsp_WF_Render_IB_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_WF_Render_IB_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_WF_Render_IB_cr"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xSourceID'
        /// </summary>
        public static string pSourceID { get { return "@xSourceID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xSizeBytes'
        /// </summary>
        public static string pSizeBytes { get { return "@xSizeBytes"; } }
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
        #endregion /// Parameters
    }
}
