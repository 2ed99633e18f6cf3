using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_WF_Render_Job_PickAndDrop
    /// </summary>
    public static class SP_fxsp_WF_Render_Job_PickAndDrop
    {
        /// <summary>
        /// Gets SP name: fxsp_WF_Render_Job_PickAndDrop
        /// </summary>
        public static string SP_Name { get { return "fxsp_WF_Render_Job_PickAndDrop"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xRenderJobID'
        /// </summary>
        public static string pRenderJobID { get { return "@xRenderJobID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRenderJobType'
        /// </summary>
        public static string pRenderJobType { get { return "@xRenderJobType"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRenderStatus'
        /// </summary>
        public static string pRenderStatus { get { return "@xRenderStatus"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xErrorInfo'
        /// </summary>
        public static string pErrorInfo { get { return "@xErrorInfo"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xPickedRenderJobID'
        /// </summary>
        public static string pPickedRenderJobID { get { return "@xPickedRenderJobID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xXmlJobFilePath'
        /// </summary>
        public static string pXmlJobFilePath { get { return "@xXmlJobFilePath"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xIsReRender'
        /// </summary>
        public static string pIsReRender { get { return "@xIsReRender"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xUserID'
        /// </summary>
        public static string pUserID { get { return "@xUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xSourceTypeID'
        /// </summary>
        public static string pSourceTypeID { get { return "@xSourceTypeID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFaxReso'
        /// </summary>
        public static string pFaxReso { get { return "@xFaxReso"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRenderType'
        /// </summary>
        public static string pRenderType { get { return "@xRenderType"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xRenderPageType'
        /// </summary>
        public static string pRenderPageType { get { return "@xRenderPageType"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xStorageID'
        /// </summary>
        public static string pStorageID { get { return "@xStorageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xSkipBlank'
        /// </summary>
        public static string pSkipBlank { get { return "@xSkipBlank"; } }
        #endregion /// Parameters
    }
}
