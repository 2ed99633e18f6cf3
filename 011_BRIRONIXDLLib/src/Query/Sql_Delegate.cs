/*
 * Holds the T-SQL text for delegation lookups as read-only static properties, each returning a
 * constant string with named placeholders (@xParam, @xParam1, @xParam2) that the caller must bind
 * before running it. Nothing is executed here and no state is shared between properties. The
 * queries read the assignment, profile, user and contact tables with NOLOCK hints, so their
 * results may include uncommitted rows.
 */
namespace BRIRONIX.DL.Lib.Query
{
	public static class Sql_Delegate
	{
        public static string Sql_Get_DelegatorList
        {
            get
            {
                return @"SELECT u.xUserName ,dbo.fxfn_Domain_DomainName_get(u.xDomainID) xDomainName , xDelegator, xProfileID, u.xDomainID
										FROM dbo.fxtb_Delg_Assign da WITH (NOLOCK) 
										INNER JOIN dbo.fxtb_Users u WITH (NOLOCK) ON 
										(da.xDelegator = u.xUserID AND u.xIsUserActive = 1)
										WHERE xDelegatee = @xParam  OR xDelegatee IN (Select xGroupID From fxtb_Users_Group_Entrys WITH (NOLOCK)
										where xUserID = @xParam  )
										ORDER BY u.xUserName; ";
            }
        }

        /// <summary>
        /// xDelegateeCount is a correlated count of assignment rows for each profile, so a profile
        /// with no assignments still appears, with a count of 0.
        /// </summary>
        public static string Sql_Get_DelgProfileList_ByUser
        {
            get
            {
                return @"SELECT c.xProfileID,c.xCrDate,c.xName,c.xDesc,c.xMoveToTrash,c.xForwardToUser,c.xForwardToFax,c.xPrint,c.xSend 
                  ,c.xResendMsg,c.xRetryFailed,c.xAssign,c.xDelete,c.xApproval,c.xTracking, c.xPersonalFolder 
                  ,(SELECT COUNT(a.xAssignID) FROM dbo.fxtb_Delg_Assign a WITH (NOLOCK) WHERE a.xProfileID = c.xProfileID) xDelegateeCount
                  FROM dbo.fxtb_Delg_Profile_Cfg c WITH (NOLOCK) 
                  WHERE c.xUserID = @xParam 
                  ORDER BY c.xName ASC;";
            }
        }

        /// <summary>
        /// The LEFT JOIN to the owner's self contact keeps the profile row when no such contact
        /// exists, and xDisplayName then comes back null.
        /// </summary>
        public static string Sql_Get_DelgProfile_ByID
        {
            get
            {
                return @"SELECT d.xProfileID
													,d.xUserID
													,d.xCrDate
													,d.xName
													,d.xDesc
													,d.xMoveToTrash 
													,d.xForwardToUser 
													,d.xForwardToFax 
													,d.xPrint 
													,d.xSend  
													,d.xResendMsg 
													,d.xRetryFailed 
													,d.xAssign 
													,d.xDelete 
													,d.xApproval 
													,d.xTracking
													,d.xPersonalFolder
													,c.xDisplayName
													,dbo.fxfn_User_UserName_get(d.xUserID) AS xUserName
							FROM dbo.fxtb_Delg_Profile_Cfg d WITH (NOLOCK) 
													LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (d.xUserID = c.xUserID AND c.xIsSelfContact = 1)
							WHERE xProfileID = @xParam;";
            }
        }

        public static string Sql_Get_DelegateeList
        {
            get
            {
                return @"SELECT a.xAssignID
											,u.xUserName
											,dbo.fxfn_Domain_DomainName_get(u.xDomainID) xDomainName 
											,CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE c.xDisplayName + ' ' END + '( ' + u.xUserName + ' )' AS xName
								FROM dbo.fxtb_Delg_Assign a WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_Users u WITH (NOLOCK) ON (a.xDelegatee = u.xUserID) 
											LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (a.xDelegatee = c.xUserID AND c.xIsSelfContact = 1)
								WHERE xDelegator = @xParam
											AND xProfileID = @xParam1 
								ORDER BY xName, u.xUserName;";
            }
        }

        public static string Sql_Get_UnassignedDelegateeList
        {
            get
            {
                return @"SELECT  u.xUserID,u.xUserName 
											,CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE c.xDisplayName + ' ' END + '( ' + u.xUserName + ')' AS xName
								FROM dbo.fxtb_Users u WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
								WHERE u.xDomainID = @xParam  
											AND u.xUserID <> @xParam1 
											AND u.xIsUserActive = 1 
											AND NOT EXISTS (SELECT a.* FROM dbo.fxtb_Delg_Assign a WITH (NOLOCK) WHERE a.xDelegator = @xParam1 AND u.xUserID = a.xDelegatee)
								ORDER BY xName, u.xUserName;";
            }
        }

        public static string Sql_Search_UnassignedDelegateeList
        {
            get
            {
                return @"SELECT u.xUserID,u.xUserName 
											,CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '' ELSE c.xDisplayName + ' ' END + '( ' + u.xUserName + ')' AS xName
								FROM dbo.fxtb_Users u WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
								WHERE u.xDomainID = @xParam 
											AND u.xUserID <> @xParam1 
											AND u.xIsUserActive = 1 
											AND NOT EXISTS (SELECT a.* FROM dbo.fxtb_Delg_Assign a WITH (NOLOCK) WHERE a.xDelegator = @xParam1 AND u.xUserID = a.xDelegatee) 
											AND (u.xUserName LIKE @xParam2 OR c.xDisplayName LIKE @xParam2)
								ORDER BY xName, u.xUserName;";
            }
        }

        public static string Sql_Get_Delg_ActionTrailList
        {
            get
            {
                return @"SELECT xPriUserName xDelegatee 
									,xActionID 
									,xSecUserName xDelegator 
									,xActionDate 
									,xActionTitle 
									,xActionDesc 
									FROM dbo.fxvw_ActionTrail_Summary 
									WHERE xActionSourceID = @xParam AND xActionGrp = 'Delegation' 
									ORDER BY xLogID DESC;";
            }
        }

        public static string Sql_Get_Delegator_ByMsg
        {
            get
            {
                return @"SELECT TOP 1 CONVERT(varchar(50),a.xProfileID) + '|' + CONVERT(varchar(50),a.xDelegator) 
									FROM dbo.fxtb_Delg_Assign a WITH (NOLOCK) 
									WHERE a.xDelegatee = @xParam 
									AND EXISTS (
									SELECT 1 
									FROM dbo.fxtb_Messages_Owners o WITH (NOLOCK) 
									WHERE o.xMessageID = @xParam1 AND o.xUserID = a.xDelegator);";
            }
        }

        public static string Sql_Get_Delegator_ByUserName
        {
            get
            {
                return @"SELECT CASE WHEN u.xDomainID = dbo.fxfn_DomainID_get(@xParam1) THEN u.xUserID ELSE 1 END AS 'xUserID'
									FROM dbo.fxtb_Users u WITH (NOLOCK) 
									WHERE xUserName = @xParam;";
            }
        }
    }
}
