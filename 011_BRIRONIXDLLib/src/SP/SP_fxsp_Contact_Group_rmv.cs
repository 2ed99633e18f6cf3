/*
 * Supplies the name string fxsp_Contact_Group_rmv and two parameter names, pGroupContactID and
 * pResultID, as read-only static properties.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_Group_rmv {
        public static string SP_Name {
            get { return "fxsp_Contact_Group_rmv"; }
        }

        public static string pGroupContactID {
            get { return "xGroupContactID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
