/*
 * Holds three ints as a data contract for messages sent through the SDK: an agent ID, a preset
 * type and a preset value, each 0 until set.
 */
using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// A fax agent preset for a message sent through the SDK.
    /// </summary>
    [DataContract]
    [Serializable]
    public class PresetAgent
    {
        private int _AgentID;
        /// <summary>
        /// Any int is accepted; nothing in this class limits the type or the value.
        /// </summary>
        private int _PresetType;
        private int _PresetValue;

        [DataMember]
        public int AgentID
        {
            get { return _AgentID; }
            set { _AgentID = value; }
        }

        [DataMember]
        public int PresetType
        {
            get { return _PresetType; }
            set { _PresetType = value; }
        }

        [DataMember]
        public int PresetValue
        {
            get { return _PresetValue; }
            set { _PresetValue = value; }
        }
    }
}
