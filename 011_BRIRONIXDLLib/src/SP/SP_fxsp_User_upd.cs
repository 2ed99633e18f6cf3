/*
 * Supplies the name string fxsp_User_upd and ten "@x"-prefixed parameter names. Compared with
 * SP_fxsp_User_cr, it adds pIsMultipleLogin and pIsSyncUpdate and has no password, domain, sync
 * object or email-check parameter.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_upd {
        public static string SP_Name {
            get { return "fxsp_User_upd"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pRoleID {
            get { return "@xRoleID"; }
        }

        public static string pIsMultipleLogin {
            get { return "@xIsMultipleLogin"; }
        }

        public static string pIsExternalAuth {
            get { return "@xIsExternalAuth"; }
        }

        public static string pIsUserActive {
            get { return "@xIsUserActive"; }
        }

        public static string pDesc {
            get { return "@xDesc"; }
        }

        /// <summary>
        /// This keeps the New prefix used on create, while the sync name here is pNewSyncUserName
        /// rather than the create set's pSyncUserName.
        /// </summary>
        public static string pNewUserName {
            get { return "@xNewUserName"; }
        }

        public static string pNewSyncUserName {
            get { return "@xNewSyncUserName"; }
        }

        public static string pIsSyncUpdate {
            get { return "@xIsSyncUpdate"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
