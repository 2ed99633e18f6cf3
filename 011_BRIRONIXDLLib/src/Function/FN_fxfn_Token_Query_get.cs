/*
 * Builds a SELECT over a table-valued database function. The function name stays private, so
 * callers reach it only through Sql and bind the token ID placeholder.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_Token_Query_get {
    public static string Sql {
      get {
        return string.Format("SELECT xTokenGrpID, xSQL FROM dbo.{0}({1});", FN_Name, pTokenID);
      }
    }

    private static string FN_Name {
      get {
        return "fxfn_Token_Query_get";
      }
    }

    public static string pTokenID {
      get {
        return "@xTokenID";
      }
    }

    public static string pRefValue {
      get {
        return "@xRefValue";
      }
    }
  }
}
