using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_WF_Render_PageCount_upd
    /// </summary>
    public static class SP_fxsp_WF_Render_PageCount_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_WF_Render_PageCount_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_WF_Render_PageCount_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xSourceID'
        /// </summary>
        public static string pSourceID { get { return "@xSourceID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xPageCount'
        /// </summary>
        public static string pPageCount { get { return "@xPageCount"; } }
        #endregion /// Parameters
    }
}
