/*
 * Serializable record of one user's membership in a group. It carries DbField-tagged record,
 * group, user and domain identifiers, plus the user's names and active flag. IDValue joins UserID
 * and DomainID in the same form that User.IDValue uses, so an entry can be matched to its User.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir {
    [Serializable()]
    public class UserGroupEntry {
        public UserGroupEntry() {
        }

        private int _RecUID;
        [DbField("xRecUID")]
        public int RecUID {
            get { return _RecUID; }
            set { _RecUID = value; }
        }

        private long _GroupID;
        [DbField("xGroupID")]
        public long GroupID {
            get { return _GroupID; }
            set { _GroupID = value; }
        }

        private long _UserID;
        [DbField("xUserID")]
        public long UserID {
            get { return _UserID; }
            set { _UserID = value; }
        }

        private long _DomainID;
        [DbField("xDomainID")]
        public long DomainID {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        private string _UserName = string.Empty;
        [DbField("xUserName")]
        public string UserName {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private string _DisplayName = string.Empty;
        [DbField("xDisplayName")]
        public string DisplayName {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }

        /// <summary>
        /// Defaults to true, matching User.IsUserActive.
        /// </summary>
        private bool _IsUserActive = true;
        [DbField("xIsUserActive")]
        public bool IsUserActive {
            get { return _IsUserActive; }
            set { _IsUserActive = value; }
        }

        private string _Name = string.Empty;
        [DbField("xName")]
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Recomputed on each read; UserID 42 in DomainID 7 yields "42|7". GroupID and RecUID play
        /// no part, so entries for one user in two groups share the same IDValue.
        /// </summary>
        public string IDValue {
            get {
                return string.Format("{0}|{1}", _UserID, _DomainID);
            }
        }
    }
}
