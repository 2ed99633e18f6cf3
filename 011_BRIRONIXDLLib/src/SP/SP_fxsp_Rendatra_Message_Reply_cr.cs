using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Rendatra_Message_Reply_cr
    /// </summary>
    public static class SP_fxsp_Rendatra_Message_Reply_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_Rendatra_Message_Reply_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_Rendatra_Message_Reply_cr"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xFromUserMsgID'
        /// </summary>
        public static string pFromUserMsgID { get { return "@xFromUserMsgID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFromMessageID'
        /// </summary>
        public static string pFromMessageID { get { return "@xFromMessageID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xToMessageID'
        /// </summary>
        public static string pToMessageID { get { return "@xToMessageID"; } }
        #endregion /// Parameters
    }
}
