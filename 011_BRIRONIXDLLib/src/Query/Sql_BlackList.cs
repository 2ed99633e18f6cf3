/*
 * Holds the SQL text for blacklist publications, their entries and their subscriptions, exposed as
 * read-only string properties that return the same literal on every call. Callers run the text
 * themselves and bind the named parameters, which carry a publication ID, user ID, domain ID or
 * filter text depending on the query. Every query reads WITH (NOLOCK), so results can include
 * uncommitted rows. Creator names come from dbo.fxfn_User_UserName_get.
 */
namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_BlackList
    {
        #region "Sql Queries for BlackList"

        /*
		214) Get_BLPList - No Input Parameter
		215) Get_BLPList_Filter - Filter Text
		216) Get_ActiveBLPList - No Input Parameter
		217) Get_ActiveBLPList_Filter - Filter Text
		218) Get_BLP_ByID - BLPID
		219) Get_BLList_ByUser - UserID
		220) Get_BLEList_ByBLP - BLPID
		248) Get_UserList_Subs_ByBLPub - BLPID, DomainID
		249) Get_UserList_Subs_ByBLPub_Filter - BLPID, DomainID, FilterText - Search User
		250) Get_DomainList_Subs_ByBLP - BLPID
		*/

        public static string Sql_Get_BLPList
        {
            get
            {
                // Returns every publication, active or not, sorted by name; a creator whose name
                // lookup yields NULL is shown as 'Unknown'.
                return @"SELECT xBLpID 
										,ISNULL(dbo.fxfn_User_UserName_get(xCreatorID),'Unknown') xCrByUserName 
										,xCreatorID 
										,xName 
										,xDesc 
										,xIsActive 
										,xCrDate 
										,xMsgTypeID
										FROM dbo.fxtb_BlackList_Publications WITH (NOLOCK) ORDER BY xName ASC;";
            }
        }

        public static string Sql_Get_BLPList_Filter
        {
            get
            {
                // @xParam goes through fxfn_WildCard_Filter and is wrapped in '%', matching
                // anywhere in the name, description or creator name. xIsActive comes back as the
                // text 'Yes'/'No', not the bit column that Sql_Get_BLPList returns.
                return @"SELECT xBLpID, xCreatorID, xCrDate  
										,ISNULL(dbo.fxfn_User_UserName_get(xCreatorID),'Unknown') xCrByUserName 
										,xName 
										,xDesc 
										,CASE WHEN xIsActive = 1 THEN 'Yes' ELSE N'No' END xIsActive 
										FROM dbo.fxtb_BlackList_Publications WITH (NOLOCK) 
										WHERE xName LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%' 
										OR xDesc LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%' 
										OR dbo.fxfn_User_UserName_get(xCreatorID) LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%'
										ORDER BY xName ASC;";
            }
        }

        public static string Sql_Get_ActiveBLPList
        {
            get
            {
                // Same shape of data as the full list, restricted to publications with xIsActive =
                // 1.
                return @"SELECT xBLpID,xName,xDesc,ISNULL(dbo.fxfn_User_UserName_get(xCreatorID),'Unknown') xCrByUserName, xCreatorID, xCrDate  
										FROM dbo.fxtb_BlackList_Publications WITH (NOLOCK) 
										WHERE xIsActive = 1 
										ORDER BY xName ASC;";
            }
        }

        public static string Sql_Get_ActiveBLPList_Filter
        {
            get
            {
                // The parentheses around the three LIKE tests make xIsActive = 1 apply to all of
                // them; without them AND binds tighter than OR, and inactive rows matching on
                // description or creator would be returned.
                return @"SELECT xBLpID 
										,xCreatorID
										,ISNULL(dbo.fxfn_User_UserName_get(xCreatorID),'Unknown') xCrByUserName 
										,xName 
										,xDesc 
										,CASE WHEN xIsActive = 1 THEN 'Yes' ELSE N'No' END xIsActive 
										,xCrDate 
										FROM dbo.fxtb_BlackList_Publications WITH (NOLOCK) 
										WHERE xIsActive = 1 AND (xName LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%' 
										OR xDesc LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%' 
										OR dbo.fxfn_User_UserName_get(xCreatorID) LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam) + '%')
										ORDER BY xName ASC;";
            }
        }

        public static string Sql_Get_BLP_ByID
        {
            get
            {
                // Unlike the list queries there is no ISNULL here, so xUserName can be NULL where
                // the lists would show 'Unknown'.
                return @"SELECT dbo.fxfn_User_UserName_get(xCreatorID) xUserName,xName,xDesc,xIsActive, xBLpID, xCreatorID, xCrDate, xMsgTypeID 
									FROM dbo.fxtb_BlackList_Publications WITH (NOLOCK) 
									WHERE xBLpID = @xParam;";
            }
        }

        public static string Sql_Get_BLList_ByUser
        {
            get
            {
                // Returns active entries of active publications with xMsgTypeID = 1 that the user
                // subscribes to, either directly or through the domain from
                // fxfn_User_DomainID_get(@xParam). A publication with an active 'EX' subscription
                // for the user or that domain is dropped even if another subscription includes it.
                // For example, a domain subscription to publication 5 plus a user 'EX' row for 5
                // gives no rows for 5. Each entry appears once per matching subscription, so a
                // user and a domain subscription to the same publication return every entry twice.
                return @"SELECT s.xSubscriberTypeID 
										,s.xSubscriberTermID 
										,s.xBLpID 
										,e.xBLeID 
										,e.xDialString 
										FROM dbo.fxtb_BlackList_Subscriptions s WITH (NOLOCK) 
										INNER JOIN dbo.fxtb_BlackList_Publications p WITH (NOLOCK) ON (s.xBLpID = p.xBLpID AND p.xIsActive = 1 AND p.xMsgTypeID = 1) 
										INNER JOIN dbo.fxtb_BlackList_Entries e WITH (NOLOCK) ON (p.xBLpID = e.xBLpID AND e.xIsActive = 1) 
										WHERE (s.xSubscriberID = @xParam OR s.xSubscriberID = dbo.fxfn_User_DomainID_get(@xParam)) 
										AND s.xIsActive = 1 
										AND s.xBLpID NOT IN (SELECT s.xBLpID 
										FROM dbo.fxtb_BlackList_Subscriptions s WITH (NOLOCK) 
										WHERE (s.xSubscriberID = @xParam OR s.xSubscriberID = dbo.fxfn_User_DomainID_get(@xParam)) 
										AND s.xIsActive = 1 AND s.xSubscriberTermID = 'EX');";
            }
        }

        public static string Sql_Get_BLList_ByUser_In
        {
            get
            {
                // Identical to Sql_Get_BLList_ByUser except that it joins publications with
                // xMsgTypeID = 2.
                return @"SELECT s.xSubscriberTypeID 
										,s.xSubscriberTermID 
										,s.xBLpID 
										,e.xBLeID 
										,e.xDialString 
										FROM dbo.fxtb_BlackList_Subscriptions s WITH (NOLOCK) 
										INNER JOIN dbo.fxtb_BlackList_Publications p WITH (NOLOCK) ON (s.xBLpID = p.xBLpID AND p.xIsActive = 1 AND p.xMsgTypeID = 2) 
										INNER JOIN dbo.fxtb_BlackList_Entries e WITH (NOLOCK) ON (p.xBLpID = e.xBLpID AND e.xIsActive = 1) 
										WHERE (s.xSubscriberID = @xParam OR s.xSubscriberID = dbo.fxfn_User_DomainID_get(@xParam)) 
										AND s.xIsActive = 1 
										AND s.xBLpID NOT IN (SELECT s.xBLpID 
										FROM dbo.fxtb_BlackList_Subscriptions s WITH (NOLOCK) 
										WHERE (s.xSubscriberID = @xParam OR s.xSubscriberID = dbo.fxfn_User_DomainID_get(@xParam)) 
										AND s.xIsActive = 1 AND s.xSubscriberTermID = 'EX');";
            }
        }

        public static string Sql_Get_BLEList_ByBLP
        {
            get
            {
                // Returns all entries of publication @xParam, including inactive ones, ordered by
                // dial string.
                return @"SELECT xBLeID,xDialString,xIsActive,xBLpID   
									FROM dbo.fxtb_BlackList_Entries WITH (NOLOCK) 
									WHERE xBLpID = @xParam 
									ORDER BY xDialString ASC;";
            }
        }

        public static string Sql_Get_DomainList_Subs_ByBLP
        {
            get
            {
                // Lists the domains that have 'U'/'SU' subscriptions to publication @xParam; GROUP
                // BY returns each domain once however many of its subscribers match.
                return @"SELECT dbo.fxfn_DomainID_get(xSubscriberID) xDomainID 
									FROM dbo.fxtb_BlackList_Subscriptions WITH (NOLOCK) 
									WHERE xSubscriberTypeID = 'U' AND xSubscriberTermID = 'SU' AND xBLpID = @xParam 
									GROUP BY dbo.fxfn_DomainID_get(xSubscriberID);";
            }
        }

        public static string Sql_Get_UserList_Subs_ByBLPub
        {
            get
            {
                // Lists the active users of domain @xParam1 with their subscription state for
                // publication @xParam. The subscription filters sit in the LEFT JOIN's ON clause,
                // so users without a subscription still appear, with xBLsID NULL and
                // xIsBLSubscriber 'false'. xUserList appends the self-contact display name in
                // brackets when it is non-empty, e.g. "user1 [Sales Desk]"; otherwise it is the
                // user name alone.
                return @"SELECT u.xUserName 
								,u.xUserID
								,u.xUserName + CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE ' [' + c.xDisplayName + ']' END xUserList 
								,CASE WHEN ISNULL(s.xBLsID,'') = '' THEN 'false' ELSE 'true' END xIsBLSubscriber, s.xBLsID 
								FROM dbo.fxtb_Users u WITH (NOLOCK) 
								LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
								LEFT JOIN dbo.fxtb_BlackList_Subscriptions s WITH (NOLOCK) ON (u.xUserID = s.xSubscriberID AND s.xSubscriberTypeID = 'U' AND s.xSubscriberTermID = 'SU' AND s.xBLpID = @xParam)
								WHERE u.xDomainID = @xParam1 
								AND u.xIsUserActive = 1 
								ORDER BY u.xUserName ASC;";
            }
        }

        public static string Sql_Get_UserList_Subs_ByBLPub_Filter
        {
            get
            {
                // Same result as Sql_Get_UserList_Subs_ByBLPub narrowed by u.xUserName LIKE
                // @xParam2. @xParam2 is neither wrapped in '%' nor passed through
                // fxfn_WildCard_Filter, so the caller supplies the pattern: 'ab%' matches names
                // starting with "ab", while 'ab' matches only the exact name.
                return @"SELECT u.xUserName 
											,u.xUserID
											,u.xUserName + CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE ' [' + c.xDisplayName + ']' END xUserList 
											,CASE WHEN ISNULL(s.xBLsID,'') = '' THEN 'false' ELSE 'true' END xIsBLSubscriber, s.xBLsID 
								FROM dbo.fxtb_Users u WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
											LEFT JOIN dbo.fxtb_BlackList_Subscriptions s WITH (NOLOCK) ON (u.xUserID = s.xSubscriberID AND s.xSubscriberTypeID = 'U' AND s.xSubscriberTermID = 'SU' AND s.xBLpID = @xParam)
								WHERE u.xDomainID = @xParam1 
											AND u.xIsUserActive = 1 
											AND u.xUserName LIKE @xParam2 
								ORDER BY u.xUserName ASC;";
            }
        }
        #endregion
    }

}
