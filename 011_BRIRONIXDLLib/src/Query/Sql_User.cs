namespace BRIRONIX.DL.Lib.Query
{
    using System.Collections.Generic;
    using System.Linq;

    public static class Sql_User
    {
        /// <summary>
        ///  Get User Details by user id
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user id. 
        /// </remarks>
        public static string Sql_Get_UserInfo_ByID
        {
            get
            {
                // The xSyncObjectID value is turned into '' so the caller never sees NULL for it.
                // Contact columns are NULL when the user has no self-contact row.
                return @" SELECT u.xUserID, u.xUsername, c.xDisplayName, c.xFirstName, c.xMiddleName, u.xUserTypeID, u.xDesc, c.xLastName, xCompName, u.xDomainID
							,dbo.fxfn_Domain_DomainName_get(u.xDomainID) xDomainName
							, u.xRoleID
							,dbo.fxfn_User_RoleName_Get(u.xRoleID) xUserRoleType
							,u.xIsMultipleLogin, u.xIsExternalAuth
							,dbo.fxfn_User_StatusDef_get(u.xIsUserActive) xUserStatusType
							,u.xIsUserActive, u.xUserCrDate, ISNULL(u.xSyncObjectID,'') xSyncObjectID, u.xSyncUserName 
							,dbo.fxfn_Address_TypeName_get(c.xPreferAddressTypeID) xPreferAddrTypeDef
							,CASE WHEN u.xIsExternalAuth = 1 THEN 'External' ELSE 'Internal' END xAuthType 
								FROM dbo.fxtb_Users u WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
								WHERE u.xUserID = @xParam; ";
            }
        }

        /// <summary>
        ///  Get User Group Details by group id
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> group id. 
        /// </remarks>
        public static string Sql_Get_UserGroup_ByID
        {
            get
            {
                // Only type 2 rows are groups, so an individual user's id returns nothing. Without
                // NOLOCK, this read waits on locks held by open writes.
                return @" SELECT xUserID, xDomainID, xUserName, xRoleID, xUserTypeID, xIsMultipleLogin, 
									xIsExternalAuth, xIsUserActive, xUserCrDate, xSyncObjectID, 
									xSyncUserName, xDesc, xLastLoginDate, xLastSyncDate, xLastUpdateDate
					FROM fxtb_Users 
					WHERE xUserID = @xParam AND xUserTypeID = 2; ";
            }
        }

        /// <summary>
        ///  Get User List by usergroup id
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user usergroup id. 
        /// </remarks>
        public static string Sql_Get_UserList_ByGrpID
        {
            get
            {
                // The outer join keeps group entries whose user row is gone. Their user columns
                // are NULL, and so is xName, because concatenating a NULL user name yields NULL.
                return @" SELECT g.xRecUID, g.xUserID, u.xIsUserActive, u.xUserName, c.xDisplayName, u.xDomainID,
									CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE c.xDisplayName + ' ' END + '( ' + u.xUserName + ' )' AS xName 
									FROM dbo.fxtb_Users_Group_Entrys AS g WITH (NOLOCK)  
										LEFT OUTER JOIN dbo.fxtb_Users AS u WITH (NOLOCK) ON u.xUserID = g.xUserID 
										LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1)
									WHERE (g.xGroupID = @xParam) ORDER BY g.xRecUID;  ";
            }
        }

        /// <summary>
        ///  Get Active User List by usergroup id
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user usergroup id. 
        /// </remarks>
        public static string Sql_Get_ActiveUserList_ByGrpID
        {
            get
            {
                // The xIsUserActive filter in WHERE drops entries with no user row, so the outer
                // join behaves like an inner join here.
                return @" SELECT u.xDomainID, u.xUserID, g.xRecUID, u.xUserName, c.xDisplayName
									FROM dbo.fxtb_Users_Group_Entrys AS g WITH (NOLOCK)  
										LEFT OUTER JOIN dbo.fxtb_Users AS u WITH (NOLOCK) ON u.xUserID = g.xUserID 
										LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1)
                WHERE (g.xGroupID = @xParam) AND u.xIsUserActive = 1 ORDER BY g.xRecUID; ";
            }
        }

        /// <summary>
        ///  Get User List by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        /// </remarks>
        public static string Sql_Get_UserList_ByDomain
        {
            get
            {
                // The inner JOIN on the self-contact row drops users that have none. The LEFT JOIN
                // queries keep them with NULL contact columns.
                return @" SELECT u.xUserID, u.xUserName, c.xDisplayName, c.xFirstName, c.xMiddleName
								,c.xLastName, c.xCompName, u.xDomainID, dbo.fxfn_Domain_DomainName_get(u.xDomainID) AS  xDomainName
								,u.xRoleID, u.xIsUserActive, u.xIsMultipleLogin, xIsExternalAuth
								,dbo.fxfn_User_StatusDef_get(u.xIsUserActive) AS  xUserStatusType
								,dbo.fxfn_User_RoleName_get(u.xRoleID) AS xUserRoleType
								,dbo.fxfn_IB_Route_Concat(u.xUserID) AS xInboundRoute 
									FROM dbo.fxtb_Users u WITH (NOLOCK) 
											JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
									WHERE u.xDomainID = @xParam AND u.xUserTypeID = 1 
									ORDER BY u.xUserName; ";
            }
        }

        /// <summary>
        ///  Search User List by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        ///                (@xParam1) input parameter -> search value. 
        /// </remarks>
        public static string Sql_Search_UserList_ByDomain
        {
            get
            {
                return @" SELECT u.xUserID, u.xUserName, c.xDisplayName, c.xFirstName, c.xMiddleName
								,c.xLastName, c.xCompName, u.xDomainID, dbo.fxfn_Domain_DomainName_get(u.xDomainID) AS  xDomainName
								,u.xRoleID, u.xIsUserActive, u.xIsMultipleLogin, xIsExternalAuth
								,dbo.fxfn_User_StatusDef_get(u.xIsUserActive) AS  xUserStatusType
								,dbo.fxfn_User_RoleName_get(u.xRoleID) AS xUserRoleType 
								,dbo.fxfn_IB_Route_Concat(u.xUserID) AS xInboundRoute
									FROM dbo.fxtb_Users u WITH (NOLOCK) 
											JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
									WHERE u.xDomainID = @xParam AND u.xUserTypeID = 1 
												AND u.xUserName LIKE '%' +  dbo.fxfn_WildCard_Filter(@xParam1) + '%' 
									ORDER BY u.xUserName; ";
            }
        }

        /// <summary>
        ///  Get User List by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        /// </remarks>
        public static string Sql_Get_ActiveUserList_ByDomain
        {
            get
            {
                // xName example: "Ann Lee ( alee )", or "( alee )" without a display name.
                // xReturnVal adds the domain: "Ann Lee ( CORP\alee )". The inner JOIN drops users
                // with no self-contact row.
                return @" SELECT CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE c.xDisplayName + ' ' END + '( ' + u.xUserName + ' )' AS xName
											,u.xUserID, u.xUserName, c.xDisplayName, c.xCompName, u.xDomainID 
											,ISNULL(CASE WHEN ISNULL(c.xDisplayName,'') <> '' THEN c.xDisplayName + ' ' ELSE '' END, '') + '( '  + dbo.fxfn_Domain_DomainName_get(u.xDomainID) + '\' + u.xUserName + ' )' AS xReturnVal 
									FROM dbo.fxtb_Users u WITH (NOLOCK) 
											JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
									WHERE u.xDomainID = @xParam AND u.xUserTypeID = 1 AND u.xIsUserActive = 1 
									ORDER BY xName; ";
            }
        }

        /// <summary>
        ///  Search User List by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        ///                (@xParam1) input parameter -> search value. 
        /// </remarks>
        public static string Sql_Search_ActiveUserList_ByDomain
        {
            get
            {
                return @" SELECT  CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE c.xDisplayName + ' ' END + '( ' + u.xUserName + ' )' AS xName
											,u.xUserID, u.xUserName, c.xCompName
											,ISNULL(CASE WHEN ISNULL(c.xDisplayName,'') <> '' THEN c.xDisplayName + ' ' ELSE '' END, '') + '( '  + dbo.fxfn_Domain_DomainName_get(u.xDomainID) + '\' + u.xUserName + ' )' AS xReturnVal 
									FROM dbo.fxtb_Users u WITH (NOLOCK) 
											JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
									WHERE u.xDomainID = @xParam AND u.xUserTypeID = 1  AND u.xIsUserActive = 1 
											AND u.xUserName LIKE '%' +  dbo.fxfn_WildCard_Filter(@xParam1) + '%' 
									ORDER BY xName; ";
            }
        }

        /// <summary>
        ///  Get Active User List by domain with out group.
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        /// </remarks>
        public static string Sql_Get_ActiveUserList_ByDomain_NotGrp
        {
            get
            {
                // @xParam1 is also required: it is the group id whose existing members are left
                // out. Users without a self-contact row have a NULL display name and sort first.
                return @" SELECT u.xUserID, u.xUserName, c.xDisplayName, u.xDomainID, 
									 CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE c.xDisplayName + ' ' END + '( ' + u.xUserName + ' )' AS xName 
								FROM dbo.fxtb_Users u WITH (NOLOCK) 
									 LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1)
								WHERE u.xDomainID = @xParam AND u.xUserTypeID = 1 AND u.xIsUserActive = 1 AND NOT EXISTS 
								(SELECT *
									 FROM dbo.fxtb_Users_Group_Entrys e 
										WHERE e.xUserID = u.xUserID AND e.xGroupID = @xParam1) 
								ORDER BY c.xDisplayName, u.xUserName; ";
            }
        }

        /// <summary>
        ///  Get User/User Group List by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        /// </remarks>
        public static string Sql_Get_UserGroup_byDomain
        {
            get
            {
                return @" SELECT xUserName ,xUserID, xDesc, xIsUserActive
                        FROM dbo.fxtb_Users WITH (NOLOCK) 
                        WHERE xDomainID = @xParam  
		                        AND xUserTypeID = 2 
                        ORDER BY xUserID; ";
            }
        }

        /// <summary>
        ///  Seacrch User/User Group List by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id.
        ///                (@xParam1) input parameter -> search value.   
        /// </remarks>
        public static string Sql_Search_UserGroup_byDomain
        {
            get
            {
                // Search results are ordered by id, while the active-group queries below order by
                // name.
                return @" SELECT xUserName ,xUserID, xDesc, xIsUserActive, xUserName As xName
                        FROM dbo.fxtb_Users WITH (NOLOCK) 
                        WHERE xDomainID = @xParam  
		                        AND xUserTypeID = 2 
												AND xUserName LIKE '%' +  dbo.fxfn_WildCard_Filter(@xParam1) + '%' 
                        ORDER BY xUserID; ";
            }
        }

        /// <summary>
        ///  Get Active User/User Group List by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        /// </remarks>
        public static string Sql_Get_ActiveUserGroup_byDomain
        {
            get
            {
                return @" SELECT xUserName ,xUserID, xDesc, xIsUserActive, xUserName As xName 
											,xUserName + ' ( ' + dbo.fxfn_Domain_DomainName_get(xDomainID) + ' )' AS xReturnVal 
								FROM dbo.fxtb_Users WITH (NOLOCK) 
								WHERE xDomainID = @xParam  
											AND xUserTypeID = 2 AND xIsUserActive = 1 
								ORDER BY xUserName; ";
            }
        }

        /// <summary>
        ///  Search Get Active User/User Group List by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id.
        ///                (@xParam1) input parameter -> search value.   
        /// </remarks>
        public static string Sql_Search_ActiveUserGroup_byDomain
        {
            get
            {
                return @" SELECT xUserName ,xUserID, xDesc, xIsUserActive, xUserName As xName
											,xUserName + ' ( ' + dbo.fxfn_Domain_DomainName_get(xDomainID) + ' )' AS xReturnVal 
								FROM dbo.fxtb_Users WITH (NOLOCK) 
								WHERE xDomainID = @xParam  
											AND xUserTypeID = 2  AND xIsUserActive = 1 
											AND xUserName LIKE '%' +  dbo.fxfn_WildCard_Filter(@xParam1) + '%' 
								ORDER BY xUserName; ";
            }
        }

        /// <summary>
        ///  Get User Name/Domain by xUserID
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> xUserID. 
        /// </remarks>
        public static string Sql_Get_UserNameAndDomain
        {
            get
            {
                // Type 1 gives "Ann Lee ( CORP\alee )". Every other type is labelled as a group,
                // e.g. "Sales(CORP\User Group)". The string is verbatim and T-SQL has no backslash
                // escape, so '\' reaches the output as one backslash. A NULL domain name makes the
                // whole value NULL.
                return @" SELECT CASE WHEN xUserTypeID = 1 THEN ISNULL(CASE WHEN ISNULL(c.xDisplayName, '') <> '' THEN c.xDisplayName + ' ' ELSE '' END, '') 
												 + '( ' + dbo.fxfn_Domain_DomainName_get(u.xDomainID) + '\' + u.xUserName + ' )' ELSE xUserName + '(' + dbo.fxfn_Domain_DomainName_get(u.xDomainID) 
												 + '\' + N'User Group)' END AS xUser
										FROM fxtb_Users AS u WITH (NOLOCK) LEFT OUTER JOIN
												 fxtb_Contacts AS c WITH (NOLOCK) ON u.xUserID = c.xUserID AND c.xIsSelfContact = 1
										WHERE u.xUserID = @xParam";
            }
        }

        /// <summary>
        ///  To check is user active
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user id. 
        /// </remarks>
        public static string Sql_IsUser_Active
        {
            get
            {
                // Any row returned means the user exists and is active. This read takes normal
                // locks.
                return @" SELECT * FROM dbo.fxtb_Users WHERE xUserID = @xParam AND xIsUserActive = 1; ";
            }
        }

        /// <summary>
        ///  Get User Id by UserName
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> UserName.
        /// </remarks>
        public static string Sql_Get_UserID_ByName
        {
            get
            {
                return @" SELECT xUserID 
                from dbo.fxtb_users WITH(NOLOCK)
                where xUsername = @xParam
                and xisuseractive = 1; ";
            }
        }

        /// <summary>
        ///  Get Active User/User Group List by domain.
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        /// </remarks>
        public static string Sql_Get_AllActiveUserList_ByDomain
        {
            get
            {
                // Type 1 gives "Ann Lee (alee)", or " (alee)" with a leading space when there is
                // no display name. Type 2 gives "Sales(User Group)". Any other type gives NULL,
                // which sorts first.
                return @" SELECT u.xUserID
										, u.xDomainID
										, (SELECT CASE WHEN xUserTypeID = 1 THEN ISNULL(CASE WHEN ISNULL(c.xDisplayName, '') <> '' THEN c.xDisplayName 
											ELSE '' END, '') + ' (' + u.xUserName + ')' WHEN xUserTypeID = 2 THEN xUserName + '(User Group)' END )   AS xName
									FROM fxtb_Users AS u WITH (NOLOCK) LEFT OUTER JOIN fxtb_Contacts AS c WITH (NOLOCK) ON u.xUserID = c.xUserID AND c.xIsSelfContact = 1
									WHERE (u.xDomainID = @xParam) AND (u.xIsUserActive = 1)
									ORDER BY xName";
            }
        }
        
        /// <summary>
        ///  Search Active User List by domain.
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id. 
        ///                (@xParam1) input parameter -> search value. 
        /// </remarks>
        public static string Sql_Search_AllActiveUserList_ByDomain
        {
            get 
            {
                // The search value is matched against the user name or the display name. In both
                // cases it goes through dbo.fxfn_WildCard_Filter before being wrapped in % for a
                // contains match. The inner JOIN leaves out users without a self-contact row.
                return @" SELECT u.xUserID, dbo.fxfn_User_Display_get(u.xUserID) AS xReturnVal
									FROM fxtb_Users AS u WITH (NOLOCK) 
											JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
									WHERE (u.xDomainID = @xParam) AND (u.xIsUserActive = 1)
									AND (u.xUserName LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam1) + '%'
											OR c.xDisplayName LIKE '%' + dbo.fxfn_WildCard_Filter(@xParam1) + '%')
									ORDER BY xReturnVal;";
            }
        }

        /// <summary> 
        ///  check whether logged in user can update other user
        /// </summary>
        /// <remarks> 
        /// Parameters   : (@xParam) input parameter -> user id to be updated. 
        ///					      (@xParam1) input parameter -> logged in user id. 
        /// </remarks> 
        public static string Sql_IsAdmin_Allow_Update_User
        {
            get
            {
                // The answer is the text 'true' or 'false', not a bit. It is 'true' only when a
                // joint row makes the target user's domain a child of the logged-in user's domain,
                // and the logged-in user's role id is below 3. A missing logged-in user makes the
                // role subquery NULL, the comparison unknown, and the result 'false'. COUNT keeps
                // the result to one row.
                return @" SELECT CASE WHEN COUNT(xJntParentDomainID) > 0 THEN 'true' ELSE 'false' END xIsAdminAllow 
									FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) 
									WHERE xJntChildDomainID = dbo.fxfn_User_DomainID_get(@xParam) 
									AND xJntParentDomainID = dbo.fxfn_User_DomainID_get(@xParam1) AND 
									(SELECT xRoleID FROM dbo.fxtb_Users WITH (NOLOCK) WHERE xUserID = @xParam1) < 3; ";
            }
        }
        
        /// <summary>
        ///  check whether user is admin
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user id . 
        /// </remarks>
        public static string Sql_IsAdmin_Role
        {
            get
            {
                // Unlike the query above, this has no aggregate, so an unknown user id returns no
                // row instead of 'false'. A NULL xRoleID gives 'false'.
                return @" SELECT CASE WHEN (xRoleID < 3) THEN 'true' ELSE 'false' END AS xIsAdminRole
									FROM fxtb_Users WITH (NOLOCK)
									WHERE (xUserID = @xParam); ";
            }
        }
        
        /// <summary>
        ///  Get decrypted password for user
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user id . 
        /// </remarks>
        public static string Sql_Get_UserPwd
        {
            get 
            {
                return @" SELECT dbo.fxfn_Decrypt(u.xUserPwd) AS xUserPwd FROM dbo.fxtb_Users u WITH (NOLOCK) WHERE u.xUserID = @xParam; ";
            }
        }
        
        /// <summary>
        ///  check whether another user is child to logged in user
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user id  . 
        ///                (@xParam1) input parameter -> logged in user id
        /// </remarks>
        public static string Sql_IsDomain_Child_ToUser
        {
            get
            {
                // @xParam is compared directly with xJntChildDomainID, so it must already be a
                // domain id. Sql_IsAdmin_Allow_Update_User converts a user id first; this query
                // does not. COUNT always returns exactly one row, so the caller gets 'false'
                // rather than an empty result.
                return @" SELECT CASE WHEN COUNT(j.xJntID) > 0 THEN 'true' ELSE 'false' END xResult 
									FROM dbo.fxtb_Users u WITH (NOLOCK) 
									JOIN dbo.fxtb_Domains_Joints j WITH (NOLOCK) ON (u.xDomainID = j.xJntParentDomainID) 
									WHERE u.xUserID = @xParam1 
									AND j.xJntChildDomainID = @xParam; ";
            }
        }
        
        /// <summary>
        /// get user credentials by user name
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user name
        /// </remarks>
        public static string Sql_Get_LoginUser_ByUserName
        {
            get
            {
                // A row matches on either xUserName or xSyncUserName, so one value can return two
                // users. Inactive users and inactive domains are returned, with their flags, for
                // the caller to judge. xEmailAddr is the primary address of type 1, or NULL.
                // CONVERT(int) fails the whole query if USER.AUTO.LOGON holds a non-numeric value.
                // A missing delegation permission becomes 0, then bit false.
                return @"SELECT u.xUserID AS xUserID 
            ,u.xUserName AS xUserName 
            ,u.xRoleID AS xRoleID
            ,u.xIsUserActive AS xIsUserActive 
            ,u.xUserCrDate AS xCrDate 
            ,u.xLastLoginDate AS xLastLoginDate
            ,u.xDomainID AS xDomainID 
            ,d.xDomainName AS xDomainName
            ,a.xDisplayAddress AS xEmailAddr
            ,u.xIsExternalAuth AS xIsExternalAuth
            ,CONVERT(int,dbo.fxfn_User_Cfg_get(u.xUserID,N'USER.AUTO.LOGON')) AS xIsAutoLogin
            ,d.xIsActive AS xIsDomainActive, u.xSyncObjectID, u.xSyncUserName, c.xDisplayName
						,dbo.fxfn_User_Cfg_get(u.xUserID,N'CULTURE.DATE.FORMAT') AS xDateFormat
						,dbo.fxfn_User_Cfg_get(u.xUserID,N'CULTURE.LANGUAGE') AS xLanguage
						,dbo.fxfn_User_Cfg_get(u.xUserID,N'CULTURE.TIME.FORMAT') AS xTimeFormat
						,dbo.fxfn_User_Cfg_get(u.xUserID,N'CULTURE.TIME.ZONE') AS xTimeZone
						,CONVERT(bit,ISNULL(dbo.fxfn_User_Permission_get(u.xUserID,N'USER.DELEGATION.ALLOW'),0)) AS xAllowDelg
						,dbo.fxfn_User_Cfg_get(u.xUserID,N'USER.DEFAULT.GRID.PAGE.SIZE') AS xDefaultPgSize
						,dbo.fxfn_User_Cfg_get(u.xUserID,N'USER.DEFAULT.GRID.REFRESH.INTERVAL') AS xDefaultRefreshInt
						FROM dbo.fxtb_Users u WITH (NOLOCK) 
								LEFT JOIN dbo.fxtb_Domains d WITH (NOLOCK) ON (u.xDomainID = d.xDomainID) 
								LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1)  
								LEFT JOIN dbo.fxtb_Contact_Addresses a WITH (NOLOCK) ON (c.xContactID = a.xContactID AND a.xAddressTypeID = 1 AND a.xIsPrimary = 1)
						WHERE (u.xUserName = @xParam OR u.xSyncUserName = @xParam) AND u.xUserTypeID = 1;";
            }
        }
        
        /// <summary>
        /// validate user at login time
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user name
        ///                (@xParam1) input parameter -> password
        /// </remarks>
        public static string Sql_Validate_User
        {
            get
            {
                // The COLLATE clause makes only the password comparison case- and
                // accent-sensitive, so "Secret" does not match "secret". The user name still
                // compares under the column's own collation. Active state and user type are not
                // filtered; xIsActive is returned for the caller to check.
                return @"SELECT u.xUserID AS xUserID 
            ,u.xUserName AS xUserName 
            ,u.xRoleID AS xRoleID
            ,u.xIsUserActive AS xIsActive 
            ,u.xUserCrDate AS xCrDate 
            ,u.xLastLoginDate AS xLastLoginDate
            ,u.xDomainID AS xDomainID 
            ,d.xDomainName AS xDomainName
            ,a.xDisplayAddress AS xEmailAddr
            ,u.xIsExternalAuth AS xIsExternalAuth
        FROM dbo.fxtb_Users u WITH (NOLOCK) 
            LEFT JOIN dbo.fxtb_Domains d WITH (NOLOCK) ON (u.xDomainID = d.xDomainID) 
            LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1)  
            LEFT JOIN dbo.fxtb_Contact_Addresses a WITH (NOLOCK) ON (c.xContactID = a.xContactID AND a.xAddressTypeID = 1 AND a.xIsPrimary = 1)
        WHERE u.xUserName = @xParam AND dbo.fxfn_Decrypt(u.xUserPwd) = @xParam1 COLLATE SQL_Latin1_General_CP1_CS_AS;";
            }
        }
        
        /// <summary>
        /// List all users needed to sync by domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> domain id 
        /// </remarks>
        public static string Sql_Get_SyncUserList_ByDomain
        {
            get
            {
                // ISNULL(..., N'') <> '' excludes both NULL and empty sync ids. Inactive users and
                // groups are included.
                return @"SELECT u.xUserID
                      ,u.xDomainID
                      ,u.xUserName
                      ,u.xRoleID
                      ,u.xUserTypeID
                      ,u.xIsMultipleLogin
                      ,u.xIsExternalAuth
                      ,u.xIsUserActive
                      ,u.xUserCrDate
                      ,u.xSyncObjectID
                      ,u.xDesc
                      ,u.xLastLoginDate 
                      ,c.xPreferAddressTypeID 
                FROM dbo.fxtb_Users u WITH (NOLOCK) 
                            LEFT JOIN dbo.fxtb_Contacts c ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
                WHERE     (u.xDomainID = @xParam) AND (ISNULL(u.xSyncObjectID, N'') <> '')
                ORDER BY u.xUserID;";
            }
        }
        
        /// <summary>
        /// List all users inforamtion
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user id 
        /// </remarks>
        public static string Sql_Get_InternalUserList
        {
            get
            {
                return @"SELECT CASE WHEN ISNULL(c.xDisplayName, '') = '' THEN '' ELSE c.xDisplayName + ' ' END + '( ' + u.xUserName + ' )' AS xName, u.xUserID, u.xUserName, 
                         u.xUserTypeID, c.xCompName, u.xDomainID, c.xDisplayName
								FROM fxtb_Users AS u WITH (NOLOCK) LEFT OUTER JOIN
										 fxtb_Contacts AS c WITH (NOLOCK) ON u.xUserID = c.xUserID AND c.xIsSelfContact = 1
								WHERE u.xUserID IN (@xParam);";
            }
        }

        /// <summary>
        /// Get active user list of the domains under the admin's domain
        /// </summary>
        /// <remarks>
        /// Parameters   : (@xParam) input parameter -> user id 
        /// </remarks>
        public static string Sql_Get_ActiveUserList_ByAdminID
        {
            get
            {
                // TOP (100) PERCENT is there only because SQL Server rejects ORDER BY in a
                // subquery without TOP. The ordering has no effect on the IN test. The domains are
                // the children of the given user's domain through fxtb_Domains_Joints. The user's
                // own domain is included only if a joint row lists it as its own child. A joint
                // whose child has no fxtb_Domains row yields a NULL id, which IN never matches.
                // Types other than 1 and 2 get a NULL xDisplay.
                return @" SELECT CASE WHEN xUserTypeID = 1 THEN ISNULL(CASE WHEN ISNULL(c.xDisplayName, '') <> '' THEN c.xDisplayName + ' ' ELSE '' END, '') 
                         + '( ' + dbo.fxfn_Domain_DomainName_get(u.xDomainID) 
                         + '\' + u.xUserName + ' )' WHEN xUserTypeID = 2 THEN xUserName + '(' + dbo.fxfn_Domain_DomainName_get(u.xDomainID) + '\' + N'User Group)' END AS xDisplay,
                         u.xUserID, u.xDomainID
										FROM fxtb_Users AS u WITH (NOLOCK) LEFT OUTER JOIN
														fxtb_Contacts AS c WITH (NOLOCK) ON u.xUserID = c.xUserID AND c.xIsSelfContact = 1
										WHERE (u.xDomainID IN
														(SELECT TOP (100) PERCENT d.xDomainID
															FROM fxtb_Domains_Joints AS dj WITH (NOLOCK) LEFT OUTER JOIN
															fxtb_Domains AS d WITH (NOLOCK) ON dj.xJntChildDomainID = d.xDomainID
															WHERE (dj.xJntParentDomainID IN
																					(SELECT xDomainID
																						 FROM fxtb_Users AS fxtb_Users_1 WITH (NOLOCK)
																						 WHERE        (xUserID = @xParam)))
															ORDER BY d.xDomainID)) AND (u.xIsUserActive = 1)
										ORDER BY u.xDomainID, u.xUserID;";
            }
        }
    }
}
