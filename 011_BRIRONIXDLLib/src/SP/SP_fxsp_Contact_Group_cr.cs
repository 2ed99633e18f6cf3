/*
 * Holds the name string fxsp_Contact_Group_cr and eight "@x"-prefixed parameter names as stateless
 * static properties. The group name is pContactGrpName here but pDisplayName in
 * SP_fxsp_Contact_Group_upd, so code serving both calls must take the property from the matching
 * class.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_Group_cr {
        public static string SP_Name {
            get { return "fxsp_Contact_Group_cr"; }
        }

        public static string pAddrBookID {
            get { return "@xAddrBookID"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pContactGrpName {
            get { return "@xContactGrpName"; }
        }

        public static string pVisibilityID {
            get { return "@xVisibilityID"; }
        }

        public static string pSyncObjectID {
            get { return "@xSyncObjectID"; }
        }

        public static string pDesc {
            get { return "@xDesc"; }
        }

        public static string pGroupContactID {
            get { return "@xGroupContactID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
