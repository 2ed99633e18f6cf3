using System.Collections.Generic;
using BRIRONIX.Entity.Msg;

namespace BRIRONIX.Entity.Uti {
    /// <summary>
    /// A message to resend or forward, with its tracking records, recipients and documents.
    /// </summary>
    public class RFMessage {
        public RFMessage() {

        }

        /// <summary>
        /// IsResend and RecvForward both start false.
        /// </summary>
        private bool _IsResend = false;
        /// <summary>
        /// indicates if it is a resend message
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool IsResend {
            get { return _IsResend; }
            set { _IsResend = value; }
        }

        private bool _RecvForward = false;
        /// <summary>
        /// indicates if the current message has been forded to others at receive stage
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool RecvForward {
            get { return _RecvForward; }
            set { _RecvForward = value; }
        }

        /// <summary>
        /// The message and the three lists below start as new empty objects, so they are never null
        /// at construction. Their setters can replace them.
        /// </summary>
        private OBMessage _Message = new OBMessage();
        /// <summary>
        /// Detail information about faxed messages inclue mulpile recipients/jobs must use same content
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public OBMessage Message {
            get { return _Message; }
            set { _Message = value; }
        }

        private List<TrackRec> _TrackRecList = new List<TrackRec>();
        /// <summary>
        /// Track Record (Details of sending job/multipe jobs contain different history records)
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<TrackRec> TrackRecList {
            get { return _TrackRecList; }
            set { _TrackRecList = value; }
        }

        private List<OBRecipient> _RecipientList = new List<OBRecipient>();
        /// <summary>
        /// Recipient of the sent job/multiple jobs
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<OBRecipient> RecipientList {
            get { return _RecipientList; }
            set { _RecipientList = value; }
        }

        private List<OBDocument> _DocumentList = new List<OBDocument>();
        /// <summary>
        /// content of the messages
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public List<OBDocument> DocumentList {
            get { return _DocumentList; }
            set { _DocumentList = value; }
        }

        /// <summary>
        /// Held apart from Message. Nothing here keeps the two in step.
        /// </summary>
        private long _MessageID;
        /// <summary>
        /// Message Identifier
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public long MessageID {
            get { return _MessageID; }
            set { _MessageID = value; }
        }
    }
}
