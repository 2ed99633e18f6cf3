/*
 * Returns the identifiers of a newly created message, both zero until set. Only MessageNo is a
 * DataMember, so data-contract serialization leaves MessageID out and the receiving side sees 0.
 */
using System.Runtime.Serialization;
using System.Security;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Security.Principal;

namespace BRIRONIX.Entity.Msg
{
    [DataContract]
    public class OBMsgCreated 
    {
        public OBMsgCreated()
        {
        }
        #region Private Properties
        long _MessageID;
        long _MessageNo;

        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }
        [DataMember]
        public long MessageNo
        {
            get { return _MessageNo; }
            set { _MessageNo = value; }
        }
        #endregion Private Properties
    }
}
