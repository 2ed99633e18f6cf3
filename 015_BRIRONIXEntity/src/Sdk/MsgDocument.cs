using System;
using System.Runtime.Serialization;

namespace BRIRONIX.Entity.Sdk
{
    /// <summary>
    /// One document of a message sent through the SDK: a stored document named by Name, a file at
    /// Path, or the file itself in Bytes.
    /// </summary>
    [DataContract]
    [Serializable]
    public class MsgDocument
    {
        private string _Name = string.Empty;
        private string _Path = string.Empty;
        private byte[] _Bytes;
        private bool _IsMerge;
        private bool _RemoveFirstPage;

        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [DataMember]
        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        [DataMember]
        public byte[] Bytes
        {
            get { return _Bytes; }
            set { _Bytes = value; }
        }

        [DataMember]
        public bool IsMerge
        {
            get { return _IsMerge; }
            set { _IsMerge = value; }
        }

        [DataMember]
        public bool RemoveFirstPage
        {
            get { return _RemoveFirstPage; }
            set { _RemoveFirstPage = value; }
        }
    }
}
