/*
 * Reads fax routing and agent data: inbound routes and route rules, outbound routes and their
 * attempts, fax agents and agent groups, channels and channel groups, load-balance results,
 * licence codes and channels, and custom dialling rules at domain and agent level. Route lists
 * come in plain and filter-string forms, and inbound lists also come per domain or limited by a
 * loopback flag. Agent and channel selection methods return a RouteResult.
 */
using System.Collections.Generic;
using BRIRONIX.DL;
using BRIRONIX.Entity;
using BRIRONIX.Entity.Sdk;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Job;

using System.Data;
using System.Collections;
using Dapper;
using System.Collections.Specialized;

namespace BRIRONIX.BL.IF.Data
{
    public interface IFaxRetrieval
    {
        //inbound route
        IBRoute GetInboundRouteByID(int routeID);
        DataTable GetInboundRouteList();
        DataTable FilterInboundRouteList(string filter);
        IBRoute GetInboundRouteBySyncObj(string syncObjID);
        /// <summary>
        /// This overload adds an allowLoopback flag; the next method returns the same selection as
        /// typed IBRoute objects.
        /// </summary>
        DataTable GetInboundRouteList(bool allowLoopback);
        List<IBRoute> GetInboundRouteObjList(bool allowLoopback);

        List<IBRouteRule> GetIBRouteRuleList();
        List<IBRouteRule> FilterIBRouteRuleList(string filter);

        IDictionary GetIBRouteTypeList();
        DataTable GetInboundRouteListByDomain(long domainID);
        DataTable FilterInboundRouteListByDomain(long domainID, string filter);
       
        /// <summary>
        /// Takes the whole route object rather than an identifier.
        /// </summary>
        bool IsIBRouteDuplicate(IBRoute route); 

        //outbound route
        OBRoute GetOutboundRouteByID(int routeID);
        DataTable GetOutboundRouteList();
        DataTable FilterOutboundRouteList(string filter);
        List<OBRoute> GetActiveOutboundRouteList(); 

        /// <summary>
        /// Takes a cleansed fax address and a transmission id and returns a RouteResult.
        /// </summary>
        RouteResult GetDuplicateFaxAddress(string faxCleansedAddr, long xmitID);

        //route attempt
        DataTable GetOutbountRouteAttemptList(int routeID);
        OBRouteAttempt GetOutboundRouteAttemptByID(int attemptID);
        OBRouteAttempt GetOutboundRouteAttemptByXsact(long xsactID, int routeID);
        /// <summary>
        /// Returns only a yes or no for the route, not the attempts themselves.
        /// </summary>
        bool HasOBRouteAttemptCount(int routeID);
        FaxAgent GetAgentByID(int agentID);

        /// <summary>
        /// An overload further down also narrows the rule by board and port.
        /// </summary>
        DialingRule GetDialingRule(int agentID);

        DataTable GetAgentStatusDt(); 
        FaxChannel GetChannelByID(int channelID);
        FaxChannel GetChannelConfig(int agentID, string module);
        List<FaxChannel> GetChannelListByAgent(int agentID);
        DataTable GetChannelDtByAgent(int agentID);
        DataTable GetChannelGrpDtByAgent(int agentID);

        /// <summary>
        /// Three ways to get a RouteResult: by channel group, by agent, or from the agent preset on
        /// a transaction.
        /// </summary>
        RouteResult GetLoadBalanceByChannelGrp(int channelGrpID);
        RouteResult GetLoadBalanceByAgent(int agentID);
        RouteResult GetPresetAgentByXsact(long xsactID);

        string GetLicCodeByAgent(int agentID);
        List<FaxChannel> GetLicChannelList(int agentID);

        List<DomainCustomRule> GetCustomDRListByDomain(long domainID);
        DataTable GetCustomDRDtByDomain(long domainID);

        List<AgentCustomRule> GetCustomDRListByAgent(int agentID);
        DataTable GetCustomDRDtByAgent(int agentID);
        /// <summary>
        /// Returns a NameValueCollection instead of typed DomainCustomRule items.
        /// </summary>
        NameValueCollection GetInheritCustomDRByDomain(long domainID);
        DataTable GetActiveCustomDRByDomain(long domainID);
        /// <summary>
        /// Narrows the active agent rules by board and port as well as agent.
        /// </summary>
        DataTable GetActiveCustomDRDtByAgent(int agentID, string boardID, int portID);

        DialingRule GetDialingRule(int agentID, string boardID, int portID);
        List<FaxAgentGroup> GetFaxAgentGroup(int agentID);
    }
}
