using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Track_Rec_upd
    /// </summary>
    public static class SP_fxsp_Msg_Track_Rec_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Track_Rec_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Track_Rec_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xTrackRecID'
        /// </summary>
        public static string pTrackRecID { get { return "@xTrackRecID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xTrackValue'
        /// </summary>
        public static string pTrackValue { get { return "@xTrackValue"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xUserID'
        /// </summary>
        public static string pUserID { get { return "@xUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
