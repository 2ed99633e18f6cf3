using BRIRONIX.Entity.Dir;

namespace BRIRONIX.BL.IF.Dir {
    /// <summary>
    /// This interface defines all functions supporting delegation.
    /// </summary>
    public interface IDelegationBL {
        #region Functions
        /// <summary>
        /// Assigning returns nothing; the assignment is later removed by its long assign ID.
        /// </summary>
        void AssignDelg(DelgAssign obj);
        void UnassignDelg(long assignID);

        /// <summary>
        /// Delegation profiles use int IDs, unlike assignments.
        /// </summary>
        int CreateProfile(DelgProfile obj);
        void UpdateProfile(DelgProfile obj);
        void DeleteProfile(int profileID);
        #endregion
    }
}
