/*
 * Carries one address between the SDK and its callers: its ID, its text, its AddressType enum
 * value, a primary flag and two notify flags. Each DataMember is written under its property name,
 * so renaming a property changes the data the callers exchange.
 */
using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// One address of a contact or user as the SDK passes it in.
    /// </summary>
    [DataContract]
    [Serializable]
    public class AddressDetail
    {
        private long _AddressID;
        /// <summary>
        /// Set to string.Empty on a new object, but DataContractSerializer runs no initializers, so
        /// an Address missing from incoming data comes back null.
        /// </summary>
        private string _Address = string.Empty;
        private AddressType _AddrType;
        private bool _IsPrimary;
        private bool _NotifyOnReceive;
        private bool _NotifyOnSend;

        [DataMember]
        public long AddressID
        {
            get { return _AddressID; }
            set { _AddressID = value; }
        }

        [DataMember]
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        [DataMember]
        public AddressType AddrType
        {
            get { return _AddrType; }
            set { _AddrType = value; }
        }

        [DataMember]
        public bool IsPrimary
        {
            get { return _IsPrimary; }
            set { _IsPrimary = value; }
        }

        [DataMember]
        public bool NotifyOnReceive
        {
            get { return _NotifyOnReceive; }
            set { _NotifyOnReceive = value; }
        }

        [DataMember]
        public bool NotifyOnSend
        {
            get { return _NotifyOnSend; }
            set { _NotifyOnSend = value; }
        }
    }
}
