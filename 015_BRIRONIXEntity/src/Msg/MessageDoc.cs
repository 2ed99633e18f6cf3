/*
 * Holds one document attached to a message: fields tagged with DbField names for identity, order,
 * file name and extension, page count, source path and storage. FileBytes, IsOutbound, InputPath
 * and HasPageCountToken carry no DbField name, so they live only on the object for code that sets
 * and reads them directly.
 */
using System.Web;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// Represent GARTEVIO_MessageDoc
    /// </summary>
    public class MessageDoc
    {
        private long _MessageDocID;
        private long _DocumentID;
        private long _MessageID;
        private int _Seq;
        private bool _IsMerge;
        private bool _IsAdHocAttach;
        private long _ServerDocID;
        private string _FileName = string.Empty;
        private string _FileExt = string.Empty;
        private int _PageCount;

        private string _AttachSourcePath = string.Empty;
        private int _StorageID;

        /// <summary>
        /// File content starts null; unlike the string fields it has no empty default, so callers
        /// must check before reading its Length.
        /// </summary>
        private byte[] _FileBytes;

        /// <summary>
        /// Defaults to true, so a new MessageDoc counts as outbound until set otherwise.
        /// </summary>
        private bool _IsOutbound = true;

        private string _InputPath = string.Empty;

        private bool _HasPageCountToken;

        /// <summary>
        /// The property is MessageDocID while the DbField name shortens it to xMsgDocID.
        /// </summary>
        [DbField("xMsgDocID")]
        public long MessageDocID
        {
            get { return _MessageDocID; }
            set
            { _MessageDocID = value; }
        }

        [DbField("xDocumentID")]
        public long DocumentID
        {
            get { return _DocumentID; }
            set { _DocumentID = value; }
        }

        [DbField("xMessageID")]
        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        [DbField("xSeq")]
        public int Seq
        {
            get { return _Seq; }
            set { _Seq = value; }
        }

        [DbField("xIsMerge")]
        public bool IsMerge
        {
            get { return _IsMerge; }
            set { _IsMerge = value; }
        }

        /// <summary>
        /// The DbField name spells Adhoc with a lower-case h, unlike the property name.
        /// </summary>
        [DbField("xIsAdhocAttach")]
        public bool IsAdHocAttach
        {
            get { return _IsAdHocAttach; }
            set { _IsAdHocAttach = value; }
        }

        [DbField("xServerDocID")]
        public long ServerDocID
        {
            get { return _ServerDocID; }
            set { _ServerDocID = value; }
        }

        [DbField("xFileName")]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        /// <summary>
        /// FileExt maps to the DbField name xFileNameExt, not xFileExt.
        /// </summary>
        [DbField("xFileNameExt")]
        public string FileExt
        {
            get { return _FileExt; }
            set { _FileExt = value; }
        }

        [DbField("xPageCount")]
        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }

        [DbField("xAttachSourcePath")]
        public string AttachSourcePath
        {
            get { return _AttachSourcePath; }
            set { _AttachSourcePath = value; }
        }

        [DbField("xStorageID")]
        public int StorageID
        {
            get { return _StorageID; }
            set { _StorageID = value; }
        }



        public byte[] FileBytes
        {
            get { return _FileBytes; }
            set { _FileBytes = value; }
        }

        public bool IsOutbound
        {
            get { return _IsOutbound; }
            set { _IsOutbound = value; }
        }

        public string InputPath
        {
            get { return _InputPath; }
            set { _InputPath = value; }
        }

        public bool HasPageCountToken
        {
            get { return _HasPageCountToken; }
            set {_HasPageCountToken = value; }
        }
    }

}
