using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Major document classification
    /// We currently only support three types: Standard Document (text), Cover Page, and and Attachment
    /// </summary>
    /// <remarks>
    /// The value of these enums must not be changed because they are returned to external callers
    /// through the Job Manager API
    /// </remarks>
    [DataContract]
    public enum DocTypes
    {
        /// <summary>
        /// Each EnumMember Value is set to the number as a string, so the wire form stays the same
        /// if a member is renamed.
        /// </summary>
        [EnumMember(Value = "1")]
        StandardDoc = 1,
        [EnumMember(Value = "2")]
        CoverPage = 2,
        [EnumMember(Value = "3")]
        Attachment = 3,
        [EnumMember(Value = "4")]
        ExtFile = 4,
        [EnumMember(Value = "5")]
        ExtMergeFile = 5,
        [EnumMember(Value = "6")]
        Inline = 6,
        [EnumMember(Value = "7")]
        ImageFile = 7,
        [EnumMember(Value = "8")]
        FormulatedDoc = 8,
        [EnumMember(Value = "9")]
        AdHocDoc = 9,
        [EnumMember(Value = "10")]
        AdHocAttach = 10,
        [EnumMember(Value = "11")]
        Notify = 11,
        [EnumMember(Value = "12")]
        Inbound = 12,
        [EnumMember(Value = "13")]
        Outbound = 13,
    }
}
