using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir {
    /// <summary>
    /// Active user counts of one domain.
    /// </summary>
    public class DomainSummary {
        public DomainSummary() {
        }

        private int _TotalUser;
        /// <summary>
        /// Active users
        /// </summary>
        [DbField("xTotalUser")]
        public int TotalUser {
            get { return _TotalUser; }
            set { _TotalUser = value; }
        }

        private int _TotalSyncUser;
        /// <summary>
        /// Active users synchronised from a directory
        /// </summary>
        [DbField("xTotalSyncUser")]
        public int TotalSyncUser {
            get { return _TotalSyncUser; }
            set { _TotalSyncUser = value; }
        }

        private int _TotalNonSyncUser;
        /// <summary>
        /// Active users not synchronised from a directory
        /// </summary>
        [DbField("xTotalNonSyncUser")]
        public int TotalNonSyncUser {
            get { return _TotalNonSyncUser; }
            set { _TotalNonSyncUser = value; }
        }
    }

    /// <summary>
    /// Active user counts of a domain summed with those of its child domains.
    /// </summary>
    public class DomainSummaryInclChild : DomainSummary {
        public DomainSummaryInclChild() {
        }
    }
}
