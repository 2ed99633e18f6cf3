using System;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Address type of a transaction (Transact.AddressTypeID, stored as its number); the numbers
    /// are those of Sdk.AddressType.
    /// </summary>
    public enum FXGenericAddressType
    {
        FAX = 2
    }
}
