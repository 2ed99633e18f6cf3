/*
 * Holds one agent-level dial-string rewrite row as a plain property bag; each property wraps a
 * private field and carries a DbField attribute naming the x-prefixed field it is bound to, so
 * renaming a property leaves the binding alone but changing the attribute text does not.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
    /// <summary>
    /// A custom dialing rule of one agent: the dial string to match, what replaces it and what is
    /// appended. Rules are kept in Seq order.
    /// </summary>
    public class AgentCustomRule
    {
        private int _CustomID;
        private int _AgentID;
        /// <summary>
        /// The three text fields start as string.Empty, so a freshly built rule reads as empty
        /// rather than null; the setters still accept null.
        /// </summary>
        private string _DialString = string.Empty;
        private string _ReplaceWith = string.Empty;
        private string _AppendWith = string.Empty;
        private bool _IsActive;
        private int _Seq;

        public AgentCustomRule()
        {
        }

        [DbField("xCustomID")]
        public int CustomID
        {
            get { return _CustomID; }
            set { _CustomID = value; }
        }

        [DbField("xAgentID")]
        public int AgentID
        {
            get { return _AgentID; }
            set { _AgentID = value; }
        }

        [DbField("xDialString")]
        public string DialString
        {
            get { return _DialString; }
            set { _DialString = value; }
        }

        [DbField("xReplaceWith")]
        public string ReplaceWith
        {
            get { return _ReplaceWith; }
            set { _ReplaceWith = value; }
        }

        [DbField("xAppendWith")]
        public string AppendWith
        {
            get { return _AppendWith; }
            set { _AppendWith = value; }
        }

        [DbField("xIsActive")]
        public bool IsActive
        {
            get { return _IsActive; }
            set { _IsActive = value; }
        }

        /// <summary>
        /// Seq is a plain int with no uniqueness or range check here, so two rules may hold the
        /// same value.
        /// </summary>
        [DbField("xSeq")]
        public int Seq
        {
            get { return _Seq; }
            set { _Seq = value; }
        }
    }
}
