/*
 * Holds a set of permission values that carry no DbField attributes, so they are assigned one by
 * one through the setters rather than mapped from a row. All boolean flags start false,
 * AllowPersonalFolder starts at 0 and PrintSaveFormat starts empty, so a permission that is never
 * assigned reads as not granted. The [Serializable] attribute lets the .NET runtime serializers
 * copy the whole object, private fields included.
 */
using System;

namespace BRIRONIX.Entity.Dir
{
    /// <summary>
    /// What a user, or a delegate acting for a delegator, may do with messages; read from the user's
    /// settings and, for a delegate, from the delegation profile.
    /// </summary>
    [Serializable]
    public class UserPreference
    {
        /// <summary>
        /// The only string member; empty until assigned, and no check limits it to particular
        /// format names.
        /// </summary>
        private string _PrintSaveFormat = string.Empty;
        private bool _AllowApproval;
        private bool _AllowAssign;
        private bool _AllowBroadcast;
        /// <summary>
        /// _AllowDelete and _AllowDeletePermanent are independent flags; neither implies the other
        /// here.
        /// </summary>
        private bool _AllowDelete;
        private bool _AllowDeletePermanent;
        /// <summary>
        /// Likewise _AllowForward and _AllowForwardToUser are set separately, so a caller has to
        /// test the specific flag it needs.
        /// </summary>
        private bool _AllowForward;
        private bool _AllowForwardToUser;
        private bool _AllowMoveToTrash;
        private bool _AllowOCR;
        /// <summary>
        /// An int, unlike the other permissions, so it can hold more than two values; it defaults
        /// to 0.
        /// </summary>
        private int _AllowPersonalFolder;
        private bool _AllowPrint;
        private bool _AllowResend;
        private bool _AllowRetry;
        private bool _AllowSend;
        private bool _AllowTracking;
        private bool _AllowViewMsgHistory;

        public string PrintSaveFormat
        {
            get { return _PrintSaveFormat; }
            set { _PrintSaveFormat = value; }
        }

        public bool AllowApproval
        {
            get { return _AllowApproval; }
            set { _AllowApproval = value; }
        }

        public bool AllowAssign
        {
            get { return _AllowAssign; }
            set { _AllowAssign = value; }
        }

        public bool AllowBroadcast
        {
            get { return _AllowBroadcast; }
            set { _AllowBroadcast = value; }
        }

        public bool AllowDelete
        {
            get { return _AllowDelete; }
            set { _AllowDelete = value; }
        }

        public bool AllowDeletePermanent
        {
            get { return _AllowDeletePermanent; }
            set { _AllowDeletePermanent = value; }
        }

        public bool AllowForward
        {
            get { return _AllowForward; }
            set { _AllowForward = value; }
        }

        public bool AllowForwardToUser
        {
            get { return _AllowForwardToUser; }
            set { _AllowForwardToUser = value; }
        }

        public bool AllowMoveToTrash
        {
            get { return _AllowMoveToTrash; }
            set { _AllowMoveToTrash = value; }
        }

        public bool AllowOCR
        {
            get { return _AllowOCR; }
            set { _AllowOCR = value; }
        }

        /// <summary>
        /// Returns the int unchanged; code that tests it has to compare it with a number, since an
        /// int cannot stand directly as a C# condition.
        /// </summary>
        public int AllowPersonalFolder
        {
            get { return _AllowPersonalFolder; }
            set { _AllowPersonalFolder = value; }
        }

        public bool AllowPrint
        {
            get { return _AllowPrint; }
            set { _AllowPrint = value; }
        }

        public bool AllowResend
        {
            get { return _AllowResend; }
            set { _AllowResend = value; }
        }

        public bool AllowRetry
        {
            get { return _AllowRetry; }
            set { _AllowRetry = value; }
        }

        public bool AllowSend
        {
            get { return _AllowSend; }
            set { _AllowSend = value; }
        }

        public bool AllowTracking
        {
            get { return _AllowTracking; }
            set { _AllowTracking = value; }
        }

        public bool AllowViewMsgHistory
        {
            get { return _AllowViewMsgHistory; }
            set { _AllowViewMsgHistory = value; }
        }
    }
}
