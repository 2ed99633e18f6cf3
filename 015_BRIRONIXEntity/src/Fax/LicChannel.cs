/*
 * Pairs a channel number with a licensed flag; IsLicensed binds to the field named "xEnabled", not
 * one matching its own name.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
    /// <summary>
    /// Whether one fax channel is licensed (enabled).
    /// </summary>
    public class LicChannel
    {
        private int _ChannelID;
        private bool _IsLicensed;

        public LicChannel()
        {
        }

        [DbField("xChannelID")]
        public int ChannelID
        {
            get { return _ChannelID; }
            set { _ChannelID = value; }
        }

        [DbField("xEnabled")]
        public bool IsLicensed
        {
            get { return _IsLicensed; }
            set { _IsLicensed = value; }
        }
    }
}
