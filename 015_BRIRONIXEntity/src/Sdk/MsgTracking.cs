/*
 * Pairs a track ID with a label and a value for one message, in both directions of the SDK, as
 * three data-contract members.
 */
using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// One tracking record of a message as the SDK sends and returns it.
    /// </summary>
    [DataContract]
    [Serializable]
    public class MsgTracking
    {
        /// <summary>
        /// 0 on a new object, and also 0 when TrackID is missing from incoming data.
        /// </summary>
        private long _TrackID;
        private string _TrackLabel = string.Empty;
        private string _TrackValue = string.Empty;

        [DataMember]
        public long TrackID
        {
            get { return _TrackID; }
            set { _TrackID = value; }
        }

        [DataMember]
        public string TrackLabel
        {
            get { return _TrackLabel; }
            set { _TrackLabel = value; }
        }

        [DataMember]
        public string TrackValue
        {
            get { return _TrackValue; }
            set { _TrackValue = value; }
        }
    }
}
