/*
 * Gives one database function name and three parameter names as fixed strings for composing the
 * call.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_New_MsgCount2_get {
    /// <summary>
    /// The literal ends in get2, not in the order used by the class name, so match this string
    /// exactly.
    /// </summary>
    public static string FN_Name {
      get {
        return "fxfn_New_MsgCount_get2";
      }
    }

    public static string pUserID {
      get {
        return "@xUserID";
      }
    }

    public static string pFolderID {
      get {
        return "@xFolderID";
      }
    }

    public static string pCount {
      get {
        return "@xCount";
      }
    }
  }
}
