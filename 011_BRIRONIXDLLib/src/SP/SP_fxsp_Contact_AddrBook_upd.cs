/*
 * Holds the name string fxsp_Contact_AddrBook_upd and five "@x"-prefixed parameter names. The set
 * is SP_fxsp_Contact_AddrBook_cr's with pAddrBookID added and pNewAddrBookID removed, and nothing
 * here is computed.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_AddrBook_upd {
        public static string SP_Name {
            get { return "fxsp_Contact_AddrBook_upd"; }
        }

        public static string pAddrBookID {
            get { return "@xAddrBookID"; }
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

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
