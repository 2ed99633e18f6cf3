/*
 * Supplies the name string fxsp_Domain_EmlMap_upd and eight "@x"-prefixed parameter names. No
 * value is computed, and each getter returns its literal.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Domain_EmlMap_upd {
        public static string SP_Name {
            get { return "fxsp_Domain_EmlMap_upd"; }
        }

        /// <summary>
        /// pMapID is listed first here but just before pResultID in the create class, and the
        /// literal is identical in both.
        /// </summary>
        public static string pMapID {
            get { return "@xMapID"; }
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

        public static string pIsAllowSubDomainSrch {
            get { return "@xIsAllowSubDomainSrch"; }
        }

        public static string pIsAllowAnonymousUser {
            get { return "@xIsAllowAnonymousUser"; }
        }

        /// <summary>
        /// This name is present on update as well as on create, so both calls name the anonymous
        /// user the same way.
        /// </summary>
        public static string pAnonymousUserID {
            get { return "@xAnonymousUserID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
