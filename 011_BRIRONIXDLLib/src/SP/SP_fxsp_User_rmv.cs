/*
 * Holds the name string fxsp_User_rmv and two parameter names: the user ID and the result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_rmv {
        public static string SP_Name {
            get { return "fxsp_User_rmv"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
