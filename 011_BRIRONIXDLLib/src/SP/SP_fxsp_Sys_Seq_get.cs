using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP names and parameters for : fxsp_Sys_Seq_get
    /// </summary>
    public static class SP_fxsp_Sys_Seq_get
    {
        /// <summary>
        /// Gets SP name: fxsp_Sys_Seq_get
        /// </summary>
        public static string SP_Name { get { return "fxsp_Sys_Seq_get"; } }
        
        #region Parameters
        /// <summary>
        /// Gets Parameter name for Param 'xSeqID'
        /// </summary>
        public static string pSeqID { get { return "@xSeqID"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xSeqIncrementValue'
        /// </summary>
        public static string pSeqIncrementValue { get { return "@xSeqIncrementValue"; } }
        /// <summary>
        /// Gets Parameter name for Param 'xSeqValue'
        /// </summary>
        public static string pSeqValue { get { return "@xSeqValue"; } }
        #endregion /// Parameters
    }
}
