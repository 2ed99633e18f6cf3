/*
 * Exposes the name string fxsp_User_Grp_upd and the same five parameter names as
 * SP_fxsp_User_Grp_cr, with pGroupID listed first and pDomainID fourth. Each getter returns a
 * fixed literal.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_Grp_upd {
        public static string SP_Name {
            get { return "fxsp_User_Grp_upd"; }
        }

        public static string pGroupID {
            get { return "@xGroupID"; }
        }

        public static string pGroupName {
            get { return "@xGroupName"; }
        }

        public static string pGroupDesc {
            get { return "@xGroupDesc"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
