/*
 * Holds the name string fxsp_Contact_AddrBook_cr and five "@x"-prefixed parameter names. Compared
 * with the _Dm_cr set, it takes a user ID but no domain ID, visibility, connection or query
 * fields.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_AddrBook_cr {
        public static string SP_Name {
            get { return "fxsp_Contact_AddrBook_cr"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pAddrBookName {
            get { return "@xAddrBookName"; }
        }

        public static string pAddrBookDesc {
            get { return "@xAddrBookDesc"; }
        }

        public static string pNewAddrBookID {
            get { return "@xNewAddrBookID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
