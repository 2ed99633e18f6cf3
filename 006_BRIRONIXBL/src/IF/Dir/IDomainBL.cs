using BRIRONIX.Entity.Dir;

namespace BRIRONIX.BL.IF.Dir {
    /// <summary>
    /// This interface defines all functions supporting domain manipulations.
    /// </summary>
    public interface IDomainBL {
        long Create(Domain obj);
        void Update(Domain obj);
        void Delete(long domainID);
        /// <summary>
        /// Moves the domain under newParentID, changing its place in the domain tree.
        /// </summary>
        void Move(long domainID, long newParentID);
    }
}
