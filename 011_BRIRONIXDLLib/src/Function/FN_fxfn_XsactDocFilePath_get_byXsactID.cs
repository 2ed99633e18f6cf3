/*
 * Returns a database function name and two parameter names as literal strings for callers
 * composing the call.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_XsactDocFilePath_get_byXsactID {
    public static string FN_Name {
      get { 
        return "fxfn_XsactDocFilePath_get_byXsactID"; 
      } 
    }

    public static string pMsgTransactID {
      get {
        return "@xMsgTransactID";
      }
    }

    public static string pFilePath {
      get {
        return "@xFilePath";
      }
    }
  }
}
