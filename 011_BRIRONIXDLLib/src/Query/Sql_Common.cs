/*
 * Holds T-SQL text as read-only static properties, grouped into three static classes: lookup lists
 * and a page-usage report, log-record navigation, and approval requests. Each getter returns a
 * fixed verbatim string and keeps no state, so the properties can be read in any order. The caller
 * must bind the named parameters a query uses: @xParam, plus @xParam1 and @xParam2 for the date
 * range in the page report. Many of the list queries return a display column first and an ID or
 * value column second.
 */
namespace BRIRONIX.DL.Lib.Query
{
    /// <summary>
    /// Queries that fill selection lists, plus the per-user page usage report; each needs the
    /// caller to bind the parameters it names.
    /// </summary>
    public static class Sql_Data_Retrieval
    {

		public static string Sql_Get_AgentResult_ByName
		{
			get
			{
				// Fetches agent result details whose name exactly equals @xParam; it yields no
				// rows when nothing matches.
				return @"SELECT xResultName,xDesc,xResultType,xResultContext 
									FROM dbo.fxtb_Agents_Results WITH (NOLOCK) 
									WHERE xResultName = @xParam;";
			}
		}

      //fxtb_Route_Dest_Types

      public static string Sql_Get_DestType_List
      {
         get
         {
            // Sorting by xDestTypeID makes the list order follow the IDs, not the labels.
            return @"SELECT xDestTypeSelect, xDestTypeID FROM fxtb_Route_Dest_Types WITH (NOLOCK) ORDER BY xDestTypeID;";
         }
      }

      //fxtb_Route_Types
      public static string Sql_Get_IBRouteType_List
      {
         get
         {
            // Keeps only route types flagged for inbound use.
            return @"SELECT xRouteTypeSelect,xRouteTypeToken 
									FROM dbo.fxtb_Route_Types WITH (NOLOCK) 
									WHERE xIsForInbound = 1;";
         }
      }

      public static string Sql_Get_OBRouteType_List
      {
         get
         {
            // Outbound counterpart of the inbound list, with the same two columns, so one reader
            // can consume either result.
            return @"SELECT xRouteTypeSelect,xRouteTypeToken 
                  FROM dbo.fxtb_Route_Types WITH (NOLOCK) 
                  WHERE xIsForOutbound = 1;";
         }
      }

      //fxtb_Address_Types
      public static string Sql_Get_AddrType_List
      {
         get
         {
            // Address type IDs 11 and 12 are left out, and rows are sorted by name.
            return @"SELECT xAddressTypeName,xAddressTypeID 
									FROM dbo.fxtb_Address_Types WITH (NOLOCK) 
									WHERE xAddressTypeID NOT IN (11,12) 
									ORDER BY xAddressTypeName;";
         }
      }

      public static string Sql_Get_OB_AddrType_List
      {
         get
         {
            // The inner query asks fxfn_User_Permission_get, for user @xParam, about a key built
            // from a prefix plus the type ID; type 2 gives N'SEND.CTRL.USER_2'. The derived table
            // is needed because the alias xIsAllow cannot be filtered in the WHERE of the same
            // SELECT. Only rows whose permission result is 1 and whose xAddressCtrl is not null
            // come back, ordered by xAddressCtrl.
            return @"SELECT e.xAddressTypeName,e.xAddressTypeID FROM (
									SELECT xAddressTypeID,xAddressTypeName, dbo.fxfn_User_Permission_get(@xParam,N'SEND.CTRL.USER_' + CONVERT(varchar(11),xAddressTypeID)) xIsAllow, xAddressCtrl   
									FROM dbo.fxtb_Address_Types WITH (NOLOCK) 
									WHERE xAddressCtrl IS NOT NULL ) e 
									WHERE e.xIsAllow = 1 
									ORDER BY e.xAddressCtrl;";
         }
      }

      public static string Sql_Get_RecvFwd_AddrType_List
      {
         get
         {
            // Same permission filter as the send list, with the RECV.CTRL.USER.FORWARD_ prefix; it
            // has no ORDER BY, so row order is not defined.
            return @"SELECT e.xAddressTypeName,e.xAddressTypeID 
									FROM ( 
									SELECT xAddressTypeID,xAddressTypeName, dbo.fxfn_User_Permission_get(@xParam,N'RECV.CTRL.USER.FORWARD_' + CONVERT(varchar(11),xAddressTypeID)) xIsAllow, xAddressCtrl 
									FROM dbo.fxtb_Address_Types WITH (NOLOCK) 
									WHERE xAddressCtrl IS NOT NULL ) e 
									WHERE e.xIsAllow = 1;";
         }
      }

		public static string Sql_Get_UserRole_List
		{
			get
			{
				// Returns roles whose ID is at least the role ID of user @xParam. If that user is
				// not found, the subquery gives NULL, the comparison is never true, and no rows
				// come back.
				return @"SELECT xRoleName, xRoleID
                  FROM dbo.fxtb_Users_Roles WITH (NOLOCK) 
                  WHERE xRoleID >= (SELECT xRoleID FROM dbo.fxtb_Users WITH (NOLOCK) WHERE xUserID = @xParam)   
                  ORDER BY xRoleID ;";
			}
		}


      //fxfn_Visibility_Opt_get
      public static string Sql_Get_Visibility_List
      {
         get
         {
            // Rows come from the table-valued function fxfn_Visibility_Opt_get, called with
            // @xParam.
            return @"SELECT xVisibilityLabel, xVisibilityID FROM dbo.fxfn_Visibility_Opt_get(@xParam) ORDER BY xVisibilityID;";
         }
      }

      //fxtb_Intervals
      public static string Sql_Get_Interval_List
      {
         get
         {
            // Only intervals marked active are listed.
            return @"SELECT i.xIntervalLabel, i.xIntervalType FROM dbo.fxtb_Intervals i WITH (NOLOCK) WHERE i.xIsActive = 1;";
         }
      }

      //fxtb_Documents_Types
      public static string Sql_Get_DocType_List
      {
         get
         {
            // Document type 3 is left out.
            return @"SELECT dt.xDocTypeName, dt.xDocTypeID 
										FROM dbo.fxtb_Documents_Types dt WITH (NOLOCK) 
										WHERE dt.xDocTypeID <> 3 
										ORDER BY dt.xDocTypeID;";
         }
      }

      //fxtb_Priority_Levels
      public static string Sql_Get_Priority_List
      {
         get
         {
            // Lists every priority level in ascending value order.
            return @"SELECT xPrioLabel, xPrioValue FROM dbo.fxtb_Priority_Levels WITH (NOLOCK) ORDER BY xPrioValue;";
         }
      }

      //fxtb_Priority_Levels
      public static string Sql_Get_MsgPriority_List
      {
         get
         {
            // Caps the levels at the user's configured QUEUE.PRIORITY value. It filters on
            // xPrioValue but sorts by xPrioLevel, and if the config function returns NULL, no rows
            // come back.
            return @"SELECT xPrioLabel,xPrioValue FROM dbo.fxtb_Priority_Levels WITH (NOLOCK) 
                  WHERE xPrioValue <= dbo.fxfn_User_Cfg_get(@xParam, N'QUEUE.PRIORITY')  
                  ORDER BY xPrioLevel;";
         }
      }

      //fxtb_Route_Server_Types
      public static string Sql_Get_ServerType_List
      {
         get
         {
            return @"SELECT xServerLabel, xServerType FROM dbo.fxtb_Route_Server_Types WITH(NOLOCK) ORDER BY xServerType;";
         }
      }

      //fxtb_Telco_Countrys
      public static string Sql_Get_Country_List
      {
         get
         {
            // DISTINCT gives one row per country name, even where the table holds several rows
            // with that name.
            return @"SELECT DISTINCT xName FROM dbo.fxtb_Telco_Countrys WITH (NOLOCK) ORDER BY xName;";
         }
      }

      //fxtb_Token_Groups
      public static string Sql_Get_TokenGrp_List
      {
         get
         {
            // Token groups, sorted by ID.
            return @"SELECT xLabel, xTokenGrpID FROM dbo.fxtb_Token_Groups WITH(NOLOCK) ORDER BY xTokenGrpID;";
         }
      }

      //fxtb_ExtConn_Type
      public static string Sql_Get_ExtConnType_List
      {
         get
         {
            // Only active external connection types are listed.
            return @"SELECT xExtConnTypeName, xExtConnTypeID
                  FROM dbo.fxtb_ExtConn_Type WITH(NOLOCK)
                  WHERE (xIsActive = 1) ORDER BY xExtConnTypeID;";
         }
      }


      //fxtb_Sync_Providers
      public static string Sql_Get_SyncProv_List
      {
         get
         {
            // Only active providers are listed, ordered by xSeq rather than by type.
            return @"SELECT xProviderLabel,xProviderType FROM dbo.fxtb_Sync_Providers WHERE xIsActive = 1 ORDER BY xSeq;";
         }
      }

      //fxtb_ActionTrail_Refs
      public static string Sql_Get_ActionGrp_List
      {
         get
         {
            // GROUP BY works as a distinct list of group names, and empty names are left out.
            return @"SELECT xActionGrp FROM dbo.fxtb_ActionTrail_Refs WHERE xActionGrp <> '' GROUP BY xActionGrp;";
         }
      }

		//fxtb_ActionTrail_Refs
		public static string Sql_Get_ActionTitle_List_ByGrp
		{
			get
			{
				// Distinct action titles within group @xParam, sorted alphabetically.
				return @"SELECT xActionTitle 
								From dbo.fxtb_ActionTrail_Refs 
								WHERE xActionGrp = @xParam 
								GROUP BY xActionTitle 
								ORDER BY xActionTitle;";
			}
		}

		//fxtb_ActionTrail_Refs
		public static string Sql_Get_ActionTitle_List
		{
			get
			{
				// Distinct titles across all groups whose name is not empty.
				return @"SELECT xActionTitle 
									FROM dbo.fxtb_ActionTrail_Refs 
									WHERE xActionGrp <> '' 
									GROUP BY xActionTitle 
									ORDER BY xActionTitle;";
			}
		}

      //fxtb_Tokens
      public static string Sql_Get_TokenList_ByGrp
      {
         get
         {
            // @xParam is wrapped in % wildcards, so this is a substring match. A value of 'A'
            // would match group IDs 'A' and 'BA' alike.
            return @"SELECT xTokenLabel, xTokenID 
                FROM dbo.fxtb_Tokens WITH(NOLOCK) 
                WHERE xTokenGrpID LIKE '%' + @xParam + '%' 
                ORDER BY xTokenLabel;";
         }
      }

      //fxtb_Tokens
      public static string Sql_Get_TokenList
      {
         get
         {
            // Returns every column, so the shape of the result follows the table definition.
            return @"SELECT * FROM dbo.fxtb_Tokens WITH(NOLOCK);";
         }
      }

      //fxtb_Sync_Maps
      public static string Sql_Get_SyncMap_List_ByProv
      {
         get
         {
            // Sync map entries for the provider type in @xParam.
            return @"SELECT xSyncMapID, xProviderType, xIsActive, xUsageRef, xSyncMapName, xSyncMapLabel, xSyncMapValue
                  FROM fxtb_Sync_Maps WITH(NOLOCK)
                  WHERE xProviderType = @xParam;";
         }
      }

      //fxtb_Sync_Providers
      public static string Sql_Get_SyncProv_List_ByProv
      {
         get
         {
            // Header and sub-reference details for one provider type.
            return @"SELECT xProviderLabel, xProviderHeaderRef, xProviderSubRef, xProviderType
								FROM fxtb_Sync_Providers WITH(NOLOCK)
								WHERE xProviderType = @xParam;";
         }
      }
		
		//fxfn_Token_Query_get
		public static string Sql_Get_TokenQuery
		{
			get
			{
				// The table-valued function returns the group ID together with stored SQL text for
				// token @xParam.
				return @"SELECT xTokenGrpID, xSQL FROM dbo.fxfn_Token_Query_get(@xParam);";
			}

		}

		//fxtb_Address_Types
		public static string Sql_Get_Contact_AddrType_List
		{
			get
			{
				// Only type 11 is left out here, whereas the general address list also leaves out
				// 12.
				return @"SELECT xAddressTypeName,xAddressTypeID 
									FROM dbo.fxtb_Address_Types WITH (NOLOCK) 
									WHERE xAddressTypeID NOT IN (11) 
									ORDER BY xAddressTypeName;";
			}

		}

		public static string Sql_Get_PageCount
		{
			get
			{
				// Builds one usage row for user @xParam over the range @xParam1 to @xParam2 plus
				// one second; BETWEEN is inclusive, so 10:00:00 reaches 10:00:01. The sent branch
				// (message type 1) matches the message's own xUserID, while the received branch
				// (type 2) matches the owner row. Both branches sum xPageCountSent for address
				// types 2, 9 and 11. UNION ALL stacks them with zeros in the other column, and the
				// outer SUM merges them, so 12 sent and 5 received give xTotalUsage 17. The LEFT
				// JOIN with ISNULL yields zeros when there are no messages. A user with no
				// self-contact row is dropped by the inner JOIN.
				return @"SELECT u.xUserID
      ,CASE WHEN ISNULL(c.xDisplayName,'') = '' THEN '( ' + dbo.fxfn_Domain_DomainName_get(c.xDomainID) + '\' + u.xUserName + ' )' ELSE  c.xDisplayName + ' ( ' + dbo.fxfn_Domain_DomainName_get(c.xDomainID) + '\' + u.xUserName + ' )' END xName
      ,ISNULL(z.xTotalPageSent,0) xTotalPageSent 
      ,ISNULL(z.xTotalPageReceived,0) xTotalPageReceived 
      ,ISNULL(z.xTotalPageSent,0) + ISNULL(z.xTotalPageReceived,0) xTotalUsage
FROM dbo.fxtb_Users u WITH (NOLOCK) 
      JOIN dbo.fxtb_Contacts c WITH (NOLOCK) ON (u.xUserID = c.xUserID AND c.xIsSelfContact = 1) 
      LEFT JOIN (
            SELECT v.xUserID
                  ,SUM(v.xTotalPageSent) xTotalPageSent 
                  ,SUM(v.xTotalPageReceived) xTotalPageReceived
            FROM (
            SELECT o.xUserID 
                  ,SUM(xs.xPageCountSent) xTotalPageSent
                  ,0 xTotalPageReceived
            FROM dbo.fxtb_Messages m WITH (NOLOCK) 
                  JOIN dbo.fxtb_Messages_Owners o WITH (NOLOCK) ON (m.xMessageID = o.xMessageID) 
                  JOIN dbo.fxvw_Msg_Xmit_Summary xs WITH (NOLOCK) ON (o.xMessageID = xs.xMessageID AND xs.xAddrTypeID IN (2,9,11))
            WHERE m.xMsgTypeID = 1 
                  AND m.xCrDate BETWEEN @xParam1 AND DATEADD(SECOND,1,@xParam2) 
                  AND m.xUserID = @xParam  
            GROUP BY o.xUserID
            UNION ALL
            SELECT o.xUserID 
                  ,0 xTotalPageSent 
                  ,SUM(xs.xPageCountSent) xTotalPageReceived
            FROM dbo.fxtb_Messages m WITH (NOLOCK) 
                  JOIN dbo.fxtb_Messages_Owners o WITH (NOLOCK) ON (m.xMessageID = o.xMessageID) 
                  JOIN dbo.fxvw_Msg_Xmit_Summary xs WITH (NOLOCK) ON (o.xMessageID = xs.xMessageID AND xs.xAddrTypeID IN (2,9,11))
            WHERE m.xMsgTypeID = 2 
                  AND m.xCrDate BETWEEN @xParam1 AND DATEADD(SECOND,1,@xParam2) 
                  AND o.xUserID = @xParam 
            GROUP BY o.xUserID) v 
      GROUP BY v.xUserID) z ON (u.xUserID = z.xUserID)
WHERE u.xUserID = @xParam  
ORDER BY c.xDisplayName ASC, u.xUserName ASC;";
			}
		}
	}

   /// <summary>
   /// Fetches one log record by ID and moves to the neighbouring record in either direction.
   /// </summary>
   public static class Sql_Log
   {
      public static string Sql_Get_ActionTrail_ByID
      {
         get
         {
            return @"SELECT * FROM dbo.fxvw_ActionTrail_Summary WHERE xLogID = @xParam;";
         }
      }

      public static string Sql_Get_NextActionTrail
      {
         get
         {
            // TOP 1 with ascending order picks the smallest ID above the current one; past the
            // last record, no row comes back.
            return @"SELECT TOP 1 * FROM dbo.fxvw_ActionTrail_Summary WHERE xLogID > @xParam ORDER BY xLogID;";
         }
      }

      public static string Sql_Get_PrevActionTrail
      {
         get
         {
            // Descending order picks the largest ID below the current one.
            return @"SELECT TOP 1 * FROM dbo.fxvw_ActionTrail_Summary WHERE xLogID < @xParam ORDER BY xLogID DESC;";
         }
      }

      public static string Sql_Get_ErrorLog_ByID
      {
         get
         {
            // Looks up a single error entry by xRecUID.
            return @"SELECT * FROM fxtb_ErrLog WITH(NOLOCK) WHERE xRecUID = @xParam;";
         }
      }
      public static string Sql_Get_NextErrorLog
      {
         get
         {
            // Next error entry by xRecUID, with the same TOP 1 pattern as the action trail.
            return @"SELECT TOP 1 * FROM dbo.fxtb_ErrLog WHERE xRecUID > @xParam ORDER BY xRecUID;";
         }
      }

      public static string Sql_Get_PrevErrorLog
      {
         get
         {
            // Previous error entry; at the first record, the result is empty.
            return @"SELECT TOP 1 * FROM dbo.fxtb_ErrLog WHERE xRecUID < @xParam ORDER BY xRecUID DESC;";
         }
      }
   }


   /// <summary>
   /// Approval request lookups for a single request or a single approver.
   /// </summary>
   public static class Sql_Approval
   {
      public static string Sql_Get_Approval_ByID
      {
         get
         {
            // Scalar functions turn the status code into text and the requesting user's ID into a
            // name.
            return @"SELECT xApprovalReqID, xFromUserID, xAssignToUserID, xMessageID, xCrDate, xApprovedDate, 
                        xReqStatus, xDesc, xReply, dbo.fxfn_Msg_StatusDef_get(xReqStatus) xStatus,
                        dbo.fxfn_User_UserName_get(xFromUserID) xRequestBy
                FROM fxtb_ApprovalReqList WITH(NOLOCK)
                WHERE xApprovalReqID = @xParam;";
         }
      }

		public static string Sql_Get_ApprovalCount_ByApprover
		{
			get
			{
				// Both counts use the same @xParam approver. The subquery counts only requests
				// with status 10. COUNT without GROUP BY always returns one row, with zeros when
				// the approver has no requests.
				return @"SELECT COUNT(xApprovalReqID) AS xTotalCount, 
                (SELECT COUNT(xApprovalReqID) FROM dbo.fxtb_ApprovalReqList WITH (NOLOCK) 
                    WHERE xAssignToUserID = @xParam AND xReqStatus = 10) AS xTotalNew    
                FROM dbo.fxtb_ApprovalReqList WITH (NOLOCK) 
                WHERE xAssignToUserID = @xParam;";
			}
		}
	}


}
