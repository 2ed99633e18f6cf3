/*
 * Points back to an earlier message by MessageID and UserID and is reached through
 * OBDocument.OriMessage. Pages to skip are kept as one string, whereas OBDocument.DeselectedPages
 * is a list of ints, and nothing here converts between the two.
 */
using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Msg
{
    [DataContract, Serializable]
    public class OriOBMsg
    {
        #region Private Variables
        private long _MessageID;
        private long _UserID;
        private string _DeselectPages = string.Empty;
        #endregion Private Variables

        #region Getter/Setter
        [DataMember]
        public string DeselectPages
        {
            get { return _DeselectPages; }
            set { _DeselectPages = value; }
        }
        [DataMember]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }
        [DataMember]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        #endregion Getter/Setter
    }
}
