/*
 * Supplies the name string fxsp_User_Grp_rmv and two parameter names: the group ID and the result
 * ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_Grp_rmv {
        public static string SP_Name {
            get { return "fxsp_User_Grp_rmv"; }
        }

        public static string pGroupID {
            get { return "@xGroupID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
