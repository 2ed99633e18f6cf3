/*
 * Supplies read-only data to the business layer, chiefly keyed lists that feed list controls. The
 * data-source methods first confirm the caller's user ID through GetUser, then map each requested
 * RetrieveTypes value to a stored SQL text and bind one shared parameter. List overloads
 * concatenate one statement per type into a single batch that GetMultiDataSources reads result set
 * by result set, while single-type overloads pass one statement to DbUtil.RetrieveInDict. The
 * remaining methods run one query each for tree-view rows, sync settings, folder names, error
 * info, printer and agent details or page counts, and most of them log and swallow exceptions.
 * Every database call here passes the static _ConnStr, which the methods that check it create on
 * first use.
 */
using System;
using System.Data;
using System.Text;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.Query;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using BRIRONIX.Log;
using BRIRONIX.Entity.Cfg;
using D = BRIRONIX.DL.Lib.Query;
using P = BRIRONIX.DL.Lib.Query.Sql_Parameter;

namespace BRIRONIX.BL.Data
{
    /// <summary>
    /// The DataRetrival class provides methods that allow the application to 
    /// retrieve lists of data that will be used as data sources to the 
    /// listed controls, such as drop down lists, list boxes, lists, etc.
    /// </summary>
    public static class DataRetrieval
    {
        #region private members

        /// <summary>
        /// Connection string shared by every method in the class. It stays null until a method that
        /// checks it builds it, and from then on the same instance is reused for all later calls.
        /// </summary>
        private static BRIRONIX.DL.DC.DbConnectionString _ConnStr;

        #endregion

        /// <summary>
        /// Looks up the caller through the user retrieval provider. The data-source methods treat a
        /// null result as an unknown user and throw before running any query.
        /// </summary>
        private static BRIRONIX.Entity.Dir.User GetUser(long userID)
        {
            // Lazy creation: this may be the first database touch in the process, so the shared
            // connection string must exist before the provider is built from it.
            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);
            
            // A fresh provider is created on each call and given the shared connection string;
            // only the returned user object is used.
            return ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserByID(userID);
        }

        /// <summary>
        /// This function returns data sources for controls that will be used by
        /// system administration tasks
        /// </summary>
        /// <param name="userID">The ID of the log-in user</param>
        /// <param name="retrTypes">List of data source types to be retrieved</param>
        /// <param name="inputID">An ID to allow further data querying</param>
        /// <returns></returns>
        static public List<IDictionary> GetGeneralDataSources(long userID,
                                                              List<RetrieveTypes> retrTypes,
                                                              object inputID)
        {
            // The user check runs before any SQL is built, so an unknown user gets GARTEVIOException
            // and never reaches the database.
            if (GetUser(userID) == null)
                throw new GARTEVIOException((int)ErrorType.DB_NoSuchUser, "Invalid user!");

            //Stock the input parameter
            DataParameterCollection dataParamList = new DataParameterCollection();
            // The parameter starts out typed Int32 whatever object is passed. With a null inputID
            // the collection stays empty and the batch runs with no parameters.
            if (inputID != null)
                dataParamList.Add(new InputDataParameter(P.pParam, inputID, DbType.Int32));

            // Statements are appended back to back with no separator, one per entry in retrTypes
            // and in the same order. A type listed twice produces its statement twice and
            // therefore two result sets.
            StringBuilder _queryBuilder = new StringBuilder();
            // The order of this loop fixes the order of result sets, and GetMultiDataSources walks
            // retrTypes in that same order to pair each result set with its type.
            foreach (RetrieveTypes _rtType in retrTypes)
            {
                switch (_rtType)
                {
                    case RetrieveTypes.DestinationTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_DestType_List);
                        break;
                    case RetrieveTypes.IBRouteTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_IBRouteType_List);
                        break;
                    case RetrieveTypes.OBRouteTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_OBRouteType_List);
                        break;
                    case RetrieveTypes.RouteServerType:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ServerType_List);
                        break;
                    case RetrieveTypes.ContactAddrTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Contact_AddrType_List);
                        break;
                    case RetrieveTypes.ContactGroups:
                        _queryBuilder.Append(D.Sql_Addr_Book.Sql_Get_ContactGrpList_ByAddrBook);
                        break;
                    case RetrieveTypes.DocumentTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_DocType_List);
                        break;
                    case RetrieveTypes.Priority:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Priority_List);
                        break;
                    case RetrieveTypes.FaxAgents:
                        _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_FaxAgentList);
                        break;
                    case RetrieveTypes.AssignedPorts:
                        _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_Assigned_LicChannelList_ByGroup);
                        break;
                    case RetrieveTypes.Countries:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Country_List);
                        break;
                    case RetrieveTypes.TokenGroups:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_TokenGrp_List);
                        break;
                    case RetrieveTypes.ExtConnectionTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ExtConnType_List);
                        break;
                    case RetrieveTypes.SyncIntervals:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Interval_List);
                        break;
                    case RetrieveTypes.SyncProviderTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_SyncProv_List);
                        break;
                    case RetrieveTypes.ActionGroups:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ActionGrp_List);
                        break;
                    case RetrieveTypes.ActionTitles:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ActionTitle_List);
                        break;
                    case RetrieveTypes.ActionTitlesByGrp:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ActionTitle_List_ByGrp);
                        // The batch holds one parameter object for all its statements, so retyping
                        // it here to a 256-character string applies to every statement in the
                        // batch, not just this one.
                        dataParamList[P.pParam].DBType = DbType.String;
                        dataParamList[P.pParam].Size = 256;
                        break;
                    case RetrieveTypes.TrackDictionaries:
                        _queryBuilder.Append(D.Sql_Track.Sql_Get_TrackDictValueList_ByTrackDict);
                        break;
                    default:
                        // Unhandled types still add one statement, so the count of result sets
                        // keeps matching retrTypes. Its single row is one NULL column;
                        // DBNull.ToString() gives an empty string, so GetMultiDataSources skips
                        // the row and that type gets an empty dictionary.
                        _queryBuilder.Append("SELECT NULL AS Expr1;");
                        break;
                }
            }
            //Preform data retrieval
            return GetMultiDataSources(_queryBuilder, dataParamList, retrTypes);
        }

        /// <summary>
        /// This function returns data sources for controls that will be used by
        /// system administration tasks
        /// </summary>
        /// <param name="userID">The ID of the log-in user</param>
        /// <param name="retrType">The specified data source type to be retrieved</param>
        /// <param name="inputID">An ID to allow further data querying</param>
        /// <returns></returns>
        static public IDictionary GetGeneralDataSources(long userID,
                                                        RetrieveTypes retrType,
                                                        object inputID)
        {
            // Same user check as the list overload; an unknown user throws GARTEVIOException
            // before any SQL is built.
            if (GetUser(userID) == null)
                throw new GARTEVIOException((int)ErrorType.DB_NoSuchUser, "Invalid user!");
            
            //Stock the input parameter
            DataParameterCollection dataParamList = new DataParameterCollection();
            // As in the list overload, a null inputID leaves the collection empty; otherwise the
            // value is bound as Int32 unless a case below retypes it.
            if (inputID != null)
                dataParamList.Add(new InputDataParameter(P.pParam, inputID, DbType.Int32));

            StringBuilder _queryBuilder = new StringBuilder();
            // Only one statement is built here, so the result is a single dictionary instead of a
            // list of them.
            switch (retrType)
            {
                case RetrieveTypes.DestinationTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_DestType_List);
                    break;
                case RetrieveTypes.IBRouteTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_IBRouteType_List);
                    break;
                case RetrieveTypes.OBRouteTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_OBRouteType_List);
                    break;
                case RetrieveTypes.RouteServerType:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ServerType_List);
                    break;
                case RetrieveTypes.ContactAddrTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Contact_AddrType_List);
                    break;
                case RetrieveTypes.ContactGroups:
                    _queryBuilder.Append(D.Sql_Addr_Book.Sql_Get_ContactGrpList_ByAddrBook);
                    break;
                case RetrieveTypes.DocumentTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_DocType_List);
                    break;
                case RetrieveTypes.Priority:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Priority_List);
                    break;
                case RetrieveTypes.FaxAgents:
                    _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_FaxAgentList);
                    break;
                case RetrieveTypes.AssignedPorts:
                    _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_Assigned_LicChannelList_ByGroup);
                    break;
                case RetrieveTypes.Countries:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Country_List);
                    break;
                case RetrieveTypes.TokenGroups:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_TokenGrp_List);
                    break;
                // TokensByGroupID is handled only in this single-type overload; in the list
                // overload it falls to the placeholder statement and yields an empty dictionary.
                // Here the parameter becomes a 30-character string.
                case RetrieveTypes.TokensByGroupID:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_TokenList_ByGrp);
                    dataParamList[P.pParam].DBType = DbType.String;
                    dataParamList[P.pParam].Size = 30;
                    break;
                case RetrieveTypes.ExtConnectionTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ExtConnType_List);
                    break;
                case RetrieveTypes.SyncIntervals:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Interval_List);
                    break;
                case RetrieveTypes.SyncProviderTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_SyncProv_List);
                    break;
                case RetrieveTypes.ActionGroups:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ActionGrp_List);
                    break;
                case RetrieveTypes.ActionTitles:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ActionTitle_List);
                    break;
                case RetrieveTypes.ActionTitlesByGrp:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_ActionTitle_List_ByGrp);
                    dataParamList[P.pParam].DBType = DbType.String;
                    dataParamList[P.pParam].Size = 256;
                    break;
                case RetrieveTypes.TrackDictionaries:
                    _queryBuilder.Append(D.Sql_Track.Sql_Get_TrackDictValueList_ByTrackDict);
                    break;
                default:
                    _queryBuilder.Append("SELECT NULL AS Expr1;");
                    break;
            }

            //Preform data retrieval
            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);
            
            // One statement goes straight to DbUtil.RetrieveInDict, so the shaping rules of
            // GetMultiDataSources (column choice, blank skipping, Ports handling) do not apply on
            // this path.
            return DbUtil.RetrieveInDict(_queryBuilder.ToString(),
                                              dataParamList, _ConnStr);
        }

        /// <summary>
        /// This function returns data sources for controls of users' information
        /// </summary>
        /// <param name="userID">The ID of the log-in user</param>
        /// <param name="retrTypes">List of data source types to be retrieved</param>
        /// <returns></returns>
        static public List<IDictionary> GetUserDataSources(long userID,
                                                            List<RetrieveTypes> retrTypes)
        {
            // The user is validated first, and the same ID is then bound as the query parameter
            // below.
            if(GetUser(userID) == null)
                throw new GARTEVIOException((int)ErrorType.DB_NoSuchUser, "Invalid user!");

            //Stock the input parameter
            DataParameterCollection dataParamList = new DataParameterCollection();
            // The caller's own ID, bound as Int64, is the one parameter every statement in the
            // batch reads.
            dataParamList.Add(new InputDataParameter(P.pParam, userID, DbType.Int64));

            StringBuilder _queryBuilder = new StringBuilder();
            // Builds one statement per requested type in list order, so result sets line up with
            // retrTypes for GetMultiDataSources.
            foreach (RetrieveTypes _rtType in retrTypes)
            {
                switch (_rtType)
                {
                    case RetrieveTypes.Visibility:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Visibility_List);
                        break;
                    case RetrieveTypes.UserRoles:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_UserRole_List);
                        break;
                    case RetrieveTypes.UserAddrTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_AddrType_List);
                        break;
                    case RetrieveTypes.OBAddrTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_OB_AddrType_List);
                        break;
                    case RetrieveTypes.RecvFwdAddrTypes:
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_RecvFwd_AddrType_List);
                        break;
                    case RetrieveTypes.UserAddrBooks:
                        _queryBuilder.Append(D.Sql_Addr_Book.Sql_Get_AddrBookList_ByUser);
                        break;
                    case RetrieveTypes.UserPFolders:
                        _queryBuilder.Append(D.Sql_Folder.Sql_Get_PFolderList_ByUser);
                        break;
                    case RetrieveTypes.DocumentFolders:
                        _queryBuilder.Append(D.Sql_Folder.Sql_Get_DocFolderList_ByUser);
                        break;
                    case RetrieveTypes.UserCoverPages:
                        _queryBuilder.Append(D.Sql_Document.Sql_Get_CoverPageList_ByUser);
                        break;
                    case RetrieveTypes.UserServerDocuments:
                        _queryBuilder.Append(D.Sql_Document.Sql_Get_ServerDocList_ByUser);
                        break;
                    case RetrieveTypes.NetworkPrinters:
                        _queryBuilder.Append(D.Sql_Printer.Sql_Get_PrinterList_ByUser);
                        break;
                    case RetrieveTypes.MsgPriority: 
                        _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_MsgPriority_List);
                        break;
                    default:
                        // Types outside this method's set, including valid types meant for the
                        // other data-source methods, produce the NULL placeholder and come back as
                        // an empty dictionary.
                        _queryBuilder.Append("SELECT NULL AS Expr1;");
                        break;
                }
            }
            //Preform data retrieval
            return GetMultiDataSources(_queryBuilder, dataParamList, retrTypes);
        }

        /// <summary>
        /// This function returns data sources for controls of users' information
        /// </summary>
        /// <param name="userID">The ID of the log-in user</param>
        /// <param name="retrType">The specified data source type to be retrieved</param>
        /// <returns></returns>
        static public IDictionary GetUserDataSources(long userID,
                                                        RetrieveTypes retrType)
        {
            // Unknown users are rejected before the query is built or the connection string is
            // touched.
            if (GetUser(userID) == null)
                throw new GARTEVIOException((int)ErrorType.DB_NoSuchUser, "Invalid user!");

            //Stock the input parameter
            DataParameterCollection dataParamList = new DataParameterCollection();
            // As in the list overload, the caller's ID is the query parameter, so results are
            // scoped to the logged-in user.
            dataParamList.Add(new InputDataParameter(P.pParam, userID, DbType.Int64));

            StringBuilder _queryBuilder = new StringBuilder();
            switch (retrType)
            {
                case RetrieveTypes.Visibility:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_Visibility_List);
                    break;
                case RetrieveTypes.UserRoles:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_UserRole_List);
                    break;
                case RetrieveTypes.UserAddrTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_AddrType_List);
                    break;
                case RetrieveTypes.OBAddrTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_OB_AddrType_List);
                    break;
                case RetrieveTypes.RecvFwdAddrTypes:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_RecvFwd_AddrType_List);
                    break;
                case RetrieveTypes.UserAddrBooks:
                    _queryBuilder.Append(D.Sql_Addr_Book.Sql_Get_AddrBookList_ByUser);
                    break;
                case RetrieveTypes.UserPFolders:
                    _queryBuilder.Append(D.Sql_Folder.Sql_Get_PFolderList_ByUser);
                    break;
                case RetrieveTypes.DocumentFolders:
                    _queryBuilder.Append(D.Sql_Folder.Sql_Get_DocFolderList_ByUser);
                    break;
                case RetrieveTypes.UserCoverPages:
                    _queryBuilder.Append(D.Sql_Document.Sql_Get_CoverPageList_ByUser);
                    break;
                case RetrieveTypes.UserServerDocuments:
                    _queryBuilder.Append(D.Sql_Document.Sql_Get_ServerDocList_ByUser);
                    break;
                case RetrieveTypes.NetworkPrinters:
                    _queryBuilder.Append(D.Sql_Printer.Sql_Get_PrinterList_ByUser);
                    break;
                case RetrieveTypes.MsgPriority:
                    _queryBuilder.Append(D.Sql_Data_Retrieval.Sql_Get_MsgPriority_List);
                    break;
                default:
                    _queryBuilder.Append("SELECT NULL AS Expr1;");
                    break;
            }
            //Preform data retrieval
            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);

            // The single statement's rows are turned into one dictionary by DbUtil.RetrieveInDict
            // using the shared connection string.
            return DbUtil.RetrieveInDict(_queryBuilder.ToString(),
                                              dataParamList, _ConnStr);
        }

        /// <summary>
        /// This function returns data sources for controls of the specific domain
        /// </summary>
        /// <param name="userID">The ID of the log-in user</param>
        /// <param name="retrTypes">List of data source types to be retrieved</param>
        /// <param name="domainID">Domain ID</param>
        /// <returns></returns>
        static public List<IDictionary> GetDomainDataSources(long userID,
                                                             List<RetrieveTypes> retrTypes,
                                                             long domainID)
        {
            // The user ID is only validated here; the queries themselves are parameterised by
            // domainID.
            if (GetUser(userID) == null)
                throw new GARTEVIOException((int)ErrorType.DB_NoSuchUser, "Invalid user!");

            //Stock the input parameter
            DataParameterCollection dataParamList = new DataParameterCollection();
            // domainID is bound as Int64 and shared by every statement in the batch.
            dataParamList.Add(new InputDataParameter(P.pParam, domainID, DbType.Int64));

            StringBuilder _queryBuilder = new StringBuilder();
            foreach (RetrieveTypes _rtType in retrTypes)
            {
                switch (_rtType)
                {
                    case RetrieveTypes.IntDomainAddrBooks:
                        _queryBuilder.Append(D.Sql_Addr_Book.Sql_Get_IntAddrBookList_ByDomain);
                        break;
                    case RetrieveTypes.DomainCoverPages:
                        _queryBuilder.Append(D.Sql_Document.Sql_Get_CoverPageList_ByDomain);
                        break;
                    // TrackDictionaries maps to a per-domain query here, unlike
                    // GetGeneralDataSources, where the same type selects a different query driven
                    // by inputID.
                    case RetrieveTypes.TrackDictionaries:
                        _queryBuilder.Append(D.Sql_Track.Sql_Get_ActiveTrackDictList_ByDomainAndSub);
                        break;
                    case RetrieveTypes.Templates:
                        _queryBuilder.Append(D.Sql_Template.Sql_Get_TemplateNameList_ByDomain);
                        break;
                    case RetrieveTypes.DomainDocFolders:
                        _queryBuilder.Append(D.Sql_Folder.Sql_Get_DmnDocFolderList_ByDmn);
                        break;
                    default:
                        _queryBuilder.Append("SELECT NULL AS Expr1;");
                        break;
                }
            }
            //Preform data retrieval
            return GetMultiDataSources(_queryBuilder, dataParamList, retrTypes);
        }

        /// <summary>
        /// This function returns data sources for controls of the specific domain
        /// </summary>
        /// <param name="userID">The ID of the log-in user</param>
        /// <param name="retrType">The specified data source type to be retrieved</param>
        /// <param name="domainID">Domain ID</param>
        /// <returns></returns>
        static public IDictionary GetDomainDataSources(long userID,
                                                       RetrieveTypes retrType,
                                                       long domainID)
        {
            // Rejects unknown users before building the single-type domain query.
            if (GetUser(userID) == null)
                throw new GARTEVIOException((int)ErrorType.DB_NoSuchUser, "Invalid user!");

            //Stock the input parameter
            DataParameterCollection dataParamList = new DataParameterCollection();
            // The domain ID, not the user ID, is the query parameter.
            dataParamList.Add(new InputDataParameter(P.pParam, domainID, DbType.Int64));

            StringBuilder _queryBuilder = new StringBuilder();
            switch (retrType)
            {
                case RetrieveTypes.IntDomainAddrBooks:
                    _queryBuilder.Append(D.Sql_Addr_Book.Sql_Get_IntAddrBookList_ByDomain);
                    break;
                case RetrieveTypes.DomainCoverPages:
                    _queryBuilder.Append(D.Sql_Document.Sql_Get_CoverPageList_ByDomain);
                    break;
                case RetrieveTypes.TrackDictionaries:
                    _queryBuilder.Append(D.Sql_Track.Sql_Get_ActiveTrackDictList_ByDomainAndSub);
                    break;
                case RetrieveTypes.Templates:
                    _queryBuilder.Append(D.Sql_Template.Sql_Get_TemplateNameList_ByDomain);
                    break;
                case RetrieveTypes.DomainDocFolders:
                    _queryBuilder.Append(D.Sql_Folder.Sql_Get_DmnDocFolderList_ByDmn);
                    break;
                default:
                    _queryBuilder.Append("SELECT NULL AS Expr1;");
                    break;
            }
            //Preform data retrieval
            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);

            // Returns one dictionary for the single domain query via DbUtil.RetrieveInDict.
            return DbUtil.RetrieveInDict(_queryBuilder.ToString(),
                                              dataParamList, _ConnStr);
        }

        /// <summary>
        /// This function returns data sources for controls of the selected fax agent
        /// </summary>
        /// <param name="userID">The ID of the log-in user</param>
        /// <param name="retrTypes">List of data source types to be retrieved</param>
        /// <param name="agentID">Agent ID</param>
        /// <returns></returns>
        static public List<IDictionary> GetAgentDataSources(long userID, 
                                                            List<RetrieveTypes> retrTypes,
                                                            int agentID)
        {
            // The user ID is only checked for existence; the queries are scoped by agentID.
            if (GetUser(userID) == null)
                throw new GARTEVIOException((int)ErrorType.DB_NoSuchUser, "Invalid user!");

            //Stock the input parameter
            DataParameterCollection dataParamList = new DataParameterCollection();
            // agentID is bound as Int32 and shared by every statement in the batch.
            dataParamList.Add(new InputDataParameter(P.pParam, agentID, DbType.Int32));

            StringBuilder _queryBuilder = new StringBuilder();
            foreach (RetrieveTypes _rtType in retrTypes)
            {
                switch (_rtType)
                {
                    case RetrieveTypes.PortGroups:
                        _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_ChannelGrpList_ByAgent);
                        break;
                    // Ports and LicensedPorts run the same statement, but in this list overload
                    // GetMultiDataSources builds Ports entries with column 0 as both key and
                    // value, while LicensedPorts uses the normal column-1 key.
                    case RetrieveTypes.Ports:
                    case RetrieveTypes.LicensedPorts:
                        _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_LicChannelList_ByAgent);
                        break;
                    case RetrieveTypes.UnassignedPorts:
                        _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_Unassigned_LicChannelList_ByAgent);
                        break;
                    case RetrieveTypes.UnlicensedPorts:
                        _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_UnlicChannelList_ByAgent);
                        break;
                    default:
                        _queryBuilder.Append("SELECT NULL AS Expr1;");
                        break;
                }
            }
            //Preform data retrieval
            return GetMultiDataSources(_queryBuilder, dataParamList, retrTypes);
        }

        /// <summary>
        /// This function returns data sources for controls of the selected fax agent
        /// </summary>
        /// <param name="userID">The ID of the log-in user</param>
        /// <param name="retrType">The specified data source type to be retrieved</param>
        /// <param name="agentID">Agent ID</param>
        /// <returns></returns>
        static public IDictionary GetAgentDataSources(long userID,
                                                      RetrieveTypes retrType,
                                                      int agentID)
        {
            // Rejects unknown users before building the single-type agent query.
            if (GetUser(userID) == null)
                throw new GARTEVIOException((int)ErrorType.DB_NoSuchUser, "Invalid user!");

            //Stock the input parameter
            DataParameterCollection dataParamList = new DataParameterCollection();
            // The agent ID is the one parameter the selected statement reads.
            dataParamList.Add(new InputDataParameter(P.pParam, agentID, DbType.Int32));

            StringBuilder _queryBuilder = new StringBuilder();
            switch (retrType)
            {
                case RetrieveTypes.PortGroups:
                    _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_ChannelGrpList_ByAgent);
                    break;
                case RetrieveTypes.Ports:
                // Both port types share one statement here; the single-type path goes through
                // DbUtil.RetrieveInDict, so the special Ports shaping in GetMultiDataSources is
                // not applied.
                case RetrieveTypes.LicensedPorts:
                    _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_LicChannelList_ByAgent);
                    break;
                case RetrieveTypes.UnassignedPorts:
                    _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_Unassigned_LicChannelList_ByAgent);
                    break;
                case RetrieveTypes.UnlicensedPorts:
                    _queryBuilder.Append(D.Sql_Fax_Agent.Sql_Get_UnlicChannelList_ByAgent);
                    break;
                default:
                    _queryBuilder.Append("SELECT NULL AS Expr1;");
                    break;
            }
            //Preform data retrieval
            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);

            // Runs the single agent query and returns its rows as one dictionary.
            return DbUtil.RetrieveInDict(_queryBuilder.ToString(),
                                              dataParamList, _ConnStr);
        }

        /// <summary>
        /// This function retrieves multiple datasources at one time and returns
        /// them as a list, one datasource per requested type.
        /// </summary>
        /// <param name="queryBuilder">query string builder</param>
        /// <param name="dataParamList">data parameters</param>
        /// <param name="retrTypes">List of data source types to be retrieved</param>
        /// <returns></returns>
        private static List<IDictionary> GetMultiDataSources(StringBuilder queryBuilder,
                                                             DataParameterCollection dataParamList,
                                                             List<RetrieveTypes> retrTypes)
        {
            // Ends up with exactly one dictionary per entry in retrTypes, in the same order, so
            // callers can index the result by the position of the type they asked for.
            List<IDictionary> _result = new List<IDictionary>();
            
            // Connection string is created here as well, because this helper can be the first code
            // to need it.
            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);

            // One reader covers the whole batch; disposing the DataConnector at the end of the
            // using block releases it even if reading throws.
            using (DataConnector _dataConn =
                    DbUtil.ExecuteReader(queryBuilder.ToString(), 
		                                    dataParamList, _ConnStr))
            {
                // Walks the requested types in the order their statements were appended, which is
                // what ties each result set to its type.
                foreach (RetrieveTypes _type in retrTypes)
                {
                    // ListDictionary enumerates in insertion order, so entries keep the row order
                    // of the query; its Add throws ArgumentException on a duplicate key, which
                    // would abort the whole batch.
                    IDictionary _datasource = new ListDictionary();

                    // Read() consumes every row of the current result set before the code moves on
                    // to the next one.
                    while (_dataConn.DataReader.Read())
                    {
                        // Ports rows use their first column as both key and value, whatever else
                        // the row holds.
                        if (_type == RetrieveTypes.Ports)
                        {
                            // A blank or DBNull first column is skipped, because DBNull.ToString()
                            // returns an empty string.
                            if (!string.IsNullOrWhiteSpace(_dataConn.DataReader.GetValue(0).ToString()))
                            {
                                _datasource.Add(_dataConn.DataReader.GetValue(0),
                                                 _dataConn.DataReader.GetValue(0));
                            }
                        }
                        else
                        {
                            // With one column, that column is both key and value; with two or
                            // more, column 1 is the key, column 0 the value, and further columns
                            // are ignored. Rows whose key text is blank or NULL are dropped.
                            if(!string.IsNullOrWhiteSpace(_dataConn.DataReader.FieldCount == 1 ?
                                                        _dataConn.DataReader.GetValue(0).ToString() :
                                                        _dataConn.DataReader.GetValue(1).ToString()))
                            {
                                // Example: a row (7, "High") adds the entry "High" → 7, while a
                                // one-column row ("High") adds "High" → "High".
                                _datasource.Add(_dataConn.DataReader.FieldCount == 1 ?
                                                    _dataConn.DataReader.GetValue(0) :
                                                    _dataConn.DataReader.GetValue(1),
                                                _dataConn.DataReader.GetValue(0));
                            }
                        }
                    }
                    // The dictionary is added even when empty, and the reader then moves to the
                    // next result set so the next type reads its own rows.
                    _result.Add(_datasource);
                    //Shift to next result..
                    _dataConn.DataReader.NextResult();
                }
            }
            return _result;
        }
        
        /// <summary>
        /// This function is for ClientAdmin to retrieve the xml tree data
        /// </summary>
        /// <param name="xmlType">The type of xml this function retrieves</param>
        /// <param name="id">The id of the xml item (message id or
        ///  object id) this function retrieves data for</param>
        /// <returns></returns>
        public static List<BRIRONIX.BL.Object.TreeViewData> GetTvDataList(XmlTypes xmlType, long id)
        {
            //result object
            List<BRIRONIX.BL.Object.TreeViewData> _result = new List<BRIRONIX.BL.Object.TreeViewData>();
            // An xmlType not listed below leaves the query text empty; that empty text is still
            // passed to the query call.
            string _sql = string.Empty;
            // Each tree type selects one stored query; all of them read the same single id
            // parameter bound below.
            switch (xmlType)
            {
                case XmlTypes.DomainList:
                    //Retreive Domain List
                    _sql = Sql_Domain.Sql_Get_ChildDomainList_ByID;
                    break;
                case XmlTypes.MessageFolders:
                    //Retrieve Private Folder List
                    _sql = Sql_Folder.Sql_Get_PFolderList_ByUser;
                    break;
                case XmlTypes.AddressBook:
                    //Retrieve AddressBook List
                    _sql = Sql_Addr_Book.Sql_Get_AddrBookList_ByUser;
                    break;
                case XmlTypes.DocumentFolders:
                    //Retrieve Document Folder List
                    _sql = Sql_Folder.Sql_Get_DocFolderList_ByUser;
                    break;
                case XmlTypes.Message:
                    //Retrieve Message list
                    _sql = Sql_Message.Sql_Get_XsactList_ByMsg;
                    break;
            }

            DataParameterCollection _dataParamList = new DataParameterCollection();
            // The id is always bound as Int64, whether it is a message ID or an object ID.
            _dataParamList.Add(new InputDataParameter(P.pParam, id,
                                                     System.Data.DbType.Int64));

            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);

            //Prepare data mapper for transaction type..
            try
            {
                // Only message trees need an explicit mapper; the other queries are read with the
                // overload that takes no mapper.
                if (xmlType == XmlTypes.Message)
                {
                    Mapper _mapper = new Mapper();
                    // Each "X=Y" entry pairs a TreeViewData field with a result column, for
                    // example Name with xTransactTitle and ParentID with xMessageID.
                    _mapper.Add(new string[] { "Name=xTransactTitle", "ID=xMsgTransactID",
                                                "ParentID=xMessageID",
                                                "AdditionalInfo=AdditionalInfo"});
                    _result = DbUtil.RetrieveObjectList<BRIRONIX.BL.Object.TreeViewData>(
                                                        _sql, _dataParamList,
                                                        _mapper,
                                                        true, _ConnStr);
                }
                else
                {
                    // Non-message queries go through the overload without a mapper.
                    _result = DbUtil.RetrieveObjectList<BRIRONIX.BL.Object.TreeViewData>(
                                                        _sql, _dataParamList,
                                                        true, _ConnStr);
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged against the data layer and not rethrown; the caller then
                // receives the empty list created at the top.
                LoggerManager.LogError(_ConnStr, e, ErrorGroup.DataLayer,
                                        ErrorLevel.Error);
            }
            // Callers cannot tell a failed query from an empty tree, since both give an empty
            // list.
            return _result;
        }

        /// <summary>
        /// This function is for ClientAdmin to retrieve the settings for a sync provider
        /// function in the page of Sync clientadmin
        /// </summary>
        /// <param name="providerType">The provider type that the sync properties is about</param>
        /// <returns></returns>
        public static BRIRONIX.Entity.Cfg.SyncProvider GetSyncProvider(string providerType)
        {
            // Stays null when the query throws, so callers must treat null as "no provider
            // settings".
            BRIRONIX.Entity.Cfg.SyncProvider _result = null;

            try
            {
                if(_ConnStr == null)
                    _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);
                
                DataParameterCollection _dataParamList = new DataParameterCollection();
                // The provider type is bound as a 20-character string.
                _dataParamList.Add(new InputDataParameter(BRIRONIX.DL.Lib.Query.Sql_Parameter.pParam,
                                                            providerType, DbType.String, 20));

                // Reads one SyncProvider object from the provider-specific query using the shared
                // connection string.
                _result = BRIRONIX.DL.DC.DbUtil.RetrieveObject<BRIRONIX.Entity.Cfg.SyncProvider>(
                                        BRIRONIX.DL.Lib.Query.Sql_Data_Retrieval.Sql_Get_SyncProv_List_ByProv,
                                        _dataParamList, _ConnStr);
            }
            catch (System.Exception _e)
            {
                // Errors are logged and swallowed, leaving the null result for the caller.
                LoggerManager.LogError(_ConnStr, _e, ErrorGroup.DataLayer,
                                        ErrorLevel.Error);
            }
            return _result;
        }

        /// <summary>
        /// This function is for ClientAdmin to retrieve the settings for syncmap list
        /// function
        /// </summary>
        /// <param name="providerType">The provider type that the sync properties is about</param>
        /// <returns></returns>
        public static List<BRIRONIX.Entity.Cfg.SyncMap> GetSyncMapList(string providerType)
        {
            // Starts as an empty list so a failed query still returns a non-null list.
            List<BRIRONIX.Entity.Cfg.SyncMap> _result = new List<BRIRONIX.Entity.Cfg.SyncMap>();

            try
            {
                if(_ConnStr == null)
                    _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);

                DataParameterCollection _dataParamList = new DataParameterCollection();
                // The same 20-character string parameter as GetSyncProvider, applied to the sync
                // map query.
                _dataParamList.Add(new InputDataParameter(BRIRONIX.DL.Lib.Query.Sql_Parameter.pParam,
                                                            providerType, DbType.String, 20));

                // Every mapping row for the provider is read into a SyncMap list.
                _result = BRIRONIX.DL.DC.DbUtil.RetrieveObjectList<BRIRONIX.Entity.Cfg.SyncMap>(
                                        BRIRONIX.DL.Lib.Query.Sql_Data_Retrieval.Sql_Get_SyncMap_List_ByProv,
                                        _dataParamList, _ConnStr);
            }
            catch (System.Exception _e)
            {
                LoggerManager.LogError(_ConnStr, _e, ErrorGroup.DataLayer,
                                        ErrorLevel.Error);
            }
            // The list is empty after a failure, because the exception is logged and not rethrown.
            return _result;
        }

        /// <summary>
        /// This function retrieves a list of folder names based on user ID
        /// and type.
        /// </summary>
        /// <param name="userID">user ID</param>
        /// <param name="type">folder type</param>
        /// <returns></returns>
        public static List<string> GetFolderNameList(long userID, int type)
        {
            // Stays empty when the type is unknown or the query fails.
            List<string> _result = new List<string>();

            try
            {
                DataParameterCollection _dataParams = new DataParameterCollection();
                _dataParams.Add(new InputDataParameter(P.pParam, userID, DbType.Int64));

                string _query = string.Empty;
                // Type codes 1, 2 and 3 select the personal-folder, address-book and
                // document-folder queries; any other value leaves the query empty.
                switch(type)
                {
                    case 1: //Personal folder list
                        _query = Sql_Folder.Sql_Get_PFolderList_ByUser;
                        break;
                    case 2: //Addressbook list
                        _query = Sql_Addr_Book.Sql_Get_AddrBookList_ByUser;
                        break;
                    case 3: //Document folder list
                        _query = Sql_Folder.Sql_Get_DocFolderList_ByUser;
                        break;
                }

                if(_ConnStr == null)
                    _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);

                // An unmatched type code never reaches the database and simply returns the empty
                // list.
                if (!string.IsNullOrWhiteSpace(_query))
                {
                    using (DataConnector _dataConn =
                            DbUtil.ExecuteReader(_query, _dataParams, _ConnStr))
                    {
                        while (_dataConn.DataReader.Read())
                        {
                            // Every query used here must return an xName column. Values are
                            // trimmed, and a NULL name becomes an empty string that is still
                            // added, unlike GetMultiDataSources, which skips blank keys.
                            _result.Add(_dataConn.DataReader["xName"].ToString().Trim());
                        }
                    }
                }
            }
            catch (System.Exception _e)
            {
                // Errors are logged and swallowed; any names read before the failure stay in the
                // returned list.
                LoggerManager.LogError(_ConnStr, _e, ErrorGroup.DataLayer,
                                        ErrorLevel.Error);
            }
            return _result;
        }

        /// <summary>
        /// This function retrieves messaging error info by its name
        /// </summary>
        /// <param name="errorID">messaging error name</param>
        /// <returns></returns>
        public static BRIRONIX.Entity.Msg.MsgErrorInfo GetMsgErrorInfo(string errorID)
        {
            // Null on failure, and also whatever RetrieveObject returns when no row matches.
            BRIRONIX.Entity.Msg.MsgErrorInfo _result = null;

            try
            {
                if(_ConnStr == null)
                    _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);
                
                DataParameterCollection _dataParamList = new DataParameterCollection();
                // The error name is bound as a string of up to 150 characters.
                _dataParamList.Add(new InputDataParameter(BRIRONIX.DL.Lib.Query.Sql_Parameter.pParam,
                                                            errorID, DbType.String, 150));

                // Reads a single MsgErrorInfo by name through the agent-result query.
                _result = BRIRONIX.DL.DC.DbUtil.RetrieveObject<BRIRONIX.Entity.Msg.MsgErrorInfo>(
                                        BRIRONIX.DL.Lib.Query.Sql_Data_Retrieval.Sql_Get_AgentResult_ByName,
                                        _dataParamList, _ConnStr);
            }
            catch (System.Exception _e)
            {
                LoggerManager.LogError(_ConnStr, _e, ErrorGroup.DataLayer,
                                        ErrorLevel.Error);
            }
            // The exception was logged above, so callers only see a null result.
            return _result;
        }


        /// <summary>
        /// This function retrieves the value of printer's AllowBannerPage by printer ID
        /// </summary>
        /// <param name="printerID">printer ID</param>
        /// <returns></returns>
        public static bool GetPrinterAllowBannerPage(int printerID)
        {
            // Unlike most lookups here there is no try/catch, so any exception from the provider
            // or from reading the printer reaches the caller.
            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);
            
            var _ds = ProviderBL.CreateCfgRetrProvider(_ConnStr);

            // A new configuration provider is built for each call, and only the AllowBannerPage
            // flag of the returned printer is used.
            return _ds.GetPrinterByID(printerID).AllowBannerPage;
        }

        /// <summary>
        /// This function retrieves Fax Agent information in a data table
        /// </summary>
        /// <param name="agentID">Agent ID</param>
        /// <returns></returns>
        public static DataTable GetFaxAgentInfo(string agentID)
        {
            // Inline SQL with its own named parameter, not one of the stored query constants used
            // elsewhere.
            string _sql = "select * from fxtb_Agents where xAgentId=@xAgentID;";

            DataParameterCollection _dataParams = new DataParameterCollection();
            // agentID arrives as a string and is converted before any database work: a null string
            // becomes 0, non-numeric text throws FormatException, and values outside the Int32
            // range throw OverflowException, all without a catch here.
            _dataParams.Add(new InputDataParameter("@xAgentID", Convert.ToInt32(agentID),
                                                System.Data.DbType.Int32));

            if(_ConnStr == null)
                _ConnStr = new BRIRONIX.DL.DC.DbConnectionString(true);

            // Returns every column of the matching agent rows as a DataTable; nothing is caught,
            // so database errors propagate.
            return DbUtil.RetrieveDt(_sql, _dataParams, _ConnStr);
        }

        /// <summary>
        /// This function retrieves Page Count information
        /// </summary>
        /// <returns></returns>
        public static BRIRONIX.Entity.Uti.PageCount GetPageCount(long userID)
        {
            // Null when the query fails or yields no object.
            BRIRONIX.Entity.Uti.PageCount _result = null;

            try
            {
                DataParameterCollection _dataParams = new DataParameterCollection();
                // The user ID is the first of three parameters the page-count query reads.
                _dataParams.Add(new InputDataParameter(Sql_Parameter.pParam, userID, 
                                                        System.Data.DbType.Int64));
                // The window start is 30 days before the current UTC time. ToShortDateString drops
                // the time of day and formats with the current culture, and the resulting text is
                // passed in a DateTime-typed parameter.
                _dataParams.Add(new InputDataParameter(Sql_Parameter.pParam1,
                                                        DateTime.UtcNow.AddDays(-30).ToShortDateString(),
                                                        System.Data.DbType.DateTime));
                // The window end is today's UTC date, also with the time of day dropped.
                _dataParams.Add(new InputDataParameter(Sql_Parameter.pParam2,
                                                        DateTime.UtcNow.ToShortDateString(),
                                                        System.Data.DbType.DateTime));

                // This method uses _ConnStr as it stands and does not create it, unlike the other
                // lookups in the class.
                _result = BRIRONIX.DL.DC.DbUtil.RetrieveObject<BRIRONIX.Entity.Uti.PageCount>(
                    Sql_Data_Retrieval.Sql_Get_PageCount, _dataParams, _ConnStr);
            }
            catch (System.Exception _e)
            {
                // Any failure, including in the parameter setup above, is logged and leaves the
                // null result.
                LoggerManager.LogError(_ConnStr, _e, ErrorGroup.DataLayer,
                                        ErrorLevel.Error);
            }
            return _result;
        }

        /// <summary>
        /// This function encrypts the DB password string.
        /// </summary>
        /// <param name="pwd">DB password in string format</param>
        /// <returns></returns>
        public static string EncryptDbPwd(string pwd)
        {
            // Encryption is delegated entirely to DbUtil.EncryptPassword; this method neither
            // touches the database nor uses _ConnStr.
            return DbUtil.EncryptPassword(pwd);
        }
    }
}
