/*
 * Runs user, user-group and group-membership changes by calling one stored procedure per method
 * through DbUtil. Each call uses the acting user's ID, client IP and connection string that were
 * handed to the base class at construction. Each method fills a DataParameterCollection, executes
 * the procedure and reads output parameters back; most of them store a result code in the
 * inherited _ResultID field. A finally block, reached on success and on failure alike, writes an
 * action-trail entry when that stored code is positive. Exceptions are logged with a group and
 * severity chosen per method and then rethrown to the caller.
 */
using System;

using BRIRONIX.DL.Lib.SP;
using BRIRONIX.DL.DC;
using BRIRONIX.Log;

namespace BRIRONIX.BL.Dir
{
    using Log = BRIRONIX.Log;

    /// <summary>
    /// This class provides business logic functions for User.
    /// </summary>
    public class UserBL : BaseBL, BRIRONIX.BL.IF.Dir.IUserBL
    {
        /// <summary>
        /// Constructs an instance of this class.
        /// </summary>
        /// <param name="userID">ID of user.</param>
        /// <param name="ipAddr">Client IP address.</param>
        /// <param name="connStr">Database connection string.</param>
        public UserBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {

        }     

        /// <summary>
        /// Creates login date upon logging in.
        /// </summary>
        public void CreateLoginDate()
        {
            // No result code or trail entry is produced here; only the failure path writes to the
            // log.
            try
            {
                // The only input is the acting user's ID from the constructor, so the login date
                // is recorded for whoever this instance was built for. No other user can be passed
                // in.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_Login_Date_cr.pUserID, _UserID,  System.Data.DbType.Int64));

                // Nothing is read back afterwards; the procedure is run only for its effect.
                DbUtil.ExecuteSP(SP_fxsp_Login_Date_cr.SP_Name, paramCollection, _ConnStr);

                }
            catch (Exception ex)
            {
                // Failures are logged under the User group at Error level before they are
                // rethrown.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.User, Log.ErrorLevel.Error);
                // A bare throw rethrows the same exception with its original stack trace, so the
                // caller sees the database failure itself rather than a wrapper.
                throw;
            }
        }

        /// <summary>
        /// Creates a user.
        /// </summary>
        /// <param name="obj">User object.</param>
        /// <param name="emailExistCheck">Determines if user's email address should be checked if already existing.</param>
        /// <returns>Returns the user object with the new UserID and AddrBookID set.</returns>
        public BRIRONIX.Entity.Dir.User Create(BRIRONIX.Entity.Dir.User obj, string emailExistCheck)
        {
            try
            {
                // Ten inputs describe the new account, and three outputs receive the new user ID,
                // the address-book ID and the result code. The outputs start out null and are
                // filled by the procedure. The email-check argument is forwarded as a string
                // without being examined here.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_cr.pNewDomainID, obj.DomainID, System.Data.DbType.Int64),
                    new InputDataParameter(SP_fxsp_User_cr.pNewUserName, obj.UserName, System.Data.DbType.String, 100),
                    new InputDataParameter(SP_fxsp_User_cr.pNewUserPwd, obj.Password, System.Data.DbType.String, 50),
                    new InputDataParameter(SP_fxsp_User_cr.pNewRoleID, obj.RoleID, System.Data.DbType.Int32),
                    new InputDataParameter(SP_fxsp_User_cr.pIsExternalAuth, obj.IsExternalAuth, System.Data.DbType.Boolean),
                    new InputDataParameter(SP_fxsp_User_cr.pIsUserActive, obj.IsUserActive, System.Data.DbType.Boolean),
                    new InputDataParameter(SP_fxsp_User_cr.pSyncObjectID, obj.SyncObjectID, System.Data.DbType.String, 255),
                    new InputDataParameter(SP_fxsp_User_cr.pEmailExistChk, emailExistCheck, System.Data.DbType.String, 255),   
                    new InputDataParameter(SP_fxsp_User_cr.pSyncUserName, obj.SyncUserName, System.Data.DbType.String, 255),     
                    new InputDataParameter(SP_fxsp_User_cr.pDesc, obj.Description, System.Data.DbType.String, 255),
                    new OutputDataParameter(SP_fxsp_User_cr.pNewUserID,  null, System.Data.DbType.Int64),
                    new OutputDataParameter(SP_fxsp_User_cr.pNewAddrBookID, null, System.Data.DbType.Int32),
                    new OutputDataParameter(SP_fxsp_User_cr.pResultID, null, System.Data.DbType.Int32)
                );

                // The output parameter values can be read only after this call returns.
                DbUtil.ExecuteSP(SP_fxsp_User_cr.SP_Name, paramCollection, _ConnStr);

                // The code goes into the inherited field rather than a local so the finally block
                // below can test it.
                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_cr.pResultID].Value);

                // The new ID is copied only when its text form is not empty or blank, which is how
                // DBNull.Value prints. An unassigned output therefore leaves obj.UserID at
                // whatever value the caller set.
                if(!string.IsNullOrWhiteSpace(paramCollection[SP_fxsp_User_cr.pNewUserID].Value.ToString()))
                {
                    obj.UserID = Convert.ToInt64(paramCollection[SP_fxsp_User_cr.pNewUserID].Value);
                }

                // The same guard applies to the address-book ID. The two outputs are checked
                // independently, so one can be copied while the other is not.
                if (!string.IsNullOrWhiteSpace(paramCollection[SP_fxsp_User_cr.pNewAddrBookID].Value.ToString()))
                {
                    obj.AddrBookID = Convert.ToInt32(paramCollection[SP_fxsp_User_cr.pNewAddrBookID].Value);
                }

                }
            catch (Exception ex)
            {
                // Creation failures are logged at Warning level, lower than the Error and Critical
                // levels used for updates and deletes in this class.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.User, Log.ErrorLevel.Warning);
                throw;
            }
            finally
            {
                // The trail entry depends only on the stored result code being above zero; a code
                // of 0 or a negative code writes nothing.
                if (_ResultID > 0)
                {
                    // For a create, the third text argument is always empty and the fourth is the
                    // ID now on obj. That is the newly assigned ID when the output above was
                    // copied.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        obj.UserID.ToString(), _IPAddr);

                }
            }

            // The same instance that was passed in is returned, changed in place with the new IDs,
            // so callers holding the original reference see them too.
            return obj;
        }

        /// <summary>
        /// Updates a user.
        /// </summary>
        /// <param name="obj">User object.</param>
        /// <param name="isSyncUpdate">Determines if user has been marked for update via Active Directory synchronization process. 
        /// This flag is for marking record as "Changed", Active Directory code.</param>
        public void Update(BRIRONIX.Entity.Dir.User obj, bool isSyncUpdate)
        {
            try
            {
                // Every field listed here is sent from obj whether or not it changed: role, the
                // login and authentication flags, the active flag, description and both names. The
                // isSyncUpdate flag is passed through as its own input.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_upd.pUserID, obj.UserID, System.Data.DbType.Int64),
                    new InputDataParameter(SP_fxsp_User_upd.pRoleID, obj.RoleID, System.Data.DbType.Int32),
                    new InputDataParameter(SP_fxsp_User_upd.pIsMultipleLogin, obj.IsMultipleLogin, System.Data.DbType.Boolean),
                    new InputDataParameter(SP_fxsp_User_upd.pIsExternalAuth, obj.IsExternalAuth, System.Data.DbType.Boolean),
                    new InputDataParameter(SP_fxsp_User_upd.pIsUserActive, obj.IsUserActive, System.Data.DbType.Boolean),
                    new InputDataParameter(SP_fxsp_User_upd.pDesc, obj.Description, System.Data.DbType.String, 255),
                    new InputDataParameter(SP_fxsp_User_upd.pNewUserName, obj.UserName, System.Data.DbType.String, 100),
                    new InputDataParameter(SP_fxsp_User_upd.pNewSyncUserName, obj.SyncUserName, System.Data.DbType.String, 255),
                    new InputDataParameter(SP_fxsp_User_upd.pIsSyncUpdate, isSyncUpdate, System.Data.DbType.Boolean),
                    new OutputDataParameter(SP_fxsp_User_upd.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_User_upd.SP_Name, paramCollection, _ConnStr);
                
                // The code is kept in the shared field so the finally block can decide whether to
                // write a trail entry.
                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_upd.pResultID].Value);

                }
            catch (Exception ex)
            {
                // Update failures are logged at Error level under the User group.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.User, Log.ErrorLevel.Error);
                throw;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The third argument is empty when users act on their own account and holds
                    // the target ID otherwise. For example, acting user 7 updating user 7 passes
                    // "" and "7", while updating user 12 passes "12" and "12".
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID,
                        (_UserID == obj.UserID ? string.Empty : obj.UserID.ToString()),
                        obj.UserID.ToString(), _IPAddr);

                }
            }
        }

        /// <summary>
        /// Deletes a user.
        /// </summary>
        /// <param name="userID">ID of user.</param>
        public void Delete(long userID)
        {
            try
            {
                // A delete needs only the target user ID and returns only a result code.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_rmv.pUserID, userID, System.Data.DbType.Int64),
                    new OutputDataParameter(SP_fxsp_User_rmv.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_User_rmv.SP_Name, paramCollection, _ConnStr);

                // This value alone decides whether the finally block records the delete.
                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_rmv.pResultID].Value);

                }
            catch (Exception ex)
            {
                // Delete failures are logged at Critical level, the highest used in this class.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.User, Log.ErrorLevel.Critical);
                throw;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The same self-versus-other rule as in Update chooses the third argument.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID,
                        (_UserID == userID ? string.Empty : userID.ToString()),
                        userID.ToString(), _IPAddr);

                }
            }
        }

        /// <summary>
        /// Moves user from one domain to another.
        /// </summary>
        /// <param name="userID">ID of user.</param>
        /// <param name="newDomainID">New domain ID.</param>
        public void Move(long userID, long newDomainID)
        {
            try
            {
                // The target domain is passed as a 64-bit value alongside the user ID; the source
                // domain is not sent.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_Mov.pUserID, userID, System.Data.DbType.Int64),
                    new InputDataParameter(SP_fxsp_User_Mov.pMoveToDomainID, newDomainID, System.Data.DbType.Int64),
                    new OutputDataParameter(SP_fxsp_User_Mov.pResultID, null, System.Data.DbType.Int32)
                );
                
                DbUtil.ExecuteSP(SP_fxsp_User_Mov.SP_Name, paramCollection, _ConnStr);
                
                // The move is recorded only through this code; no other output is read.
                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_Mov.pResultID].Value);

                }
            catch (Exception ex)
            {
                // Move failures are logged at Error level under the User group.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.User, Log.ErrorLevel.Error);
                throw;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail entry holds only the user ID and no domain IDs.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, 
                        (_UserID == userID ? string.Empty : userID.ToString()),
                        userID.ToString(), _IPAddr);

                }
            }
        }

        /// <summary>
        /// Resets existing user's password.
        /// </summary>
        /// <param name="userID">ID of user.</param>
        /// <param name="newPwd">New password.</param>
        public void ResetPassword(long userID, string newPwd)
        {
            try
            {
                // No current password is taken here, unlike in UpdatePassword, so the new password
                // is sent alone with a declared size of 50.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_UserPwd_rst.pUserID, userID, System.Data.DbType.Int64),
                    new InputDataParameter(SP_fxsp_UserPwd_rst.pNewUserPwd, newPwd, System.Data.DbType.String, 50),
                    new OutputDataParameter(SP_fxsp_UserPwd_rst.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_UserPwd_rst.SP_Name, paramCollection, _ConnStr);

                // The result code is the only output read back.
                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_UserPwd_rst.pResultID].Value); 
                }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.User, Log.ErrorLevel.Error);
                throw;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // When users reset their own password, the third argument is empty, as in the
                    // other user methods.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID,
                        (_UserID == userID ? string.Empty : userID.ToString()),
                        userID.ToString(), _IPAddr);

                }
            }
        }

        /// <summary>
        /// Updates existing user's password.
        /// </summary>
        /// <param name="userID">ID of user.</param>
        /// <param name="currentPwd">Current password.</param>
        /// <param name="newPwd">New password.</param>
        public void UpdatePassword(long userID, string currentPwd, string newPwd)
        {
            try
            {
                // The current password travels together with the new one. This method does no
                // comparison itself; both strings go to the procedure.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_UserPwd_upd.pUserID, userID, System.Data.DbType.Int64),
                    new InputDataParameter(SP_fxsp_UserPwd_upd.pCurrPwd, currentPwd, System.Data.DbType.String, 50),
                    new InputDataParameter(SP_fxsp_UserPwd_upd.pNewUserPwd, newPwd, System.Data.DbType.String, 50),
                    new OutputDataParameter(SP_fxsp_UserPwd_upd.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_UserPwd_upd.SP_Name, paramCollection, _ConnStr);

                // The result code is the only output read back.
                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_UserPwd_upd.pResultID].Value);
                }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.User, Log.ErrorLevel.Error);
                throw;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail receives only the user IDs, never either password string.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID,
                        (_UserID == userID ? string.Empty : userID.ToString()),
                        userID.ToString(), _IPAddr);

                }
            }
        }

        /// <summary>
        /// Creates a user group.
        /// </summary>
        /// <param name="obj">User object with parameters for group.</param>
        /// <returns>Returns ID of group.</returns>
        public long CreateGroup(BRIRONIX.Entity.Dir.User obj)
        {
            try
            {
                // Groups reuse the User entity: UserName supplies the group name and Description
                // the group description. The group name is declared with size 255, compared with
                // 100 for user names.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_Grp_cr.pDomainID, obj.DomainID, System.Data.DbType.Int64),
                    new InputDataParameter(SP_fxsp_User_Grp_cr.pGroupName, obj.UserName, System.Data.DbType.String, 255),
                    new InputDataParameter(SP_fxsp_User_Grp_cr.pGroupDesc, obj.Description, System.Data.DbType.String, 255),
                    new OutputDataParameter(SP_fxsp_User_Grp_cr.pGroupID, null, System.Data.DbType.Int64),
                    new OutputDataParameter(SP_fxsp_User_Grp_cr.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_User_Grp_cr.SP_Name, paramCollection, _ConnStr);

                // The code is kept in the shared field for the finally block below.
                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_Grp_cr.pResultID].Value);

                // The new group ID is written into obj.UserID, so the entity carries the group ID
                // from here on. Both the trail entry and the return value read it.
                if (!string.IsNullOrWhiteSpace(paramCollection[SP_fxsp_User_Grp_cr.pGroupID].Value.ToString()))
                {
                    obj.UserID = Convert.ToInt64(paramCollection[SP_fxsp_User_Grp_cr.pGroupID].Value);
                }
                }
            catch (Exception ex)
            {
                // Group failures are logged under the UserGroup error group; creation uses Warning
                // level.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.UserGroup, Log.ErrorLevel.Warning);
                throw;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // For a group create, the third argument is always empty and the fourth holds
                    // the group ID.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        obj.UserID.ToString(), _IPAddr);

                }
            }

            // Returns obj.UserID. This is the new group ID when one came back, and otherwise the
            // value the caller supplied.
            return obj.UserID;
        }

        /// <summary>
        /// Updates a user group.
        /// </summary>
        /// <param name="obj">User object with parameters for group.</param>
        public void UpdateGroup(BRIRONIX.Entity.Dir.User obj)
        {
            try
            {
                // obj.UserID is sent as the group ID, matching where CreateGroup stores it. The
                // domain is sent with the update as well.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_Grp_upd.pGroupID, obj.UserID, System.Data.DbType.Int64),
                    new InputDataParameter(SP_fxsp_User_Grp_upd.pGroupName, obj.UserName, System.Data.DbType.String, 255),
                    new InputDataParameter(SP_fxsp_User_Grp_upd.pGroupDesc, obj.Description, System.Data.DbType.String, 255),
                    new InputDataParameter(SP_fxsp_User_Grp_upd.pDomainID, obj.DomainID, System.Data.DbType.Int64),
                    new OutputDataParameter(SP_fxsp_User_Grp_upd.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_User_Grp_upd.SP_Name, paramCollection, _ConnStr);
                
                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_Grp_upd.pResultID].Value);
             
                }
            catch (Exception ex)
            {
                // Group update failures are logged at Error level.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.UserGroup, Log.ErrorLevel.Error);
                throw;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // Unlike the user methods, group changes always pass an empty third argument,
                    // whoever the acting user is.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        obj.UserID.ToString(), _IPAddr);

                }
            }
        }

        /// <summary>
        /// Deletes a user group.
        /// </summary>
        /// <param name="groupID">ID of group.</param>
        public void DeleteGroup(long groupID)
        {
            try
            {
                // Only the group ID is needed to remove a group.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_Grp_rmv.pGroupID, groupID, System.Data.DbType.Int64),
                    new OutputDataParameter(SP_fxsp_User_Grp_rmv.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_User_Grp_rmv.SP_Name, paramCollection, _ConnStr);

                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_Grp_rmv.pResultID].Value);

                }
            catch (Exception ex)
            {
                // Group deletes are logged at Critical level, as user deletes are.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.UserGroup, Log.ErrorLevel.Critical);
                throw;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail records the removed group's ID as the fourth argument.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        groupID.ToString(), _IPAddr);

                }
            }

        }

        /// <summary>
        /// Creates group member.
        /// </summary>
        /// <param name="obj">User group entry object.</param>
        public void CreateEntryGrp(BRIRONIX.Entity.Dir.UserGroupEntry obj)
        {
            try
            {
                // A membership links a user to a group through the two IDs on the entry object; no
                // entry ID is returned.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_Grp_Entry_cr.pGroupID, obj.GroupID, System.Data.DbType.Int64),
                    new InputDataParameter(SP_fxsp_User_Grp_Entry_cr.pUserID, obj.UserID, System.Data.DbType.Int64),
                    new OutputDataParameter(SP_fxsp_User_Grp_Entry_cr.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_User_Grp_Entry_cr.SP_Name, paramCollection, _ConnStr);

                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_Grp_Entry_cr.pResultID].Value);

                }
            catch (Exception ex)
            {
                // Membership creation failures are logged at Warning level under UserGroup.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.UserGroup, Log.ErrorLevel.Warning);
                throw;
            }
            finally
            {
                
                if (_ResultID > 0)
                {
                    // Here the third argument carries the member's user ID and the fourth the
                    // group ID. For example, adding user 12 to group 5 passes "12" and "5".
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, obj.UserID.ToString(),
                        obj.GroupID.ToString(), _IPAddr);

                }
            }
        }

        /// <summary>
        /// Removes group member.
        /// </summary>
        /// <param name="entryID">ID of entry.</param>
        public void RemoveEntryGrp(int entryID)
        {
            try
            {
                // The entry ID is a 32-bit int, unlike the 64-bit user and group IDs, and it is
                // the only input.
                DataParameterCollection paramCollection = new DataParameterCollection(
                    new InputDataParameter(SP_fxsp_User_Grp_Entry_rmv.pGrpEntryID, entryID, System.Data.DbType.Int32),
                    new OutputDataParameter(SP_fxsp_User_Grp_Entry_rmv.pResultID, null, System.Data.DbType.Int32)
                );

                DbUtil.ExecuteSP(SP_fxsp_User_Grp_Entry_rmv.SP_Name, paramCollection, _ConnStr);

                _ResultID = Convert.ToInt32(paramCollection[SP_fxsp_User_Grp_Entry_rmv.pResultID].Value);

                }
            catch (Exception ex)
            {
                // Removing a membership is logged at Critical level, as the other removals are.
                LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.UserGroup, Log.ErrorLevel.Critical);
                throw;
            }
            finally
            {                
                if (_ResultID > 0)
                {
                    // Only the entry ID is recorded, since this method does not know which user
                    // and group the entry linked.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        entryID.ToString(), _IPAddr);

                }
            }
        }
    }
}
