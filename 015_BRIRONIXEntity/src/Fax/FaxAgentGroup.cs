using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Fax
{
    /// <summary>
    /// Links a primary fax agent to one of its secondary agents.
    /// </summary>
    public class FaxAgentGroup
    {
        private int _PriAgentID;
        private int _SecAgentID;

        public FaxAgentGroup()
        {
        }

        [DbField("xPriAgentID")]
        public int PriAgentID
        {
            get { return _PriAgentID; }
            set { _PriAgentID = value; }
        }

        [DbField("xSecAgentID")]
        public int SecAgentID
        {
            get { return _SecAgentID; }
            set { _SecAgentID = value; }
        }
    }
}
