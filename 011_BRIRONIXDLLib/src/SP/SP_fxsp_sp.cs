using BRIRONIX.DL.Lib;

namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Gets SP name only; no parameter names are defined for fxsp_sp.
    /// </summary>
    public static class SP_fxsp_sp
    {
        /// <summary>
        /// Gets SP name: fxsp_sp
        /// </summary>
        public static string SP_Name { get { return "fxsp_sp"; } }
    }
}
