/*
 * Supplies the name string fxsp_Contact_GroupList_cr and three parameter names: group contact,
 * contact and address IDs. Unlike most sets here, it exposes no pResultID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_GroupList_cr {
        public static string SP_Name {
            get { return "fxsp_Contact_GroupList_cr"; }
        }

        public static string pGroupContactID {
            get { return "@xGroupContactID"; }
        }

        public static string pContactID {
            get { return "@xContactID"; }
        }

        public static string pAddressID {
            get { return "@xAddressID"; }
        }
    }
}
