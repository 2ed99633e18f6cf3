using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Track_Dict_upd
    /// </summary>
    public static class SP_fxsp_Msg_Track_Dict_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Track_Dict_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Track_Dict_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xDictID'
        /// </summary>
        public static string pDictID { get { return "@xDictID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xDictName'
        /// </summary>
        public static string pDictName { get { return "@xDictName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xUserID'
        /// </summary>
        public static string pUserID { get { return "@xUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xVisibilityID'
        /// </summary>
        public static string pVisibilityID { get { return "@xVisibilityID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xIsActive'
        /// </summary>
        public static string pIsActive { get { return "@xIsActive"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
