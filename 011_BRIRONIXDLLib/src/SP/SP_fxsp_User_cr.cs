/*
 * Exposes the name string fxsp_User_cr and thirteen "@x"-prefixed parameter names as stateless
 * static properties. Several inputs carry a New prefix that SP_fxsp_User_upd drops; for example,
 * pNewRoleID here gives "@xNewRoleID" against "@xRoleID" there, so the create and update calls use
 * different strings for the role.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_User_cr {
        public static string SP_Name {
            get { return "fxsp_User_cr"; }
        }

        public static string pNewDomainID {
            get { return "@xNewDomainID"; }
        }

        public static string pNewUserName {
            get { return "@xNewUserName"; }
        }

        public static string pNewUserPwd {
            get { return "@xNewUserPwd"; }
        }

        public static string pNewRoleID {
            get { return "@xNewRoleID"; }
        }

        public static string pIsExternalAuth {
            get { return "@xIsExternalAuth"; }
        }

        public static string pIsUserActive {
            get { return "@xIsUserActive"; }
        }

        public static string pSyncObjectID {
            get { return "@xSyncObjectID"; }
        }

        public static string pEmailExistChk {
            get { return "@xEmailExistChk"; }
        }

        public static string pSyncUserName {
            get { return "@xSyncUserName"; }
        }

        public static string pDesc {
            get { return "@xDesc"; }
        }

        public static string pNewUserID {
            get { return "@xNewUserID"; }
        }

        /// <summary>
        /// This is the same literal as pNewAddrBookID in SP_fxsp_Contact_AddrBook_cr and
        /// SP_fxsp_Contact_AddrBook_Dm_cr.
        /// </summary>
        public static string pNewAddrBookID {
            get { return "@xNewAddrBookID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
