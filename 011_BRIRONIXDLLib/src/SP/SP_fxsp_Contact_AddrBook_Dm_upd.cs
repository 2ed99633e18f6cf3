/*
 * Exposes the name string fxsp_Contact_AddrBook_Dm_upd and ten "@x"-prefixed parameter names as
 * read-only static properties with no state behind them. Its parameter set matches
 * SP_fxsp_Contact_AddrBook_Dm_cr, except that pAddrBookID replaces pUserID and pNewAddrBookID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_AddrBook_Dm_upd {
        public static string SP_Name {
            get { return "fxsp_Contact_AddrBook_Dm_upd"; }
        }

        /// <summary>
        /// These are properties rather than const fields, so the names cannot appear where C#
        /// demands a compile-time constant, such as a case label or an attribute argument.
        /// </summary>
        public static string pAddrBookID {
            get { return "@xAddrBookID"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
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

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
