/*
 * Exposes a database function name and two parameter names as literal strings for building a call
 * to that function.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_IsMsgConvertionFit {
    public static string FN_Name {
      get {
        return "fxfn_IsMsgConvertionFit";
      }
    }

    public static string pMessageID {
      get {
        return "@xMessageID";
      }
    }

      public static string pResult {
      get {
        return "@xResult";
      }
    }
  }
}
