/*
 * Carries one document row as properties tied by DbField attributes to result columns, together
 * with two values that have no column: the file bytes and the HTML content to write to the store.
 * Numeric and flag fields start at zero or false, strings start empty, FileBytes starts null, and
 * FileName returns the DocName field. StorageID matches DocStore.StorageID by column name, and
 * VisibilityID holds a VisibilityID enum value as an int.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Doc
{
    /// <summary>
    /// One uploaded document (cover page, attachment, image or merge document) kept in a
    /// document store. UploadPath is read back resolved against its store.
    /// </summary>
    public class Document
    {
        private long _DocumentID;
        private int _FolderID;
        private int _DocTypeID;
        private string _DocTypeName = string.Empty;
        private string _DocName = string.Empty;
        private string _DocFileExt = string.Empty;
        private string _UploadPath = string.Empty;
        private bool _IsMerge;
        private string _Desc = string.Empty;
        private int _VisibilityID;
        private string _VisibilityName = string.Empty;
        /// <summary>
        /// Filled from xSizeBytes and not computed from FileBytes; setting FileBytes leaves
        /// SizeBytes unchanged.
        /// </summary>
        private int _SizeBytes;
        private int _StorageID;
        private bool _IsDomainDoc;
        private long _UserID;
        private long _DomainID;
        /// <summary>
        /// No initializer, so null by default, unlike the string fields that start empty; a null
        /// check tells no new file apart from an empty array.
        /// </summary>
        private byte[] _FileBytes;
        private string _Content = string.Empty;

        public Document()
        {
        }

        [DbField("xDocumentID")]
        public long DocumentID
        {
            get { return _DocumentID; }
            set { _DocumentID = value; }
        }

        /// <summary>
        /// Read from xDocFolderID: the property and column names differ, and the attribute name is
        /// the one a query has to match.
        /// </summary>
        [DbField("xDocFolderID")]
        public int FolderID
        {
            get { return _FolderID; }
            set { _FolderID = value; }
        }

        [DbField("xDocTypeID")]
        public int DocTypeID
        {
            get { return _DocTypeID; }
            set { _DocTypeID = value; }
        }

        /// <summary>
        /// A separate column from DocTypeID; the name is not looked up from the id here.
        /// </summary>
        [DbField("xDocTypeName")]
        public string DocTypeName
        {
            get { return _DocTypeName; }
            set { _DocTypeName = value; }
        }

        [DbField("xDocName")]
        public string DocName
        {
            get { return _DocName; }
            set { _DocName = value; }
        }

        [DbField("xDocFileExt")]
        public string DocFileExt
        {
            get { return _DocFileExt; }
            set { _DocFileExt = value; }
        }

        [DbField("xUploadPath")]
        public string UploadPath
        {
            get { return _UploadPath; }
            set { _UploadPath = value; }
        }

        [DbField("xIsMerge")]
        public bool IsMerge
        {
            get { return _IsMerge; }
            set { _IsMerge = value; }
        }

        [DbField("xDesc")]
        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }

        /// <summary>
        /// Holds a VisibilityID enum value as a raw int: (int)VisibilityID.Global is 3, and any
        /// other number is stored as is, since nothing here checks the range.
        /// </summary>
        [DbField("xVisibilityID")]
        public int VisibilityID
        {
            get { return _VisibilityID; }
            set { _VisibilityID = value; }
        }

        /// <summary>
        /// Read from its own column; it is not derived from VisibilityID, so the two only agree if
        /// the query supplies matching values.
        /// </summary>
        [DbField("xVisibilityName")]
        public string VisibilityName
        {
            get { return _VisibilityName; }
            set { _VisibilityName = value; }
        }

        [DbField("xSizeBytes")]
        public int SizeBytes
        {
            get { return _SizeBytes; }
            set { _SizeBytes = value; }
        }

        [DbField("xStorageID")]
        public int StorageID
        {
            get { return _StorageID; }
            set { _StorageID = value; }
        }

        [DbField("xIsDomainDoc")]
        public bool IsDomainDoc
        {
            get { return _IsDomainDoc; }
            set { _IsDomainDoc = value; }
        }

        [DbField("xUserID")]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [DbField("xDomainID")]
        public long DomainID
        {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        /// <summary>
        /// File to upload; no column holds it. Null when no new file is given.
        /// </summary>
        public byte[] FileBytes
        {
            get { return _FileBytes; }
            set { _FileBytes = value; }
        }

        /// <summary>
        /// Body of an OpenOffice document, written to the store as an HTML file; no column holds
        /// it.
        /// </summary>
        public string Content
        {
            // Content and FileBytes are independent fields, so both can be set on the same object.
            get { return _Content; }
            set { _Content = value; }
        }

        /// <summary>
        /// The document's name as a file name; the same value as DocName.
        /// </summary>
        public string FileName
        {
            // Returns _DocName alone and does not append DocFileExt, so with DocName "invoice" and
            // DocFileExt set separately, FileName is still "invoice".
            get { return _DocName; }
        }
    }
}
