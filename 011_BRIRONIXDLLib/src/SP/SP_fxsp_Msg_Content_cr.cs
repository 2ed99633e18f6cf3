using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Content_cr
    /// </summary>
    public static class SP_fxsp_Msg_Content_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Content_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Content_cr"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xDocumentID'
        /// </summary>
        public static string pDocumentID { get { return "@xDocumentID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xPageNo'
        /// </summary>
        public static string pPageNo { get { return "@xPageNo"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDocContent'
        /// </summary>
        public static string pDocContent { get { return "@xDocContent"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
