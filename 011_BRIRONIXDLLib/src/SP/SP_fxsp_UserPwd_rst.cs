/*
 * Exposes the name string fxsp_UserPwd_rst and three parameter names. Unlike SP_fxsp_UserPwd_upd,
 * it has no current-password parameter name.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_UserPwd_rst {
        public static string SP_Name {
            get { return "fxsp_UserPwd_rst"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pNewUserPwd {
            get { return "@xNewUserPwd"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
