/*
 * Carries one document of an outgoing message: its ID, type and order, the raw bytes and file
 * name, storage and merge flags, and page-selection settings. Every property only reads or writes
 * its backing field, so any checking happens in the code that fills it. DataMember marks what
 * data-contract serialization sends, and Serializable also allows binary serialization. DC.DbField
 * attaches a column name for the DL layer, and FileBytes, Remove1stPage, OriMessage and
 * DeselectedPages carry no DbField.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DC = BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    [DataContract, Serializable]
    public class OBDocument
    {
        #region Private Variables
        private long _DocumentID;
        private DocTypes _DocType = DocTypes.StandardDoc;
        /// <summary>
        /// Sequence starts at 1, so a document created without setting it comes first in order.
        /// </summary>
        private int _Sequence =1;
        private byte[] _FileBytes;
        private string _FileName = string.Empty;
        private bool _IsMerge;
        private int _StorageID;
        private bool _Remove1stPage;
        private string _AttachSourcePath = string.Empty;
        /// <summary>
        /// Null unless assigned; it links the document to an earlier message through OriOBMsg.
        /// </summary>
        private OriOBMsg _OriMessage;
        /// <summary>
        /// Starts empty, not null; the getter hands out this same list, so adding to it changes the
        /// document directly.
        /// </summary>
        private List<int> _DeselectedPages = new List<int>();
        #endregion Private Variables

        #region Getters / Setters

        [DataMember, DC.DbField("xDocTypeID")]
        public DocTypes DocType
        {
            get { return _DocType; }
            set { _DocType = value; }
        }
        [DataMember, DC.DbField("xDocumentID")]
        public long DocumentID
        {
            get { return _DocumentID; }
            set { _DocumentID = value; }
        }
        [DataMember, DC.DbField("xSeq")]
        public int Sequence
        {
            get { return _Sequence; }
            set { _Sequence = value; }
        }
        [DataMember]
        public byte[] FileBytes
        {
            get { return _FileBytes; }
            set { _FileBytes = value; }
        }
        [DC.DbField("xFileName")]
        [DataMember]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        [DC.DbField("xIsMerge")]
        [DataMember]
        public bool IsMerge
        {
            get { return _IsMerge; }
            set { _IsMerge = value; }
        }
        [DC.DbField("xStorageID")]
        [DataMember]
        public int StorageID
        {
            get { return _StorageID; }
            set { _StorageID = value; }
        }
        [DataMember]
        public bool Remove1stPage
        {
            get { return _Remove1stPage; }
            set { _Remove1stPage = value; }
        }
        [DataMember, DC.DbField("xAttachSourcePath")]
        public string AttachSourcePath
        {
            get { return _AttachSourcePath; }
            set { _AttachSourcePath = value; }
        }
        [DataMember]
        public OriOBMsg OriMessage
        {
            get { return _OriMessage; }
            set { _OriMessage = value; }
        }
        [DataMember]
        public List<int> DeselectedPages
        {
            get { return _DeselectedPages; }
            set { _DeselectedPages = value; }
        }
        #endregion
    }
}
