/*
 * Exposes the name string fxsp_Domain_upd and five parameter names. pIsActive appears here but not
 * in SP_fxsp_Domain_cr, which instead takes a parent domain ID and a sync object ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Domain_upd {
        public static string SP_Name {
            get { return "fxsp_Domain_upd"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pDomainName {
            get { return "@xDomainName"; }
        }

        public static string pDomainDesc {
            get { return "@xDomainDesc"; }
        }

        public static string pIsActive {
            get { return "@xIsActive"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
