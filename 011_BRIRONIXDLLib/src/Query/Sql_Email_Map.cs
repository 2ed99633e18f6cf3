/*
 * Holds fixed SQL text for the email map table: a listing of all maps, one map by its ID, and a
 * search that matches an external domain against active maps. Each property returns a literal
 * string, and the caller binds @xParam where the text uses it. Domain and user names come from
 * scalar database functions rather than joins, so each map row gives one result row.
 */
namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Email_Map
    {
        // --------------------------------------------------------------------------------------
        #region Queries - AccessMgrA.dfm.cs

        #region 'Get' queries

        /// <summary>
        /// Gets a list of all email maps. 
        /// <para>Query Values: N/A </para>
        /// </summary>
        public static string Sql_Get_EmailMapList
        {
            get
            {
                // Each flag is returned twice, once as a Yes/No label for display and once as the
                // raw bit. ISNULL turns a missing anonymous user name into an empty string. Rows
                // are sorted by map ID.
                return @"SELECT xMapID 
                            ,CASE WHEN xIsActive = 1 THEN N'Yes' ELSE N'No' END AS xIsActiveLabel, xIsActive 
                            ,dbo.fxfn_Domain_DomainName_get(xDomainID) AS xDomainName 
                            ,xExtDomain 
                            ,CASE WHEN xIsAllowSubDomainSrch = 1 THEN N'Yes' ELSE N'No' END AS xIsAllowSubDomainSrchLabel
														,xIsAllowSubDomainSrch 
                            ,CASE WHEN xIsAllowAnonymousUser = 1 THEN N'Yes' ELSE N'No' END AS xIsAllowAnonymousUserLabel 
                            ,xIsAllowAnonymousUser
														,ISNULL(dbo.fxfn_User_UserName_get(xAnonymousUserID),N'') AS xUserProfile
                FROM dbo.fxtb_Domains_Email_Maps WITH (NOLOCK) 
                ORDER BY xMapID;";
            }
        }

        /// <summary>
        /// Gets an email map's details by it's ID. 
        /// <para>Default Params: 'xParam'   = xMapID </para>
        /// </summary>
        public static string Sql_Get_EmailMap_ByID
        {
            get
            {
                // Returns the raw domain and anonymous user IDs next to their names, and returns
                // no row when @xParam matches no map ID.
                return @"SELECT xIsActive
                            ,xDomainID
                            ,dbo.fxfn_Domain_DomainName_get(xDomainID) AS xDomainName 
                            ,xExtDomain 
                            ,xIsAllowSubDomainSrch
                            ,xIsAllowAnonymousUser  
                            ,xAnonymousUserID 
                            ,ISNULL(dbo.fxfn_User_UserName_get(xAnonymousUserID),N'') AS xUserProfile
                FROM dbo.fxtb_Domains_Email_Maps WITH (NOLOCK) 
                WHERE xMapID = @xParam;";

            }
        }



        #endregion

        /// <summary>
        /// Searches for domains that include the given extrenal email domain and returns the details.
        /// <para>Query Values: 'xParam' = external email domain </para>
        /// </summary>
        public static string Sql_Search_EmailMapList
        {
            get
            {
                // The bound value is the text being tested, and each row's xExtDomainSrch column
                // supplies the LIKE pattern, so that stored column decides the match. One input
                // can match several active maps, in no fixed order.
                return @"SELECT xMapID, xDomainID, xIsAllowSubDomainSrch, xIsAllowAnonymousUser, xAnonymousUserID
                FROM fxtb_Domains_Email_Maps WITH (NOLOCK)
                WHERE xIsActive = 1 AND @xParam LIKE xExtDomainSrch";
            }
        }
        #endregion
        // --------------------------------------------------------------------------------------
    }
}
