/*
 * Holds the name string fxsp_UserPwd_upd and four parameter names: user ID, pCurrPwd, pNewUserPwd
 * and result ID. pNewUserPwd is the same literal as in the reset and user-create sets.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_UserPwd_upd {
        public static string SP_Name {
            get { return "fxsp_UserPwd_upd"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pCurrPwd {
            get { return "@xCurrPwd"; }
        }

        public static string pNewUserPwd {
            get { return "@xNewUserPwd"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
