using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_WF_Render_Job_ReRender
    /// </summary>
    public static class SP_fxsp_WF_Render_Job_ReRender
    {
        /// <summary>
        /// Gets SP name: fxsp_WF_Render_Job_ReRender
        /// </summary>
        public static string SP_Name { get { return "fxsp_WF_Render_Job_ReRender"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xSourceID'
        /// </summary>
        public static string pSourceID { get { return "@xSourceID"; } }
        #endregion /// Parameters
    }
}
