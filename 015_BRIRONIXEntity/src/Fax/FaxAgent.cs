/*
 * Describes one fax agent in a single flat object: identity and address, driver and file paths,
 * dialing location, switches and live counters. Every property is a get/set pair over a private
 * field tagged with DbField; nothing here validates or computes values, and it holds no collection
 * of boards or secondary agents.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
    /// <summary>
    /// A fax agent: one fax server with its boards, as it registers itself and as it is
    /// configured.
    /// </summary>
    public class FaxAgent
    {
        private int _AgentID;
        private string _ServerName = string.Empty;
        /// <summary>
        /// ServerIP and ServerPort are both held as strings, so no address or port parsing or range
        /// check happens when they are set.
        /// </summary>
        private string _ServerIP = string.Empty;
        private string _ServerLabel = string.Empty;
        private string _ServerPort = string.Empty;
        private string _FaxDriverType = string.Empty;
        private string _ServicePath = string.Empty;
        private string _ConfigurationPath = string.Empty;
        /// <summary>
        /// CountryCode and AreaCode are strings, keeping any leading zeros as stored; DialingRule
        /// carries a pair of the same names.
        /// </summary>
        private string _CountryCode = string.Empty;
        private string _AreaCode = string.Empty;
        /// <summary>
        /// Both flags start false, so a new instance reads as inactive with pooling off until the
        /// loaded values are set.
        /// </summary>
        private bool _IsFaxPoolingOn;
        private bool _IsActive;
        /// <summary>
        /// NumPorts, ActiveChannels and Utilization are plain ints with no bound or consistency
        /// check between them; all three are 0 on a new instance.
        /// </summary>
        private int _NumPorts;
        private int _ActiveChannels;
        private int _Utilization;
        private bool _IsEFDR;
        private string _PLK = string.Empty;

        public FaxAgent()
        {
        }

        [DbField("xAgentID")]
        public int AgentID
        {
            get { return _AgentID; }
            set { _AgentID = value; }
        }

        [DbField("xServerName")]
        public string ServerName
        {
            get { return _ServerName; }
            set { _ServerName = value; }
        }

        [DbField("xServerIP")]
        public string ServerIP
        {
            get { return _ServerIP; }
            set { _ServerIP = value; }
        }

        [DbField("xServerLabel")]
        public string ServerLabel
        {
            get { return _ServerLabel; }
            set { _ServerLabel = value; }
        }

        [DbField("xServerPort")]
        public string ServerPort
        {
            get { return _ServerPort; }
            set { _ServerPort = value; }
        }

        [DbField("xFaxDriverType")]
        public string FaxDriverType
        {
            get { return _FaxDriverType; }
            set { _FaxDriverType = value; }
        }

        [DbField("xServicePath")]
        public string ServicePath
        {
            get { return _ServicePath; }
            set { _ServicePath = value; }
        }

        [DbField("xConfigurationPath")]
        public string ConfigurationPath
        {
            get { return _ConfigurationPath; }
            set { _ConfigurationPath = value; }
        }

        [DbField("xCountryCode")]
        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value; }
        }

        [DbField("xAreaCode")]
        public string AreaCode
        {
            get { return _AreaCode; }
            set { _AreaCode = value; }
        }

        [DbField("xIsFaxPoolingOn")]
        public bool IsFaxPoolingOn
        {
            get { return _IsFaxPoolingOn; }
            set { _IsFaxPoolingOn = value; }
        }

        [DbField("xIsActive")]
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        [DbField("xNumPorts")]
        public int NumPorts
        {
            get { return _NumPorts; }
            set { _NumPorts = value; }
        }

        [DbField("xActiveChannels")]
        public int ActiveChannels
        {
            get { return _ActiveChannels; }
            set { _ActiveChannels = value; }
        }

        [DbField("xUtilization")]
        public int Utilization
        {
            get { return _Utilization; }
            set { _Utilization = value; }
        }

        /// <summary>
        /// The property is IsEFDR but its DbField text is "xEFDR", without the Is, so a rename on
        /// either side must keep that pairing.
        /// </summary>
        [DbField("xEFDR")]
        public bool IsEFDR
        {
            get { return _IsEFDR; }
            set { _IsEFDR = value; }
        }

        /// <summary>
        /// Licence key the agent reports when it registers.
        /// </summary>
        [DbField("xPLK")]
        public string PLK
        {
            get { return _PLK; }
            set { _PLK = value; }
        }
    }
}
