/*
 * Supplies the name string fxsp_Domain_rmv and two parameter names: the domain ID and the result
 * ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Domain_rmv {
        public static string SP_Name {
            get { return "fxsp_Domain_rmv"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
