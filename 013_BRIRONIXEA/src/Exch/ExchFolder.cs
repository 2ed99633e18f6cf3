/*
 * Holds one mailbox folder entry; GetExchAddrBooks fills DisplayName and FolderID for each contact
 * folder it finds.
 */
namespace BRIRONIX.EA.Exch
{
    public class ExchFolder
    {
        #region Field
        private string _DisplayName = string.Empty;
        private string _ParentName = string.Empty;
        private string _ParentFolderID = string.Empty;
        private string _FolderID = string.Empty;
        #endregion

        #region Property

        public string DisplayName
        {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        public string ParentName
        {
            get { return _ParentName; }
            set { _ParentName = value; }
        }

        public string ParentFolderID
        {
            get { return _ParentFolderID; }
            set { _ParentFolderID = value; }
        }

        /// <summary>
        /// Holds the folder's href as the server returns it; SearchExchByAddrBook accepts this
        /// value as its search scope.
        /// </summary>
        public string FolderID
        {
            get { return _FolderID; }
            set { _FolderID = value; }
        }

        #endregion
    }
}
