/*
 * Exposes the name string fxsp_Contact_Address_del and two parameter names: the address ID and the
 * result ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Contact_Address_del {
        public static string SP_Name {
            get { return "fxsp_Contact_Address_del"; }
        }

        public static string pAddressID {
            get { return "@xAddressID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
