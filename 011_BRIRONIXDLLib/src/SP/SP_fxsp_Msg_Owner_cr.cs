using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Owner_cr
    /// </summary>
    public static class SP_fxsp_Msg_Owner_cr
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Owner_cr
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Owner_cr"; } }
        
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
        /// Gets Parameter name for Param 'xGrantOwnerType'
        /// </summary>
        public static string pGrantOwnerType { get { return "@xGrantOwnerType"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xFolderID'
        /// </summary>
        public static string pFolderID { get { return "@xFolderID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xGrantByUserID'
        /// </summary>
        public static string pGrantByUserID { get { return "@xGrantByUserID"; } }
        #endregion /// Parameters
    }
}
