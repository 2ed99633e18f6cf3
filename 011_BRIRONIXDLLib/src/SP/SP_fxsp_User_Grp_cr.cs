/*
 * Holds the name string fxsp_User_Grp_cr and five parameter names: domain ID, group name, group
 * description, group ID and result ID. SP_fxsp_User_Grp_upd uses the same five literals in another
 * order.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_Grp_cr {
        public static string SP_Name {
            get { return "fxsp_User_Grp_cr"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pGroupName {
            get { return "@xGroupName"; }
        }

        public static string pGroupDesc {
            get { return "@xGroupDesc"; }
        }

        public static string pGroupID {
            get { return "@xGroupID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
