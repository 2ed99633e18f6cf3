/*
 * Describes one storage location as flat properties tied by DbField attributes to result columns,
 * plus a read-only FolderPath that returns the same field as AddrRootPath. No path is combined,
 * normalised or checked here; the root, mask and full paths are each kept exactly as their own
 * column gives them. The login name and password are carried with the row, so code that opens the
 * location gets them together with the path.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Doc
{
    /// <summary>
    /// A document store: a root path (local or network) with the login used to reach it.
    /// </summary>
    public class DocStore
    {
        private int _StorageID;
        private DateTime _CrDate;
        private string _Name = string.Empty;
        private string _Label = string.Empty;
        private string _AddrRootPath = string.Empty;
        private string _AddrMaskPath = string.Empty;
        private string _Description = string.Empty;
        private bool _IsEditable;
        private bool _IsSystem;
        private string _LoginName = string.Empty;
        private string _LoginPwd = string.Empty;
        /// <summary>
        /// Read from its own column; nothing in this class changes LoginPwd based on it.
        /// </summary>
        private bool _IsEncrypted;
        private string _MaskPath = string.Empty;
        /// <summary>
        /// Starts empty; unlike FolderPath it is not derived from the root path but read from its
        /// own column.
        /// </summary>
        private string _FullPath = string.Empty;

        public DocStore()
        {
        }

        /// <summary>
        /// Document.StorageID is also filled from xStorageID, so a document's store is found by
        /// matching the two ids.
        /// </summary>
        [DbField("xStorageID")]
        public int StorageID
        {
            get { return _StorageID; }
            set { _StorageID = value; }
        }

        [DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xName")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [DbField("xLabel")]
        public string Label
        {
            get { return _Label; }
            set { _Label = value; }
        }

        [DbField("xAddrRootPath")]
        public string AddrRootPath
        {
            get { return _AddrRootPath; }
            set { _AddrRootPath = value; }
        }

        [DbField("xAddrMaskPath")]
        public string AddrMaskPath
        {
            get { return _AddrMaskPath; }
            set { _AddrMaskPath = value; }
        }

        /// <summary>
        /// Filled from xDesc, the same column name that Document.Desc uses.
        /// </summary>
        [DbField("xDesc")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        [DbField("xIsEditable")]
        public bool IsEditable
        {
            get { return _IsEditable; }
            set { _IsEditable = value; }
        }

        [DbField("xIsSystem")]
        public bool IsSystem
        {
            get { return _IsSystem; }
            set { _IsSystem = value; }
        }

        [DbField("xLoginName")]
        public string LoginName
        {
            get { return _LoginName; }
            set { _LoginName = value; }
        }

        /// <summary>
        /// Read back decrypted by the query.
        /// </summary>
        [DbField("xLoginPwd")]
        public string LoginPwd
        {
            get { return _LoginPwd; }
            set { _LoginPwd = value; }
        }

        [DbField("xIsEncrypted")]
        public bool IsEncrypted
        {
            get { return _IsEncrypted; }
            set { _IsEncrypted = value; }
        }

        [DbField("xMaskPath")]
        public string MaskPath
        {
            get { return _MaskPath; }
            set { _MaskPath = value; }
        }

        /// <summary>
        /// Full folder path of the store for one configuration and source.
        /// </summary>
        [DbField("xFullPath")]
        public string FullPath
        {
            get { return _FullPath; }
            set { _FullPath = value; }
        }

        /// <summary>
        /// The store's root folder (AddrRootPath).
        /// </summary>
        public string FolderPath
        {
            // Returns _AddrRootPath directly, so setting AddrRootPath to "D:\Docs" makes
            // FolderPath "D:\Docs" too; it has no setter and no DbField, so it cannot be filled on
            // its own.
            get { return _AddrRootPath; }
        }
    }
}
