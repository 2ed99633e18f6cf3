/*
 * Provides the name of a database function and three parameter names as constant strings that
 * callers bind when invoking it.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_ID_get_bySyncObjectID {
    public static string FN_Name {
      get {
        return "fxfn_ID_get_bySyncObjectID";
      }
    }

    public static string pSyncObjectType {
      get {
        return "@xSyncObjectType";
      }
    }

    public static string pSyncObjectID {
      get {
        return "@xSyncObjectID";
      }
    }

    public static string pID {
      get {
        return "@xID";
      }
    }
  }
}
