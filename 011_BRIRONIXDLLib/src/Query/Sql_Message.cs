/*
 * Holds the SQL text used to read messages, their transactions, transmissions, owners, tracking
 * records, documents and notify lists from dbo tables and dbo functions. Each public property
 * returns a constant parameterized statement, and the caller must bind @xParam, @xParam1 and so on
 * before running it. The two methods that take an address type differ from the properties: they
 * put a number into schedule and queue table names with string.Format. They pass that argument
 * through SafeAddrType first, so only a re-printed integer or an empty string reaches the SQL.
 * Members share no state and can be used in any order.
 */
using System.Globalization;

namespace BRIRONIX.DL.Lib.Query {
    /// <summary>
    /// Message specific SQL's
    /// </summary>
    public static class Sql_Message {
        /// <summary>
        /// get message by messageID
        /// </summary>
        public static string Sql_Get_Message_ByID {
            get {
                // xMsgNote joins xNote and xOverflowNote with +, so under the default
                // null-concatenation setting it is NULL when either part is NULL; every stored
                // column of the row comes back alongside it.
                return @"SELECT *, xNote + xOverflowNote AS xMsgNote 
									FROM dbo.fxtb_Messages WITH (NOLOCK) 
									WHERE xMessageID = @xParam;";
            }
        }

        /// <summary>
        /// Returns one message's full view: its own columns, status text, approval request data,
        /// tracking count and the storage ID of the rendered document of transaction sequence 1.
        /// </summary>
        public static string Sql_Get_MessageInfo_ByID {
            get {
                // LEFT JOINs keep the message row even with no approval request, no first
                // transaction or no render row; in that case ISNULL gives xApprovalDesc '',
                // xApprovalStatusID 0 and xFromUserID ''. The three correlated subqueries only
                // look at approval rows whose xApprovedDate is set. xMsgStatus and xMsgStatusID
                // both come from fxfn_Msg_LastStanding_Status_get, the first turned into text.
                // DISTINCT collapses identical rows that the joins can repeat.
                return @"SELECT DISTINCT m.xMessageID, m.xMsgNo, m.xUserID 
															,m.xCrDate 
															,m.xScheduleDate 
															,m.xMsgTypeID 
															,dbo.fxfn_Msg_TypeDef_get(m.xMsgTypeID) AS xMsgTypeDef
															,m.xSenderName 
															,m.xSenderCompName
															,m.xSubject
															,m.xNote
															,m.xOverflowNote
															,m.xBillingCode
															,m.xCompleteDate
															,ISNULL(dbo.fxfn_Msg_TopXsactFullPath_get(m.xMessageID),'') AS xImagePath 
															,r.xStorageID 
															,dbo.fxfn_Msg_StatusDef_get(dbo.fxfn_Msg_LastStanding_Status_get(m.xMessageID)) AS xMsgStatus
															,dbo.fxfn_Msg_LastStanding_Status_get(m.xMessageID) AS xMsgStatusID
															,m.xFolderID 
															,ISNULL(a.xDesc,'') AS xApprovalDesc
															,(select ISNULL(xReply,'') FROM fxtb_ApprovalReqList WITH(NOLOCK) 
																WHERE xMessageID = m.xMessageID AND xApprovedDate IS NOT NULL) AS xApprovalReply
															,ISNULL(a.xReqStatus,0) AS xApprovalStatusID
															,ISNULL(a.xFromUserID, '') AS xFromUserID
															,ISNULL(dbo.fxfn_User_Display_get(a.xFromUserID),'') xFromUser
															,dbo.fxfn_Msg_StatusDef_get(xReqStatus)xApprovalStatus
															, (SELECT COUNT(*) 
																					FROM fxtb_Messages_Track_Rec
																						WHERE (xMessageID = m.xMessageID)) AS xTrackRecCount
															,dbo.fxfn_ApprovalReqList_get(m.xMessageID) AS xApprovalReqList															
															,(select ISNULL(dbo.fxfn_User_Display_get(xAssignToUserID),'') FROM fxtb_ApprovalReqList WITH(NOLOCK) 
																WHERE xMessageID = m.xMessageID AND xApprovedDate IS NOT NULL) AS xApprovalBy				
															,(select ISNULL(xAssignToUserID, '') FROM fxtb_ApprovalReqList WITH(NOLOCK) 
																WHERE xMessageID = m.xMessageID AND xApprovedDate IS NOT NULL) AS xAssignToUserID
												FROM dbo.fxtb_Messages m WITH (NOLOCK) 
															LEFT JOIN dbo.fxtb_ApprovalReqList a ON (m.xMessageID = a.xMessageID) 
															LEFT JOIN dbo.fxtb_Messages_Transacts t WITH (NOLOCK) ON (m.xMessageID = t.xMessageID AND t.xMsgTransactSeq = 1) 
															LEFT JOIN dbo.fxtb_WF_Render r WITH (NOLOCK) ON (t.xDocumentID = r.xSourceID) 
												WHERE m.xMessageID = @xParam;";
            }
        }
        /// <summary>
        /// get message summary by messageID
        /// </summary>
        public static string Sql_Get_MessageDetails_ByID {
            get {
                // Document and transaction counts use COUNT with GROUP BY, so a message with no
                // rows returns NULL there rather than 0. The three fxfn_Msg_XsactCount_get calls
                // differ only in their second argument (0, 3, 1), and each result is turned into
                // trimmed text: a count of 5 becomes '5', and NULL becomes '0'. xSentBy comes from
                // the history row with action ID 7005, or '' when none is joined.
                return @"SELECT m.xMessageID 
										,m.xMsgNo 
										,m.xCrDate 
										,m.xScheduleDate 
										,m.xCompleteDate 
										,dbo.fxfn_Msg_TypeDef_get(m.xMsgTypeID) AS xMessageType 
										,m.xMsgTypeID
										,dbo.fxfn_User_UserName_get(m.xUserID) AS xOwnerUserName 
										,dbo.fxfn_Domain_DomainName_get(m.xDomainID) AS xOwnerDomainName 
										,m.xSubject 
										,dbo.fxfn_msg_Tracking_Concat(m.xMessageID) AS xTrackValue 
										,(SELECT COUNT(d.xDocumentID) FROM dbo.fxtb_Messages_Docs d WITH (NOLOCK) WHERE d.xMessageID = m.xMessageID GROUP BY d.xMessageID) xDocCount 
										,(SELECT COUNT(t.xMessageID) FROM dbo.fxtb_Messages_Transacts t WITH (NOLOCK) WHERE t.xMessageID = m.xMessageID AND t.xIsNotifyTransaction = 0 GROUP BY t.xMessageID) xTransactCount 
										,RTRIM(CONVERT(CHAR,ISNULL(dbo.fxfn_Msg_XsactCount_get(m.xMessageID,0),0))) AS N'xComplCount' 
										,RTRIM(CONVERT(CHAR,ISNULL(dbo.fxfn_Msg_XsactCount_get(m.xMessageID,3),0))) AS N'xProcessCount' 
										,RTRIM(CONVERT(CHAR,ISNULL(dbo.fxfn_Msg_XsactCount_get(m.xMessageID,1),0))) AS N'xFailCount' 
										,m.xBillingCode 
										,ISNULL(dbo.fxfn_User_UserName_get(al.xPriUserID),'') AS xSentBy 
										,dbo.fxfn_Msg_StatusDef_get(dbo.fxfn_Msg_LastStanding_Status_get(m.xMessageID)) AS xStatus
										FROM dbo.fxtb_Messages m WITH (NOLOCK) 
										LEFT JOIN dbo.fxtb_Messages_Historys al WITH (NOLOCK) ON (m.xMessageID = al.xMessageID AND al.xActionID = 7005)
										WHERE m.xMessageID = @xParam;";
            }
        }
        /// <summary>
        /// get message summary by messageID and UID for Client(AF)
        /// </summary>
        public static string Sql_Get_MsgDetails_ByMsgIDUID {
            get {
                // OUTER APPLY lists every owner row of the message, but the WHERE test on
                // o.xUserID keeps only the row of user @xParam1, so a user with no owner row gets
                // no result. xIsRead maps xProcessSignID 1 to 0 and 2 through 6 to 1; any other
                // value, NULL included, leaves it NULL.
                return @"SELECT TOP 1 m.xMessageID 
														,m.xMsgNo 
														,m.xCrDate 
														,m.xScheduleDate 
														,m.xCompleteDate 
														,dbo.fxfn_Msg_TypeDef_get(m.xMsgTypeID) AS xMessageType 
														,dbo.fxfn_User_UserName_get(m.xUserID) AS xOwnerUserName 
														,dbo.fxfn_Domain_DomainName_get(m.xDomainID) AS xOwnerDomainName 
														,m.xSubject 
														,dbo.fxfn_msg_Tracking_Concat(m.xMessageID) AS xTrackValue 
														,(SELECT COUNT(d.xDocumentID) FROM dbo.fxtb_Messages_Docs d WITH (NOLOCK) WHERE d.xMessageID = m.xMessageID GROUP BY d.xMessageID) xDocCount 
														,(SELECT COUNT(t.xMessageID) FROM dbo.fxtb_Messages_Transacts t WITH (NOLOCK) WHERE t.xMessageID = m.xMessageID AND t.xIsNotifyTransaction = 0 GROUP BY t.xMessageID) xTransactCount 
														,RTRIM(CONVERT(CHAR,ISNULL(dbo.fxfn_Msg_XsactCount_get(m.xMessageID,0),0))) AS N'xComplCount' 
														,RTRIM(CONVERT(CHAR,ISNULL(dbo.fxfn_Msg_XsactCount_get(m.xMessageID,3),0))) AS N'xProcessCount' 
														,RTRIM(CONVERT(CHAR,ISNULL(dbo.fxfn_Msg_XsactCount_get(m.xMessageID,1),0))) AS N'xFailCount' 
														,m.xBillingCode 
														,CONVERT(bit,CASE WHEN o.xProcessSignID IN (1) THEN 0 
																				WHEN o.xProcessSignID IN (2,3,4,5,6) THEN 1 
																		END) AS xIsRead 
														,dbo.fxfn_Msg_StatusDef_get(dbo.fxfn_Msg_LastStanding_Status_get(m.xMessageID)) AS xStatus
													FROM dbo.fxtb_Messages m WITH (NOLOCK) 
													OUTER APPLY (SELECT xUserID, xProcessSignID FROM dbo.fxtb_Messages_Owners WITH(NOLOCK) WHERE xMessageID = m.xMessageID) o
													WHERE m.xMessageID = @xParam AND o.xUserID = @xParam1;";
            }
        }
        /// <summary>
        /// get message by xsact ID
        /// </summary>
        public static string Sql_Get_Message_ByXsact {
            get {
                // The comma join acts as an inner join, so a message is returned only when a
                // transaction with ID @xParam points to it.
                return @"SELECT m.* 
									FROM dbo.fxtb_Messages m WITH (NOLOCK) 
									,dbo.fxtb_Messages_Transacts t WITH (NOLOCK) 
									WHERE m.xMessageID = t.xMessageID AND t.xMsgTransactID = @xParam;";
            }
        }
        /// <summary>
        /// get component by xsact
        /// </summary>
        public static string Sql_Get_Component_ByXsact {
            get {
                // Ordering by xComptSeq hands the components of the transaction to the caller in
                // their sequence order.
                return @"SELECT xTemplateID, xAddressTypeID, xComptSeq ,xUsageRef ,xFileExtension ,xData 
                FROM dbo.fxtb_Messages_Template_Compts WITH (NOLOCK) 
                WHERE xMsgTransactID = @xParam 
                ORDER BY xComptSeq;";
            }
        }
        /// <summary>
        /// get transaction list by message ID
        /// </summary>
        public static string Sql_Get_XsactList_ByMsg {
            get {
                // Only rows with xIsNotifyTransaction = 0 are listed, ordered by xMsgTransactSeq.
                // xTransactTitle joins recipient and display address: 'Sales' with a NULL address
                // gives 'Sales - ', and a NULL recipient name makes the whole title NULL.
                // Transmission figures default to 0, '' or 'No Error' through ISNULL. xIsRRSOn and
                // xIsRRFOn are 1 when at least one notify shadow row with that code exists for the
                // transaction, else 0. xNotifyAddress takes one canonical address among the RRS
                // and RRF rows.
                return @"SELECT DISTINCT t.xMsgTransactSeq, t.xMessageID
									,t.xCrDate 
									,t.xMsgTransactID 
									,t.xTransactStatus
									,t.xRecpName
									,t.xRecpCompName
									,t.xMsgDisplayAddr 
									,t.xMsgCanonicalAddr 
									,t.xRecpName + ' - ' + ISNULL(xMsgDisplayAddr,'') AS xTransactTitle
									,t.xBaseAddrTypeID
									,t.xAddressTypeID
									,t.xLocalCSID 
									,t.xDocumentID 
									,t.xFaxDialString
									,dbo.fxfn_Address_TypeName_get(t.xAddressTypeID) AS xAddressTypeDef
									,t.xMsgCompleteDate 
									,t.xTransactAsTypeID 
									,dbo.fxfn_Msg_TransactAsTypeDef_get(t.xTransactAsTypeID) AS xTransactAsTypeDef
									,ISNULL(dbo.fxfn_XmitAttemptCount_get_byXsact(t.xMsgTransactID),0) AS xAttemptCount
									,ISNULL(dbo.fxfn_XmitPageCount_get_byXsact(t.xMsgTransactID),0) AS xInitPageCount
									,ISNULL(dbo.fxfn_XmitPageSent_get_byXsact(t.xMsgTransactID),0) AS xSentPageCount
									,ISNULL(dbo.fxfn_XmitTime_get_byXsact(t.xMsgTransactID),0) AS xTransmitTimeTotal
									,ISNULL(dbo.fxfn_XmitErrID_get_byXsact(t.xMsgTransactID),0) AS xTransmitErrID
									,ISNULL(dbo.fxfn_XmitErrInfo_get_byXsact(t.xMsgTransactID),'No Error') AS xTransmitErrInfo
									,ISNULL(dbo.fxfn_XmitRemoteCSID_get_byXsact(t.xMsgTransactID),'') AS xRemoteCSID
									,ISNULL(dbo.fxfn_XmitSpeed_get_byXsact(t.xMsgTransactID),'') AS xTransmitSpeed 
									,dbo.fxfn_Msg_StatusDef_get(t.xTransactStatus) AS xMsgTransactStatusDef
									,dbo.fxfn_xsactDocFilePath_get_byXsactID(t.xMsgTransactID) xDocImagePath 
									,r.xStorageID
									,(SELECT TOP 1 xCanonicalAddress FROM dbo.fxtb_Notify_Shadow_Rec WHERE xMsgTransactID = t.xMsgTransactID AND xNotifyDefCode IN (N'RRS',N'RRF') GROUP BY xCanonicalAddress) xNotifyAddress 
                  ,(SELECT CASE WHEN COUNT(*) > 0 THEN 1 ELSE 0 END FROM dbo.fxtb_Notify_Shadow_Rec WHERE xMsgTransactID = t.xMsgTransactID AND xNotifyDefCode = N'RRS') xIsRRSOn 
                  ,(SELECT CASE WHEN COUNT(*) > 0 THEN 1 ELSE 0 END FROM dbo.fxtb_Notify_Shadow_Rec WHERE xMsgTransactID = t.xMsgTransactID AND xNotifyDefCode = N'RRF') xIsRRFOn 
								FROM dbo.fxtb_Messages_Transacts t WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_WF_Render r WITH (NOLOCK) ON (t.xDocumentID = r.xSourceID)
								WHERE t.xMessageID = @xParam 
								AND t.xIsNotifyTransaction = 0 
								ORDER BY t.xMsgTransactSeq;";
            }
        }
        /// <summary>
        /// GET XSACT NOTIFY LIST
        /// </summary>
        public static string Sql_Get_NotifyList_ByXsact {
            get {
                // Uses the same RRS and RRF codes as the flags in Sql_Get_XsactList_ByMsg, ordered
                // by xNotifyID.
                return @"SELECT xDisplayAddress, xCanonicalAddress, xAddressTypeID
									FROM dbo.fxtb_Notify_Shadow_Rec WITH (NOLOCK) 
									WHERE xMsgTransactID = @xParam 
														AND xNotifyDefCode IN (N'RRS',N'RRF') 
									ORDER BY xNotifyID;";
            }
        }
        /// <summary>
        /// get transaction list by message ID, user ID
        /// </summary>
        public static string Sql_Get_XsactList {
            get {
                // The column set and row filter come entirely from dbo.fxfn_XsactList_get with the
                // two bound values.
                return "SELECT * FROM dbo.fxfn_XsactList_get(@xParam, @xParam1)";
            }
        }
        /// <summary>
        /// get transaction DM info by transaction ID
        /// </summary>
        public static string Sql_Get_Xsact_ByID {
            get {
                // For a notify transaction the user and domain are read from the row itself. For
                // other transactions they are looked up by transaction ID, with -1 when the lookup
                // gives NULL, and a NULL xIsNotifyTransaction gives -1 for both. Most other
                // columns are wrapped in ISNULL with -1, 0 or '' defaults. xIsOutbound is 1 only
                // when the joined message has xMsgTypeID 1, and 0 also when no message row
                // matches, since the join is LEFT.
                return @"SELECT CASE WHEN a.xIsNotifyTransaction = 1 THEN a.xNotifyUserID 
                              WHEN a.xIsNotifyTransaction = 0 THEN ISNULL(dbo.fxfn_UserID_frm_TransactID_get(a.xMsgTransactID),-1)   
                              ELSE -1
                        END xUserID
                        ,CASE WHEN a.xIsNotifyTransaction = 1 THEN a.xNotifyDomainID 
                                WHEN a.xIsNotifyTransaction = 0 THEN ISNULL(dbo.fxfn_DomainID_get(dbo.fxfn_UserID_frm_TransactID_get(a.xMsgTransactID)),-1) 
                                ELSE -1 
                         END xDomainID 
                        ,ISNULL(a.xMessageID,-1) xMessageID
                        ,ISNULL(a.xMsgTransactID,-1) xMsgTransactID  
                        ,ISNULL(a.xTransactStatus,-1) xTransactStatus  
                        ,ISNULL(a.xAddressTypeID,-1) xAddressTypeID 
                        ,ISNULL(a.xMsgDisplayAddr,N'') xMsgDisplayAddr 
                        ,ISNULL(a.xMsgCanonicalAddr,N'') xMsgCanonicalAddr 
                        ,ISNULL(a.xFaxCleansedAddr,N'') xFaxCleansedAddr 
                        ,ISNULL(a.xTemplateID,0) xTemplateID 
                        ,ISNULL(a.xIsNotifyTransaction,0) xIsNotifyTransaction 
                        ,ISNULL(a.xParentMsgTransactID,-1) xParentMsgTransactID 
	                    ,ISNULL(dbo.fxfn_XmitErrInfo_get_byXsact(xMsgTransactID), '') xErrorInfo 
	                    ,CASE WHEN m.xMsgTypeID = 1 THEN 1 ELSE 0 END xIsOutbound, m.xCrDate 
															,ISNULL(dbo.fxfn_XmitPageCount_get_byXsact(xMsgTransactID), 0) xPageCount
															,ISNULL(m.xExchRefCode,'') xExchRefCode 
															,dbo.fxfn_Msg_LSS_ID_get(m.xMessageID,'') xMsgStatusID , a.xMsgTransactSeq 
                    FROM dbo.fxtb_Messages_Transacts a WITH (NOLOCK) 
	                    LEFT JOIN dbo.fxtb_Messages m WITH (NOLOCK) ON (a.xMessageID = m.xMessageID)
                    WHERE a.xMsgTransactID = @xParam;";
            }
        }
        /// <summary>
        /// get transaction details by transaction ID
        /// </summary>
        public static string Sql_Get_XsactDetails_ByID {
            get {
                // xTransactStatusDef depends on the status: 16 takes the render error and falls
                // back to the render job error, 1 or 21 take the transmission error or 'No Error',
                // and any other value gives ''. A NULL status matches none of the branches and
                // stays NULL. xFileSizes divides the rendered size by 1000 as float, so 2500 bytes
                // gives 2.5, and it is NULL without a render row. Render jobs are joined by
                // message ID with xSourceTypeID 2.
                return @"SELECT t.xMsgTransactID, t.xParentMsgTransactID  
											,t.xMessageID 
											,t.xMsgTransactSeq 
											,t.xCrDate 
											,t.xTransactStatus 
											,CASE WHEN t.xTransactStatus = 16 THEN ISNULL(r.xErrorInfo,j.xErrorInfo)  
																WHEN t.xTransactStatus IN (1,21) THEN ISNULL(dbo.fxfn_XmitErrInfo_get_byXsact(t.xMsgTransactID),'No Error') 
																WHEN t.xTransactStatus NOT IN (1,16,21) THEN ''  
											 END AS xTransactStatusDef
											,t.xMsgCompleteDate 
											,t.xTransactAsTypeID 
											,dbo.fxfn_Msg_TransactAsTypeDef_get(t.xTransactAsTypeID) AS xTransactAsTypeDef 
											,t.xRecpCompName 
											,t.xRecpName
											,t.xMsgDisplayAddr 
											,t.xAddressTypeID 
											,dbo.fxfn_Address_TypeName_get(t.xAddressTypeID) AS xAddressTypeDef
											,t.xLocalCSID 
											,t.xDocumentID 
											,t.xFaxDialString
											,ISNULL(dbo.fxfn_XmitAttemptCount_get_byXsact(t.xMsgTransactID),0) AS xAttemptCount
											,ISNULL(dbo.fxfn_XmitPageCount_get_byXsact(t.xMsgTransactID),0) AS xInitPageCount
											,ISNULL(dbo.fxfn_XmitPageSent_get_byXsact(t.xMsgTransactID),0) AS xSentPageCount
											,ISNULL(dbo.fxfn_XmitTime_get_byXsact(t.xMsgTransactID),0) AS xTransmitTimeTotal
											,ISNULL(dbo.fxfn_XmitErrID_get_byXsact(t.xMsgTransactID),0) AS xTransmitErrID
											,ISNULL(dbo.fxfn_XmitErrInfo_get_byXsact(t.xMsgTransactID),'No Error') AS xTransmitErrInfo
											,ISNULL(dbo.fxfn_XmitRemoteCSID_get_byXsact(t.xMsgTransactID),'') AS xRemoteCSID
											,ISNULL(dbo.fxfn_XmitSpeed_get_byXsact(t.xMsgTransactID),'') AS xTransmitSpeed 
											,dbo.fxfn_Msg_TypeDef_get(m.xMsgTypeID) AS xMessageType             
													, m.xMsgNo, m.xMsgTypeID
									,ISNULL(dbo.fxfn_Msg_Tracking_Concat(m.xMessageID),'') AS xTrackValue
									,(cast(r.xOpSizeBytes as float)/1000) as xFileSizes
								FROM dbo.fxtb_Messages_Transacts t WITH (NOLOCK) 
											LEFT JOIN dbo.fxtb_Messages m WITH (NOLOCK) ON (t.xMessageID = m.xMessageID) 
											LEFT JOIN dbo.fxtb_WF_Render r WITH (NOLOCK) ON (t.xDocumentID = r.xSourceID) 
												LEFT JOIN dbo.fxtb_WF_Render_Jobs j WITH (NOLOCK) ON (m.xMessageID = j.xSourceID AND j.xSourceTypeID = 2) 
								WHERE xMsgTransactID =  @xParam;";
            }
        }
        /// <summary>
        /// get transaction ID by its sequence number and message ID
        /// </summary>
        public static string Sql_Get_XsactID_BySeq_And_Msg {
            get {
                // Notify transactions are excluded, so a sequence number matches only a regular
                // transaction of the message.
                return @"SELECT xMsgTransactID 
									FROM dbo.fxtb_Messages_Transacts WITH (NOLOCK) 
									WHERE xMessageID = @xParam AND 
										xMsgTransactSeq = @xParam1 AND xIsNotifyTransaction = 0;";
            }
        }
        /// <summary>
        /// get 1st transaction by message ID
        /// </summary>
        public static string Sql_Get_1stXsactID_ByMsg {
            get {
                // Unlike Sql_Get_XsactID_BySeq_And_Msg, this has no xIsNotifyTransaction filter,
                // only sequence 1.
                return @"SELECT xMsgTransactID 
									FROM dbo.fxtb_Messages_Transacts WITH (NOLOCK) 
									WHERE xMessageID = @xParam AND xMsgTransactSeq = 1;";
            }
        }
        /// <summary>
        /// ger notify transaction list by parent transaction ID
        /// </summary>
        public static string Sql_Get_NotifyXsactList_ByParent {
            get {
                // The display name is the message sender for notify codes MSS or MSF and the
                // recipient otherwise. When no shadow row joins, the code is NULL, so the
                // recipient name is used. Rows come in ascending transaction ID order.
                return @"SELECT DISTINCT t.xMsgTransactID ,t.xTransactStatus 
														,CASE WHEN sr.xNotifyDefCode IN ('MSS','MSF') THEN m.xSenderName ELSE t.xRecpName END AS xDisplayName, xMsgDisplayAddr
														,CASE WHEN sr.xNotifyDefCode IN ('MSS','MSF') THEN m.xSenderName ELSE t.xRecpName END + ' - ' + ISNULL(t.xMsgDisplayAddr,'') AS xTransactTitle 
														,t.xBaseAddrTypeID, dbo.fxfn_Msg_StatusDef_get(t.xTransactStatus) AS xMsgTransactStatus 
														,dbo.fxfn_xsactDocFilePath_get_byXsactID(t.xMsgTransactID) xDocImagePath 
														,r.xStorageID, t.xAddressTypeID 
														FROM dbo.fxtb_Messages_Transacts t WITH (NOLOCK) 
														LEFT JOIN dbo.fxtb_WF_Render r WITH (NOLOCK) ON (t.xDocumentID = r.xSourceID) 
														LEFT JOIN dbo.fxtb_Notify_Shadow_Rec sr WITH (NOLOCK) ON (t.xNotifyID = sr.xNotifyID) 
														LEFT JOIN dbo.fxtb_Messages m WITH (NOLOCK) ON (t.xMessageID = m.xMessageID) 
														WHERE t.xParentMsgTransactID = @xParam 
														AND t.xIsNotifyTransaction = 1 
														ORDER BY t.xMsgTransactID ASC;";
            }
        }
        /// <summary>
        /// Returns every column of dbo.fxfn_NotifyList_AF_get for the two bound values; this and
        /// the next two members differ only in the function they call.
        /// </summary>
        public static string Sql_Get_AFNotify_List {
            get {
                return "SELECT * FROM dbo.fxfn_NotifyList_AF_get(@xParam, @xParam1);";
            }
        }
        /// <summary>
        /// Same shape as Sql_Get_AFNotify_List but reads dbo.fxfn_NotifyList_IB_get.
        /// </summary>
        public static string Sql_Get_IBNotify_List {
            get {
                return "SELECT * FROM dbo.fxfn_NotifyList_IB_get(@xParam, @xParam1);";
            }
        }
        /// <summary>
        /// Same shape as Sql_Get_AFNotify_List but reads dbo.fxfn_NotifyList_OB_get.
        /// </summary>
        public static string Sql_Get_OBNotify_List {
            get {
                return "SELECT * FROM dbo.fxfn_NotifyList_OB_get(@xParam, @xParam1);";
            }
        }
        /// <summary>
        /// get message transmission list
        /// </summary>
        public static string Sql_Get_XmitList_ByXsact {
            get {
                // xTransmitTitle is the sequence number printed as text, so sequence 3 shows as
                // '3'; rows follow xMsgTransmitSeq.
                return @"SELECT xMsgTransmitID ,xBaseAddrTypeID, xMsgTransmitSeq 
                ,CONVERT(varchar(3),xMsgTransmitSeq) xTransmitTitle   
                FROM dbo.fxtb_Messages_Transmits_All WITH (NOLOCK) 
                WHERE xMsgTransactID = @xParam  
                ORDER BY xMsgTransmitSeq;";
            }
        }
        /// <summary>
        /// GET Message transmission
        /// </summary>
        public static string Sql_Get_Xmit_ByID_And_AddrType {
            get {
                // The explicit column list fixes the order and names of what dbo.fxfn_XmitPr_get
                // returns for the transmission and address type bound as @xParam and @xParam1.
                return @"SELECT xMsgTransmitID
            ,xMsgTransactID 
            ,xCrDate 
            ,xScheduleDate 
            ,xCompleteDate
            ,xAttemptMaxNo
            ,xAttemptNo
            ,xPageCountInit
            ,xStartPageNo
            ,xPageCountSent
            ,xTransmitStatus
            ,xTransmitStatusDef
            ,xPortNo
            ,xBoardID
            ,xServerIP
            ,xAgentID
            ,xFaxProtocol
            ,xTransmitSpeed
            ,xCallDuration
            ,xTransmitDuration
            ,xFaxResolution
            ,xCalledNumber
            ,xCallingNumber
            ,xRemoteCSID
            ,xRoutingInfo
            ,xCompressionMode
            ,xErrorID
            ,xErrorInfo 
            FROM dbo.fxfn_XmitPr_get(@xParam, @xParam1);";
            }
        }
        /// <summary>
        /// get message owner details by user message ID
        /// </summary>
        public static string Sql_Get_Owner_ByUserMsg {
            get {
                // No xIsDeleted filter is applied; the flag is returned for the caller to check.
                return @"SELECT xUserMsgID, xUserID, xDomainID, xMessageID, xGrantOwnerType, xProcessSignID, xFolderID, xIsDeleted
                  FROM fxtb_Messages_Owners
                  WHERE xUserMsgID = @xParam;";
            }
        }
        /// <summary>
        /// get message owner details by message and owner user account ID
        /// </summary>
        public static string Sql_Get_Owner_ByMsg_And_User {
            get {
                // When a user has several owner rows for the message, ordering by xUserMsgID makes
                // TOP 1 pick the lowest one.
                return @"SELECT TOP 1 * 
									FROM dbo.fxtb_Messages_Owners 
									WHERE xMessageID = @xParam AND xUserID = @xParam1 
									ORDER BY xUserMsgID;";
            }
        }
        /// <summary>
        /// Get Message Owner
        /// </summary>
        public static string Sql_Get_Owner_For_Viewer {
            get {
                // A user qualifies by owning the message or by being the assignee of one of its
                // approval requests. In the second case the IN test holds for every owner row of
                // the message, so the lowest xUserMsgID row is returned even though it belongs to
                // another user.
                return @"SELECT TOP 1 * 
									FROM dbo.fxtb_Messages_Owners 
									WHERE xMessageID = @xParam AND 
									(xUserID = @xParam1 OR xMessageID IN 
									(SELECT xMessageID FROM dbo.fxtb_ApprovalReqList WHERE xMessageID = @xParam AND xAssignToUserID = @xParam1))
									ORDER BY xUserMsgID;";
            }
        }
        /// <summary>
        /// get tracking record list
        /// </summary>
        public static string Sql_Get_TrackRecList_ByMsg {
            get {
                // xSetDictID becomes -1 when the configured dictionary has no values. That
                // includes a NULL or missing configuration, because the count then finds no rows,
                // so the '0' default in ISNULL is not reached. Records come in xTrackRecID order.
                return @"SELECT m.xMessageID, m.xUserID, m.xDomainID, m.xTrackCfgID  
									,m.xTrackRecID, m.xDisplayLabel ,m.xTrackValue, m.xDictValueID, m.xIsRequired
									,CASE WHEN (SELECT COUNT (*) from fxtb_Msg_Track_Dict_Values WITH (NOLOCK) WHERE xDictID = c.xSetDictID) = 0 THEN -1 ELSE ISNULL(c.xSetDictID, '0') END AS xSetDictID
									,c.xDataFormat, c.xValueMinLen, c.xValueMaxLen, c.xMinLenSet, c.xMaxLenSet, c.xCustomFormat 
									FROM dbo.fxtb_Messages_Track_Rec m WITH (NOLOCK) 
									LEFT JOIN dbo.fxtb_Msg_Track_Cfg c WITH (NOLOCK) ON m.xTrackCfgID = c.xTrackCfgID 
									WHERE xMessageID = @xParam 
									ORDER BY xTrackRecID;";
            }
        }
        /// <summary>
        /// GET COUNT TRACK REC
        /// </summary>
        public static string Sql_Get_CountTrackRec_ByMsg {
            get {
                // An aggregate without GROUP BY always yields one row, with 0 when the message has
                // no tracking records.
                return @"SELECT COUNT( * ) AS xCount FROM dbo.fxtb_Messages_Track_Rec WITH (NOLOCK) WHERE xMessageID = @xParam;";
            }
        }
        /// <summary>
        /// get tracking record detail, based on tracking record ID
        /// </summary>
        public static string Sql_Get_TrackRec_ByID {
            get {
                // Matches on the record's own ID, so at most the one record comes back.
                return @"SELECT xMessageID, xTrackCfgID, xDisplayLabel, xTrackValue, xIsRequired, xUserID, xDomainID, xDictValueID 
                  FROM dbo.fxtb_Messages_Track_Rec WITH (NOLOCK) 
                  WHERE xTrackRecID = @xParam;";
            }
        }
        /// <summary>
        /// get document list by message
        /// </summary>
        public static string Sql_Get_DocList_ByMsg {
            get {
                // Rows with xMsgTypeID 2 take document ID, file name, size and storage from the
                // render row of their regular transactions. Other types take them from
                // fxtb_Documents, falling back to the message doc row. The test on d.xDocumentID
                // holds whenever it is not NULL, so the fallback file name is used only when no
                // document row joins; then xDocTypeID defaults to 3 and xSizeBytes to -1. A
                // message with no doc rows still yields one row, because the joins start from
                // fxtb_Messages.
                return @"SELECT  CASE WHEN m.xMsgTypeID = 2 THEN mt.xDocumentID ELSE CASE WHEN d .xDocumentID IS NOT NULL OR
														 d .xDocumentID <> '' THEN d .xDocumentID ELSE NULL END END AS xDocumentID
														 , ISNULL(md.xIsMerge, 0) AS xIsMerge
														 , md.xSeq
														 ,CASE WHEN m.xMsgTypeID = 2 THEN r.xOpFileName ELSE CASE WHEN d .xDocumentID IS NOT NULL OR
														 d .xDocumentID <> '' THEN d .xDocName ELSE md.xFileName END END AS xFileName
														 ,CASE WHEN m.xMsgTypeID = 2 THEN dbo.fxfn_Store_AddrPath_get(r.xStorageID, r.xFullPath) ELSE dbo.fxfn_Store_AddrPath_get(md.xStorageID, 
														 md.xAttachSourcePath) END AS xAttachSourcePath
														 , ISNULL(d.xDocTypeID, 3) AS xDocTypeID
														 ,CASE WHEN m.xMsgTypeID = 2 THEN r.xOpSizeBytes ELSE ISNULL(d .xSizeBytes, - 1) END AS xSizeBytes, 
														 CASE WHEN m.xMsgTypeID = 2 THEN r.xStorageID ELSE md.xStorageID END AS xStorageID
										FROM fxtb_Messages AS m WITH (NOLOCK) LEFT OUTER JOIN
														 fxtb_Messages_Docs AS md WITH (NOLOCK) ON md.xMessageID = m.xMessageID LEFT OUTER JOIN
														 fxtb_Documents AS d WITH (NOLOCK) ON md.xServDocumentID = d.xDocumentID LEFT OUTER JOIN
														 fxtb_Messages_Transacts AS mt WITH (NOLOCK) ON m.xMessageID = mt.xMessageID AND m.xMsgTypeID = 2 AND mt.xIsNotifyTransaction = 0 LEFT OUTER JOIN
														 fxtb_WF_Render AS r WITH (NOLOCK) ON mt.xDocumentID = r.xSourceID
										WHERE m.xMessageID = @xParam;";
            }
        }
        /// <summary>
        /// get barcode list by message
        /// </summary>
        public static string Sql_Get_BarCodeList_ByMsg {
            get {
                // No ORDER BY, so barcode rows come back in whatever order the server reads them.
                return @"SELECT xBarCodeType,xAppearInPage,xBarCodeValue  
									FROM dbo.fxtb_Messages_Barcodes WITH (NOLOCK) 
									WHERE xMessageID = @xParam;";
            }
        }
        /// <summary>
        /// check if user is mesage owner
        /// </summary>
        public static string Sql_Is_Msg_Owner {
            get {
                // Here @xParam is the user and @xParam1 the message, the reverse of most members.
                // The result is the text 'true' or 'false', not a bit. The tests run in order:
                // direct owner, approval assignee, then delegatee of any owner of the message.
                return @"SELECT CASE 
								WHEN (SELECT COUNT (*) FROM dbo.fxtb_Messages_Owners WITH (NOLOCK) 
												WHERE xMessageID = @xParam1 AND xUserID = @xParam) > 0 THEN 'true' 
								WHEN (SELECT COUNT (*) FROM dbo.fxtb_ApprovalReqList WITH (NOLOCK) 
												WHERE xMessageID = @xParam1 AND xAssignToUserID = @xParam) > 0 THEN 'true' 
								WHEN (SELECT COUNT (*) FROM dbo.fxtb_Delg_Assign a WITH (NOLOCK) 
												WHERE a.xDelegatee = @xParam 
													AND EXISTS (SELECT 1 FROM dbo.fxtb_Messages_Owners o WITH (NOLOCK) 
																							WHERE o.xMessageID = @xParam1 AND o.xUserID = a.xDelegator)) > 0 THEN 'true'
								ELSE 'false' 
								END xIsOwner;";
            }
        }
        /// <summary>
        /// check is message deleted
        /// </summary>
        public static string Sql_Is_Msg_Deleted {
            get {
                // Also takes the user as @xParam and the message as @xParam1. A user with no owner
                // row gets no row at all rather than a false value.
                return @"SELECT TOP 1 xIsDeleted 
									FROM dbo.fxtb_Messages_Owners WITH (NOLOCK) 
									WHERE xUserID = @xParam AND xMessageID = @xParam1 ORDER BY xUserMsgID;";
            }
        }
        /// <summary>
        /// check is message permitted 
        /// </summary>
        public static string Sql_Is_Msg_Permitted {
            get {
                // 'true' only when the user whose ID is held under config key
                // FAX.RECV.UNASSIGNED.USER for @xParam owns message @xParam1, that message has
                // type 2, and the owner row is in folder 1001 and not deleted. The config value is
                // converted to bigint, so a non-numeric value makes the statement fail. The
                // aggregate always yields one row.
                return @"SELECT CASE WHEN COUNT(*) = 0 THEN 'false' ELSE 'true' END xIsPermitted 
								FROM dbo.fxtb_Messages_Owners o WITH (NOLOCK) 
								,dbo.fxtb_Messages m WITH (NOLOCK) 
								WHERE o.xUserID = CONVERT(bigint,dbo.fxfn_CfgValue_get(@xParam,N'FAX.RECV.UNASSIGNED.USER')) 
								AND o.xMessageID = @xParam1
								AND o.xMessageID = m.xMessageID 
								AND m.xMsgTypeID = 2 
								AND o.xFolderID = 1001 
								AND o.xIsDeleted = 0;";
            }
        }
        /// <summary>
        /// get path & storage for message 
        /// </summary>
        public static string Sql_Get_PathStorage_ByMsg {
            get {
                // Only transaction sequence 1 is read. Type 2 messages always pass, type 1
                // messages need a render row with xRenderStatus 0, and any other type gives no
                // row.
                return @"SELECT dbo.fxfn_Store_AddrPath_get(r.xStorageID,r.xFullPath) As xPath,r.xStorageID 
									FROM dbo.fxtb_Messages_Transacts t WITH (NOLOCK) 
												LEFT JOIN dbo.fxtb_WF_Render r WITH (NOLOCK) ON (t.xDocumentID = r.xSourceID)
												LEFT OUTER join dbo.fxtb_Messages m WITH (NOLOCK) on (m.xmessageid = t.xmessageID)
									WHERE t.xMessageID = @xParam AND t.xMsgTransactSeq = 1 
											AND (m.xmsgtypeid = 2 OR (m.xmsgtypeid = 1 AND r.xRenderStatus = 0));";
            }
        }
        /// <summary>
        /// get path & storage for transaction 
        /// </summary>
        public static string Sql_Get_PathStorage_ByXsact {
            get {
                // Same type and render-status filter as Sql_Get_PathStorage_ByMsg, but it selects
                // one transaction by its ID instead of the first by sequence.
                return @"SELECT dbo.fxfn_Store_AddrPath_get(r.xStorageID,r.xFullPath) As xPath,r.xStorageID 
									FROM dbo.fxtb_Messages_Transacts t WITH (NOLOCK) 
												LEFT JOIN dbo.fxtb_WF_Render r WITH (NOLOCK) ON (t.xDocumentID = r.xSourceID)
												LEFT OUTER join dbo.fxtb_Messages m WITH (NOLOCK) on (m.xmessageid = t.xmessageID)						
									WHERE t.xMsgTransactID = @xParam
											AND (m.xmsgtypeid = 2 OR (m.xmsgtypeid = 1 AND r.xRenderStatus = 0));";
            }
        }

        /// <summary>
        /// Lists the schedule table for one address type. The number is both the table-name suffix
        /// and the xBaseAddrTypeID filter on the transmit join: "2" reads dbo.fxtb_schedule_2 and
        /// joins transmits with base address type 2.
        /// </summary>
        public static string Sql_Get_Msg_In_Schedule(string addrType) {
            // xIsReady is 1 only when xPickable is 1; other values give 0, and NULL falls through
            // to the ELSE and stays NULL. A port number of -1 is shown as NULL. For base address
            // type 2 the address is the fax dial string, or '' if missing; otherwise it is the
            // display address. Sizes are divided by 1000, and both size and page count default to
            // 0 without a render row.
            return string.Format(@"select s.xmsgtransmitid 
  , s.xcrdate 
  , s.xscheduledate 
  , s.xpriority 
  , CONVERT(bit,CASE WHEN s.xPickable <> 1 THEN 0 ELSE s.xPickable END) As xIsReady
  , s.xpickable
  , s.xagentid 
  , s.xserverip 
  , s.xboardid 
  , CASE WHEN S.xportno = -1 THEN NULL ELSE xPortNo END as xPortNo
  , s.xbatchno 
  , CONVERT(bit,s.xispause) as 'Paused?' 
  , s.xispause
  , t.xMessageID 
  , CASE WHEN t.xBaseAddrTypeID = 2 THEN ISNULL(t.xFaxDialString,'') ELSE t.xMsgDisplayAddr END xAddress
	, m.xMsgNo
  , ISNULL((cast(r.xOpSizeBytes as float)/1000), 0) AS xOpSizeBytes
  , ISNULL(r.xPageCount , 0) AS xPageCount
FROM dbo.fxtb_schedule_{0} s WITH (NOLOCK)
LEFT JOIN dbo.fxtb_Messages_Transmits_ALL ta WITH (NOLOCK) ON (s.xMsgTransmitID = ta.xMsgTransmitID AND ta.xBaseAddrTypeID = {0})
LEFT JOIN dbo.fxtb_Messages_Transacts t WITH (NOLOCK) ON (ta.xMsgTransactID = t.xMsgTransactID)
LEFT JOIN dbo.fxtb_Messages m WITH (NOLOCK) ON (t.xMessageID = m.xMessageID)
LEFT JOIN dbo.fxtb_WF_Render r WITH (NOLOCK) ON (r.xSourceID = t.xDocumentID AND r.xSourceTypeID = 2);", SafeAddrType(addrType));
        }

        public static string Sql_Get_Msg_In_Queue(string addrType) {
            // Builds the queue counterpart of Sql_Get_Msg_In_Schedule from fxtb_queue_{0}. It adds
            // xpickeddate and has no xbatchno, and it uses the same sanitized number for the table
            // suffix and the join filter.
            return string.Format(@"select q.xmsgtransmitid
  , q.xcrdate
  , q.xscheduledate 
  , q.xpriority 
  , CONVERT(bit,CASE WHEN q.xPickable <> 1 THEN 0 ELSE q.xPickable END) As xIsReady
  , q.xpickable
  , q.xpickeddate 
  , q.xagentid 
  , q.xserverip 
  , q.xboardid 
  , CASE WHEN q.xportno = -1 THEN NULL ELSE xPortNo END as xPortNo
  , CONVERT(bit,q.xispause)as 'Paused?' 
  , q.xispause
  , t.xMessageID 
  , m.xMsgNo
  , CASE WHEN t.xBaseAddrTypeID = 2 THEN ISNULL(t.xFaxDialString,'') ELSE t.xMsgDisplayAddr END xAddress
  , ISNULL((cast(r.xOpSizeBytes as float)/1000), 0) AS xOpSizeBytes
  , ISNULL(r.xPageCount , 0) AS xPageCount
FROM fxtb_queue_{0} q WITH (NOLOCK)
LEFT JOIN dbo.fxtb_Messages_Transmits_ALL ta WITH (NOLOCK) ON (q.xMsgTransmitID = ta.xMsgTransmitID AND ta.xBaseAddrTypeID = {0})
LEFT JOIN dbo.fxtb_Messages_Transacts t WITH (NOLOCK) ON (ta.xMsgTransactID = t.xMsgTransactID)
LEFT JOIN dbo.fxtb_Messages m WITH (NOLOCK) ON (t.xMessageID = m.xMessageID)
LEFT JOIN dbo.fxtb_WF_Render r WITH (NOLOCK) ON (r.xSourceID = t.xDocumentID AND r.xSourceTypeID = 2);", SafeAddrType(addrType));
        }

        /// <summary>
        /// address type as a plain number, so it can be placed in a table name
        /// </summary>
        private static string SafeAddrType(string addrType) {
            long value;
            // NumberStyles.Integer accepts surrounding spaces and a leading sign, and the
            // invariant culture re-prints the parsed value. So " +02 " becomes "2" and "-5" stays
            // "-5", while "2x" or a value outside the long range becomes an empty string.
            return long.TryParse(addrType, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? value.ToString(CultureInfo.InvariantCulture)
                : string.Empty;
        }
        /// <summary>
        /// Get Message's Status
        /// </summary>
        public static string Sql_Get_MsgStatus {
            get {
                // Nests the two functions so the last standing status ID of message @xParam comes
                // back as its text description.
                return @"Select dbo.fxfn_Msg_StatusDef_get(dbo.fxfn_Msg_LastStanding_Status_get(@xParam)) AS xMsgStatus;";
            }
        }
        /// <summary>
        /// get user message list in descending order
        /// </summary>
        public static string Sql_Get_UserMsg_List_Desc {
            get {
                // TOP (@xParam2) needs a numeric bound value and, together with ORDER BY, keeps
                // the newest rows: 50 returns the 50 most recent by xCrDate. The third function
                // argument is fixed at -1, so the bound parameters skip from @xParam1 to @xParam3.
                return @"SELECT TOP (@xParam2) * FROM dbo.fxfn_UserMsg_MsgList_get(@xParam, @xParam1, -1,@xParam3, @xParam4, @xParam5, @xParam6) 
                  ORDER BY xCrDate DESC;";
            }
        }
        /// <summary>
        /// get user message list in ascending order
        /// </summary>
        public static string Sql_Get_UserMsg_List_Asc {
            get {
                // Same call as Sql_Get_UserMsg_List_Desc, but ordered by xCrDate ascending, so TOP
                // keeps the oldest rows.
                return @"SELECT TOP (@xParam2) * FROM dbo.fxfn_UserMsg_MsgList_get(@xParam, @xParam1, -1,@xParam3, @xParam4, @xParam5, @xParam6) 
                  ORDER BY xCrDate;";
            }
        }
        public static string Sql_Get_Xsact_Msg_Content {
            get {
                return @"SELECT c.xID, c.xPageNo, c.xContent 
									FROM dbo.fxtb_Messages_Contents c 
										JOIN dbo.fxtb_Messages_Transacts t WITH (NOLOCK) ON (c.xDocumentID = t.xDocumentID) 
									WHERE t.xMsgTransactID = @xParam 
									ORDER BY xPageNo ASC;";
            }
        }
    }
}
