/*
 * Supplies one database function name and its parameter names as fixed strings, so callers can
 * build the call without retyping them.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_ApprovalReqList_get {
    public static string FN_Name {
      get {
        return "fxfn_ApprovalReqList_get";
      }
    }

    public static string pMessageID {
      get {
        return "@xMessageID";
      }
    }

    public static string pReturnVal {
      get {
        return "@xReturnVal";
      }
    }
  }
}
