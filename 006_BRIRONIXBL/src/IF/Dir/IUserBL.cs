/*
 * Declares write operations on users, user groups and group membership, plus a login-date record.
 */
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;

namespace BRIRONIX.BL.IF.Dir {
    /// <summary>
    /// This interface defines all functions supporting user manipulations.
    /// </summary>
    public interface IUserBL {
        /// <summary>
        /// Takes no user argument at all.
        /// </summary>
        void CreateLoginDate();

        #region User
        /// <summary>
        /// Returns a User object rather than an ID. The email check is passed as a string.
        /// </summary>
        User Create(User obj, string emailExistCheck);
        void Update(User obj, bool isSyncUpdate);
        void Delete(long userID);
        void Move(long userID, long newDomainID);
        void ResetPassword(long userID, string newPwd);
        void UpdatePassword(long userID, string currentPwd, string newPwd);
        #endregion

        #region UserGroup
        /// <summary>
        /// Groups are created from a User object and return a long group ID.
        /// </summary>
        long CreateGroup(User obj);
        void UpdateGroup(User obj);
        void DeleteGroup(long groupID);

        /// <summary>
        /// Returns no entry ID, although removal requires an int entryID.
        /// </summary>
        void CreateEntryGrp(UserGroupEntry obj);
        void RemoveEntryGrp(int entryID);
        #endregion
    }
}
