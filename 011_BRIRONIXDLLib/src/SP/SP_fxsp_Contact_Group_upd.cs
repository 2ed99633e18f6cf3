/*
 * Exposes the name string fxsp_Contact_Group_upd and six parameter names. Compared with the create
 * set, it lacks pUserID and pSyncObjectID, and pGroupContactID comes first instead of near the
 * end.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_Group_upd {
        public static string SP_Name {
            get { return "fxsp_Contact_Group_upd"; }
        }

        public static string pGroupContactID {
            get { return "@xGroupContactID"; }
        }

        public static string pAddrBookID {
            get { return "@xAddrBookID"; }
        }

        public static string pDisplayName {
            get { return "@xDisplayName"; }
        }

        public static string pVisibilityID {
            get { return "@xVisibilityID"; }
        }

        public static string pDesc {
            get { return "@xDesc"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
