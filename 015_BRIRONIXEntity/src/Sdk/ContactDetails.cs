/*
 * Gathers a contact's names, company, description, notify flags, preferred address type,
 * visibility, contact type and addresses into one data-contract object for SDK callers. The
 * addresses are ContactAddress items, so each address's type travels as text, as do
 * PreferAddrType, Visibility and ContactType here. Every DataMember is written under its property
 * name, so renaming a property changes the XML that callers see.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// A contact as the SDK returns it, serialized to XML.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ContactDetails
    {
        private string _DisplayName = string.Empty;
        private string _FirstName = string.Empty;
        private string _MiddleName = string.Empty;
        private string _LastName = string.Empty;
        private string _CompanyName = string.Empty;
        private string _Description = string.Empty;
        private bool _NotifyOnFailed;
        private bool _NotifyOnSuccess;
        /// <summary>
        /// A string, not an enum: nothing in this class checks it against the type names carried in
        /// ContactAddress.AddressType.
        /// </summary>
        private string _PreferAddrType = string.Empty;
        private string _Visibility = string.Empty;
        private string _ContactType = string.Empty;
        /// <summary>
        /// Starts as an empty list so a new object can be filled with Add. The setter accepts null,
        /// and a deserialized object with no AddressList element also holds null here, because
        /// initializers do not run then.
        /// </summary>
        private List<ContactAddress> _AddressList = new List<ContactAddress>();

        [DataMember]
        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        [DataMember]
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        [DataMember]
        public string MiddleName
        {
            get { return _MiddleName; }
            set { _MiddleName = value; }
        }

        [DataMember]
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        [DataMember]
        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        [DataMember]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        [DataMember]
        public bool NotifyOnFailed
        {
            get { return _NotifyOnFailed; }
            set { _NotifyOnFailed = value; }
        }

        [DataMember]
        public bool NotifyOnSuccess
        {
            get { return _NotifyOnSuccess; }
            set { _NotifyOnSuccess = value; }
        }

        [DataMember]
        public string PreferAddrType
        {
            get { return _PreferAddrType; }
            set { _PreferAddrType = value; }
        }

        [DataMember]
        public string Visibility
        {
            get { return _Visibility; }
            set { _Visibility = value; }
        }

        [DataMember]
        public string ContactType
        {
            get { return _ContactType; }
            set { _ContactType = value; }
        }

        /// <summary>
        /// The getter hands out the list itself, so a caller that adds or removes items changes
        /// this object.
        /// </summary>
        [DataMember]
        public List<ContactAddress> AddressList
        {
            get { return _AddressList; }
            set { _AddressList = value; }
        }
    }
}
