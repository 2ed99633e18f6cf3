/*
 * Supplies the name string fxsp_Delg_Profile_Cfg_cr and seventeen "@x"-prefixed parameter names as
 * stateless static properties. Besides the user, name and description, it lists twelve further
 * names from pMoveToTrash through pPersonalFolder, followed by the profile and result IDs.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Delg_Profile_Cfg_cr {
        public static string SP_Name {
            get { return "fxsp_Delg_Profile_Cfg_cr"; }
        }

        public static string pUserID {
            get { return "@xUserID"; }
        }

        public static string pName {
            get { return "@xName"; }
        }

        public static string pDesc {
            get { return "@xDesc"; }
        }

        /// <summary>
        /// The same twelve names appear in SP_fxsp_Delg_Profile_Cfg_upd as separate literals.
        /// Adding one here without adding it there leaves the two sets out of step.
        /// </summary>
        public static string pMoveToTrash {
            get { return "@xMoveToTrash"; }
        }

        public static string pForwardToUser {
            get { return "@xForwardToUser"; }
        }

        public static string pForwardToFax {
            get { return "@xForwardToFax"; }
        }

        public static string pPrint {
            get { return "@xPrint"; }
        }

        public static string pSend {
            get { return "@xSend"; }
        }

        public static string pResendMsg {
            get { return "@xResendMsg"; }
        }

        public static string pRetryFailed {
            get { return "@xRetryFailed"; }
        }

        public static string pAssign {
            get { return "@xAssign"; }
        }

        public static string pDelete {
            get { return "@xDelete"; }
        }

        public static string pApproval {
            get { return "@xApproval"; }
        }

        public static string pTracking {
            get { return "@xTracking"; }
        }

        public static string pPersonalFolder {
            get { return "@xPersonalFolder"; }
        }

        /// <summary>
        /// In this create set, pProfileID comes after all the other inputs, next to pResultID,
        /// while the update set lists it first.
        /// </summary>
        public static string pProfileID {
            get { return "@xProfileID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
