/*
 * Holds whether attachments are allowed and a maximum size as plain settable values, defaulting to
 * false and zero.
 */
namespace BRIRONIX.BP.Object
{
    internal class AttachPermission
    {
        private bool _AllowAttachment;
        private int _MaxSize;

        public bool AllowAttachment
        {
            get { return _AllowAttachment; }
            set { _AllowAttachment = value; }
        }

        public int MaxSize
        {
            get { return _MaxSize; }
            set { _MaxSize = value; }
        }
    }
}
