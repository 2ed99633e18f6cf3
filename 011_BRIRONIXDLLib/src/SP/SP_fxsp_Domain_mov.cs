/*
 * Holds the name string fxsp_Domain_mov and three parameter names: the domain ID, pMoveToDomainID
 * (a literal also used by SP_fxsp_User_Mov) and the result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Domain_mov {
        public static string SP_Name {
            get { return "fxsp_Domain_mov"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pMoveToDomainID {
            get { return "@xMoveToDomainID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
