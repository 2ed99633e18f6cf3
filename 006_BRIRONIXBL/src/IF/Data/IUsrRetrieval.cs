/*
 * Declares lookups over users, user groups, user profiles and per-user settings, and holds no
 * state of its own. Many queries come in pairs over the same domain key: one returns typed objects
 * in a List and the other a DataTable. Search variants add a filter or name string to the plain
 * form. User groups are returned as User objects, the same type used for individual users.
 */
using System.Collections.Generic;
using System.Data;

using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Uti;

namespace BRIRONIX.BL.IF.Data {
    /// <summary>
    /// This interface contains all functions supporting user retrievals.
    /// </summary>
    public interface IUsrRetrieval {
        #region User
        User GetUserByID(long userID);
        UserDetails GetUserDetailsByID(long userID);
        List<User> GetUserListByDomain(long domainID);
        List<User> SearchUserListByDomain(long domainID, string userName);
        List<User> GetActiveUserListByDomain(long domainID);
        DataTable GetUserDtByDomain(long domainID);
        DataTable SearchUserDtByDomain(long domainID, string filter);
        LoggedUser GetLoggedUser(string username);
        bool ValidateUser(string username, string password);
        DataTable GetActiveUserDtByDomain(long domainID);
        DataTable SearchActiveUserDtByDomain(long domainID, string filter);
        /// <summary>
        /// Takes the users as one string rather than a collection, so its format is fixed by the
        /// implementation, not by this signature.
        /// </summary>
        List<InternalUser> GetInternalUserList(string userList);
        DataTable GetActiveUserDtByAdminID(long userID);
        #endregion //User

        #region UserGroupEntry
        /// <summary>
        /// Returns a User although it is keyed by a group ID, because groups share the User type.
        /// </summary>
        User GetUserGrpByID(long userGrpID);
        List<User> GetUserGrpListByDomain(long domainID);
        DataTable GetUserGrpDtByDomain(long domainID);
        DataTable SearchUserGrpDyByDomain(long domainID, string filter);
        List<User> GetActiveUserListByDomainNotInGrp(long domainID, long usrGrpID);
        DataTable GetActiveUserGrpDtByDomain(long domainID);
        DataTable SearchActiveUserGrpDtByDomain(long domainID, string filter);
        List<UserGroupEntry> GetUserListByGroup(long groupID);
        List<UserGroupEntry> GetActiveUserListByGroup(long groupID);
        #endregion //UserGroupEntry

        #region UserProfile
        string GetUserNameAndDomain(long userID);
        bool IsUserActive(long userID);
        long GetUserIDByName(string userName);
        DataTable GetAllActiveUserByDomain(long domainID);
        List<User> GetAllActiveUserListByDomain(long domainID);
        DataTable SearchAllActiveUserByDomain(long domainID, string filter);
        /// <summary>
        /// Both arguments are long, so passing userID before adminID still compiles, and the
        /// swapped call goes unnoticed.
        /// </summary>
        bool IsAdminAllowToUpdate(long adminID, long userID);
        bool IsAdminRole(long userID);
        string GetUserPwd(long userID);
        /// <summary>
        /// The domain comes first and the user second, and as both are long a swapped call is not
        /// caught by the compiler.
        /// </summary>
        bool IsDomainChildToUserDomain(long domainID, long userID);
        #endregion //UserProfile

        #region UserConfig
        /// <summary>
        /// Returns one page of a filtered user search chosen by pageNum and pageSize and sorted by
        /// orderByField and orderByType. itemCount is set through the out parameter alongside the
        /// table. The active, sync and external-auth filters are strings, not bools.
        /// </summary>
        DataTable SearchUserProfileGrid(
            long domainID, bool inclSubDomain,
            string userName, string displayName, string firstName, string lastName,
            string preferAddr, string compName,
            string isActive, string isSync, string isExtAuth, 
            int pageNum, int pageSize, string orderByField, string orderByType, out int itemCount
            );
        #endregion //UserConfig

        #region Configuration
        List<UserConfig> GetAllSetting(long userID);
        List<UserConfig> GetFaxSetting(long userID);
        List<UserConfig> GetGeneralSetting(long userID);
        List<UserConfig> GetPermission(long userID);
        List<UserConfig> GetSendMsgCfg(long userID);
        List<UserConfig> GetUserGeneralSetting(long userID);
        List<UserConfig> GetUserPermissionList(long userID);
        List<UserConfig> GetUserSMTPRelay(long userID);
        /// <summary>
        /// Unlike the list-returning settings members around it, this returns one permission value
        /// as a string, selected by configID.
        /// </summary>
        string GetUserPermission(long userID, string configID);
        DataTable GetRouteSetting(long userID);
        #endregion //Configuration

        List<User> GetSyncUserList(long domainID);

        string GetUserDisplayByID(long userID);
    }
}
