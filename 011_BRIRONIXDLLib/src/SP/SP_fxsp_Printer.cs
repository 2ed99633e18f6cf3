/*
 * Supplies three name strings (SP_Create, SP_Update and SP_Remove) plus twenty-one "@x"-prefixed
 * parameter names, all as stateless read-only static properties. Unlike the single-name classes,
 * one parameter list serves all three names. The class does not record which parameters go with
 * which name, so that choice lies with the caller.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Printer {
        /// <summary>
        /// These three properties take the place of the SP_Name member the other classes expose, so
        /// code written against SP_Name will not find it here.
        /// </summary>
        public static string SP_Create {
            get { return "fxsp_Printer_cr"; }
        }

        public static string SP_Update {
            get { return "fxsp_Printer_upd"; }
        }

        public static string SP_Remove {
            get { return "fxsp_Printer_rmv"; }
        }

        public static string pPrinterID {
            get { return "@xPrinterID"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pPrinterLabel {
            get { return "@xPrinterLabel"; }
        }

        public static string pIsActive {
            get { return "@xIsActive"; }
        }

        public static string pVisibilityID {
            get { return "@xVisibilityID"; }
        }

        public static string pServerName {
            get { return "@xServerName"; }
        }

        public static string pPrinterName {
            get { return "@xPrinterName"; }
        }

        public static string pPageSize {
            get { return "@xPageSize"; }
        }

        public static string pFontName {
            get { return "@xFontName"; }
        }

        public static string pFontSize {
            get { return "@xFontSize"; }
        }

        public static string pFontWeight {
            get { return "@xFontWeight"; }
        }

        /// <summary>
        /// Horizontal and vertical margins are two separate names, and no unit or range is fixed by
        /// this class.
        /// </summary>
        public static string pHorizontalMargin {
            get { return "@xHorizontalMargin"; }
        }

        public static string pVerticalMargin {
            get { return "@xVerticalMargin"; }
        }

        public static string pPrintDuplex {
            get { return "@xPrintDuplex"; }
        }

        public static string pNetDomainName {
            get { return "@xNetDomainName"; }
        }

        public static string pNetUserName {
            get { return "@xNetUserName"; }
        }

        /// <summary>
        /// This holds only the name of the network password parameter; the class never holds a
        /// password value.
        /// </summary>
        public static string pNetUserPwd {
            get { return "@xNetUserPwd"; }
        }

        public static string pAllowBannerPage {
            get { return "@xAllowBannerPage"; }
        }

        public static string pBannerPageValue {
            get { return "@xBannerPageValue"; }
        }

        public static string pDesc {
            get { return "@xDesc"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
