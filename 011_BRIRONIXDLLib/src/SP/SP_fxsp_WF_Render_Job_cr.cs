using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_WF_Render_Job_cr
    /// </summary>
    public static class SP_fxsp_WF_Render_Job_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_WF_Render_Job_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_WF_Render_Job_cr"; } }
        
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
        /// Gets Parameter name for Param 'xStorageID'
        /// </summary>
        public static string pStorageID { get { return "@xStorageID"; } }
        #endregion /// Parameters
    }
}
