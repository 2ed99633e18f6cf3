/*
 * Supplies the name string fxsp_User_Grp_Entry_cr and three parameter names: group ID, user ID and
 * result ID. The remove set names pGrpEntryID instead.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_Grp_Entry_cr {
        public static string SP_Name {
            get { return "fxsp_User_Grp_Entry_cr"; }
        }

        public static string pGroupID {
            get { return "@xGroupID"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
