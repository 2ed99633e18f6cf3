/*
 * Supplies the name string fxsp_Contact_upd and fourteen "@x"-prefixed parameter names. pContactID
 * comes first here, and pAddrBookID, second in the create set, sits near the end.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_upd {
        public static string SP_Name {
            get { return "fxsp_Contact_upd"; }
        }

        /// <summary>
        /// This takes the place of pNewContactID from SP_fxsp_Contact_cr. The two are distinct
        /// literals, so the create and update calls name the contact ID differently.
        /// </summary>
        public static string pContactID {
            get { return "@xContactID"; }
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

        public static string pIsRRFOn {
            get { return "@xIsRRFOn"; }
        }

        public static string pIsRRSOn {
            get { return "@xIsRRSOn"; }
        }

        public static string pDesc {
            get { return "@xDesc"; }
        }

        /// <summary>
        /// This name is present in both contact sets, so an address-book ID is named on update as
        /// well as on create.
        /// </summary>
        public static string pAddrBookID {
            get { return "@xAddrBookID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
