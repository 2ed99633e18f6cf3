using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Track_Cfg_rmv
    /// </summary>
    public static class SP_fxsp_Msg_Track_Cfg_rmv
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Track_Cfg_rmv
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Track_Cfg_rmv"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xTrackCfgID'
        /// </summary>
        public static string pTrackCfgID { get { return "@xTrackCfgID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
