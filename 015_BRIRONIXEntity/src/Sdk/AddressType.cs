using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// Types of addresses supported by Document SDK.
    /// </summary>
    [DataContract]
    public enum AddressType
    {
        /// <summary>
        /// The wire values skip 8. Each Value must match its number, and new members must
        /// not reuse an existing one.
        /// </summary>
        [EnumMember(Value = "1")]
        Email = 1,
        [EnumMember(Value = "2")]
        Fax = 2,
        [EnumMember(Value = "3")]
        Http = 3,
        [EnumMember(Value = "4")]
        Ftp = 4,
        [EnumMember(Value = "5")]
        File = 5,
        [EnumMember(Value = "6")]
        Printer = 6,
        [EnumMember(Value = "7")]
        Mobile = 7,
        [EnumMember(Value = "9")]
        RawFax = 9,
        [EnumMember(Value = "10")]
        Phone = 10,
        /// <summary>
        /// A user of this system, delivered to the user's inbox rather than sent out.
        /// </summary>
        [EnumMember(Value = "11")]
        Internal = 11,
        [EnumMember(Value = "12")]
        CSID = 12
    }
}
