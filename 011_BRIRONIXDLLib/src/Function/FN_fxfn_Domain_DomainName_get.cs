/*
 * Returns a database function name and its two parameter names as literal strings for callers that
 * assemble the query.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_Domain_DomainName_get {
    public static string FN_Name {
      get {
        return "fxfn_Domain_DomainName_get";
      }
    }

    public static string pDomainID {
      get {
        return "@xDomainID";
      }
    }

    public static string pDomainName {
      get {
        return "@xDomainName";
      }
    }
  }
}
