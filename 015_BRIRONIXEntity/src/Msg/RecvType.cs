/*
 * A plain EnumMember sends each recipient type by its name, such as "BCC", not by its number.
 */
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Address Recipient Type
    /// </summary>
    [DataContract]
    public enum RecvType
    {
        [EnumMember]
        To = 0,
        [EnumMember]
        CC = 1,
        [EnumMember]
        BCC = 2
    }
}
