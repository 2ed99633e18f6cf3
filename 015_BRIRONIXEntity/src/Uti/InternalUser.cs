/*
 * Holds a user's identifier, names, company, type and login name, tagged with DbField names,
 * together with a list of OBNotify entries and two untagged flags. Every member is a plain get/set
 * pair with no checks, so values are kept exactly as assigned.
 */
using BRIRONIX.DL.DC;
using System.Collections.Generic;
using BRIRONIX.Entity.Msg;

namespace BRIRONIX.Entity.Uti {
    public class InternalUser {
        public InternalUser() {
        }

        private long _UserID;
        [DbField("xUserID")]
        public long UserID {
            get { return _UserID; }
            set { _UserID = value; }
        }

        private string _Name = string.Empty;
        [DbField("xName")]
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _CompanyName = string.Empty;
        /// <summary>
        /// Tagged xCompName, unlike ContactAddress.CompanyName, which uses xCompanyName.
        /// </summary>
        [DbField("xCompName")]
        public string CompanyName {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        /// <summary>
        /// Starts as an empty list so callers can add entries directly; the setter accepts null,
        /// after which readers get null.
        /// </summary>
        private List<OBNotify> _NotifyList = new List<OBNotify>();
        public List<OBNotify> NotifyList {
            get { return _NotifyList; }
            set { _NotifyList = value; }
        }

        /// <summary>
        /// Defaults to 1, matching User.UserType.
        /// </summary>
        private int _UserType = 1;
        [DbField("xUserTypeID")]
        public int UserType {
            get { return _UserType; }
            set { _UserType = value; }
        }

        private string _UserName = string.Empty;
        /// <summary>
        /// login username
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xUserName")]
        public string UserName {
            get { return _UserName; }
            set { _UserName = value; }
        }

        /// <summary>
        /// This flag and IsRRFOn have no DbField tag and stay false unless set.
        /// </summary>
        private bool _IsRRSOn;
        public bool IsRRSOn {
            get { return _IsRRSOn; }
            set { _IsRRSOn = value; }
        }

        private bool _IsRRFOn;
        public bool IsRRFOn {
            get { return _IsRRFOn; }
            set { _IsRRFOn = value; }
        }

        private string _DisplayName = string.Empty;
        /// <summary>
        /// display name
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDisplayName")]
        public string DisplayName {
            get { return _DisplayName; }
            set { _DisplayName = value; }
        }
    }
}
