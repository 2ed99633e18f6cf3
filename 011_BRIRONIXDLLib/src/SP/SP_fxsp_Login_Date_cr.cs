/*
 * Holds the name string fxsp_Login_Date_cr and one parameter name, with no result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Login_Date_cr {
        public static string SP_Name {
            get { return "fxsp_Login_Date_cr"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }
    }
}
