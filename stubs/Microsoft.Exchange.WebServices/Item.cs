// Stand-in for the EWS Managed API's items: Item, Contact and ContactGroup with the contact
// properties 013 ExchWS reads, filled from the t:Contact / t:DistributionList elements of a
// FindItem reply.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum PhoneNumberKey
    {
        BusinessPhone,
    }

    public enum EmailAddressKey
    {
        EmailAddress1,
    }

    public class ItemId
    {
        internal ItemId(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public string UniqueId { get; private set; }
    }

    public class EmailAddress
    {
        public EmailAddress()
        {
        }

        public string Address { get; set; }
    }

    public class PhoneNumberDictionary
    {
        private readonly Dictionary<PhoneNumberKey, string> _Entries = new Dictionary<PhoneNumberKey, string>();

        public string this[PhoneNumberKey key]
        {
            get { return _Entries[key]; }
        }

        public bool Contains(PhoneNumberKey key)
        {
            return _Entries.ContainsKey(key);
        }

        internal void Add(PhoneNumberKey key, string value)
        {
            _Entries[key] = value;
        }
    }

    public class EmailAddressDictionary
    {
        private readonly Dictionary<EmailAddressKey, EmailAddress> _Entries = new Dictionary<EmailAddressKey, EmailAddress>();

        public bool Contains(EmailAddressKey key)
        {
            return _Entries.ContainsKey(key);
        }

        public bool TryGetValue(EmailAddressKey key, out EmailAddress emailAddress)
        {
            return _Entries.TryGetValue(key, out emailAddress);
        }

        internal void Add(EmailAddressKey key, EmailAddress value)
        {
            _Entries[key] = value;
        }
    }

    public class Item
    {
        internal Item()
        {
        }

        public ItemId Id { get; private set; }

        internal static Item Read(XmlElement e)
        {
            Item item;
            if (e.LocalName == "Contact")
            {
                Contact c = new Contact();
                c.DisplayName = Folder.Text(e, "t:DisplayName");
                c.GivenName = Folder.Text(e, "t:GivenName");
                c.MiddleName = Folder.Text(e, "t:MiddleName");
                c.Surname = Folder.Text(e, "t:Surname");
                c.CompanyName = Folder.Text(e, "t:CompanyName");
                XmlNamespaceManager ns = ExchangeService.NamespaceManager(e.OwnerDocument);
                // Entries under keys this stand-in does not name are passed over.
                foreach (XmlElement entry in e.SelectNodes("t:PhoneNumbers/t:Entry", ns))
                {
                    PhoneNumberKey key;
                    if (Enum.TryParse(entry.GetAttribute("Key"), out key)) { c.PhoneNumbers.Add(key, entry.InnerText); }
                }
                foreach (XmlElement entry in e.SelectNodes("t:EmailAddresses/t:Entry", ns))
                {
                    EmailAddressKey key;
                    // Only the entry's text is kept as the address. The EWS Managed API's
                    // EmailAddress also carries the entry's Name and RoutingType attributes.
                    if (Enum.TryParse(entry.GetAttribute("Key"), out key)) { c.EmailAddresses.Add(key, new EmailAddress { Address = entry.InnerText }); }
                }
                item = c;
            }
            else if (e.LocalName == "DistributionList")
            {
                item = new ContactGroup();
            }
            else
            {
                // Any other element, such as a message or an appointment, becomes a plain Item
                // with only an Id. The EWS Managed API returns EmailMessage, Appointment and other
                // typed classes for these.
                item = new Item();
            }
            XmlElement id = (XmlElement)e.SelectSingleNode("t:ItemId", ExchangeService.NamespaceManager(e.OwnerDocument));
            item.Id = new ItemId(id == null ? string.Empty : id.GetAttribute("Id"));
            return item;
        }
    }

    public class Contact : Item
    {
        internal Contact()
        {
            PhoneNumbers = new PhoneNumberDictionary();
            EmailAddresses = new EmailAddressDictionary();
        }

        public string DisplayName { get; internal set; }

        public string GivenName { get; internal set; }

        public string MiddleName { get; internal set; }

        public string Surname { get; internal set; }

        public string CompanyName { get; internal set; }

        public PhoneNumberDictionary PhoneNumbers { get; private set; }

        public EmailAddressDictionary EmailAddresses { get; private set; }
    }

    public class ContactGroup : Item
    {
        internal ContactGroup()
        {
        }
    }
}
