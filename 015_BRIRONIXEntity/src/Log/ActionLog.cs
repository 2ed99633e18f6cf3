/*
 * Holds one row of the action trail as a flat set of get/set properties, each tagged with the
 * DbField name it is bound to. It records the action's ID, group, title and description, the item
 * it touched, both user names and the client address, and does no formatting or checking of its
 * own.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Log
{
    /// <summary>
    /// One action trail entry: who did what to which item, from where.
    /// </summary>
    public class ActionLog
    {
        /// <summary>
        /// LogID is a long identifying this entry, while ActionID is an int.
        /// </summary>
        private long _LogID;
        private int _ActionID;
        /// <summary>
        /// ActionDate is a DateTime with no default assigned, so an entry that is never set reads
        /// as DateTime.MinValue.
        /// </summary>
        private DateTime _ActionDate;
        private string _ActionGrp = string.Empty;
        private string _ActionTitle = string.Empty;
        private string _ActionDesc = string.Empty;
        /// <summary>
        /// ActionSourceID is a string, not a number, so whatever identifies the touched item is
        /// kept as text in any form.
        /// </summary>
        private string _ActionSourceID = string.Empty;
        private string _PriUserName = string.Empty;
        private string _SecUserName = string.Empty;
        /// <summary>
        /// ActionIPAddr is stored as plain text; nothing here parses it or tells one address form
        /// from another.
        /// </summary>
        private string _ActionIPAddr = string.Empty;
        /// <summary>
        /// ExtraComment, like every text field here, starts as string.Empty rather than null.
        /// </summary>
        private string _ExtraComment = string.Empty;

        public ActionLog()
        {
        }

        [DbField("xLogID")]
        public long LogID
        {
            get { return _LogID; }
            set { _LogID = value; }
        }

        [DbField("xActionID")]
        public int ActionID
        {
            get { return _ActionID; }
            set { _ActionID = value; }
        }

        [DbField("xActionDate")]
        public DateTime ActionDate
        {
            get { return _ActionDate; }
            set { _ActionDate = value; }
        }

        [DbField("xActionGrp")]
        public string ActionGrp
        {
            get { return _ActionGrp; }
            set { _ActionGrp = value; }
        }

        [DbField("xActionTitle")]
        public string ActionTitle
        {
            get { return _ActionTitle; }
            set { _ActionTitle = value; }
        }

        [DbField("xActionDesc")]
        public string ActionDesc
        {
            get { return _ActionDesc; }
            set { _ActionDesc = value; }
        }

        [DbField("xActionSourceID")]
        public string ActionSourceID
        {
            get { return _ActionSourceID; }
            set { _ActionSourceID = value; }
        }

        /// <summary>
        /// The user who acted.
        /// </summary>
        [DbField("xPriUserName")]
        public string PriUserName
        {
            get { return _PriUserName; }
            set { _PriUserName = value; }
        }

        /// <summary>
        /// The user acted for, if any.
        /// </summary>
        [DbField("xSecUserName")]
        public string SecUserName
        {
            get { return _SecUserName; }
            set { _SecUserName = value; }
        }

        [DbField("xActionIPAddr")]
        public string ActionIPAddr
        {
            get { return _ActionIPAddr; }
            set { _ActionIPAddr = value; }
        }

        [DbField("xExtraComment")]
        public string ExtraComment
        {
            get { return _ExtraComment; }
            set { _ExtraComment = value; }
        }
    }
}
