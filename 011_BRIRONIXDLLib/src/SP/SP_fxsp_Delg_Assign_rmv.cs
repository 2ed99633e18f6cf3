/*
 * Holds the name string fxsp_Delg_Assign_rmv and two parameter names: the assignment ID and the
 * result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Delg_Assign_rmv {
        public static string SP_Name {
            get { return "fxsp_Delg_Assign_rmv"; }
        }

        public static string pAssignID {
            get { return "@xAssignID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
