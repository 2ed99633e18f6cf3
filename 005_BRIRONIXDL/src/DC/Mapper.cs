/*
 * Collects "Property=Column" entries and splits each one into its property part and its column
 * part.
 */
using System.Collections.Generic;


namespace BRIRONIX.DL.DC
{
    /// <summary>
    /// Explicit property-to-column mapping for DbUtil's object readers; each entry is "Property=Column".
    /// </summary>
    public class Mapper
    {
        private List<string> _MappingInfo = new List<string>();

        public void Add(string[] mapInfo)
        {
            _MappingInfo.AddRange(mapInfo);
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the stored list through it.
        /// </summary>
        public string[] MappingInfo { get { return _MappingInfo.ToArray(); } }

        public static string GetPropertyName(string mapEntry)
        {
            return mapEntry.Split('=')[0].Trim();
        }

        /// <summary>
        /// Splits at the first '=', so "Name=A=B" gives the column "A=B"; an entry without '=' is
        /// used whole, as both property and column.
        /// </summary>
        public static string GetField(string mapEntry)
        {
            int pos = mapEntry.IndexOf('=');
            return (pos < 0 ? mapEntry : mapEntry.Substring(pos + 1)).Trim();
        }
    }
}
