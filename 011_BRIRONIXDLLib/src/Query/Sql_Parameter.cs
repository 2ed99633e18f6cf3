/*
 * Defines seven generic SQL placeholder names, @xParam and @xParam1 through @xParam6, for queries
 * that take positional-style arguments instead of function-specific ones.
 */
namespace BRIRONIX.DL.Lib.Query {
  public static class Sql_Parameter {
    #region Param
    public static string pParam { get { return "@xParam"; } }
    public static string pParam1 { get { return "@xParam1"; } }
    public static string pParam2 { get { return "@xParam2"; } }
    public static string pParam3 { get { return "@xParam3"; } }
    public static string pParam4 { get { return "@xParam4"; } }
    public static string pParam5 { get { return "@xParam5"; } }
    public static string pParam6 { get { return "@xParam6"; }  }
    #endregion Param
  }
}
