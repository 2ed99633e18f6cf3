using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Track_Value_get
    /// </summary>
    public static class SP_fxsp_Msg_Track_Value_get
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Track_Value_get
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Track_Value_get"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xDictValueID'
        /// </summary>
        public static string pDictValueID { get { return "@xDictValueID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xTrackOutput'
        /// </summary>
        public static string pTrackOutput { get { return "@xTrackOutput"; } }
        #endregion /// Parameters
    }
}
