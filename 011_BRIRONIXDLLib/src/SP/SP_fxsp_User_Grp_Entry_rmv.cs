/*
 * Exposes the name string fxsp_User_Grp_Entry_rmv and two parameter names: the entry ID and the
 * result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_Grp_Entry_rmv {
        public static string SP_Name {
            get { return "fxsp_User_Grp_Entry_rmv"; }
        }

        public static string pGrpEntryID {
            get { return "@xGrpEntryID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
