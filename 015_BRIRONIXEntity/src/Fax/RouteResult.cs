using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
    /// <summary>
    /// Where an outbound transmission goes: agent, server and board port, as chosen by load
    /// balancing, a preset agent or an existing channel for the same number.
    /// </summary>
    public class RouteResult
    {
        private int _AgentID;
        private string _ServerIP = string.Empty;
        private string _BoardID = string.Empty;
        private int _PortNo;
        private bool _IsPoolingOn;
        private int _CurrAttemptCount;
        private int _Seq;
        private int _PresetAgentID;
        private int _PresetType;
        private int _PresetValue;

        public RouteResult()
        {
        }

        [DbField("xAgentID")]
        public int AgentID
        {
            get { return _AgentID; }
            set { _AgentID = value; }
        }

        [DbField("xServerIP")]
        public string ServerIP
        {
            get { return _ServerIP; }
            set { _ServerIP = value; }
        }

        [DbField("xModuleNo")]
        public string BoardID
        {
            get { return _BoardID; }
            set { _BoardID = value; }
        }

        [DbField("xPortNo")]
        public int PortNo
        {
            get { return _PortNo; }
            set { _PortNo = value; }
        }

        [DbField("xIsFaxPoolingOn")]
        public bool IsPoolingOn
        {
            get { return _IsPoolingOn; }
            set { _IsPoolingOn = value; }
        }

        /// <summary>
        /// Attempts made so far for the transaction (preset agent lookup).
        /// </summary>
        [DbField("xCurrAttemptCount")]
        public int CurrAttemptCount
        {
            get { return _CurrAttemptCount; }
            set { _CurrAttemptCount = value; }
        }

        [DbField("xSeq")]
        public int Seq
        {
            get { return _Seq; }
            set { _Seq = value; }
        }

        /// <summary>
        /// -1 when no agent is preset for this attempt.
        /// </summary>
        [DbField("xPresetAgentID")]
        public int PresetAgentID
        {
            get { return _PresetAgentID; }
            set { _PresetAgentID = value; }
        }

        [DbField("xPresetType")]
        public int PresetType
        {
            get { return _PresetType; }
            set { _PresetType = value; }
        }

        [DbField("xPresetValue")]
        public int PresetValue
        {
            get { return _PresetValue; }
            set { _PresetValue = value; }
        }
    }
}
