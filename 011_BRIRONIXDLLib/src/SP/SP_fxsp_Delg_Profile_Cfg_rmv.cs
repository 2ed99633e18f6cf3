/*
 * Exposes the name string fxsp_Delg_Profile_Cfg_rmv and two parameter names: the profile ID and
 * the result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Delg_Profile_Cfg_rmv {
        public static string SP_Name {
            get { return "fxsp_Delg_Profile_Cfg_rmv"; }
        }

        public static string pProfileID {
            get { return "@xProfileID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
