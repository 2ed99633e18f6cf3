/*
 * Gathers one database function name and five parameter names as fixed strings. Every getter
 * returns the same literal on each call and computes nothing. Each parameter name follows the
 * pattern of its property: the leading p becomes @x.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_IB_Route_Duplicate {
    public static string FN_Name {
      get {
        return "fxfn_IB_Route_Duplicate";
      }
    }

    public static string pUserID {
      get {
        return "@xUserID";
      }
    }


    public static string pRouteID {
      get {
        return "@xRouteID";
      }
    }

    public static string pDestExpr {
      get {
        return "@xDestExpr";
      }
    }

    public static string pRouteByString {
      get {
        return "@xRouteByString";
      }
    }

    public static string pReturnVal {
      get {
        return "@xReturnVal";
      }
    }
  }
}
