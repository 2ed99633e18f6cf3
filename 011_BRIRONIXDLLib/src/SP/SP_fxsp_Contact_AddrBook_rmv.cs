/*
 * Exposes the name string fxsp_Contact_AddrBook_rmv and two parameter names: the address-book ID
 * and the result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_AddrBook_rmv {
        public static string SP_Name {
            get { return "fxsp_Contact_AddrBook_rmv"; }
        }

        public static string pAddrBookID {
            get { return "@xAddrBookID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
