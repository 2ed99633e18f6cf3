/*
 * Holds one domain record: its identifier, parent link, name, description, creation and edit
 * dates, active flag and sync object identifier, plus a parent domain name, each tagged with a
 * DbField name. It also holds two summary objects that carry no DbField tag. Every member is a
 * plain get/set pair with no checks, so any value, including null for strings and summaries, is
 * kept as given.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir {
    public class Domain {
        public Domain() {
        }

        /// <summary>
        /// Starts at -1 rather than 0, so a Domain built by the constructor reports DomainID -1
        /// until an identifier is assigned.
        /// </summary>
        private long _DomainID = -1;
        /// <summary>
        /// Domain Identifier
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDomainID")]
        public long DomainID {
            get { return _DomainID; }
            set { _DomainID = value; }
        }

        /// <summary>
        /// Has no initializer, so a new Domain has ParentDomainID 0, unlike DomainID, which starts
        /// at -1.
        /// </summary>
        private long _ParentDomainID;
        /// <summary>
        /// Identifier of parent domain belong to
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xParentDomainID")]
        public long ParentDomainID {
            get { return _ParentDomainID; }
            set { _ParentDomainID = value; }
        }

        private string _DomainName = string.Empty;
        /// <summary>
        /// domain name
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDomainName")]
        public string DomainName {
            get { return _DomainName; }
            set { _DomainName = value; }
        }

        private string _Description = string.Empty;
        /// <summary>
        /// Domain description
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDomainDesc")]
        public string Description {
            get { return _Description; }
            set { _Description = value; }
        }

        private DateTime _CrDate;
        /// <summary>
        /// Created date
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xCrDate")]
        public DateTime CrDate {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        private DateTime _UpdDate;
        /// <summary>
        /// Modified Date
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xLastEditDate")]
        public DateTime UpdDate {
            get { return _UpdDate; }
            set { _UpdDate = value; }
        }

        /// <summary>
        /// New domains start active; the flag stays true until it is cleared explicitly.
        /// </summary>
        private bool _IsActive = true;
        /// <summary>
        /// Whether this domain is currently active
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xIsDomainActive")]
        public bool IsActive {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        private string _SyncObjectID = string.Empty;
        /// <summary>
        /// Domain Sync Object Identifier
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xSyncObjectID")]
        public string SyncObjectID {
            get { return _SyncObjectID; }
            set { _SyncObjectID = value; }
        }

        /// <summary>
        /// Created when the Domain is built, so Summary is non-null on a new instance; the setter
        /// accepts null, after which readers get null. It has no DbField tag, so it is not among
        /// the tagged values.
        /// </summary>
        private DomainSummary _Summary = new DomainSummary();
        public DomainSummary Summary {
            get { return _Summary; }
            set { _Summary = value; }
        }

        /// <summary>
        /// Follows the same pattern as Summary but holds a DomainSummaryInclChild; the two are
        /// separate objects, and nothing here keeps them consistent.
        /// </summary>
        private DomainSummaryInclChild _SummaryInclChild = new DomainSummaryInclChild();
        public DomainSummaryInclChild SummaryInclChild {
            get { return _SummaryInclChild; }
            set { _SummaryInclChild = value; }
        }

        private string _ParentDomainName = string.Empty;
        /// <summary>
        /// Tagged like the stored fields, but nothing in this class links it to ParentDomainID;
        /// setting one leaves the other unchanged.
        /// </summary>
        [DbField("xParentDomainName")]
        public string ParentDomainName {
            get { return _ParentDomainName; }
            set { _ParentDomainName = value; }
        }
    }
}
