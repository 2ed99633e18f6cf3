/*
 * Carries one stored address of a contact back to SDK callers: its ID, text, type name and three
 * flags. It has the same six members as AddressDetail, except that the type here is a string
 * rather than the AddressType enum, so values of one type cannot be assigned to the other
 * directly.
 */
using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// One address of a contact as the SDK returns it; AddressType is the type's display name.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ContactAddress
    {
        private long _AddressID;
        private string _Address = string.Empty;
        /// <summary>
        /// Empty, not null, on a new object; after deserialization it is null if the element was
        /// absent, since the serializer runs no initializers.
        /// </summary>
        private string _AddressType = string.Empty;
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
        public string AddressType
        {
            get { return _AddressType; }
            set { _AddressType = value; }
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
