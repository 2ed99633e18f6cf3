using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Doc
{
    /// <summary>
    /// A document folder (shared or domain) or a personal message folder. Personal folders
    /// form a tree through ParentFolderID.
    /// </summary>
    public class Folder
    {
        private int _FolderID;
        private long _UserID;
        private string _FolderName = string.Empty;
        private int _ParentFolderID;
        private bool _IsDomainFolder;
        private int _VisibilityID;
        private DateTime _CrDate;
        private bool _IsEditable;
        private int _FolderCurrLevel;
        private string _AllowPFLevel = string.Empty;

        public Folder()
        {
        }

        [DbField("xFolderID")]
        public int FolderID
        {
            get { return _FolderID; }
            set { _FolderID = value; }
        }

        /// <summary>
        /// Owner; for a domain folder this holds the domain ID.
        /// </summary>
        [DbField("xUserID")]
        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        [DbField("xFolderName")]
        public string FolderName
        {
            get { return _FolderName; }
            set { _FolderName = value; }
        }

        [DbField("xParentFolderID")]
        public int ParentFolderID
        {
            get { return _ParentFolderID; }
            set { _ParentFolderID = value; }
        }

        [DbField("xIsDomainFolder")]
        public bool IsDomainFolder
        {
            get { return _IsDomainFolder; }
            set { _IsDomainFolder = value; }
        }

        [DbField("xVisibilityID")]
        public int VisibilityID
        {
            get { return _VisibilityID; }
            set { _VisibilityID = value; }
        }

        [DbField("xFolderCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xIsEditable")]
        public bool IsEditable
        {
            get { return _IsEditable; }
            set { _IsEditable = value; }
        }

        /// <summary>
        /// Depth of a personal folder in its tree.
        /// </summary>
        [DbField("xFolderCurrLevel")]
        public int FolderCurrLevel
        {
            get { return _FolderCurrLevel; }
            set { _FolderCurrLevel = value; }
        }

        /// <summary>
        /// The user's USER.P.FOLDER.LEVEL.ALLOW setting, as stored.
        /// </summary>
        [DbField("xAllowPFLevel")]
        public string AllowPFLevel
        {
            get { return _AllowPFLevel; }
            set { _AllowPFLevel = value; }
        }
    }
}
