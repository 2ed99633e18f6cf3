/*
 * Reads delegation data from the database: delegator lists, delegatee tables, delegation profiles,
 * unassigned-delegatee lookups and searches, an action trail, and two single-value lookups. Each
 * public method puts its arguments into a DataParameterCollection under the positional names
 * pParam, pParam1 and pParam2, in argument order. It then runs a fixed Sql_Delegate query through
 * DbUtil with the connection string given to the constructor, and returns mapped objects, a
 * DataTable or one scalar. Every failure is logged under DirectoryService at High level and
 * rethrown. The class keeps no state besides the connection string, so its methods can be called
 * in any order.
 */
using BRIRONIX.BL.IF.Data;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Log;
using System;
using System.Collections.Generic;
using System.Data;

namespace BRIRONIX.BL.Data
{
    public class DelgRetrieval : IDelgRetrieval
    {
        /// <summary>
        /// Set once by the constructor. It is passed to every DbUtil call and to every
        /// LoggerManager.LogError call, and is not checked for null here.
        /// </summary>
        private DbConnectionString _ConnStr;

        public DelgRetrieval(DbConnectionString connStr)
        {
            _ConnStr = connStr;

        }

        public List<DelgAssign> GetDelegatorList(Int64 delegatee)
        {
            List<DelgAssign> lst = new List<DelgAssign>();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                // The delegatee ID is the only parameter, bound as pParam. DbUtil maps each
                // returned row to a DelgAssign.
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, delegatee, DbType.Int64));

                lst = DbUtil.RetrieveObjectList<DelgAssign>(Sql_Delegate.Sql_Get_DelegatorList, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                // The failure is logged before being rethrown, so the caller still gets the
                // exception and never receives a partial list.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return lst;

        }

        public DataTable GetDelegateeDt(Int64 delegator, Int32 profileID)
        {

            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, delegator, DbType.Int64));
                // The binding order matters: pParam carries the delegator and pParam1 the profile
                // ID, and both are matched by name in the query text.
                coll.Add(new InputDataParameter(Sql_Parameter.pParam1, profileID, DbType.Int32));

                dt = DbUtil.RetrieveDt(Sql_Delegate.Sql_Get_DelegateeList, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return dt;

        }

        public DelgProfile GetProfileByID(int profileID)
        {
            DelgProfile profile = null;

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, profileID, DbType.Int32));

                // RetrieveObject maps the result to a single DelgProfile. The local starts as
                // null, and that null value is what the method would return if nothing is
                // assigned.
                profile = DbUtil.RetrieveObject<DelgProfile>(Sql_Delegate.Sql_Get_DelgProfile_ByID, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return profile;

        }

        public DataTable GetProfileDtByUser(Int64 userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Delegate.Sql_Get_DelgProfileList_ByUser, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return dt;
        }

        public System.Data.DataTable GetUnassignedDelegatee(Int64 domainID, Int64 userID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                // pParam carries the domain and pParam1 the user. The search method below binds
                // the same two parameters and adds a third.
                coll.Add(new InputDataParameter(Sql_Parameter.pParam1, userID, DbType.Int64));

                dt = DbUtil.RetrieveDt(Sql_Delegate.Sql_Get_UnassignedDelegateeList, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return dt;

        }

        public DataTable SearchUnassignedDelegatee(long domainID, long userID, string search)
        {

            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                coll.Add(new InputDataParameter(Sql_Parameter.pParam1, userID, DbType.Int64));
                // The search term is wrapped in % on both sides, so 'ann' is sent as '%ann%' and
                // can match anywhere in the value. A null term becomes '%%' because string.Format
                // renders null as empty. The parameter is declared as a String of size 256.
                coll.Add(new InputDataParameter(Sql_Parameter.pParam2, string.Format("%{0}%", search), DbType.String, 256));

                dt = DbUtil.RetrieveDt(Sql_Delegate.Sql_Search_UnassignedDelegateeList, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return dt;
        }

        public System.Data.DataTable GetDelgActionTrail(long sourceID)
        {
            DataTable dt = new DataTable();

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                // Unlike the other methods, no DbType is given here, so the parameter type is left
                // to this InputDataParameter overload.
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, sourceID));
                
                dt = DbUtil.RetrieveDt(Sql_Delegate.Sql_Get_Delg_ActionTrailList, coll, _ConnStr);

            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return dt;
        }
        
        public string GetDelegatorByMsg(Int64 delegatee, long msgID)
        {
            string delegator = string.Empty;

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, delegatee, DbType.Int64));
                coll.Add(new InputDataParameter(Sql_Parameter.pParam1, msgID, DbType.Int64));

                // The using block disposes the DataConnector even when Read or GetValue throws.
                using (DataConnector dc = DbUtil.ExecuteReader(Sql_Delegate.Sql_Get_Delegator_ByMsg, coll, _ConnStr))
                {
                    // Only the first row is looked at. If there is no row, the method returns the
                    // empty string it started with.
                    if (dc.DataReader.Read())
                    {
                        // The first column is converted with ToString and trimmed, so whatever its
                        // database type, the caller gets text without surrounding spaces.
                        delegator = dc.DataReader.GetValue(0).ToString().Trim();
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return delegator;   
        }

        public long GetDelegatorByUserName(string userName, long delegatee)
        {
            long delegatorID = 0;

            try
            {
                DataParameterCollection coll = new DataParameterCollection();
                // The user name is bound as a String of size 100, ahead of the delegatee ID in
                // pParam1.
                coll.Add(new InputDataParameter(Sql_Parameter.pParam, userName, DbType.String, 100));
                coll.Add(new InputDataParameter(Sql_Parameter.pParam1, delegatee, DbType.Int64));

                using (DataConnector dc = DbUtil.ExecuteReader(Sql_Delegate.Sql_Get_Delegator_ByUserName, coll, _ConnStr))
                {
                    if (dc.DataReader.Read())
                    {
                        // GetInt64 expects the first column to be a non-null 64-bit integer. When
                        // no row matches, the method returns 0.
                        delegatorID = dc.DataReader.GetInt64(0);               
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DirectoryService, ErrorLevel.High);
                throw ex;
            }

            return delegatorID;          
        }


    }
}
