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
    }
}
