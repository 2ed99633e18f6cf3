/*
 * Supplies the name string fxsp_Contact_Address_cr and ten "@x"-prefixed parameter names as
 * stateless read-only static properties. This set includes the contact ID, whereas
 * SP_fxsp_Contact_Address_upd and SP_fxsp_Contact_Address_del take pAddressID without it.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_Address_cr {
        public static string SP_Name {
            get { return "fxsp_Contact_Address_cr"; }
        }

        public static string pContactID {
            get { return "@xContactID"; }
        }

        public static string pAddressTypeID {
            get { return "@xAddressTypeID"; }
        }

        public static string pIsPrimary {
            get { return "@xIsPrimary"; }
        }

        public static string pUseInInboundNotify {
            get { return "@xUseInInboundNotify"; }
        }

        public static string pUseInOutboundNotify {
            get { return "@xUseInOutboundNotify"; }
        }

        public static string pDisplayAddress {
            get { return "@xDisplayAddress"; }
        }

        /// <summary>
        /// The display and canonical forms are two separate parameter names, and the update set has
        /// the same pair.
        /// </summary>
        public static string pCanonicalAddress {
            get { return "@xCanonicalAddress"; }
        }

        public static string pIsSync {
            get { return "@xIsSync"; }
        }

        public static string pAddressID {
            get { return "@xAddressID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
