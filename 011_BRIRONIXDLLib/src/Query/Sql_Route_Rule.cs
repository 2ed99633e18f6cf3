/*
 * Holds inbound and outbound routing-rule SQL as static string properties; callers bind @xParam,
 * and @xParam1 where it is used. Inbound lists come from the route view for display, or from the
 * rules table with a ROW_NUMBER rank for evaluation. The _DP variants return the same data with
 * the x prefix removed from column names. Outbound queries read the rules, their numbered
 * attempts, and decoded remote credentials.
 */
namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Route_Rule
    {
        /// <summary>
        /// Lists every inbound route from the view, whether active or not, highest priority first.
        /// </summary>
        public static string Sql_Get_AllIBRouteList
        {
            get
            {
                return @"SELECT xIBRouteID
                            ,xDestTypeID
                            ,xCrDate
                            ,xIsActive
                            ,xIsActiveLabel
                            ,xPriority
                            ,xPrioLabel
                            ,xDestTypeSelect
                            ,xDestExpr
                            ,xDestExprValue
                            ,xRouteByString
                            ,xRouteByStringExpr
                            ,xIsRestrict
                            ,xIsRestrictLabel
                            ,xValidDay
                            ,xValidBeginTime
                            ,xValidEndTime
                            ,xAllowLoopBack
                            ,xAllowLoopBackLabel
                            FROM dbo.fxvw_Route_IB WITH(NOLOCK) ORDER BY xPriority DESC;";
            }
        }

        public static string Sql_Get_IBRoute_ByID
        {
            get
            {
                return @"SELECT xIBRouteID
                            ,xCrDate
                            ,xIsActive
                            ,xIsActiveLabel
                            ,xPriority
                            ,xPrioLabel
                            ,xDestTypeSelect
                            ,xDestTypeID
                            ,xDestExpr
                            ,xDestExprValue
                            ,xRouteByString
                            ,xRouteByStringExpr
                            ,xIsRestrict
                            ,xIsRestrictLabel
                            ,xValidDay
                            ,xValidBeginTime
                            ,xValidEndTime
                            ,xAllowLoopBack
                            ,xAllowLoopBackLabel
                         FROM dbo.fxvw_Route_IB WITH(NOLOCK) WHERE xIBRouteID=@xParam;";
            }
        }

        public static string Sql_Get_IBRouteList
        {
            get
            {
                return @"SELECT ROW_NUMBER() OVER (ORDER BY xPriority DESC, xIBRouteID ASC) xRowID 
															,xIBRouteID 
			                ,xDestTypeID 
			                ,xDestExpr
			                ,xRouteByString 
			                ,xPriority 
			                ,xAllowLoopBack
			                ,xIsRestrict 
			                ,xValidDay
			                ,xValidBeginTime
			                ,xValidEndTime
	                FROM dbo.fxtb_Route_IB_Rules WITH (NOLOCK) 
	                WHERE xIsActive = 1 AND xAllowLoopback = @xParam;";
            }
        }

        /// <summary>
        /// Same ranking as the query above, but without the loopback filter.
        /// </summary>
        public static string Sql_Get_IBRouteList_2
        {
            get
            {
                return @"SELECT ROW_NUMBER() OVER (ORDER BY xPriority DESC, xIBRouteID ASC) xRowID 
															,xIBRouteID 
			                ,xDestTypeID 
			                ,xDestExpr
			                ,xRouteByString 
			                ,xPriority 
			                ,xAllowLoopBack
			                ,xIsRestrict 
			                ,xValidDay
			                ,xValidBeginTime
			                ,xValidEndTime
	                FROM dbo.fxtb_Route_IB_Rules WITH (NOLOCK) 
	                WHERE xIsActive = 1;";
            }
        }

        /// <summary>
        /// Same result as Sql_Get_IBRouteList, but aliased without the x prefix, and xDestExpr is
        /// renamed DestExprID, so readers must use these names.
        /// </summary>
        public static string Sql_Get_IBRouteList_DP
        {
            get
            {
                return @"SELECT ROW_NUMBER() OVER (ORDER BY xPriority DESC, xIBRouteID ASC) xRowID 
															,xIBRouteID AS IBRouteID
			                ,xDestTypeID AS DestTypeID
			                ,xDestExpr AS DestExprID
			                ,xRouteByString AS RouteByString
			                ,xPriority AS Priority
			                ,xAllowLoopBack AS AllowLoopBack
			                ,xIsRestrict AS IsRestrict
			                ,xValidDay AS ValidDay
			                ,xValidBeginTime AS ValidBeginTime
			                ,xValidEndTime AS ValidEndTime 
	                FROM dbo.fxtb_Route_IB_Rules WITH (NOLOCK) 
	                WHERE xIsActive = 1 AND xAllowLoopback = @xParam;";
            }
        }

        /// <summary>
        /// The aliased form of Sql_Get_IBRouteList_2, with no loopback filter.
        /// </summary>
        public static string Sql_Get_IBRouteList_2_DP
        {
            get
            {
                return @"SELECT ROW_NUMBER() OVER (ORDER BY xPriority DESC, xIBRouteID ASC) xRowID 
															,xIBRouteID AS IBRouteID
			                ,xDestTypeID AS DestTypeID
			                ,xDestExpr AS DestExprID
			                ,xRouteByString AS RouteByString
			                ,xPriority AS Priority
			                ,xAllowLoopBack AS AllowLoopBack
			                ,xIsRestrict AS IsRestrict
			                ,xValidDay AS ValidDay
			                ,xValidBeginTime AS ValidBeginTime
			                ,xValidEndTime AS ValidEndTime 
	                FROM dbo.fxtb_Route_IB_Rules WITH (NOLOCK) 
	                WHERE xIsActive = 1;";
            }
        }

        /// <summary>
        /// Finds inbound rules by sync object ID and includes inactive ones.
        /// </summary>
        public static string Sql_Get_IBRoute_BySyncObj
        {
            get
            {
                return @"SELECT xIBRouteID 
                              ,xIsActive 
                              ,xPriority
                              ,xDestTypeID 
                              ,xDestExpr 
                              ,xIsRestrict 
                              ,xValidDay 
                              ,xValidBeginTime 
                              ,xValidEndTime 
															,xAllowLoopBack
                  FROM dbo.fxtb_Route_IB_Rules WITH (NOLOCK) 
                  WHERE xSyncObjectID = @xParam;";
            }
        }

        public static string Sql_Filter_IBRouteList
        {
            get
            {
                return @"SELECT xIBRouteID
                            ,xCrDate
                            ,xIsActive
                            ,xIsActiveLabel
                            ,xPriority
                            ,xPrioLabel
                            ,xDestTypeSelect
                            ,xDestExpr
                            ,xDestTypeID
                            ,xDestExprValue
                            ,xRouteByString
                            ,xRouteByStringExpr
                            ,xIsRestrict
                            ,xIsRestrictLabel
                            ,xValidDay
                            ,xValidBeginTime
                            ,xValidEndTime
                            ,xAllowLoopBack
                            ,xAllowLoopBackLabel
										FROM dbo.fxvw_Route_IB WITH (NOLOCK) 
										WHERE (xDestExprValue LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%'
											OR xRouteByStringExpr LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%') 
										ORDER BY xPriority DESC;";
            }
        }

        public static string Sql_Get_IBRouteList_ByDomain
        {
            get
            {
                return @"SELECT i.* FROM dbo.fxvw_Route_IB i WITH(NOLOCK) 
														LEFT JOIN dbo.fxtb_Users u WITH (NOLOCK) ON (i.xDestExpr = u.xUserID)
														LEFT JOIN dbo.fxtb_Domains d WITH (NOLOCK) ON (u.xDomainID = d.xDomainID)
																, dbo.fxtb_Domains_Joints j WITH (NOLOCK)
										WHERE j.xJntChildDomainID = d.xDomainID AND j.xJntParentDomainID = @xParam
										ORDER BY xPriority DESC;";
            }
        }

        public static string Sql_Filter_IBRouteList_ByDomain
        {
            get
            {
                return @"SELECT i.* 
										FROM dbo.fxvw_Route_IB i WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_Users u WITH (NOLOCK) ON (i.xDestExpr = u.xUserID)
											LEFT JOIN dbo.fxtb_Domains d WITH (NOLOCK) ON (u.xDomainID = d.xDomainID)
													, dbo.fxtb_Domains_Joints j WITH (NOLOCK)
										WHERE (xDestExprValue LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%'
											OR xRouteByStringExpr LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%') 
											AND j.xJntChildDomainID = d.xDomainID AND j.xJntParentDomainID = @xParam1
										ORDER BY xPriority DESC;";
            }
        }

        /// <summary>
        /// The subquery gives one row per route that has at least one active attempt.
        /// xAlternateNetRoute is therefore 'True' for those routes and 'False' for all others.
        /// </summary>
        public static string Sql_Get_AllOBRouteList
        {
            get
            {
                return @"SELECT vob.*,CASE WHEN xAlternateNetRoute = 1 THEN 'True' ELSE 'False' END xAlternateNetRoute 
									FROM dbo.fxvw_Route_OB vob WITH(NOLOCK) 
										LEFT JOIN (SELECT xOBRouteID,1 xAlternateNetRoute
															FROM dbo.fxtb_Route_OB_Rules_Attempts WITH (NOLOCK) 
															WHERE xIsActive = 1 
															GROUP BY xOBRouteID) b ON (vob.xOBRouteID = b.xOBRouteID) 
									ORDER BY vob.xPriority DESC;";
            }
        }

        public static string Sql_Get_OBRoute_ByID
        {
            get
            {
                return @"SELECT * FROM dbo.fxvw_Route_OB WITH(NOLOCK) WHERE xOBRouteID=@xParam;";
            }
        }

        public static string Sql_Filter_OBRouteList
        {
            get
            {
                return @"SELECT vob.*,CASE WHEN b.xAlternateNetRoute = 1 THEN 'true' ELSE 'false' END xAlternateNetRoute  
									FROM dbo.fxvw_Route_OB vob WITH(NOLOCK) 
										LEFT JOIN (SELECT xOBRouteID,1 xAlternateNetRoute
																FROM dbo.fxtb_Route_OB_Rules_Attempts WITH (NOLOCK) 
																WHERE xIsActive = 1 
																GROUP BY xOBRouteID) b ON (vob.xOBRouteID = b.xOBRouteID) 
									WHERE (vob.xAgentUniqueName LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%' 
										OR vob.xRouteByStringExpr LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%') ORDER BY vob.xPriority DESC;";
            }
        }

        /// <summary>
        /// Returns only active outbound rules, with both remote passwords passed through
        /// dbo.fxfn_Decrypt. Rows are sorted by priority descending, then by route-by string
        /// descending when priorities tie.
        /// </summary>
        public static string Sql_Get_Active_OBRouteList
        {
            get
            {
                return @"SELECT xOBRouteID,xRouteByString,xIsRestrict,xValidDay,xValidBeginTime,xValidEndTime,
														xServerType,xRmtUsn1,dbo.fxfn_Decrypt(xRmtPwd1) xRmtPwd1, xRmtUsn2, dbo.fxfn_Decrypt(xRmtPwd2) xRmtPwd2,
														xPriority, xAgentID, xServerIP, xPortAssignMethod, xBoardID, xPortID, xOverridePriority,
														xOverridePriorityEnable 
									FROM dbo.fxtb_Route_OB_Rules WITH (NOLOCK) WHERE xIsActive = 1 
									ORDER BY xPriority DESC,xRouteByString DESC;";
            }
        }

        /// <summary>
        /// When the server type is 1, xServerNameDef is the agent name plus the ID in parentheses;
        /// for any other type it is the attempt's stored IP. Attempts are returned in ascending
        /// attempt number.
        /// </summary>
        public static string Sql_Get_OBRoute_AttemptList
        {
            get
            {
                return @"SELECT atp.*
								 ,CASE WHEN atp.xServerType = 1 THEN a.xServerName + ' (' + CONVERT(varchar,atp.xAgentID) + ')' ELSE atp.xServerIP END xServerNameDef
									FROM dbo.fxtb_Route_OB_Rules_Attempts atp WITH (NOLOCK) 
									 LEFT JOIN dbo.fxtb_Agents a WITH (NOLOCK) ON (atp.xAgentID = a.xAgentID) 
									WHERE atp.xOBRouteID = @xParam 
									ORDER BY atp.xAttemptNo ASC;";
            }
        }

        /// <summary>
        /// Returns one attempt by its attempt ID, with both remote passwords passed through
        /// dbo.fxfn_Decrypt.
        /// </summary>
        public static string Sql_Get_OBRoute_Attempt_ByID
        {
            get
            {
                return @"SELECT xAttemptID, xOBRouteID, xAttemptNo, xCrDate, xLastUpdDate, xLastUsedDate, xIsActive, xServerType, xAgentID, xServerIP, xPortAssignMethod, xBoardID, xPortID, 
                         xRmtUsn1, dbo.fxfn_Decrypt(xRmtPwd1) AS xRmtPwd1, xRmtUsn2, dbo.fxfn_Decrypt(xRmtPwd2) AS xRmtPwd2
									FROM fxtb_Route_OB_Rules_Attempts
									WHERE xAttemptID = @xParam";
            }
        }

        /// <summary>
        /// COUNT with no GROUP BY always returns exactly one row, so a route with no active
        /// attempts returns 0, not an empty result.
        /// </summary>
        public static string Sql_Count_Active_OBRoute_Attempt_ByOBRoute
        {
            get
            {
                return @"SELECT COUNT(*)  xOBRouteRuleAttemptCount
									FROM dbo.fxtb_Route_OB_Rules_Attempts WITH (NOLOCK) 
									WHERE xOBRouteID = @xParam AND xIsActive = 1;";
            }
        }
    }
}
