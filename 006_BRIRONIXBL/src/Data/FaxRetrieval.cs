/*
 * Reads fax-routing configuration and runtime data from SQL Server: inbound and outbound routes,
 * route attempts, agents, channels and channel groups, load-balance picks, license data, dialing
 * rules and agent groups. Each method builds a new parameter collection, runs one named query,
 * function or stored procedure through DbUtil (or Dapper in one case), and returns the rows as a
 * DataTable, entity, entity list or collection. The connection settings passed to the constructor
 * are the only shared state, so methods keep no results between calls and can be called in any
 * order. Every failure is logged under the error group for its area and then rethrown to the
 * caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using DBUtil = BRIRONIX.DL.DC.DbUtil;
using InDataParameter = BRIRONIX.DL.DC.InputDataParameter;
using OutDataParameter = BRIRONIX.DL.DC.OutputDataParameter;
using RetDataParameter = BRIRONIX.DL.DC.ReturnValueDataParameter;
using SparamCollection = BRIRONIX.DL.DC.DataParameterCollection;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib;
using BRIRONIX.DL.Lib.Function;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Sdk;
using BRIRONIX.Log;

namespace BRIRONIX.BL.Data
{
    public class FaxRetrieval : IF.Data.IFaxRetrieval
    {
        /// <summary>
        /// Connection settings used by every call; besides the connection string, the Dapper path
        /// also reads its CommandTimeOut. It is set once in the constructor and never changed
        /// afterwards.
        /// </summary>
        private DbConnectionString _ConnStr;

        /// <summary>
        /// Keeps the given reference without checking it, so a null argument only surfaces as an
        /// exception on the first query.
        /// </summary>
        public FaxRetrieval(DbConnectionString connStr)
        {
            this._ConnStr = connStr;
        }


        /// <summary>
        /// Maps one inbound route by ID. The null starting value is never returned by itself: a
        /// successful call overwrites it with whatever RetrieveObject yields, and a failed one
        /// rethrows instead of returning.
        /// </summary>
        public IBRoute GetInboundRouteByID(Int32 routeID)
        {
            IBRoute route = null;
            try
            {
                // A fresh collection per call means no parameter state leaks between calls or
                // threads sharing this instance.
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, routeID, DbType.Int32));
                route = DBUtil.RetrieveObject<IBRoute>(Sql_Route_Rule.Sql_Get_IBRoute_ByID, spQuery, this._ConnStr);
            }
            catch (System.Exception ex)
            {
                // The pattern used throughout: log with the connection settings and the area's
                // error group, then rethrow, so callers still see the failure and never get the
                // empty default value.
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }
            return route;
        }


        /// <summary>
        /// Runs the same query text as GetIBRouteRuleList but returns untyped rows; a change to
        /// that query affects both methods.
        /// </summary>
        public DataTable GetInboundRouteList()
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                dt = DBUtil.RetrieveDt(Sql_Route_Rule.Sql_Get_AllIBRouteList, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Filtered counterpart of GetInboundRouteList; the filter string is sent as a
        /// 256-character string parameter, and the matching logic lives in the query text, not
        /// here.
        /// </summary>
        public DataTable FilterInboundRouteList(String filter)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, filter, DbType.String, 256));
                dt = DBUtil.RetrieveDt(Sql_Route_Rule.Sql_Filter_IBRouteList, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Looks up a single inbound route by a string key, bound as a 256-character parameter
        /// under the same name the ID lookup uses.
        /// </summary>
        public IBRoute GetInboundRouteBySyncObj(String syncObjID)
        {
            IBRoute route = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, syncObjID, DbType.String, 256));
                route = DBUtil.RetrieveObject<IBRoute>(Sql_Route_Rule.Sql_Get_IBRoute_BySyncObj, spQuery, this._ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }
            return route;
        }

        /// <summary>
        /// The flag and the query are both chosen from allowLoopback: true sends 1 to
        /// Sql_Get_IBRouteList, false sends 2 to Sql_Get_IBRouteList_2. GetInboundRouteObjList
        /// repeats this mapping, so the two must be changed together.
        /// </summary>
        public DataTable GetInboundRouteList(Boolean allowLoopback)
        {
            DataTable dt = new DataTable();
            try
            {
                Int32 loopbackFlag = 2;
                if (allowLoopback) { loopbackFlag = 1; }

                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, loopbackFlag, DbType.Int32));
                // Query choice and flag value must stay paired; sending flag 1 with the _2 query,
                // or the reverse, would bind a value the query text was not written for.
                dt = DBUtil.RetrieveDt(allowLoopback ? Sql_Route_Rule.Sql_Get_IBRouteList : Sql_Route_Rule.Sql_Get_IBRouteList_2, spQuery, this._ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// This method uses Dapper directly rather than DBUtil. The anonymous member name xParam
        /// must match the parameter name inside the two _DP query texts, or Dapper will not bind
        /// it.
        /// </summary>
        public List<IBRoute> GetInboundRouteObjList(Boolean allowLoopback)
        {
            // Same flag mapping as the DataTable overload (true gives 1, false gives 2), but the
            // rows map straight to IBRoute through Dapper instead of DbUtil.
            List<IBRoute> objects = new List<IBRoute>();
            try
            {
                Int32 loopbackFlag = 2;
                if (allowLoopback) { loopbackFlag = 1; }

                // A new SqlConnection per call; Dapper opens a closed connection itself for the
                // query and closes it again, so no explicit Open is needed.
                using (IDbConnection conn = new SqlConnection(this._ConnStr.ConnectionString))
                {
                    // Query is buffered by default, so every row is read before the connection
                    // closes; AsList then returns that list without copying it.
                    objects = conn.Query<IBRoute>(allowLoopback ? Sql_Route_Rule.Sql_Get_IBRouteList_DP : Sql_Route_Rule.Sql_Get_IBRouteList_2_DP, new { xParam = loopbackFlag }, commandTimeout: _ConnStr.CommandTimeOut, commandType: CommandType.Text).AsList<IBRoute>();

                    conn.Close();
                    conn.Dispose();
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }

            return objects;
        }

        /// <summary>
        /// Shares Sql_Get_AllIBRouteList with GetInboundRouteList(), mapping each row to
        /// IBRouteRule instead of a DataRow.
        /// </summary>
        public List<IBRouteRule> GetIBRouteRuleList()
        {
            List<IBRouteRule> rules = new List<IBRouteRule>();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                rules = DBUtil.RetrieveObjectList<IBRouteRule>(Sql_Route_Rule.Sql_Get_AllIBRouteList, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }
            return rules;
        }


        /// <summary>
        /// Typed twin of FilterInboundRouteList: same query and same 256-character filter
        /// parameter, but the result is a list of IBRouteRule.
        /// </summary>
        public List<IBRouteRule> FilterIBRouteRuleList(string filter)
        {
            List<IBRouteRule> rules = new List<IBRouteRule>();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, filter, DbType.String, 256));
                rules = DBUtil.RetrieveObjectList<IBRouteRule>(Sql_Route_Rule.Sql_Filter_IBRouteList, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }
            return rules;
        }

        /// <summary>
        /// Builds a small lookup from the route-type query, using the second column of each row as
        /// the key and the first as the value. For example, a row whose column 0 holds "A" and
        /// column 1 holds 5 becomes the entry 5 → "A".
        /// </summary>
        public IDictionary GetIBRouteTypeList()
        {
            // ListDictionary searches linearly, which suits the short lists this lookup is meant
            // to hold.
            IDictionary typeList = new System.Collections.Specialized.ListDictionary();

            try
            {
                SparamCollection spQuery = new SparamCollection();

                // This query comes from Sql_Data_Retrieval, not Sql_Route_Rule like the other
                // route methods; the using block disposes the reader even when Add throws.
                using (DataConnector conn = DBUtil.ExecuteReader(Sql_Data_Retrieval.Sql_Get_IBRouteType_List, spQuery, _ConnStr))
                {
                    while (conn.DataReader.Read())
                    {
                        // ListDictionary.Add throws ArgumentException on a repeated key, so two
                        // rows with the same column-1 value abort the whole read; the exception is
                        // logged and rethrown and the caller gets no partial dictionary.
                        typeList.Add(conn.DataReader.GetValue(1), conn.DataReader.GetValue(0));
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }

            return typeList;
        }

        /// <summary>
        /// Domain-scoped inbound route list; the domain ID is sent as a 64-bit integer.
        /// </summary>
        public DataTable GetInboundRouteListByDomain(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                dt = DBUtil.RetrieveDt(Sql_Route_Rule.Sql_Get_IBRouteList_ByDomain, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// The filter goes to pParam and the domain to pParam1, which is the reverse of the
        /// argument order; which placeholder means what is fixed by the query text, so keep these
        /// bindings as they are.
        /// </summary>
        public DataTable FilterInboundRouteListByDomain(Int64 domainID,String filter)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, filter, DbType.String, 256));
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam1, domainID, DbType.Int64));
                dt = DBUtil.RetrieveDt(Sql_Route_Rule.Sql_Filter_IBRouteList_ByDomain, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Asks a database function whether the given route clashes with an existing one, sending
        /// the route's ID and its RouteByString (up to 4000 characters). A null route throws at the
        /// first Add, before any database call, and is logged and rethrown like any other failure.
        /// </summary>
        public Boolean IsIBRouteDuplicate(IBRoute route)
        {
            Boolean result = false;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(FN_fxfn_IB_Route_Duplicate.pRouteID, route.IBRouteID, DbType.Int32));
                spQuery.Add(new InDataParameter(FN_fxfn_IB_Route_Duplicate.pRouteByString, route.RouteByString, DbType.String, 4000));
                // The return-value parameter starts with no value; ExecuteFunction fills it, and
                // it is read back by name once the call finishes.
                spQuery.Add(new RetDataParameter(FN_fxfn_IB_Route_Duplicate.pReturnVal, null, DbType.Boolean));

                DBUtil.ExecuteFunction(FN_fxfn_IB_Route_Duplicate.FN_Name, spQuery, _ConnStr);

                result = Convert.ToBoolean(spQuery[FN_fxfn_IB_Route_Duplicate.pReturnVal].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.RouteRule, ErrorLevel.Error);

                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Outbound lookups from here on log under OutboundRouteRule instead of RouteRule.
        /// </summary>
        public OBRoute GetOutboundRouteByID(int routeID)
        {
            OBRoute route = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, routeID, DbType.Int32));
                route = DBUtil.RetrieveObject<OBRoute>(Sql_Route_Rule.Sql_Get_OBRoute_ByID, spQuery, this._ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.OutboundRouteRule, ErrorLevel.Error);

                throw ex;
            }
            return route;
        }

        /// <summary>
        /// Unfiltered outbound route list as untyped rows; there are no parameters to bind.
        /// </summary>
        public DataTable GetOutboundRouteList()
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                dt = DBUtil.RetrieveDt(Sql_Route_Rule.Sql_Get_AllOBRouteList, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OutboundRouteRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// The filter is bound the same way as for the inbound filter methods, as a 256-character
        /// string under pParam.
        /// </summary>
        public DataTable FilterOutboundRouteList(String filter)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, filter, DbType.String, 256));
                dt = DBUtil.RetrieveDt(Sql_Route_Rule.Sql_Filter_OBRouteList, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OutboundRouteRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Typed list of outbound routes from the active-routes query; what counts as active is
        /// decided by the query text.
        /// </summary>
        public List<OBRoute> GetActiveOutboundRouteList()
        {
            List<OBRoute> objects = new List<OBRoute>();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                objects = DBUtil.RetrieveObjectList<OBRoute>(Sql_Route_Rule.Sql_Get_Active_OBRouteList, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OutboundRouteRule, ErrorLevel.Error);

                throw ex;
            }
            return objects;
        }

        /// <summary>
        /// Calls a stored procedure that reports, through four output parameters, where an address
        /// is already in use: server IP, agent, module and port. The result is null when the
        /// procedure leaves the agent output empty. For example, outputs AgentID 7, ModuleNo "b"
        /// and PortNo 2 give a RouteResult with AgentID 7, BoardID "b" and PortNo 2.
        /// </summary>
        public RouteResult GetDuplicateFaxAddress(String faxCleansedAddr, Int64 xmitID)
        {
            RouteResult route = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(SP_fxsp_Duplicate_FaxAddr.pFaxCleansedAddr, faxCleansedAddr, DbType.String, 50));
                spQuery.Add(new InDataParameter(SP_fxsp_Duplicate_FaxAddr.pMsgTransmitID, xmitID, DbType.Int64));
                // Output sizes (25 and 125 characters) cap how much of the server IP and module
                // text comes back.
                spQuery.Add(new OutDataParameter(SP_fxsp_Duplicate_FaxAddr.pServerIP, null, DbType.String, 25));
                spQuery.Add(new OutDataParameter(SP_fxsp_Duplicate_FaxAddr.pAgentID, null, DbType.Int32));
                spQuery.Add(new OutDataParameter(SP_fxsp_Duplicate_FaxAddr.pModuleNo, null, DbType.String, 125));
                spQuery.Add(new OutDataParameter(SP_fxsp_Duplicate_FaxAddr.pPortNo, null, DbType.Int32));

                DBUtil.ExecuteSP(SP_fxsp_Duplicate_FaxAddr.SP_Name, spQuery, _ConnStr);

                // A database NULL comes back as DBNull, whose ToString() is empty, so an unset
                // agent ends here with a null result rather than a parse error. Only the agent
                // output is checked.
                if (!string.IsNullOrWhiteSpace(spQuery[SP_fxsp_Duplicate_FaxAddr.pAgentID].Value.ToString()))
                {
                    route = new RouteResult();
                    route.AgentID = Convert.ToInt32(spQuery[SP_fxsp_Duplicate_FaxAddr.pAgentID].Value.ToString());
                    route.ServerIP = spQuery[SP_fxsp_Duplicate_FaxAddr.pServerIP].Value.ToString();
                    // The module-number output is stored in BoardID.
                    route.BoardID = spQuery[SP_fxsp_Duplicate_FaxAddr.pModuleNo].Value.ToString();
                    // If the port output is NULL while the agent is set, Convert.ToInt32 receives
                    // an empty string and throws FormatException, which is logged and rethrown.
                    route.PortNo = Convert.ToInt32(spQuery[SP_fxsp_Duplicate_FaxAddr.pPortNo].Value.ToString());
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OutboundRouteRule, ErrorLevel.Error);

                throw ex;
            }
            return route;
        }

        /// <summary>
        /// Returns the attempt rows for one outbound route; failures are logged under
        /// OBRouteAttempt, like the other attempt methods.
        /// </summary>
        public DataTable GetOutbountRouteAttemptList(Int32 routeID)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, routeID, DbType.Int32));
                dt = DBUtil.RetrieveDt(Sql_Route_Rule.Sql_Get_OBRoute_AttemptList, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OBRouteAttempt, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Single attempt by its own ID, through a plain query rather than the stored procedure
        /// used by GetOutboundRouteAttemptByXsact.
        /// </summary>
        public OBRouteAttempt GetOutboundRouteAttemptByID(Int32 attemptID)
        {
            OBRouteAttempt attempt = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, attemptID, DbType.Int32));
                attempt = DBUtil.RetrieveObject<OBRouteAttempt>(Sql_Route_Rule.Sql_Get_OBRoute_Attempt_ByID, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OBRouteAttempt, ErrorLevel.Error);

                throw ex;
            }
            return attempt;
        }

        /// <summary>
        /// Looks up the attempt for one transaction on one route through a stored procedure; both
        /// IDs are required inputs.
        /// </summary>
        public OBRouteAttempt GetOutboundRouteAttemptByXsact(Int64 xsactID, Int32 routeID)
        {
            OBRouteAttempt attempt = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(SP_fxsp_OBRR_Attempt_get.pMsgTransactID, xsactID, DbType.Int64));
                spQuery.Add(new InDataParameter(SP_fxsp_OBRR_Attempt_get.pOBRouteID, routeID, DbType.Int32));
                attempt = DBUtil.RetrieveObjectBySP<OBRouteAttempt>(SP_fxsp_OBRR_Attempt_get.SP_Name, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OBRouteAttempt, ErrorLevel.Error);

                throw ex;
            }
            return attempt;
        }

        /// <summary>
        /// Reduces the count query to a yes/no answer. Only the first column of the first row is
        /// read: a count of 3 gives true, 0 gives false, and no row at all also gives false.
        /// </summary>
        public Boolean HasOBRouteAttemptCount(Int32 routeID)
        {
            Boolean result = false;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, routeID, DbType.Int32));

                using (DataConnector conn = DBUtil.ExecuteReader(Sql_Route_Rule.Sql_Count_Active_OBRoute_Attempt_ByOBRoute, spQuery, _ConnStr))
                {
                    if (conn.DataReader.Read())
                    {
                        // GetInt32 expects the count column to be a 32-bit integer.
                        result = conn.DataReader.GetInt32(0) > 0 ? true : false;
                    }
                }
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OBRouteAttempt, ErrorLevel.Error);

                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Single agent by ID; failures are logged under the FaxAgent group.
        /// </summary>
        public FaxAgent GetAgentByID(Int32 agentID)
        {
            FaxAgent agent = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                agent = DBUtil.RetrieveObject<FaxAgent>(Sql_Fax_Agent.Sql_Get_FaxAgent_ByID, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxAgent, ErrorLevel.Error);

                throw ex;
            }
            return agent;
        }

        /// <summary>
        /// Agent-level dialing rule. The three-argument overload further down narrows the lookup to
        /// a board and port with a different query and logs under a different error group.
        /// </summary>
        public DialingRule GetDialingRule(Int32 agentID)
        {
            DialingRule rule = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                rule = DBUtil.RetrieveObject<DialingRule>(Sql_Fax_Agent.Sql_Get_DialingRule_ByAgent, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxAgent, ErrorLevel.Error);

                throw ex;
            }
            return rule;
        }

        /// <summary>
        /// Status rows for the agent list; no parameters are bound.
        /// </summary>
        public DataTable GetAgentStatusDt()
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                dt = DBUtil.RetrieveDt(Sql_Fax_Agent.Sql_Get_FaxAgentList_Status, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxAgent, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Channel lookups log under FaxChannel.
        /// </summary>
        public FaxChannel GetChannelByID(Int32 channelID)
        {
            FaxChannel channel = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, channelID, DbType.Int32));
                channel = DBUtil.RetrieveObject<FaxChannel>(Sql_Fax_Agent.Sql_Get_Channel_ByID, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxChannel, ErrorLevel.Error);

                throw ex;
            }
            return channel;
        }

        /// <summary>
        /// Channel configuration for an agent and module; the module is bound as a 125-character
        /// string under pParam1, after the agent under pParam.
        /// </summary>
        public FaxChannel GetChannelConfig(Int32 agentID,String module)
        {
            FaxChannel channel = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam1, module, DbType.String, 125));
                channel = DBUtil.RetrieveObject<FaxChannel>(Sql_Fax_Agent.Sql_Get_ChannelConfig, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxChannel, ErrorLevel.Error);

                throw ex;
            }
            return channel;
        }

        /// <summary>
        /// Shares Sql_Get_ChannelList_ByAgent with GetChannelDtByAgent, one mapping to FaxChannel
        /// objects and the other to raw rows.
        /// </summary>
        public List<FaxChannel> GetChannelListByAgent(Int32 agentID)
        {
            List<FaxChannel> channelList = new List<FaxChannel>();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                channelList = DBUtil.RetrieveObjectList<FaxChannel>(Sql_Fax_Agent.Sql_Get_ChannelList_ByAgent, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxChannel, ErrorLevel.Error);

                throw ex;
            }
            return channelList;
        }

        /// <summary>
        /// Raw-row form of GetChannelListByAgent, with the same query and parameter.
        /// </summary>
        public DataTable GetChannelDtByAgent(Int32 agentID)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                dt = DBUtil.RetrieveDt(Sql_Fax_Agent.Sql_Get_ChannelList_ByAgent, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxChannel, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Channel groups for an agent, logged under ChannelGrp.
        /// </summary>
        public DataTable GetChannelGrpDtByAgent(Int32 agentID)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                dt = DBUtil.RetrieveDt(Sql_Fax_Agent.Sql_Get_ChannelGrpList_ByAgent, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.ChannelGrp, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns the channel chosen by the load-balance query for a channel group, as one
        /// RouteResult; the selection logic is in the query text, not here.
        /// </summary>
        public RouteResult GetLoadBalanceByChannelGrp(Int32 channelGrpID)
        {
            RouteResult objRes = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, channelGrpID, DbType.Int32));
                objRes = DBUtil.RetrieveObject<RouteResult>(Sql_Fax_Agent.Sql_Get_ChannelGrp_LoadBalance, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.ChannelGrp, ErrorLevel.Error);

                throw ex;
            }
            return objRes;
        }

        /// <summary>
        /// Same kind of load-balance pick as GetLoadBalanceByChannelGrp but scoped to an agent, and
        /// logged under FaxChannel instead of ChannelGrp.
        /// </summary>
        public RouteResult GetLoadBalanceByAgent(Int32 agentID)
        {
            RouteResult objRes = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                objRes = DBUtil.RetrieveObject<RouteResult>(Sql_Fax_Agent.Sql_Get_Channel_LoadBalance, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxChannel, ErrorLevel.Error);

                throw ex;
            }
            return objRes;
        }

        /// <summary>
        /// Preset routing for a transaction, with the transaction ID bound as a 64-bit integer;
        /// failures go to the outbound transaction-log error group.
        /// </summary>
        public RouteResult GetPresetAgentByXsact(Int64 xsactID)
        {
            RouteResult resultObj = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, xsactID, DbType.Int64));
                resultObj = DBUtil.RetrieveObject<RouteResult>(Sql_Fax_Agent.Sql_Get_PresetAgent_ByXsact, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.XsactLog_Outbound, ErrorLevel.Error);
                throw ex;
            }
            return resultObj;
        }

        /// <summary>
        /// Reads only the first column of the first row as a string; when the query returns no row
        /// the method returns String.Empty instead of null.
        /// </summary>
        public string GetLicCodeByAgent(Int32 agentID)
        {
            String licCode = String.Empty;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));

                using (DataConnector conn = DBUtil.ExecuteReader(Sql_Fax_Agent.Sql_Get_LicCode_ByAgent, spQuery, _ConnStr))
                {
                    if (conn.DataReader.Read())
                    {
                        licCode = conn.DataReader.GetString(0);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.LicCode, ErrorLevel.Error);

                throw ex;
            }
            return licCode;
        }

        /// <summary>
        /// Channel list from the license-specific query for an agent; failures are logged under
        /// LicCode.
        /// </summary>
        public List<FaxChannel> GetLicChannelList(Int32 agentID)
        {
            List<FaxChannel> channelList = new List<FaxChannel>();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                channelList = DBUtil.RetrieveObjectList<FaxChannel>(Sql_Fax_Agent.Sql_Get_LicChannelList_ByAgent, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.LicCode, ErrorLevel.Error);

                throw ex;
            }
            return channelList;
        }

        /// <summary>
        /// Domain custom dialing rules as typed objects; GetCustomDRDtByDomain runs the same query
        /// and returns raw rows.
        /// </summary>
        public List<DomainCustomRule> GetCustomDRListByDomain(Int64 domainID)
        {
            List<DomainCustomRule> objects = new List<DomainCustomRule>();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                objects =  DBUtil.RetrieveObjectList<DomainCustomRule>(Sql_Dialing_Rule.Sql_Get_CustomDRList_ByDomain, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainCustomRule, ErrorLevel.Error);
                throw ex;
            }
            return objects;
        }

        /// <summary>
        /// Same query as GetCustomDRListByDomain; the active-rule variant further down uses a
        /// stored procedure instead.
        /// </summary>
        public DataTable GetCustomDRDtByDomain(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                dt = DBUtil.RetrieveDt(Sql_Dialing_Rule.Sql_Get_CustomDRList_ByDomain, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainCustomRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Agent-level counterpart of the domain custom-rule list, still logged under the
        /// DomainCustomRule group.
        /// </summary>
        public List<AgentCustomRule> GetCustomDRListByAgent(Int32 agentID)
        {
            List<AgentCustomRule> objects = new List<AgentCustomRule>();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                objects = DBUtil.RetrieveObjectList<AgentCustomRule>(Sql_Dialing_Rule.Sql_Get_CustomDRList_ByAgent, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainCustomRule, ErrorLevel.Error);

                throw ex;
            }
            return objects;
        }

        /// <summary>
        /// Raw-row form of GetCustomDRListByAgent, with the same query.
        /// </summary>
        public DataTable GetCustomDRDtByAgent(Int32 agentID)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                dt = DBUtil.RetrieveDt(Sql_Dialing_Rule.Sql_Get_CustomDRList_ByAgent, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainCustomRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Returns the domain's inheritance settings as name/value pairs built by RetrieveInColl
        /// rather than as entities.
        /// </summary>
        public NameValueCollection GetInheritCustomDRByDomain(Int64 domainID)
        {
            NameValueCollection paramList = new NameValueCollection();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, domainID, DbType.Int64));
                paramList = DBUtil.RetrieveInColl(Sql_Dialing_Rule.Sql_Get_Inheritance_ByDomain, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainCustomRule, ErrorLevel.Error);

                throw ex;
            }
            return paramList;
        }

        /// <summary>
        /// Active domain rules come from a stored procedure through ExeSPReturnDt, keyed on the
        /// procedure's own domain parameter name rather than the generic pParam.
        /// </summary>
        public DataTable GetActiveCustomDRByDomain(Int64 domainID)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(SP_fxsp_Domain_CustR_get.pDomainID, domainID, DbType.Int64));
                dt = DBUtil.ExeSPReturnDt(SP_fxsp_Domain_CustR_get.SP_Name, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainCustomRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Narrows custom rules to one agent, board and port, bound in that order to pParam,
        /// pParam1 (125 characters) and pParam2.
        /// </summary>
        public DataTable GetActiveCustomDRDtByAgent(Int32 agentID, String boardID, Int32 portID)
        {
            DataTable dt = new DataTable();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam1, boardID, DbType.String,125));
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam2, portID, DbType.Int32));
                dt = DBUtil.RetrieveDt(Sql_Dialing_Rule.Sql_Get_CustomDR_List, spQuery, _ConnStr);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainCustomRule, ErrorLevel.Error);

                throw ex;
            }
            return dt;
        }

        /// <summary>
        /// Board- and port-level overload of GetDialingRule; it uses the same three bindings as
        /// GetActiveCustomDRDtByAgent but a different query, and logs under DomainCustomRule.
        /// </summary>
        public DialingRule GetDialingRule(Int32 agentID, String boardID, Int32 portID)
        {
            DialingRule rule = null;
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam, agentID, DbType.Int32));
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam1, boardID, DbType.String, 125));
                spQuery.Add(new InDataParameter(Sql_Parameter.pParam2, portID, DbType.Int32));
                rule = DBUtil.RetrieveObject<DialingRule>(Sql_Fax_Agent.Sql_Get_DialingRule, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.DomainCustomRule, ErrorLevel.Error);

                throw ex;
            }
            return rule;
        }

        /// <summary>
        /// Agent groups come from a stored procedure keyed on the agent passed as the primary agent
        /// ID, mapped to a typed list.
        /// </summary>
        public List<FaxAgentGroup> GetFaxAgentGroup(Int32 agentID)
        {
            List<FaxAgentGroup> objList = new List<FaxAgentGroup>();
            try
            {
                SparamCollection spQuery = new SparamCollection();
                spQuery.Add(new InDataParameter(SP_fxsp_AgentsGrp_get.pPriAgentID, agentID, DbType.Int32));
                objList = DBUtil.RetrieveObjectListBySP<FaxAgentGroup>(SP_fxsp_AgentsGrp_get.SP_Name, spQuery, _ConnStr);
            }
            catch(System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FaxAgentGRP, ErrorLevel.Error);

                throw ex;
            }
            return objList;
        }
    }
}
