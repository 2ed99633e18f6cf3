using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Track_Cfg_upd
    /// </summary>
    public static class SP_fxsp_Msg_Track_Cfg_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Track_Cfg_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Track_Cfg_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xTrackCfgID'
        /// </summary>
        public static string pTrackCfgID { get { return "@xTrackCfgID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDisplayLabel'
        /// </summary>
        public static string pDisplayLabel { get { return "@xDisplayLabel"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDataFormat'
        /// </summary>
        public static string pDataFormat { get { return "@xDataFormat"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xValueMinLen'
        /// </summary>
        public static string pValueMinLen { get { return "@xValueMinLen"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xValueMaxLen'
        /// </summary>
        public static string pValueMaxLen { get { return "@xValueMaxLen"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMinLenSet'
        /// </summary>
        public static string pMinLenSet { get { return "@xMinLenSet"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMaxLenSet'
        /// </summary>
        public static string pMaxLenSet { get { return "@xMaxLenSet"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xIsRequired'
        /// </summary>
        public static string pIsRequired { get { return "@xIsRequired"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xIsActive'
        /// </summary>
        public static string pIsActive { get { return "@xIsActive"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xSetDictID'
        /// </summary>
        public static string pSetDictID { get { return "@xSetDictID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xCustomFormat'
        /// </summary>
        public static string pCustomFormat { get { return "@xCustomFormat"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
