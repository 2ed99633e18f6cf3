using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// MessageDetails as seen by one owner of the message, with whether that owner has read it.
    /// </summary>
    public class MessageDetails2 : MessageDetails
    {
        private bool _IsRead;

        public MessageDetails2()
        {
        }

        [DbField("xIsRead")]
        public bool IsRead
        {
            get { return _IsRead; }
            set { _IsRead = value; }
        }
    }
}
