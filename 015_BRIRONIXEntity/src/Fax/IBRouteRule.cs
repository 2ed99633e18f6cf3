/*
 * Extends IBRoute with five text labels, one string per value shown in a list; the labels sit
 * beside the base class's values and are not computed from them, so each must be filled from its
 * own DbField-bound field.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
    /// <summary>
    /// An inbound route rule with the display labels of its values, as listed for editing.
    /// </summary>
    public class IBRouteRule : IBRoute
    {
        private string _IsActiveLabel = string.Empty;
        private string _PrioLabel = string.Empty;
        /// <summary>
        /// DestTypeSelect is named as a selection rather than a label, but like the others it is a
        /// plain string starting as string.Empty.
        /// </summary>
        private string _DestTypeSelect = string.Empty;
        private string _IsRestrictLabel = string.Empty;
        private string _AllowLoopBackLabel = string.Empty;

        public IBRouteRule()
        {
        }

        [DbField("xIsActiveLabel")]
        public string IsActiveLabel
        {
            get { return _IsActiveLabel; }
            set { _IsActiveLabel = value; }
        }

        [DbField("xPrioLabel")]
        public string PrioLabel
        {
            get { return _PrioLabel; }
            set { _PrioLabel = value; }
        }

        [DbField("xDestTypeSelect")]
        public string DestTypeSelect
        {
            get { return _DestTypeSelect; }
            set { _DestTypeSelect = value; }
        }

        [DbField("xIsRestrictLabel")]
        public string IsRestrictLabel
        {
            get { return _IsRestrictLabel; }
            set { _IsRestrictLabel = value; }
        }

        [DbField("xAllowLoopBackLabel")]
        public string AllowLoopBackLabel
        {
            get { return _AllowLoopBackLabel; }
            set { _AllowLoopBackLabel = value; }
        }
    }
}
