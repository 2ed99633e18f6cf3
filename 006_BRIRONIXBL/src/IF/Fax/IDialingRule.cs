using BRIRONIX.Entity.Fax;

namespace BRIRONIX.BL.IF.Fax {
    /// <summary>
    /// This interface contains all function signatures for the operations of dialing rule component.
    /// </summary>
    public interface IDialingRule {
        #region Domain
        int CreateDomain(DomainCustomRule obj);
        void UpdateDomain(int customID, bool isActive);
        void DeleteDomain(int customID);
        /// <summary>
        /// moveCmd gives the direction for swapping the rule with its neighbour; MoveDomain instead
        /// sets an absolute sequence through inputSeq.
        /// </summary>
        void SwapDomain(int customID, int moveCmd);
        void MoveDomain(int customID, int inputSeq);
        #endregion

        #region Agent
        /// <summary>
        /// Unlike CreateDomain, this returns no new ID.
        /// </summary>
        void CreateAgent(AgentCustomRule obj);
        void UpdateAgent(int customID, bool isActive);
        void DeleteAgent(int customID);
        void MoveAgent(int customID, int inputSeq);
        void SwapAgent(int customID, int moveCmd);
        #endregion
    }
}
