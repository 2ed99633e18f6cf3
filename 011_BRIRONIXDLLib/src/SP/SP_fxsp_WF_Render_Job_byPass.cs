using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_WF_Render_Job_byPass
    /// </summary>
    public static class SP_fxsp_WF_Render_Job_byPass
    {
        /// <summary>
        /// Gets SP name: fxsp_WF_Render_Job_byPass
        /// </summary>
        public static string SP_Name { get { return "fxsp_WF_Render_Job_byPass"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xSourceID'
        /// </summary>
        public static string pSourceID { get { return "@xSourceID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xSourceTypeID'
        /// </summary>
        public static string pSourceTypeID { get { return "@xSourceTypeID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xXmlJobFilePath'
        /// </summary>
        public static string pXmlJobFilePath { get { return "@xXmlJobFilePath"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xOutputFileType'
        /// </summary>
        public static string pOutputFileType { get { return "@xOutputFileType"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xXmlStorageID'
        /// </summary>
        public static string pXmlStorageID { get { return "@xXmlStorageID"; } }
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
        /// Gets Parameter name for Param 'xTifStorageID'
        /// </summary>
        public static string pTifStorageID { get { return "@xTifStorageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRenderStatus'
        /// </summary>
        public static string pRenderStatus { get { return "@xRenderStatus"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xErrorInfo'
        /// </summary>
        public static string pErrorInfo { get { return "@xErrorInfo"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xXsactDocID'
        /// </summary>
        public static string pXsactDocID { get { return "@xXsactDocID"; } }
        #endregion /// Parameters
    }
}
