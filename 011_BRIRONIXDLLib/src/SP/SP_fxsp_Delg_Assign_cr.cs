/*
 * Exposes the name string fxsp_Delg_Assign_cr and four parameter names: a profile ID, pDelegator,
 * pDelegatee and the result ID, each returned as a fixed literal.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Delg_Assign_cr {
        public static string SP_Name {
            get { return "fxsp_Delg_Assign_cr"; }
        }

        public static string pProfileID {
            get { return "@xProfileID"; }
        }

        public static string pDelegator {
            get { return "@xDelegator"; }
        }

        public static string pDelegatee {
            get { return "@xDelegatee"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
