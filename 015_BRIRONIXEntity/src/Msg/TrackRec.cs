/*
 * Extends TrackCfg with the values recorded for one message and user: a record ID, message ID,
 * user ID, text value and dictionary value ID. Each property carries both a DataMember attribute,
 * which includes it in data contract serialization, and a DbField name.
 */
using System;
using System.Web;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.DL.DC;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Msg
{
    [DataContract]
    [Serializable]
    public class TrackRec : TrackCfg
    {
        private long _TrackRecID;
        private long _MessageID;
        private long _UserID;
        /// <summary>
        /// TrackValue starts empty and DictValueID at 0, so a record can hold text, a dictionary
        /// ID, both or neither.
        /// </summary>
        private string _TrackValue = string.Empty;
        private int _DictValueID;

        [DataMember]
        [DbField("xTrackRecID")]
        public long TrackRecID
        {
            get { return _TrackRecID; }
            set { _TrackRecID = value; }
        }

        [DataMember]
        [DbField("xMessageID")]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        [DataMember]
        [DbField("xUserID")]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [DataMember]
        [DbField("xTrackValue")]
        public string TrackValue
        {
            get { return _TrackValue; }
            set { _TrackValue = value; }
        }

        [DataMember]
        [DbField("xDictValueID")]
        public int DictValueID
        {
            get { return _DictValueID; }
            set { _DictValueID = value; }
        }
    }
}
