using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// One user setting as the SDK passes it in, named by its configuration key.
    /// </summary>
    [DataContract]
    [Serializable]
    public class UserConfig
    {
        private string _ConfigName = string.Empty;
        private string _ConfigValue = string.Empty;

        [DataMember]
        public string ConfigName
        {
            get { return _ConfigName; }
            set { _ConfigName = value; }
        }

        [DataMember]
        public string ConfigValue
        {
            get { return _ConfigValue; }
            set { _ConfigValue = value; }
        }
    }
}
