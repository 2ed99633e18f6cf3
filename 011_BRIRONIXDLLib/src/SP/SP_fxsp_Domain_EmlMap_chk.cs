/*
 * Supplies the name string fxsp_Domain_EmlMap_chk and five parameter names: email user name, email
 * address, domain ID, the sub-domain search flag and user ID. Unlike the create, update and remove
 * sets, it has no pResultID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Domain_EmlMap_chk {
        public static string SP_Name {
            get { return "fxsp_Domain_EmlMap_chk"; }
        }

        public static string pEmailUserName {
            get { return "@xEmailUserName"; }
        }

        public static string pEmailAddr {
            get { return "@xEmailAddr"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pIsAllowSubDomainSrch {
            get { return "@xIsAllowSubDomainSrch"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }
    }
}
