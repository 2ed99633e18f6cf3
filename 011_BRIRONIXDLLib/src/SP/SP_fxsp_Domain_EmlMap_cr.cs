/*
 * Exposes the name string fxsp_Domain_EmlMap_cr and eight "@x"-prefixed parameter names as
 * stateless static properties. Its set equals SP_fxsp_Domain_EmlMap_upd's, property for property,
 * except that pMapID sits last here and first there.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Domain_EmlMap_cr {
        public static string SP_Name {
            get { return "fxsp_Domain_EmlMap_cr"; }
        }

        public static string pIsActive {
            get { return "@xIsActive"; }
        }

        public static string pDomainID {
            get { return "@xDomainID"; }
        }

        public static string pExtDomain {
            get { return "@xExtDomain"; }
        }

        /// <summary>
        /// This is the same literal as in SP_fxsp_Domain_EmlMap_chk and the update set, so three
        /// email-map sets share this name.
        /// </summary>
        public static string pIsAllowSubDomainSrch {
            get { return "@xIsAllowSubDomainSrch"; }
        }

        public static string pIsAllowAnonymousUser {
            get { return "@xIsAllowAnonymousUser"; }
        }

        public static string pAnonymousUserID {
            get { return "@xAnonymousUserID"; }
        }

        public static string pMapID {
            get { return "@xMapID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
