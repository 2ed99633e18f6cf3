using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Track_Rec_cr
    /// </summary>
    public static class SP_fxsp_Msg_Track_Rec_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Track_Rec_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Track_Rec_cr"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xUserID'
        /// </summary>
        public static string pUserID { get { return "@xUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xTrackCfgID'
        /// </summary>
        public static string pTrackCfgID { get { return "@xTrackCfgID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDisplayLabel'
        /// </summary>
        public static string pDisplayLabel { get { return "@xDisplayLabel"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xTrackValue'
        /// </summary>
        public static string pTrackValue { get { return "@xTrackValue"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
