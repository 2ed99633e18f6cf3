using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Msg_Track_Dict_Value_upd
    /// </summary>
    public static class SP_fxsp_Msg_Track_Dict_Value_upd
    {
        /// <summary>
        /// Gets SP name: fxsp_Msg_Track_Dict_Value_upd
        /// </summary>
        public static string SP_Name { get { return "fxsp_Msg_Track_Dict_Value_upd"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xDictValueID'
        /// </summary>
        public static string pDictValueID { get { return "@xDictValueID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xEntryName'
        /// </summary>
        public static string pEntryName { get { return "@xEntryName"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xEntryTypeID'
        /// </summary>
        public static string pEntryTypeID { get { return "@xEntryTypeID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xEntryValue'
        /// </summary>
        public static string pEntryValue { get { return "@xEntryValue"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xEntryAutoNumber'
        /// </summary>
        public static string pEntryAutoNumber { get { return "@xEntryAutoNumber"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xIncrementBy'
        /// </summary>
        public static string pIncrementBy { get { return "@xIncrementBy"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xResultID'
        /// </summary>
        public static string pResultID { get { return "@xResultID"; } }
        #endregion /// Parameters
    }
}
