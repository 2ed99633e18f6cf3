/*
 * Holds the name string fxsp_Domain_EmlMap_rmv and two parameter names: the map ID and the result
 * ID.
 */
namespace BRIRONIX.DL.Lib.SP
{
    public static class SP_fxsp_Domain_EmlMap_rmv {
        public static string SP_Name {
            get { return "fxsp_Domain_EmlMap_rmv"; }
        }

        public static string pMapID {
            get { return "@xMapID"; }
        }

        public static string pResultID {
            get { return "@xResultID"; }
        }
    }
}
