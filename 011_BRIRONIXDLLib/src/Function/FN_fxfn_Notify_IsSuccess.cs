/*
 * Supplies a database function name and two parameter names as literal strings that callers use to
 * invoke it.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_Notify_IsSuccess {
    public static string FN_Name {
      get {
        return "fxfn_Notify_IsSuccess";
      }
    }

    public static string pMsgTransactID {
      get {
        return "@xMsgTransactID";
      }
    }

    public static string pReturnVal {
      get {
        return "@xReturnVal";
      }
    }
  }
}
