namespace BRIRONIX.DL.Lib.SP
{
    /// <summary>
    /// Holds the names for removing a contact by ID.
    /// </summary>
    public static class SP_fxsp_Contact_rmv {
        public static string SP_Name {
            get { return "fxsp_Contact_rmv"; }
        }

        public static string pContactID {
            get { return "@xContactID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
