/*
 * Holds the name string fxsp_Contact_Address_upd and eight "@x"-prefixed parameter names. It has
 * the create set's fields except pContactID and pIsSync, and pAddressID comes first.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_Address_upd {
        public static string SP_Name {
            get { return "fxsp_Contact_Address_upd"; }
        }

        public static string pAddressID {
            get { return "@xAddressID"; }
        }

        /// <summary>
        /// This is the same literal as SP_fxsp_Contact_Address_cr.pIsPrimary. The two classes share
        /// no code, so a rename must be made in both.
        /// </summary>
        public static string pIsPrimary {
            get { return "@xIsPrimary"; }
        }

        public static string pDisplayAddress {
            get { return "@xDisplayAddress"; }
        }

        public static string pCanonicalAddress {
            get { return "@xCanonicalAddress"; }
        }

        public static string pUseInInboundNotify {
            get { return "@xUseInInboundNotify"; }
        }

        public static string pUseInOutboundNotify {
            get { return "@xUseInOutboundNotify"; }
        }

        public static string pAddressTypeID {
            get { return "@xAddressTypeID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
