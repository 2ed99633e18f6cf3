/*
 * Combines two database function names and one parameter name into a ready-made SQL statement that
 * callers run after binding the message ID.
 */
namespace BRIRONIX.DL.Lib.Function {
  public static class FN_fxfn_Msg_Status_get {

    public static string FN_Get_StatusName {
      get {
        return "fxfn_Msg_StatusDef_get";
      }
    }

    public static string FN_Get_StatusID {
      get {
        return "fxfn_Msg_LastStanding_Status_get";
      }
    }

    public static string pMsgID {
      get {
        return "@xMessageID";
      }
    }

    public static string Sql {
      get {
        return string.Format("Select dbo.{0}(dbo.{1}({2})) AS xMsgStatus;", FN_Get_StatusName, FN_Get_StatusID, pMsgID);
      }
    }
  }
}
