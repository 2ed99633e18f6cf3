/*
 * Supplies the name string fxsp_Contact_AddrBook_Dm_cr through SP_Name and eleven parameter name
 * strings through the other properties, each prefixed "@x". The static class holds no state, and
 * each getter returns its literal on every read, so editing a literal changes what every caller
 * passes.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_AddrBook_Dm_cr {
        public static string SP_Name {
            get { return "fxsp_Contact_AddrBook_Dm_cr"; }
        }

        /// <summary>
        /// This set takes both a domain ID and a user ID, while SP_fxsp_Contact_AddrBook_Dm_upd
        /// keeps pDomainID but has no pUserID.
        /// </summary>
        public static string pDomainID {
            get { return "@xDomainID"; }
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

        public static string pVisibilityID {
            get { return "@xVisibilityID"; }
        }

        public static string pIsAddrBookExt {
            get { return "@xIsAddrBookExt"; }
        }

        public static string pAddrBookConnTypeID {
            get { return "@xAddrBookConnTypeID"; }
        }

        public static string pAddrBookConnStr {
            get { return "@xAddrBookConnStr"; }
        }

        public static string pQueryExpr {
            get { return "@xQueryExpr"; }
        }

        public static string pNewAddrBookID {
            get { return "@xNewAddrBookID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
