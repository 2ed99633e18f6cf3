using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Track_Dict_Value_rmv
    /// </summary>
    public static class SP_fxsp_Msg_Track_Dict_Value_rmv
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Track_Dict_Value_rmv
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Track_Dict_Value_rmv"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xDictValueID'
        /// </summary>
        public static string pDictValueID { get { return "@xDictValueID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
