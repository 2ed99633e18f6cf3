/*
 * Holds the name string fxsp_Contact_cr and seventeen "@x"-prefixed parameter names as stateless
 * read-only static properties. It is the widest contact set. SP_fxsp_Contact_upd repeats most of
 * these literals in its own copies, so the two classes must be kept aligned by hand.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_cr {
        public static string SP_Name {
            get { return "fxsp_Contact_cr"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pAddrBookID {
            get { return "@xAddrBookID"; }
        }

        /// <summary>
        /// pIsSelfContact and pSyncObjectID exist only in this create set, and the update class has
        /// no counterpart for either, nor for pUserID.
        /// </summary>
        public static string pIsSelfContact {
            get { return "@xIsSelfContact"; }
        }

        public static string pDisplayName {
            get { return "@xDisplayName"; }
        }

        public static string pFirstName {
            get { return "@xFirstName"; }
        }

        public static string pMiddleName {
            get { return "@xMiddleName"; }
        }

        public static string pLastName {
            get { return "@xLastName"; }
        }

        public static string pCompName {
            get { return "@xCompName"; }
        }

        public static string pIsContactGrpViewOnly {
            get { return "@xIsContactGrpViewOnly"; }
        }

        public static string pVisibilityID {
            get { return "@xVisibilityID"; }
        }

        public static string pPreferAddressTypeID {
            get { return "@xPreferAddressTypeID"; }
        }

        public static string pSyncObjectID {
            get { return "@xSyncObjectID"; }
        }

        /// <summary>
        /// pIsRRFOn and pIsRRSOn stand as named, and the same two literals appear in the update
        /// set.
        /// </summary>
        public static string pIsRRFOn {
            get { return "@xIsRRFOn"; }
        }

        public static string pIsRRSOn {
            get { return "@xIsRRSOn"; }
        }

        public static string pDesc {
            get { return "@xDesc"; }
        }

        public static string pNewContactID {
            get { return "@xNewContactID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
