/*
 * Exposes the name string fxsp_Contact_GroupList_rmv and a single parameter name, with no
 * result-ID name.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_GroupList_rmv {
        public static string SP_Name {
            get { return "fxsp_Contact_GroupList_rmv"; }
        }

        public static string pGroupListID {
            get { return "@xGroupListID"; }
        }
    }
}
