using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir {
    /// <summary>
    /// One grant that links a delegator to a delegatee under a delegation profile. Unlike
    /// ContactAddress and User, it is not marked Serializable.
    /// </summary>
    public class DelgAssign {
        public DelgAssign() {
        }

        private long _AssignID;
        /// <summary>
        /// Primary Key
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xAssignID")]
        public long AssignID {
            get { return _AssignID; }
            set { _AssignID = value; }
        }

        /// <summary>
        /// An int, matching the int DelgProfile.ProfileID.
        /// </summary>
        private int _ProfileID;
        /// <summary>
        /// Identifier of delegation profile
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xProfileID")]
        public int ProfileID {
            get { return _ProfileID; }
            set { _ProfileID = value; }
        }

        private DateTime _CrDate;
        /// <summary>
        /// Creation date when the delegation is assigned
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xCrDate")]
        public DateTime CrDate {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        /// <summary>
        /// Delegator and Delegatee are both user identifiers of the same type. Swapping them
        /// reverses who acts for whom.
        /// </summary>
        private long _Delegator;
        /// <summary>
        /// Identifier of user who permitted the others to send on behalf of him
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDelegator")]
        public long Delegator {
            get { return _Delegator; }
            set { _Delegator = value; }
        }

        private long _Delegatee;
        /// <summary>
        /// Identifier of user who has been granted to send on behalf of his
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDelegatee")]
        public long Delegatee {
            get { return _Delegatee; }
            set { _Delegatee = value; }
        }

        /// <summary>
        /// Read from the xUserName column. Only the property name ties it to the delegator, not the
        /// column name.
        /// </summary>
        private string _DelegatorUserName = string.Empty;
        [DbField("xUserName")]
        public string DelegatorUserName {
            get { return _DelegatorUserName; }
            set { _DelegatorUserName = value; }
        }

        private string _DomainName = string.Empty;
        [DbField("xDomainName")]
        public string DomainName {
            get { return _DomainName; }
            set { _DomainName = value; }
        }
    }
}
