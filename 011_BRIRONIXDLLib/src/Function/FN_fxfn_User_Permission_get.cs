/*
 * Provides one database function name and three parameter names as fixed strings that callers bind
 * when calling it.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_User_Permission_get {
    public static string FN_Name {
      get {
        return "fxfn_User_Permission_get";
      }
    }

    public static string pUserID {
      get {
        return "@xUserID";
      }
    }

    public static string pConfigID {
      get {
        return "@xConfigID";
      }
    }

    public static string pReturnVal {
      get {
        return "@xReturnVal";
      }
    }
  }
}
