using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Read_upd
    /// </summary>
    public static class SP_fxsp_Msg_Read_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Read_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Read_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xUserID'
        /// </summary>
        public static string pUserID { get { return "@xUserID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMessageID'
        /// </summary>
        public static string pMessageID { get { return "@xMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xUserMsgID'
        /// </summary>
        public static string pUserMsgID { get { return "@xUserMsgID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xMarkType'
        /// </summary>
        public static string pMarkType { get { return "@xMarkType"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
