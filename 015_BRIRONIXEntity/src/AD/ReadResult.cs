/*
 * Groups the users, synchronization map entries, search paths and search filter that belong to one
 * read. All four start as empty lists or string.Empty rather than null, so callers can add to them
 * at once.
 */
using System.Collections.Generic;
using BRIRONIX.Entity.Cfg;

namespace BRIRONIX.Entity.AD
{
    public class ReadResult
    {
        #region Properties

        public List<ADUser> ADUserList
        {
            get {
                return _ADUserList;
            }
            set {
                _ADUserList = value;
            }
        }

        /// <summary>
        /// The SyncMapList contains the total list of synchronization map entries.
        /// </summary>
        public List<SyncMap> SyncMapList
        {
            get {
                return _SyncMapList;
            }
            set {
                _SyncMapList = value;
            }
        }

        public List<string> SearchPathList
        {
            get {
                return _SearchPathList;
            }
            set {
                _SearchPathList = value;
            }
        }

        public string SearchFilter
        {
            get {
                return _SearchFilter;
            }
            set {
                _SearchFilter = value;
            }
        }

        /// <summary>
        /// The setters replace these lists outright, so a caller still holding the old list no
        /// longer sees later changes.
        /// </summary>
        private List<ADUser> _ADUserList = new List<ADUser>();
        private List<SyncMap> _SyncMapList = new List<SyncMap>();
        private List<string> _SearchPathList = new List<string>();
        private string _SearchFilter = string.Empty;

        #endregion
    }
}
