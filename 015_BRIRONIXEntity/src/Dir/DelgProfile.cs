using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Dir {
    /// <summary>
    /// Permissions a user grants through delegation. Every bool permission starts false, so a new
    /// profile grants none of them. Only AllowSend and AllowPersonalFolder start on, at 1.
    /// </summary>
    public class DelgProfile {
        public DelgProfile() {
        }

        /// <summary>
        /// An int key, while the user identifiers here and in DelgAssign are long.
        /// </summary>
        private int _ProfileID;
        /// <summary>
        /// Primary key
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xProfileID")]
        public int ProfileID {
            get { return _ProfileID; }
            set { _ProfileID = value; }
        }

        private long _UserID;
        /// <summary>
        /// user who own or created this profile
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xUserID")]
        public long UserID {
            get { return _UserID; }
            set { _UserID = value; }
        }

        private DateTime _CrDate;
        /// <summary>
        /// Creation date when it is created
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xCrDate")]
        public DateTime CrDate {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        private DateTime _LastUpdateDate;
        /// <summary>
        /// Date when this profile been updated the last time
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xLastUpdateDate")]
        public DateTime LastUpdateDate {
            get { return _LastUpdateDate; }
            set { _LastUpdateDate = value; }
        }

        private string _Name = string.Empty;
        /// <summary>
        /// Profile name
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xName")]
        public string Name {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Desc = string.Empty;
        /// <summary>
        /// Brief description of this profile
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDesc")]
        public string Desc {
            get { return _Desc; }
            set { _Desc = value; }
        }

        private bool _AllowMoveToTrash = false;
        /// <summary>
        /// Whether was permitted to delegatee  to delete messages from the delegator
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xMoveToTrash")]
        public bool AllowMoveToTrash {
            get { return _AllowMoveToTrash; }
            set { _AllowMoveToTrash = value; }
        }

        private bool _AllowForwardToUser = false;
        /// <summary>
        /// Whether was permitted to user ver forward fax messages to other users belong to the delegator to view
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xForwardToUser")]
        public bool AllowForwardToUser {
            get { return _AllowForwardToUser; }
            set { _AllowForwardToUser = value; }
        }

        private bool _AllowForwardToFax = false;
        /// <summary>
        /// Whether was permitted to forward fax messages of the delegator to other parties
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xForwardToFax")]
        public bool AllowForwardToFax {
            get { return _AllowForwardToFax; }
            set { _AllowForwardToFax = value; }
        }

        private bool _AllowPrint = false;
        /// <summary>
        /// Whether was permitted to delegator to print fax messages
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xPrint")]
        public bool AllowPrint {
            get { return _AllowPrint; }
            set { _AllowPrint = value; }
        }

        /// <summary>
        /// An int that starts at 1, unlike the bool permissions around it. Any test of it has to be
        /// numeric, not a true/false check.
        /// </summary>
        private int _AllowSend = 1;
        [DbField("xSend")]
        public int AllowSend {
            get { return _AllowSend; }
            set { _AllowSend = value; }
        }

        private bool _AllowResendMessage = false;
        /// <summary>
        /// Whether was permitted to delegatee to resend sent message in behalf of the delegator
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xResendMsg")]
        public bool AllowResendMessage {
            get { return _AllowResendMessage; }
            set { _AllowResendMessage = value; }
        }

        private bool _AllowRetryFailed = false;
        /// <summary>
        /// Whether was permitted to delegatee to resent failed message in behalf of the delegator
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xRetryFailed")]
        public bool AllowRetryFailed {
            get { return _AllowRetryFailed; }
            set { _AllowRetryFailed = value; }
        }

        private bool _AllowAssign = false;
        /// <summary>
        /// Whether was permitted to allow the delegatee to permit other to view all fax messages belong to the delegator 
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xAssign")]
        public bool AllowAssign {
            get { return _AllowAssign; }
            set { _AllowAssign = value; }
        }

        private bool _AllowDelete = false;
        /// <summary>
        /// Whether was permitted to remove all file content and detail information of all fax messages in the delegator 
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xDelete")]
        public bool AllowDelete {
            get { return _AllowDelete; }
            set { _AllowDelete = value; }
        }

        private bool _AllowApproval = false;
        /// <summary>
        /// Whether was permitted to send fax messages on behalf of the delegator  
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xApproval")]
        public bool AllowApproval {
            get { return _AllowApproval; }
            set { _AllowApproval = value; }
        }

        private bool _AllowTracking = false;
        /// <summary>
        /// whether was permitted to check delivery status details of faxes for other users of the delegator
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        [DbField("xTracking")]
        public bool AllowTracking {
            get { return _AllowTracking; }
            set { _AllowTracking = value; }
        }

        /// <summary>
        /// Write-only: it is filled from xDisplayName and read back only through DelegatorName.
        /// </summary>
        private string _DelgDisplayName = string.Empty;
        [DbField("xDisplayName")]
        public string DelgDisplayName {
            set { _DelgDisplayName = value; }
        }

        /// <summary>
        /// Write-only: it is filled from xUserName and is the fallback in DelegatorName.
        /// </summary>
        private string _DelgUserName = string.Empty;
        [DbField("xUserName")]
        public string DelgUserName {
            set { _DelgUserName = value; }
        }

        /// <summary>
        /// Returns the display name when it has any non-whitespace text, otherwise the user name.
        /// For example, display name "  " with user name "u1" gives "u1", and display name "Desk A"
        /// gives "Desk A" whatever the user name is. If both are empty, the empty user name comes
        /// back.
        /// </summary>
        public string DelegatorName {
            get {
                if (string.IsNullOrWhiteSpace(_DelgDisplayName)) {
                    return _DelgUserName;
                }
                return _DelgDisplayName;
            }
        }

        /// <summary>
        /// Same as AllowSend: an int that starts at 1, not a bool.
        /// </summary>
        private int _AllowPersonalFolder = 1;
        [DbField("xPersonalFolder")]
        public int AllowPersonalFolder {
            get { return _AllowPersonalFolder; }
            set { _AllowPersonalFolder = value; }
        }
    }
}
