using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir
{
    /// <summary>
    /// One of a user's own addresses (the addresses of the user's self contact), with the name
    /// of its address type.
    /// </summary>
    public class UserAddress : ContactAddress
    {
        private string _AddrTypeDef = string.Empty;

        public UserAddress()
        {
        }

        [DbField("xAddrTypeDef")]
        public string AddrTypeDef
        {
            get { return _AddrTypeDef; }
            set { _AddrTypeDef = value; }
        }
    }
}
