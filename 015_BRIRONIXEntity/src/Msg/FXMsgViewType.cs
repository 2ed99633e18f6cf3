using System;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// How a user holds a message (Owner.GrantOwnerType, stored as its number). 1 is the user the
    /// message belongs to; higher numbers are access granted by another user.
    /// </summary>
    public enum FXMsgViewType
    {
        SENDER = 1
    }
}
