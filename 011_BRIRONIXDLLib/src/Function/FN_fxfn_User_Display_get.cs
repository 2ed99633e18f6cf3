/*
 * Holds a database function name and two parameter names as constant strings for building that
 * function's call.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_User_Display_get {
    public static string FN_Name {
      get {
        return "fxfn_User_Display_get";
      }
    }

    public static string pUserID {
      get {
        return "@xUserID";
      }
    }

    public static string pReturnVal {
      get {
        return "@xReturnVal";
      }
    }
  }
}
