/*
 * Holds one database function name and three parameter names as constant strings used when
 * composing a call to that function.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_CfgValue_get {
    /// <summary>
    /// This name already carries the dbo schema prefix, so prefixing it again would produce
    /// dbo.dbo.
    /// </summary>
    public static string FN_Name {
      get {
        return "dbo.fxfn_CfgValue_get";
      }
    }

    public static string pID {
      get {
        return "@xID";
      }
    }

    public static string pConfigID {
      get {
        return "@xConfigID";
      }
    }

    public static string pConfigValue {
      get {
        return "@xConfigValue";
      }
    }
  }
}
