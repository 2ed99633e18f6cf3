/*
 * Exposes the name string fxsp_Domain_cr and six parameter names: parent domain ID, domain name,
 * description, sync object ID, domain ID and result ID. SP_fxsp_Domain_upd shares the name and
 * description literals but not pParentDomainID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Domain_cr {
        public static string SP_Name {
            get { return "fxsp_Domain_cr"; }
        }

        public static string pParentDomainID {
            get { return "@xParentDomainID"; }
        }

        public static string pDomainName {
            get { return "@xDomainName"; }
        }

        public static string pDomainDesc {
            get { return "@xDomainDesc"; }
        }

        public static string pSyncObjectID {
            get { return "@xSyncObjectID"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
