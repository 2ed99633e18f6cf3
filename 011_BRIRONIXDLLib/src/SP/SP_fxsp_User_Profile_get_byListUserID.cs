/*
 * Supplies the name string fxsp_User_Profile_get_byListUserID and its single parameter name, with
 * no result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_Profile_get_byListUserID {
        public static string SP_Name {
            get { return "fxsp_User_Profile_get_byListUserID"; }
        }

        public static string pListUserID {
            get { return "@xListUserID"; }
        }
    }
}
