/*
 * Reads user, user-group, permission and per-user configuration data from the database for the
 * business layer, as the IUsrRetrieval implementation over the connection string given to its
 * constructor. Most public methods follow one shape: they bind an ID or filter text to pParam or
 * pParam1 in a DataParameterCollection, pass a query from Sql_User or Sql_User_Config to a DbUtil
 * helper, and take back an entity, a list, a DataTable or an open reader. On any exception they
 * log through LoggerManager against the same connection string and rethrow. The configuration
 * getters all call one private method that turns a single wide row into UserConfig entries,
 * renaming each column into a config ID and folding companion "isset" columns into the entry they
 * belong to. The connection string is the only shared state, and nothing here requires calls in a
 * particular order.
 */
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.Function;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Uti;
using BRIRONIX.Log;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;

namespace BRIRONIX.BL.Data
{
    public class UsrRetrieval : IUsrRetrieval
    {
        /// <summary>
        /// Set once by the constructor and passed to every DbUtil call and to LoggerManager, so
        /// queries and error logging both target the same database.
        /// </summary>
        private DbConnectionString _ConnStr;

        /// <summary>
        /// The value is stored as given; nothing here checks it before the first query uses it.
        /// </summary>
        public UsrRetrieval(DbConnectionString connStr) { _ConnStr = connStr; }

        #region Retrieval for BL use only (except GetUserListByDomain() & GetUserListByDomain() )
        /// <summary>
        /// Looks up one user by numeric ID and returns whatever DbUtil.RetrieveObject maps from the
        /// user-info query.
        /// </summary>
        public User GetUserByID(long userID)
        {
            User u = null;
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                // Single-key lookups bind their key to pParam as Int64, and two-key lookups add
                // the second value to pParam1, so the query text must use these names.
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                // GetUserDetailsByID sends this same query with the same parameter and maps the
                // row onto UserDetails instead, so a column change in Sql_Get_UserInfo_ByID
                // affects both methods.
                u = DbUtil.RetrieveObject<User>(Sql_User.Sql_Get_UserInfo_ByID, param, _ConnStr);
            }
            catch(Exception ex)
            {
                // This catch pattern recurs throughout: log under ErrorGroup.Data at
                // ErrorLevel.Log, then rethrow, so the caller still sees the failure and the
                // starting value of u is never returned after an error.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return u;
        }

        /// <summary>
        /// Differs from GetUserByID only in the target type of the mapping.
        /// </summary>
        public UserDetails GetUserDetailsByID(long userID)
        {
            UserDetails u = null;
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                u = DbUtil.RetrieveObject<UserDetails>(Sql_User.Sql_Get_UserInfo_ByID, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return u;
        }

        /// <summary>
        /// Returns a domain's users as entities; GetUserDtByDomain sends the same query and
        /// parameter but returns the raw DataTable.
        /// </summary>
        public List<User> GetUserListByDomain(long domainID)
        {
            // This empty list is replaced by the list RetrieveObjectList returns; on error the
            // method throws instead of returning it.
            List<User> userList = new List<User>();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                userList = DbUtil.RetrieveObjectList<User>(Sql_User.Sql_Get_UserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return userList;
        }

        /// <summary>
        /// Filters a domain's users by name text: the domain goes in pParam and the text in
        /// pParam1, declared as a string of size 100.
        /// </summary>
        public List<User> SearchUserListByDomain(long domainID, string userName)
        {
            List<User> userList = new List<User>();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, userName, DbType.String, 100));

                userList = DbUtil.RetrieveObjectList<User>(Sql_User.Sql_Search_UserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return userList;
        }

        /// <summary>
        /// Active-only variant of GetUserListByDomain; GetActiveUserDtByDomain shares its query.
        /// </summary>
        public List<User> GetActiveUserListByDomain(long domainID)
        {
            List<User> userList = new List<User>();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                userList = DbUtil.RetrieveObjectList<User>(Sql_User.Sql_Get_ActiveUserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return userList;
        }
        #endregion

        #region User Profile Grid List (Return DataTable) - Show User with ChildDomain
        /// <summary>
        /// DataTable form of GetUserListByDomain for grid binding; the columns come straight from
        /// the query, so renaming one there changes both this table and the User mapping.
        /// </summary>
        public DataTable GetUserDtByDomain(long domainID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Get_UserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// DataTable counterpart of SearchUserListByDomain, with the same query and parameter
        /// layout.
        /// </summary>
        public DataTable SearchUserDtByDomain(long domainID, string filter)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, filter, DbType.String, 100));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Search_UserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }
        #endregion

        #region User Log Checking
        /// <summary>
        /// Fetches the login record that matches a user name.
        /// </summary>
        public LoggedUser GetLoggedUser(string username)
        {
            LoggedUser u = null;

            try
            {
                // A null, empty or blank name is rejected before any query runs; the exception is
                // raised inside the try, so it is logged and rethrown like a database error.
                if (String.IsNullOrWhiteSpace(username))
                    throw new Exception("Invalid username!");

                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, username, DbType.String, 100));

                // The name is sent as a string of size 100 in pParam, the same slot the numeric
                // lookups use for their IDs.
                u = DbUtil.RetrieveObject<LoggedUser>(Sql_User.Sql_Get_LoginUser_ByUserName, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return u;
        }
        #endregion

        /// <summary>
        /// Returns true when the validation query yields at least one row for the name and password
        /// pair; no column of that row is read, and false means no row matched.
        /// </summary>
        public bool ValidateUser(string username, string password)
        {
            bool result = false;

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, username, DbType.String, 100));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, password, DbType.String, 100));

                // The using block disposes the DataConnector once the first Read has been checked,
                // so the reader is released before the method returns.
                using (DataConnector dbConn = DbUtil.ExecuteReader(Sql_User.Sql_Validate_User, param, _ConnStr))
                {
                    if (dbConn.DataReader.Read())
                    {
                        result = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // Unlike the other methods here, this one logs failures at ErrorLevel.Trace rather
                // than ErrorLevel.Log.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Trace);
                throw ex;
            }

            return result;
        }

        #region Active Profile Dropdown List (DataTable) - Show User with ChildDomain

        /// <summary>
        /// Returns a domain's active users as a DataTable, using the same query as
        /// GetActiveUserListByDomain.
        /// </summary>
        public DataTable GetActiveUserDtByDomain(long domainID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Get_ActiveUserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// Searches active users: the domain goes in pParam and the filter text in pParam1 (size
        /// 100).
        /// </summary>
        public DataTable SearchActiveUserDtByDomain(long domainID, string filter)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, filter, DbType.String, 100));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Search_ActiveUserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// Takes the whole user list as one string and sends it as a single parameter to a stored
        /// procedure instead of a SQL text query; each returned row becomes an InternalUser.
        /// </summary>
        public List<InternalUser> GetInternalUserList(string userList)
        {
            List<InternalUser> u = new List<InternalUser>();
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(SP_fxsp_User_Profile_get_byListUserID.pListUserID, userList, DbType.String, 1000));

                // RetrieveObjectListBySP receives the procedure name, so parameter names come from
                // the SP_ class rather than from Sql_Parameter.
                u = DbUtil.RetrieveObjectListBySP<InternalUser>(SP_fxsp_User_Profile_get_byListUserID.SP_Name, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return u;
        }
        #endregion

        #region Additional Retrieval For UserGrp_Allocation.aspx.cs & UserGrp_Allocation.aspx.cs
        /// <summary>
        /// Selects active users by an administrator's user ID rather than by domain; the ID goes in
        /// pParam.
        /// </summary>
        public DataTable GetActiveUserDtByAdminID(long userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Get_ActiveUserList_ByAdminID, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }
        #endregion

        #region UserGroup Profile Grid List (Return DataTable)
        /// <summary>
        /// Reads a user-group row through the User mapping, so the group query's columns must line
        /// up with User's properties.
        /// </summary>
        public User GetUserGrpByID(long userGrpID)
        {
            User u = null;
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userGrpID, DbType.Int64));

                // Group lookups in this region use their own Sql_User group queries but the same
                // pParam binding as the user lookups.
                u = DbUtil.RetrieveObject<User>(Sql_User.Sql_Get_UserGroup_ByID, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return u;
        }

        /// <summary>
        /// Returns a domain's groups as User objects; GetUserGrpDtByDomain sends the same query and
        /// returns a DataTable.
        /// </summary>
        public List<User> GetUserGrpListByDomain(long domainID)
        {
            List<User> userList = new List<User>();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                userList = DbUtil.RetrieveObjectList<User>(Sql_User.Sql_Get_UserGroup_byDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                // Group lookups in this region log under ErrorGroup.Auth instead of
                // ErrorGroup.Data, which changes how these failures are grouped in the log.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Auth, ErrorLevel.Log);
                throw ex;
            }

            return userList;
        }

        public DataTable GetUserGrpDtByDomain(long domainID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                // Shares Sql_Get_UserGroup_byDomain with GetUserGrpListByDomain.
                dt = DbUtil.RetrieveDt(Sql_User.Sql_Get_UserGroup_byDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Auth, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// Filtered group search for a domain, with the filter text in pParam1 (size 100).
        /// </summary>
        public DataTable SearchUserGrpDyByDomain(long domainID, string filter)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, filter, DbType.String, 100));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Search_UserGroup_byDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Auth, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }
        #endregion

        #region UserGroup Allocation: User List Box

        // List of active users from a domain that do not belong to the selected group
        public List<User> GetActiveUserListByDomainNotInGrp(long domainID, long usrGrpID)
        {
            List<User> userList = new List<User>();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                // The group ID is the second value (pParam1), after the domain in pParam; swapping
                // them would send a group ID where the query expects a domain.
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, usrGrpID, DbType.Int64));

                userList = DbUtil.RetrieveObjectList<User>(Sql_User.Sql_Get_ActiveUserList_ByDomain_NotGrp, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return userList;
        }

        #endregion

        #region Associating Users Group Profile Drop Down List (Return DataTable)

        /// <summary>
        /// Returns a domain's active groups as a DataTable, for the drop-down named in the region.
        /// </summary>
        public DataTable GetActiveUserGrpDtByDomain(long domainID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Get_ActiveUserGroup_byDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// Search variant of GetActiveUserGrpDtByDomain, with the filter in pParam1.
        /// </summary>
        public DataTable SearchActiveUserGrpDtByDomain(long domainID, string filter)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, filter, DbType.String, 100));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Search_ActiveUserGroup_byDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }
        #endregion

        #region User List By Group
        /// <summary>
        /// Returns a group's members mapped to UserGroupEntry rather than User;
        /// GetActiveUserListByGroup differs only in the query it sends.
        /// </summary>
        public List<UserGroupEntry> GetUserListByGroup(long groupID)
        {
            List<UserGroupEntry> userList = new List<UserGroupEntry>();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, groupID, DbType.Int64));

                // The group ID is the only parameter, in pParam.
                userList = DbUtil.RetrieveObjectList<UserGroupEntry>(Sql_User.Sql_Get_UserList_ByGrpID, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Auth, ErrorLevel.Log);
                throw ex;
            }

            return userList;
        }

        public List<UserGroupEntry> GetActiveUserListByGroup(long groupID)
        {
            List<UserGroupEntry> userList = new List<UserGroupEntry>();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, groupID, DbType.Int64));

                // Same binding as GetUserListByGroup, with the active-only query.
                userList = DbUtil.RetrieveObjectList<UserGroupEntry>(Sql_User.Sql_Get_ActiveUserList_ByGrpID, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Auth, ErrorLevel.Log);
                throw ex;
            }

            return userList;
        }
        #endregion

        #region Get UserName + Domain
        /// <summary>
        /// Returns column 0 of the first row, converted with ToString and trimmed; it stays empty
        /// when no row comes back, and a database NULL also ends up empty because DBNull converts
        /// to an empty string.
        /// </summary>
        public string GetUserNameAndDomain(long userID)
        {
            string uname = String.Empty;
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                using (DataConnector dbConn = DbUtil.ExecuteReader(Sql_User.Sql_Get_UserNameAndDomain, param, _ConnStr))
                {
                    if (dbConn.DataReader.Read())
                    {
                        // Only column 0 is read, so the query must return the wanted text as its
                        // first column; any further columns or rows are ignored.
                        uname = dbConn.DataReader.GetValue(0).ToString().Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return uname;
        }
        #endregion

        #region Check User ID is Active or not
        /// <summary>
        /// A user counts as active when the query returns any row at all; no column value is
        /// inspected, so the result depends only on whether a row exists.
        /// </summary>
        public bool IsUserActive(long userID)
        {
            bool result = false;
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                using (DataConnector dbConn = DbUtil.ExecuteReader(Sql_User.Sql_IsUser_Active, param, _ConnStr))
                {
                    if (dbConn.DataReader.Read())
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return result;
        }
        #endregion

        #region Get User ID By Name

        /// <summary>
        /// Returns 0 when no row matches, so callers must treat 0 as "not found".
        /// </summary>
        public long GetUserIDByName(string userName)
        {
            long userID = 0;

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userName, DbType.String, 100));

                using (DataConnector dbConn = DbUtil.ExecuteReader(Sql_User.Sql_Get_UserID_ByName, param, _ConnStr))
                {
                    if (dbConn.DataReader.Read())
                    {
                        // Only the first row is used, so if several rows come back, the query's
                        // row order decides which ID is returned.
                        userID = dbConn.DataReader.GetInt64(0);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return userID;
        }

        #endregion

        #region User List By Domain (Select All From triple Tables with WHERE clause from parent table for Active user)
        /// <summary>
        /// Returns a domain's active users as a DataTable; GetAllActiveUserListByDomain sends the
        /// same query and maps the rows to User.
        /// </summary>
        public DataTable GetAllActiveUserByDomain(long domainID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                // Uses a different query from GetActiveUserDtByDomain even though both take only
                // the domain ID.
                dt = DbUtil.RetrieveDt(Sql_User.Sql_Get_AllActiveUserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }
            return dt;
        }

        public List<User> GetAllActiveUserListByDomain(long domainID)
        {
            List<User> us = new List<User>();
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                // Shares Sql_Get_AllActiveUserList_ByDomain with GetAllActiveUserByDomain.
                us = DbUtil.RetrieveObjectList<User>(Sql_User.Sql_Get_AllActiveUserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return us;
        }

        /// <summary>
        /// Filtered variant, with the domain in pParam and the filter text in pParam1 (size 100).
        /// </summary>
        public DataTable SearchAllActiveUserByDomain(long domainID, string filter)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, filter, DbType.String, 100));

                dt = DbUtil.RetrieveDt(Sql_User.Sql_Search_AllActiveUserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }
            return dt;
        }
        #endregion

        #region Check If User Has Role To Edit - End User Admin Cannot Edit Admin User
        /// <summary>
        /// Returns the boolean in column 0 of the first row, or false when no row comes back.
        /// </summary>
        public bool IsAdminAllowToUpdate(long adminID, long userID)
        {
            bool result = false;

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                // The target user is bound to pParam and the admin to pParam1, the reverse of the
                // method's argument order, so the query expects them in that order.
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, adminID, DbType.Int64));

                using (DataConnector dbConn = DbUtil.ExecuteReader(Sql_User.Sql_IsAdmin_Allow_Update_User, param, _ConnStr))
                {
                    if (dbConn.DataReader.Read())
                    {
                        // Convert.ToBoolean accepts a bit or numeric column (non-zero is true) or
                        // the text "True"/"False"; a NULL arrives as DBNull, which it cannot
                        // convert, so the call throws and the catch logs and rethrows.
                        result = Convert.ToBoolean(dbConn.DataReader.GetValue(0));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return result;
        }
        #endregion

        #region Check User Has Admin Role - To Indicate that Domain Dropdown is selectable (Domain Admin only)
        /// <summary>
        /// Uses the same column-0 boolean pattern as IsAdminAllowToUpdate, with only the user ID in
        /// pParam; the result is false when no row comes back.
        /// </summary>
        public bool IsAdminRole(long userID)
        {
            bool result = false;
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                using (DataConnector dbConn = DbUtil.ExecuteReader(Sql_User.Sql_IsAdmin_Role, param, _ConnStr))
                {
                    if (dbConn.DataReader.Read())
                    {
                        result = Convert.ToBoolean(dbConn.DataReader.GetValue(0));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return result;
        }
        #endregion

        #region Get User Password

        /// <summary>
        /// Returns the password column for the user as stored, or an empty string when no row
        /// matches.
        /// </summary>
        public string GetUserPwd(long userID)
        {
            string pwd = string.Empty;
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                using (DataConnector dbConn = DbUtil.ExecuteReader(Sql_User.Sql_Get_UserPwd, param, _ConnStr))
                {
                    if (dbConn.DataReader.Read())
                    {
                        pwd = dbConn.DataReader.GetString(0);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return pwd;
        }
        #endregion

        #region Check Domain is under Userer.CompanyID's Domain or not

        /// <summary>
        /// The domain goes in pParam and the user in pParam1, in argument order; the answer is
        /// column 0 read as a boolean, and it is false when no row comes back.
        /// </summary>
        public bool IsDomainChildToUserDomain(long domainID, long userID)
        {
            bool result = false;

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                param.Add(new InputDataParameter(Sql_Parameter.pParam1, userID, DbType.Int64));

                // The Convert.ToBoolean rules described for IsAdminAllowToUpdate apply to the
                // value read here too.
                using (DataConnector dbConn = DbUtil.ExecuteReader(Sql_User.Sql_IsDomain_Child_ToUser, param, _ConnStr))
                {
                    if (dbConn.DataReader.Read())
                    {
                        result = Convert.ToBoolean(dbConn.DataReader.GetValue(0));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return result;
        }
        #endregion

        #region Manage User Page Grid Search List
        /// <summary>
        /// Packs the grid filters into a NameValueCollection with x-prefixed keys and hands them,
        /// with the paging and sort settings, to Retrieval.GetGridTable, which returns the page and
        /// fills itemCount.
        /// </summary>
        public DataTable SearchUserProfileGrid(long domainID, bool inclSubDomain, string userName, string displayName, string firstName, string lastName,
            string preferAddr, string compName, string isActive, string isSync, string isExtAuth, int pageNum, int pageSize,
            string orderByField, string orderByType, out int itemCount)
        {
            // An out parameter must be assigned before the method returns; GetGridTable overwrites
            // it through its own out argument.
            itemCount = 0;

            NameValueCollection param_Search = new NameValueCollection();
            param_Search.Add("xDomainID", domainID.ToString());
            // bool.ToString gives "True" or "False", so the flag reaches the grid as that text.
            param_Search.Add("xIncludeSubDomain", inclSubDomain.ToString());
            param_Search.Add("xUserName", userName);
            param_Search.Add("xDisplayName", displayName);
            param_Search.Add("xFirstName", firstName);
            param_Search.Add("xLastName", lastName);
            param_Search.Add("xPreferAddress", preferAddr);
            param_Search.Add("xCompanyName", compName);
            // The three status filters are passed on as strings without parsing;
            // NameValueCollection accepts null values, so a missing filter goes through unchanged.
            param_Search.Add("xIsUserActive", isActive);
            param_Search.Add("xIsUserSync", isSync);
            param_Search.Add("xIsUserExtAuth", isExtAuth);

            // This method has no try/catch; the error group is handed to GetGridTable instead, and
            // GetGridType.SearchUserProfile selects which grid it builds.
            return Retrieval.GetGridTable(GetGridType.SearchUserProfile, ErrorGroup.Data, pageNum, pageSize, orderByField, orderByType, param_Search, out itemCount, null, _ConnStr);
        }
        #endregion

        #region Api config retrieval
        /// <summary>
        /// Each public wrapper here only picks a UserConfigType; all querying and column parsing
        /// happens in GetUserCfgList.
        /// </summary>
        public List<UserConfig> GetAllSetting(long userID)
        {
            return GetUserCfgList(userID, UserConfigType.All);
        }

        public List<UserConfig> GetFaxSetting(long userID)
        {
            return GetUserCfgList(userID, UserConfigType.FaxSetting);
        }

        public List<UserConfig> GetGeneralSetting(long userID)
        {
            return GetUserCfgList(userID, UserConfigType.GeneralSetting);
        }

        public List<UserConfig> GetPermission(long userID)
        {
            return GetUserCfgList(userID, UserConfigType.Permission);
        }

        public List<UserConfig> GetSendMsgCfg(long userID)
        {
            return GetUserCfgList(userID, UserConfigType.SendMsg);
        }

        public List<UserConfig> GetUserGeneralSetting(long userID)
        {
            return GetUserCfgList(userID, UserConfigType.UserGeneralSetting);
        }

        public List<UserConfig> GetUserPermissionList(long userID)
        {
            return GetUserCfgList(userID, UserConfigType.UserPermission);
        }

        public List<UserConfig> GetUserSMTPRelay(long userID)
        {
            return GetUserCfgList(userID, UserConfigType.SMTPRelay);
        }

        /// <summary>
        /// Runs the query for cfgType and turns the first result row into UserConfig entries, one
        /// per column, except that "isset" columns set IsSet on an entry that already exists
        /// instead of adding a new one; it returns an empty list when no row comes back.
        /// </summary>
        private List<UserConfig> GetUserCfgList(long userID, UserConfigType cfgType)
        {
            List<UserConfig> ucfgList = new List<UserConfig>();
            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                #region sql query type
                string sql = string.Empty;
                // Each UserConfigType used by the wrappers has a case; any other value reaches
                // default and throws, and the catch below logs and rethrows it.
                switch (cfgType)
                {
                    case UserConfigType.All:
                        sql = Sql_User_Config.Sql_Get_AllConfig;
                        break;
                    case UserConfigType.FaxSetting:
                        sql = Sql_User_Config.Sql_Get_FaxSetting;
                        break;
                    case UserConfigType.GeneralSetting:
                        sql = Sql_User_Config.Sql_Get_GeneralSetting;
                        break;
                    case UserConfigType.Permission:
                        sql = Sql_User_Config.Sql_Get_Permission;
                        break;
                    case UserConfigType.SendMsg:
                        sql = Sql_User_Config.Sql_Get_UserCfg_SendMsg;
                        break;
                    case UserConfigType.UserGeneralSetting:
                        sql = Sql_User_Config.Sql_Get_UserGeneralSetting;
                        break;
                    case UserConfigType.UserPermission:
                        sql = Sql_User_Config.Sql_GetUserPermissions_ByUserID;
                        break;
                    case UserConfigType.SMTPRelay:
                        sql = Sql_User_Config.Sql_Get_UserSMTPRelay;
                        break;
                    default:
                        throw new Exception("Config type not supported!");
                }
                #endregion

                using (DataConnector dbConn = DbUtil.ExecuteReader(sql, param, _ConnStr))
                {
                    // Only the first row is read: the settings are spread across that row's
                    // columns, not across rows.
                    if (dbConn.DataReader.Read())
                    {
                        int fieldCount = dbConn.DataReader.FieldCount;
                        for (int i = 0; i < fieldCount; i++)
                        {
                            #region config parsing check
                            // Column names become config IDs by turning underscores into dots and
                            // upper-casing the result, so Fax_Retry_Count becomes FAX.RETRY.COUNT;
                            // because of the upper-casing, every later StartsWith, EndsWith and
                            // Contains test compares upper-case text.
                            string cfg_Param = dbConn.DataReader.GetName(i).Trim()
                                .Replace("_", ".")
                                .Trim().ToUpper();
                            // remove "isset" at the end of config if exist
                            string cfgName = (cfg_Param.ToLowerInvariant().Trim().EndsWith("isset")) ? cfg_Param.Remove(cfg_Param.Length - ".isset".Length) : cfg_Param;

                            // The renaming below runs on the ID with any isset suffix already
                            // removed, so a value column and its isset column end with the same
                            // ID. The SEND branch (SEND names not ending ON and without TRACK or
                            // ATTACH) checks USER before DOMAIN. It turns SEND.USER.MAX into
                            // SEND.USER_MAX and SEND.DOMAIN.MAX into SEND.DOMAIN_MAX by replacing
                            // the character after the word, joins XSACT.LIMIT into XSACT_LIMIT,
                            // and turns MX.ATTEMPT. into MX_ATTEMPT_. Other SEND names get the
                            // last-but-one rule. Names that match no rule keep their dotted form.
                            string lastChar = cfgName.Substring(cfgName.Length - 1, 1);
                            // TryParse with NumberStyles.Integer on the one-character lastChar
                            // succeeds only for a digit, so FAX.RETRY.3 qualifies and
                            // FAX.RETRY.MODE does not; lastDigit itself is not used afterwards.
                            double lastDigit = 0;
                            // Because && binds tighter than ||, this reads as (RECV and not ending
                            // ON) or (FAX ending in a digit) or (SEND containing ATTACH), so SEND
                            // names with ATTACH never reach the SEND branch. In this branch the
                            // character before the last is replaced with an underscore:
                            // FAX.RETRY.3 (length 11) loses the dot at index 9 and gets "_" there,
                            // giving FAX.RETRY_3. The rule only works for a one-character final
                            // segment.
                            if (cfgName.ToUpper().StartsWith("RECV") && !(cfgName.ToUpper().EndsWith("ON")) ||
                                (cfgName.ToUpper().StartsWith("FAX") && double.TryParse(lastChar, NumberStyles.Integer, CultureInfo.CurrentCulture, out lastDigit)) ||
                                (cfgName.ToUpper().StartsWith("SEND") && (cfgName.ToUpper().Contains("ATTACH"))))
                            {
                                // change the config (x.x....x.~) to (x.x.....~) if the symbol '~' contains at the end of the config
                                cfgName = cfgName.Remove(cfgName.Length - 2, 1).Insert(cfgName.Length - 2, "_");

                            }
                            else if (cfgName.ToUpper().StartsWith("SEND") && !(cfgName.ToUpper().EndsWith("ON")) && !(cfgName.ToUpper().Contains("TRACK")))
                            {
                                #region check config if end with "Attachment."
                                // change the config (x.X.<xxxx>.~) to (x.X.<xxxx>_~) i.e. except "User.", "Domain.", "MX.Attempt.", "Attachment."
                                // so that it can parse to the correct xml cfg string(x/X/<xxxx> is constant(i.e. Send.Config) or user input value eg. Attachment.100000)
                                if (cfgName.ToUpper().Contains("USER"))
                                {
                                    // specificaly for profile(user) only
                                    if (cfgName.ToUpperInvariant().Contains("XSACT.LIMIT"))
                                    {
                                        // sometimes in UI entering the value to 'x.x.XSACT.LIMIT.x.x' but not 'x.x.XSACT_LIMIT.x.x'
                                        // change the config (x.x.XSACT.LIMIT.x.x) to (x.x.XSACT_LIMIT.x.x)
                                        cfgName = cfgName.Replace("XSACT.LIMIT", "XSACT_LIMIT");
                                    }
                                    else
                                    {
                                        // change the config (x.x.UserXXXX.~) to (x.x.User_XXXX.~)
                                        cfgName = cfgName.Remove(cfgName.ToUpper().IndexOf("USER") + 4, 1).Insert(cfgName.ToUpper().IndexOf("USER") + 4, "_");
                                    }
                                }
                                else if (cfgName.ToUpper().Contains("DOMAIN"))
                                {
                                    // change the config (x.x.DomainXXXX.~) to (x.x.Domain_XXXX.~)
                                    cfgName = cfgName.Remove(cfgName.ToUpper().IndexOf("DOMAIN") + 6, 1).Insert(cfgName.ToUpper().IndexOf("DOMAIN") + 6, "_");
                                }
                                else if (cfgName.ToUpper().Contains("MX.ATTEMPT"))
                                {
                                    // specificaly for domain(domain_config) only
                                    // change the config (x.x.MX.Attempt.~) to (x.x.MX_Attempt_~) 
                                    cfgName = cfgName.Replace("MX.ATTEMPT.", "MX_ATTEMPT_");
                                }
                                else
                                {
                                    // change the config (x.x.<xxxx>.~) to (x.x.<xxxx>_~);
                                    cfgName = cfgName.Remove(cfgName.Length - 2, 1).Insert(cfgName.Length - 2, "_");
                                }
                            }
                            #endregion
                            #endregion

                            // The reader indexer returns DBNull.Value for a database NULL rather
                            // than null; DBNull.ToString gives an empty string, so ConfigValue is
                            // empty in that case as well.
                            object value = dbConn.DataReader[i];
                            // The original column name decides whether this is an isset column,
                            // while cfgName, already stripped of the suffix, is the ID to look up.
                            if (cfg_Param.ToLowerInvariant().EndsWith("isset"))
                            {
                                // find the config and turn on the isset flag
                                string cfgID = cfgName;
                                // Find searches only entries already added, so a value column must
                                // come before its isset column in the row; matching ignores case
                                // and surrounding spaces. If there is no match, Find returns null
                                // and setting IsSet throws, as does Convert.ToBoolean on a NULL,
                                // and the catch logs and rethrows.
                                ucfgList.Find(c => c.ConfigID.ToLowerInvariant().Trim().Equals(cfgID.Trim().ToLowerInvariant())).IsSet = Convert.ToBoolean(value);
                            }
                            else
                            {
                                // Each non-isset column adds one entry with the renamed ID, the
                                // value as text and the requested userID; IsSet keeps UserConfig's
                                // default until a later isset column changes it.
                                UserConfig uConfig = new UserConfig()
                                {
                                    ConfigID = cfgName,
                                    ConfigValue = (value == null) ? String.Empty : value.ToString(),
                                    UserID = userID
                                };
                                ucfgList.Add(uConfig);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return ucfgList;
        }

        /// <summary>
        /// Calls the database function named by FN_Name with the user ID and a config ID of size
        /// 50, and reads the answer from a return-value parameter of size 2000 after the call; no
        /// rows are read.
        /// </summary>
        public string GetUserPermission(long userID, string configID)
        {
            string result = string.Empty;

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(FN_fxfn_User_Permission_get.pUserID, userID, DbType.Int64));
                param.Add(new InputDataParameter(FN_fxfn_User_Permission_get.pConfigID, configID, DbType.String, 50));
                param.Add(new ReturnValueDataParameter(FN_fxfn_User_Permission_get.pReturnVal, null, DbType.String, 2000));

                DbUtil.ExecuteFunction(FN_fxfn_User_Permission_get.FN_Name, param, _ConnStr);
                // The result is read by name from the same collection passed to ExecuteFunction,
                // which is where the function's return value is placed.
                result = param[FN_fxfn_User_Permission_get.pReturnVal].Value.ToString();
            }
            catch (Exception ex)
            {
                // Permission failures are logged under ErrorGroup.Config rather than
                // ErrorGroup.Data.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Config, ErrorLevel.Log);
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Route settings come back as a raw DataTable from a Sql_User_Config query; they skip the
        /// column-to-entry parsing in GetUserCfgList.
        /// </summary>
        public DataTable GetRouteSetting(long userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_User_Config.Sql_Get_RouteSetting, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return dt;
        }
        #endregion

        #region Retrieve User List Under Current Domain, Including Its Child Domain
        /// <summary>
        /// Returns users from the sync query for the domain, mapped to User, with the domain in
        /// pParam.
        /// </summary>
        public List<User> GetSyncUserList(long domainID)
        {
            List<User> userList = new List<User>();

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));

                userList = DbUtil.RetrieveObjectList<User>(Sql_User.Sql_Get_SyncUserList_ByDomain, param, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return userList;
        }
        #endregion

        #region get User Display Fn Name

        /// <summary>
        /// Uses the same function-call pattern as GetUserPermission: the user ID goes in, and the
        /// display text is read from a return-value parameter declared as a string of size 255.
        /// </summary>
        public string GetUserDisplayByID(long userID)
        {
            string result = string.Empty;

            try
            {
                DataParameterCollection param = new DataParameterCollection();
                param.Add(new InputDataParameter(FN_fxfn_User_Display_get.pUserID, userID, DbType.Int64));
                param.Add(new ReturnValueDataParameter(FN_fxfn_User_Display_get.pReturnVal, null, DbType.String, 255));

                DbUtil.ExecuteFunction(FN_fxfn_User_Display_get.FN_Name, param, _ConnStr);
                result = param[FN_fxfn_User_Display_get.pReturnVal].Value.ToString();
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Data, ErrorLevel.Log);
                throw ex;
            }

            return result;

        }
        #endregion

    }
}
