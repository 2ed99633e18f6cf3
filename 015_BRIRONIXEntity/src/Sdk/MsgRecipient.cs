/*
 * Describes one recipient for the SDK's send path: name, company, address, the address type as an
 * int, two flags and a notify address. All seven are data-contract members under their own names.
 * A new object has empty strings, zero and false.
 */
using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// One recipient of a message sent through the SDK. AddressType holds the address type number.
    /// </summary>
    [DataContract]
    [Serializable]
    public class MsgRecipient
    {
        private string _Name = string.Empty;
        private string _CompName = string.Empty;
        private string _Address = string.Empty;
        /// <summary>
        /// An int with no range check; it stays 0 until the caller sets it, so an unset recipient
        /// carries type 0.
        /// </summary>
        private int _AddressType;
        private bool _IsRRFOn;
        private bool _IsRRSOn;
        /// <summary>
        /// Empty by default; nothing in this class ties it to IsRRFOn or IsRRSOn.
        /// </summary>
        private string _NotifyAddress = string.Empty;

        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [DataMember]
        public string CompName
        {
            get { return _CompName; }
            set { _CompName = value; }
        }

        [DataMember]
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        [DataMember]
        public int AddressType
        {
            get { return _AddressType; }
            set { _AddressType = value; }
        }

        [DataMember]
        public bool IsRRFOn
        {
            get { return _IsRRFOn; }
            set { _IsRRFOn = value; }
        }

        [DataMember]
        public bool IsRRSOn
        {
            get { return _IsRRSOn; }
            set { _IsRRSOn = value; }
        }

        [DataMember]
        public string NotifyAddress
        {
            get { return _NotifyAddress; }
            set { _NotifyAddress = value; }
        }
    }
}
