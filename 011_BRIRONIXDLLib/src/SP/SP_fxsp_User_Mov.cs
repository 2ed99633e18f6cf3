/*
 * Holds the name string fxsp_User_Mov and three parameter names: user ID, pMoveToDomainID (shared
 * as a literal with SP_fxsp_Domain_mov) and result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_Mov {
        public static string SP_Name {
            get { return "fxsp_User_Mov"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pMoveToDomainID {
            get { return "@xMoveToDomainID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
