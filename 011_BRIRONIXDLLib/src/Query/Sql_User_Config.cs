/*
 * Holds the SQL text that the data layer runs to read one user's configuration, each as a
 * read-only static string property whose getter returns a fixed verbatim literal. Every query
 * expects one parameter named @xParam, which the caller must bind before running it. In most
 * queries @xParam is compared with xUserID, and in the route query it is also matched against the
 * user's group entries. Seven of the nine queries read dbo.fxvw_Users_ProfAndSett, and many return
 * each setting next to a companion column with the same name plus _IsSet. Password columns are
 * passed through dbo.fxfn_Decrypt and aliased back to their original names. No state is shared, so
 * the properties can be read in any order and from any thread.
 */
using System.Linq;

namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_User_Config
    {
        /// <summary>
        /// Widest of the user queries, returning every setting group in one row. The groups are
        /// company address, culture, send and receive controls, retry attempts and delays, address
        /// book and message options, dial rules, Exchange, templates and email relay. The matching
        /// _IsSet flags follow, and SEND_CTRL_USER_XSACT_LIMIT with its flag is appended last.
        /// </summary>
        public static string Sql_Get_AllConfig
        {
            // Returns the same literal on every read. C# interns identical string literals, so
            // repeated reads allocate nothing and need no caching.
            get
            {
                #region config
                // USER_EXCHANGE_PASSWORD and EMAIL_SEND_AUTH_PWD are each converted to
                // varbinary(MAX) before being handed to dbo.fxfn_Decrypt. The AS alias gives the
                // result its original column name, because a computed expression otherwise comes
                // back unnamed and lookups by name would miss it. The rest of the list is plain
                // view columns. If no row has xUserID equal to @xParam, the result set is empty,
                // and callers must handle zero rows.
                return @"SELECT COMPANY_ADDR_CITY, COMPANY_ADDR_COUNTRY, COMPANY_ADDR_POSTAL,
                  COMPANY_ADDR_STATE, COMPANY_ADDR_STREET1, COMPANY_ADDR_STREET2, 
                  COMPANY_ADDR_STREET3, COMPANY_NAME, CULTURE_DATE_FORMAT, CULTURE_LANGUAGE,
                  CULTURE_TIME_FORMAT, CULTURE_TIME_ZONE, FAX_RECV_UNASSIGNED_USER,
                  RECV_CTRL_USER_FORWARD_ON, RECV_CTRL_USER_FORWARD_1, RECV_CTRL_USER_FORWARD_ATTACH_MAXBYTES_1, 
                  RECV_CTRL_USER_FORWARD_ATTACH_1, RECV_CTRL_USER_FORWARD_2, RECV_CTRL_USER_FORWARD_3, 
                  RECV_CTRL_USER_FORWARD_4, RECV_CTRL_USER_FORWARD_5, RECV_CTRL_USER_FORWARD_6, 
                  RECV_CTRL_USER_FORWARD_7, RECV_CTRL_USER_FORWARD_9, SEND_CTRL_USER_ON, 
                  SEND_CTRL_USER_1, SEND_CTRL_USER_2, SEND_CTRL_USER_2_COLOR, SEND_CTRL_USER_2_INTL,
                  SEND_CTRL_USER_3, SEND_CTRL_USER_4, SEND_CTRL_USER_5, SEND_CTRL_USER_6, 
                  SEND_CTRL_USER_7, SEND_CTRL_USER_9, SEND_XMIT_MX_ATTEMPT_1, SEND_XMIT_MX_ATTEMPT_2, 
                  SEND_XMIT_MX_ATTEMPT_3, SEND_XMIT_MX_ATTEMPT_4, SEND_XMIT_MX_ATTEMPT_5, 
                  SEND_XMIT_MX_ATTEMPT_6, SEND_XMIT_MX_ATTEMPT_7, SEND_XMIT_MX_ATTEMPT_9,
                  SEND_XMIT_RETRY_DELAY_1, SEND_XMIT_RETRY_DELAY_2, SEND_XMIT_RETRY_DELAY_3, 
                  SEND_XMIT_RETRY_DELAY_4, SEND_XMIT_RETRY_DELAY_5, SEND_XMIT_RETRY_DELAY_6, 
                  SEND_XMIT_RETRY_DELAY_7, SEND_XMIT_RETRY_DELAY_9, USER_ADDRBOOK_EDIT,
                  USER_ADDRBOOK_EDIT_PRIV, USER_DEFAULT_COVER_PAGE,
                  USER_AUTO_LOGON, USER_MSG_ASSIGN, USER_MSG_DELETE_PERMANENT_ALLOW,
                  USER_MSG_RECEIVE_FAIL, USER_MSG_RECEIVE_SUCCESS, USER_MSG_SEND_FAIL, 
                  USER_MSG_SEND_SUCCESS, USER_OPTION_SET, USER_P_FOLDER_LEVEL_ALLOW,
                  AUTH_APPROVAL_USER_ID, AUTH_EXT_ON, DOC_CTRL_USER_UPLOAD_ALLOW, 
                  DOC_CTRL_USER_UPLOAD_QUOTA, QUEUE_PRIORITY, QUEUE_PRIORITY_DECREMENT,
                  QUEUE_PRIORITY_DECREMENT_LOW, FORWARD_CTRL_USER_ON, RENDER_EMAIL_ATTACHMENT_FORMAT,
                  FAX_RECV_ALLOW_PARTIAL, FAX_RECV_FORWARD_ATTACH_MAXBYTES_1,FAX_RECV_FORWARD_ATTACH_1,
                  FAX_SEND_DEFAULT_ADDR_TYPE, FAX_SEND_DIAL_PREFIX, FAX_SEND_DIAL_PREFIX_RULE, 
                  FAX_SEND_DIAL_SUFFIX, FAX_SEND_DIAL_SUFFIX_RULE, FAX_SEND_LOCAL_CALLER_ID,
                  FAX_SEND_LOCAL_CSID, FAX_SEND_LOCAL_NUMBER, FAX_SEND_XMIT_RESO, TELCO_DIAL_RULES_AREA_CODE,
                  TELCO_DIAL_RULES_COUNTRY_CODE, USER_PREFER_PRINT_SAVE_FORMAT, 
                  USER_DEFAULT_GRID_PAGE_SIZE, USER_DEFAULT_GRID_REFRESH_INTERVAL,
									USER_EXCHANGE_DOMAIN, USER_EXCHANGE_INTEGRATION_ENABLE,
									dbo.fxfn_Decrypt(CONVERT(varbinary(MAX),USER_EXCHANGE_PASSWORD)) AS USER_EXCHANGE_PASSWORD, 
									USER_EXCHANGE_USERNAME,
									FAX_SEND_NOTIFY_ATTACH_MAXBYTES_1, FAX_SEND_NOTIFY_ATTACH_1,
									SEND_CTRL_USER_ATTACH_MAXBYTES_1, SEND_CTRL_USER_ATTACH_1, USER_BROADCAST_ALLOW, 
                  USER_DELEGATION_ALLOW, GENERAL_DELIVERY_FROM, GENERAL_NOTIFICATION_FROM, GENERAL_PWD_SENDER_FROM,
									TEMPLATE_DELIVERY, TEMPLATE_NOTIFY_AR, TEMPLATE_NOTIFY_ARF, TEMPLATE_NOTIFY_ARS,
									TEMPLATE_NOTIFY_MAR, TEMPLATE_NOTIFY_MFR, TEMPLATE_NOTIFY_MRF,
									TEMPLATE_NOTIFY_MRS, TEMPLATE_NOTIFY_MSF, TEMPLATE_NOTIFY_MSS,
									TEMPLATE_NOTIFY_RE, TEMPLATE_NOTIFY_RRF, TEMPLATE_NOTIFY_RRS,
									TEMPLATE_NOTIFY_SP, TEMPLATE_PRINT_MSG,
                  USER_MSG_IB_SENDER_NAME_MATCH, FAX_SEND_XMIT_HEADER, FAX_SEND_PAGE_COUNT_LIMIT ,
									USER_MSG_AUTO_RESUME_ON, USER_MSG_HISTORY_VIEW_ALLOW,
									USER_MSG_SEND_BATCH, TEMPLATE_NOTIFY_MSB,TEMPLATE_NOTIFY_RP,
									dbo.fxfn_Decrypt(CONVERT(varbinary(MAX),EMAIL_SEND_AUTH_PWD)) AS EMAIL_SEND_AUTH_PWD,
									EMAIL_SEND_AUTH_USERNAME, EMAIL_SEND_DEFAULT_CREDENTIAL_ON,
									EMAIL_SEND_DELIVERY_METHOD, EMAIL_SEND_PICKUP_LOCATION, EMAIL_SEND_PORT,
									EMAIL_SEND_SERVER, EMAIL_SEND_SSL_ON, EMAIL_SEND_TIMEOUT,
									COMPANY_ADDR_CITY_IsSet, COMPANY_ADDR_COUNTRY_IsSet, COMPANY_ADDR_POSTAL_IsSet,
                  COMPANY_ADDR_STATE_IsSet, COMPANY_ADDR_STREET1_IsSet, COMPANY_ADDR_STREET2_IsSet, 
                  COMPANY_ADDR_STREET3_IsSet, COMPANY_NAME_IsSet, CULTURE_DATE_FORMAT_IsSet, CULTURE_LANGUAGE_IsSet,
                  CULTURE_TIME_FORMAT_IsSet, CULTURE_TIME_ZONE_IsSet, FAX_RECV_UNASSIGNED_USER_IsSet,
                  RECV_CTRL_USER_FORWARD_ON_IsSet, RECV_CTRL_USER_FORWARD_1_IsSet, RECV_CTRL_USER_FORWARD_ATTACH_MAXBYTES_1_IsSet, 
                  RECV_CTRL_USER_FORWARD_ATTACH_1_IsSet, RECV_CTRL_USER_FORWARD_2_IsSet, RECV_CTRL_USER_FORWARD_3_IsSet, 
                  RECV_CTRL_USER_FORWARD_4_IsSet, RECV_CTRL_USER_FORWARD_5_IsSet, RECV_CTRL_USER_FORWARD_6_IsSet, 
                  RECV_CTRL_USER_FORWARD_7_IsSet, RECV_CTRL_USER_FORWARD_9_IsSet, SEND_CTRL_USER_ON_IsSet, 
                  SEND_CTRL_USER_1_IsSet, SEND_CTRL_USER_2_IsSet, SEND_CTRL_USER_2_COLOR_IsSet, SEND_CTRL_USER_2_INTL_IsSet,
                  SEND_CTRL_USER_3_IsSet, SEND_CTRL_USER_4_IsSet, SEND_CTRL_USER_5_IsSet, SEND_CTRL_USER_6_IsSet, 
                  SEND_CTRL_USER_7_IsSet, SEND_CTRL_USER_9_IsSet, SEND_XMIT_MX_ATTEMPT_1_IsSet, SEND_XMIT_MX_ATTEMPT_2_IsSet, 
                  SEND_XMIT_MX_ATTEMPT_3_IsSet, SEND_XMIT_MX_ATTEMPT_4_IsSet, SEND_XMIT_MX_ATTEMPT_5_IsSet, 
                  SEND_XMIT_MX_ATTEMPT_6_IsSet, SEND_XMIT_MX_ATTEMPT_7_IsSet, SEND_XMIT_MX_ATTEMPT_9_IsSet,
                  SEND_XMIT_RETRY_DELAY_1_IsSet, SEND_XMIT_RETRY_DELAY_2_IsSet, SEND_XMIT_RETRY_DELAY_3_IsSet, 
                  SEND_XMIT_RETRY_DELAY_4_IsSet, SEND_XMIT_RETRY_DELAY_5_IsSet, SEND_XMIT_RETRY_DELAY_6_IsSet, 
                  SEND_XMIT_RETRY_DELAY_7_IsSet, SEND_XMIT_RETRY_DELAY_9_IsSet, USER_ADDRBOOK_EDIT_IsSet,
                  USER_ADDRBOOK_EDIT_PRIV_IsSet, USER_DEFAULT_COVER_PAGE_IsSet,
                  USER_AUTO_LOGON_IsSet, USER_MSG_ASSIGN_IsSet, USER_MSG_DELETE_PERMANENT_ALLOW_IsSet,
                  USER_MSG_RECEIVE_FAIL_IsSet, USER_MSG_RECEIVE_SUCCESS_IsSet, USER_MSG_SEND_FAIL_IsSet, 
                  USER_MSG_SEND_SUCCESS_IsSet, USER_OPTION_SET_IsSet, USER_P_FOLDER_LEVEL_ALLOW_IsSet,
                  AUTH_APPROVAL_USER_ID_IsSet, AUTH_EXT_ON_IsSet, DOC_CTRL_USER_UPLOAD_ALLOW_IsSet, 
                  DOC_CTRL_USER_UPLOAD_QUOTA_IsSet, QUEUE_PRIORITY_IsSet, QUEUE_PRIORITY_DECREMENT_IsSet,
                  QUEUE_PRIORITY_DECREMENT_LOW_IsSet, FORWARD_CTRL_USER_ON_IsSet, RENDER_EMAIL_ATTACHMENT_FORMAT_IsSet,
                  FAX_RECV_ALLOW_PARTIAL_IsSet, FAX_RECV_FORWARD_ATTACH_MAXBYTES_1_IsSet,FAX_RECV_FORWARD_ATTACH_1_IsSet,
                  FAX_SEND_DEFAULT_ADDR_TYPE_IsSet, FAX_SEND_DIAL_PREFIX_IsSet, FAX_SEND_DIAL_PREFIX_RULE_IsSet, 
                  FAX_SEND_DIAL_SUFFIX_IsSet, FAX_SEND_DIAL_SUFFIX_RULE_IsSet, FAX_SEND_LOCAL_CALLER_ID_IsSet,
                  FAX_SEND_LOCAL_CSID_IsSet, FAX_SEND_LOCAL_NUMBER_IsSet, FAX_SEND_XMIT_RESO_IsSet, TELCO_DIAL_RULES_AREA_CODE_IsSet,
                  TELCO_DIAL_RULES_COUNTRY_CODE_IsSet, USER_PREFER_PRINT_SAVE_FORMAT_IsSet, 
                  USER_DEFAULT_GRID_PAGE_SIZE_IsSet, USER_DEFAULT_GRID_REFRESH_INTERVAL_IsSet,
									USER_EXCHANGE_DOMAIN_IsSet, USER_EXCHANGE_INTEGRATION_ENABLE_IsSet,
									USER_EXCHANGE_PASSWORD_IsSet, 
									USER_EXCHANGE_USERNAME_IsSet,
									FAX_SEND_NOTIFY_ATTACH_MAXBYTES_1_IsSet, FAX_SEND_NOTIFY_ATTACH_1_IsSet,
									SEND_CTRL_USER_ATTACH_MAXBYTES_1_IsSet, SEND_CTRL_USER_ATTACH_1_IsSet, USER_BROADCAST_ALLOW_IsSet, 
                  USER_DELEGATION_ALLOW_IsSet, GENERAL_DELIVERY_FROM_IsSet, GENERAL_NOTIFICATION_FROM_IsSet, GENERAL_PWD_SENDER_FROM_IsSet,
									TEMPLATE_DELIVERY_IsSet, TEMPLATE_NOTIFY_AR_IsSet, TEMPLATE_NOTIFY_ARF_IsSet, TEMPLATE_NOTIFY_ARS_IsSet,
									TEMPLATE_NOTIFY_MAR_IsSet, TEMPLATE_NOTIFY_MFR_IsSet, TEMPLATE_NOTIFY_MRF_IsSet,
									TEMPLATE_NOTIFY_MRS_IsSet, TEMPLATE_NOTIFY_MSF_IsSet, TEMPLATE_NOTIFY_MSS_IsSet,
									TEMPLATE_NOTIFY_RE_IsSet, TEMPLATE_NOTIFY_RRF_IsSet, TEMPLATE_NOTIFY_RRS_IsSet,
									TEMPLATE_NOTIFY_SP_IsSet, TEMPLATE_PRINT_MSG_IsSet,
                  USER_MSG_IB_SENDER_NAME_MATCH_IsSet, FAX_SEND_XMIT_HEADER_IsSet, FAX_SEND_PAGE_COUNT_LIMIT_IsSet ,
									USER_MSG_AUTO_RESUME_ON_IsSet, USER_MSG_HISTORY_VIEW_ALLOW_IsSet,
									USER_MSG_SEND_BATCH_IsSet, TEMPLATE_NOTIFY_MSB_IsSet,TEMPLATE_NOTIFY_RP_IsSet   ,
                  EMAIL_SEND_AUTH_PWD_IsSet, EMAIL_SEND_AUTH_USERNAME_IsSet, EMAIL_SEND_DEFAULT_CREDENTIAL_ON_IsSet,
									EMAIL_SEND_DELIVERY_METHOD_IsSet, EMAIL_SEND_PICKUP_LOCATION_IsSet, EMAIL_SEND_PORT_IsSet,
									EMAIL_SEND_SERVER_IsSet, EMAIL_SEND_SSL_ON_IsSet, EMAIL_SEND_TIMEOUT_IsSet,
									SEND_CTRL_USER_XSACT_LIMIT, SEND_CTRL_USER_XSACT_LIMIT_IsSet
									FROM dbo.fxvw_Users_ProfAndSett 
                  WHERE xUserID = @xParam;";
                #endregion
                
            }
        }

        /// <summary>
        /// Sql to get general settings (very basic columns) from user config.
        /// </summary>
        public static string Sql_Get_GeneralSetting
        {
            // Same fixed-text getter pattern as the other properties.
            get
            {
                // Covers company address, culture, message notification flags, grid defaults,
                // print format, sender name matching and Exchange settings, each followed by its
                // _IsSet flag. The Exchange password is decrypted and re-aliased exactly as in
                // Sql_Get_AllConfig. This statement has no trailing semicolon, which makes no
                // difference when it runs as a single statement.
                return @"SELECT COMPANY_ADDR_CITY, COMPANY_ADDR_COUNTRY, COMPANY_ADDR_POSTAL,
                  COMPANY_ADDR_STATE, COMPANY_ADDR_STREET1, COMPANY_ADDR_STREET2, 
                  COMPANY_ADDR_STREET3, COMPANY_NAME, CULTURE_DATE_FORMAT, CULTURE_LANGUAGE,
                  CULTURE_TIME_FORMAT, CULTURE_TIME_ZONE, USER_MSG_RECEIVE_FAIL,USER_DEFAULT_COVER_PAGE,
                  USER_MSG_RECEIVE_SUCCESS, USER_MSG_SEND_FAIL, USER_MSG_SEND_SUCCESS,
                  USER_PREFER_PRINT_SAVE_FORMAT, 
                  USER_DEFAULT_GRID_PAGE_SIZE, USER_DEFAULT_GRID_REFRESH_INTERVAL,
                  USER_MSG_IB_SENDER_NAME_MATCH,
									USER_EXCHANGE_DOMAIN, USER_EXCHANGE_INTEGRATION_ENABLE,
									dbo.fxfn_Decrypt(CONVERT(varbinary(MAX),USER_EXCHANGE_PASSWORD)) AS USER_EXCHANGE_PASSWORD, 
									USER_EXCHANGE_USERNAME,
									COMPANY_ADDR_CITY_IsSet, COMPANY_ADDR_COUNTRY_IsSet, COMPANY_ADDR_POSTAL_IsSet,
                  COMPANY_ADDR_STATE_IsSet, COMPANY_ADDR_STREET1_IsSet, COMPANY_ADDR_STREET2_IsSet, 
                  COMPANY_ADDR_STREET3_IsSet, COMPANY_NAME_IsSet, CULTURE_DATE_FORMAT_IsSet, CULTURE_LANGUAGE_IsSet,
                  CULTURE_TIME_FORMAT_IsSet, CULTURE_TIME_ZONE_IsSet, USER_MSG_RECEIVE_FAIL_IsSet,USER_DEFAULT_COVER_PAGE_IsSet,
                  USER_MSG_RECEIVE_SUCCESS_IsSet, USER_MSG_SEND_FAIL_IsSet, USER_MSG_SEND_SUCCESS_IsSet,
                  USER_PREFER_PRINT_SAVE_FORMAT_IsSet, 
                  USER_DEFAULT_GRID_PAGE_SIZE_IsSet, USER_DEFAULT_GRID_REFRESH_INTERVAL_IsSet,
                  USER_MSG_IB_SENDER_NAME_MATCH_IsSet,
									USER_EXCHANGE_DOMAIN_IsSet, USER_EXCHANGE_INTEGRATION_ENABLE_IsSet,
									USER_EXCHANGE_PASSWORD_IsSet, USER_EXCHANGE_USERNAME_IsSet           
                  FROM dbo.fxvw_Users_ProfAndSett 
                  WHERE xUserID = @xParam";
            }
        }
        /// <summary>
        /// Sql to get Fax setting columns from user config.
        /// </summary>
        public static string Sql_Get_FaxSetting
        {
            // Getter returns the fixed fax query text below.
            get
            {
                // Reads dial rules, fax receive options and fax send options, including the dial
                // prefix and suffix with their rule columns, the local caller ID, CSID and number,
                // and the page count limit. SEND_CTRL_USER_XSACT_LIMIT and its flag are appended
                // after the _IsSet block, so the fax settings view also carries that limit. A
                // caller needing only fax data can use this narrower query instead of
                // Sql_Get_AllConfig.
                return @"SELECT TELCO_DIAL_RULES_AREA_CODE, TELCO_DIAL_RULES_COUNTRY_CODE, FAX_RECV_ALLOW_PARTIAL, 
                        FAX_RECV_FORWARD_ATTACH_1, FAX_RECV_FORWARD_ATTACH_MAXBYTES_1, FAX_RECV_UNASSIGNED_USER, 
                        FAX_SEND_DEFAULT_ADDR_TYPE, FAX_SEND_DIAL_PREFIX, FAX_SEND_DIAL_SUFFIX, FAX_SEND_LOCAL_CALLER_ID, 
                        FAX_SEND_LOCAL_CSID, FAX_SEND_LOCAL_NUMBER, FAX_SEND_XMIT_HEADER,  
                        FAX_SEND_XMIT_RESO, USER_DEFAULT_COVER_PAGE, FAX_SEND_DIAL_PREFIX_RULE, FAX_SEND_DIAL_SUFFIX_RULE,
												FAX_SEND_NOTIFY_ATTACH_MAXBYTES_1, FAX_SEND_NOTIFY_ATTACH_1, FAX_SEND_PAGE_COUNT_LIMIT ,
												TELCO_DIAL_RULES_AREA_CODE_IsSet, TELCO_DIAL_RULES_COUNTRY_CODE_IsSet, FAX_RECV_ALLOW_PARTIAL_IsSet, 
                        FAX_RECV_FORWARD_ATTACH_1_IsSet, FAX_RECV_FORWARD_ATTACH_MAXBYTES_1_IsSet, FAX_RECV_UNASSIGNED_USER_IsSet, 
                        FAX_SEND_DEFAULT_ADDR_TYPE_IsSet, FAX_SEND_DIAL_PREFIX_IsSet, FAX_SEND_DIAL_SUFFIX_IsSet, 
												FAX_SEND_LOCAL_CALLER_ID_IsSet, 
                        FAX_SEND_LOCAL_CSID_IsSet, FAX_SEND_LOCAL_NUMBER_IsSet, FAX_SEND_XMIT_HEADER_IsSet,  
                        FAX_SEND_XMIT_RESO_IsSet, USER_DEFAULT_COVER_PAGE_IsSet, FAX_SEND_DIAL_PREFIX_RULE_IsSet, 
												FAX_SEND_DIAL_SUFFIX_RULE_IsSet,
												FAX_SEND_NOTIFY_ATTACH_MAXBYTES_1_IsSet, FAX_SEND_NOTIFY_ATTACH_1_IsSet, FAX_SEND_PAGE_COUNT_LIMIT_IsSet,
												SEND_CTRL_USER_XSACT_LIMIT, SEND_CTRL_USER_XSACT_LIMIT_IsSet
                        FROM dbo.fxvw_Users_ProfAndSett WHERE xUserID = @xParam;";
            }
        }
        /// <summary>
        /// Sql to get permission columns from user config.
        /// </summary>
        public static string Sql_Get_Permission
        {
            // Getter returns the fixed permission query text below.
            get
            {
                // Returns send controls, receive-forward controls, attachment sizes and several
                // message options, each with an _IsSet flag. It also includes SEND_CTRL_USER_11
                // and RECV_CTRL_USER_FORWARD_11, which Sql_Get_AllConfig does not select. Code
                // that needs the _11 values must therefore read them from this query or from
                // Sql_GetUserPermissions_ByUserID.
                return @"SELECT SEND_CTRL_USER_ON, SEND_CTRL_USER_1, SEND_CTRL_USER_2, SEND_CTRL_USER_2_COLOR,
									SEND_CTRL_USER_2_INTL, SEND_CTRL_USER_3, SEND_CTRL_USER_4,
									SEND_CTRL_USER_5, SEND_CTRL_USER_6, SEND_CTRL_USER_7, 
									SEND_CTRL_USER_9, SEND_CTRL_USER_11, SEND_CTRL_USER_ATTACH_1,
									RECV_CTRL_USER_FORWARD_ON, RECV_CTRL_USER_FORWARD_1, RECV_CTRL_USER_FORWARD_2, 
									RECV_CTRL_USER_FORWARD_3, RECV_CTRL_USER_FORWARD_4, RECV_CTRL_USER_FORWARD_5, 
									RECV_CTRL_USER_FORWARD_6, RECV_CTRL_USER_FORWARD_7, RECV_CTRL_USER_FORWARD_9, 
									RECV_CTRL_USER_FORWARD_11, RECV_CTRL_USER_FORWARD_ATTACH_1, 
									FORWARD_CTRL_USER_ON, DOC_CTRL_USER_UPLOAD_ALLOW,
									RECV_CTRL_USER_FORWARD_ATTACH_MAXBYTES_1, SEND_CTRL_USER_ATTACH_MAXBYTES_1,
									USER_MSG_SEND_FAIL, USER_MSG_SEND_SUCCESS,  AUTH_APPROVAL_USER_ID,
									USER_MSG_AUTO_RESUME_ON, USER_MSG_HISTORY_VIEW_ALLOW,
									USER_MSG_SEND_BATCH,
									SEND_CTRL_USER_ON_IsSet, SEND_CTRL_USER_1_IsSet, SEND_CTRL_USER_2_IsSet, SEND_CTRL_USER_2_COLOR_IsSet,
									SEND_CTRL_USER_2_INTL_IsSet, SEND_CTRL_USER_3_IsSet, SEND_CTRL_USER_4_IsSet,
									SEND_CTRL_USER_5_IsSet, SEND_CTRL_USER_6_IsSet, SEND_CTRL_USER_7_IsSet, 
									SEND_CTRL_USER_9_IsSet, SEND_CTRL_USER_11_IsSet, SEND_CTRL_USER_ATTACH_1_IsSet,
									RECV_CTRL_USER_FORWARD_ON_IsSet, RECV_CTRL_USER_FORWARD_1_IsSet, RECV_CTRL_USER_FORWARD_2_IsSet, 
									RECV_CTRL_USER_FORWARD_3_IsSet, RECV_CTRL_USER_FORWARD_4_IsSet, RECV_CTRL_USER_FORWARD_5_IsSet, 
									RECV_CTRL_USER_FORWARD_6_IsSet, RECV_CTRL_USER_FORWARD_7_IsSet, RECV_CTRL_USER_FORWARD_9_IsSet, 
									RECV_CTRL_USER_FORWARD_11_IsSet, RECV_CTRL_USER_FORWARD_ATTACH_1_IsSet, 
									FORWARD_CTRL_USER_ON_IsSet, DOC_CTRL_USER_UPLOAD_ALLOW_IsSet,
									RECV_CTRL_USER_FORWARD_ATTACH_MAXBYTES_1_IsSet, SEND_CTRL_USER_ATTACH_MAXBYTES_1_IsSet,
									USER_MSG_SEND_FAIL_IsSet, USER_MSG_SEND_SUCCESS_IsSet,  AUTH_APPROVAL_USER_ID_IsSet,
									USER_MSG_AUTO_RESUME_ON_IsSet, USER_MSG_HISTORY_VIEW_ALLOW_IsSet, 
									USER_MSG_SEND_BATCH_IsSet  
									FROM dbo.fxvw_Users_ProfAndSett WHERE xUserID = @xParam;";
            }
        }
        /// <summary>send reply related settings</summary>
        public static string Sql_Get_UserCfg_SendMsg
        {
            // Getter returns the fixed text for the send-message settings query.
            get
            {
                // Only some columns come straight from the view. Four permissions are read through
                // dbo.fxfn_User_Permission_get, and three configuration values through
                // dbo.fxfn_CfgValue_get, each called with @xParam and a dotted key. The aliases
                // restore underscore names, so readers use the same column names as the other
                // queries. No _IsSet flags are returned. WITH (NOLOCK) lets SQL Server read
                // without taking shared locks, so the row may reflect uncommitted changes. The
                // view is named without the dbo. prefix, so it resolves through the connection's
                // default schema.
                return @"SELECT USER_MSG_SEND_SUCCESS 
											,USER_MSG_SEND_FAIL 
											,USER_MSG_SEND_BATCH
											,dbo.fxfn_User_Permission_get(@xParam,N'SEND.CTRL.USER.ON') AS SEND_CTRL_USER_ON
											,dbo.fxfn_User_Permission_get(@xParam,N'RECV.CTRL.USER.FORWARD.ON') AS RECV_CTRL_USER_FORWARD_ON 
											,USER_DEFAULT_COVER_PAGE 
											,AUTH_APPROVAL_USER_ID
											,COMPANY_NAME 
											,dbo.fxfn_CfgValue_get(@xParam,N'TELCO.DIAL.RULES.COUNTRY.CODE') AS TELCO_DIAL_RULES_COUNTRY_CODE 
											,dbo.fxfn_CfgValue_get(@xParam, N'TELCO.DIAL.RULES.AREA.CODE') AS TELCO_DIAL_RULES_AREA_CODE
											,dbo.fxfn_User_Permission_get(@xParam, N'FORWARD.CTRL.USER.ON') AS FORWARD_CTRL_USER_ON
											,dbo.fxfn_CfgValue_get(@xParam, N'FAX.SEND.DEFAULT.ADDR.TYPE') AS FAX_SEND_DEFAULT_ADDR_TYPE
											,dbo.fxfn_User_Permission_get(@xParam, N'SEND.CTRL.USER_2.INTL') AS SEND_CTRL_USER_2_INTL
								FROM fxvw_Users_ProfAndSett WITH (NOLOCK)
								WHERE (xUserID = @xParam);";
            }
        }
        /// <summary>
        /// Reads dbo.fxvw_Users_Permissions rather than the profile-and-settings view. It returns
        /// the same 28 permission columns, in the same order, that open Sql_Get_Permission, but
        /// without _IsSet flags or the message options.
        /// </summary>
        public static string Sql_GetUserPermissions_ByUserID
        {
            // Same fixed-text getter pattern as the other properties.
            get
            {
                // The @xParam binding is the same user identifier used elsewhere. An empty result
                // means the permissions view holds no row for that user.
                return @"SELECT SEND_CTRL_USER_ON, SEND_CTRL_USER_1, SEND_CTRL_USER_2, SEND_CTRL_USER_2_COLOR,
									SEND_CTRL_USER_2_INTL, SEND_CTRL_USER_3, SEND_CTRL_USER_4,
									SEND_CTRL_USER_5, SEND_CTRL_USER_6, SEND_CTRL_USER_7, 
									SEND_CTRL_USER_9, SEND_CTRL_USER_11, SEND_CTRL_USER_ATTACH_1,
									RECV_CTRL_USER_FORWARD_ON, RECV_CTRL_USER_FORWARD_1, RECV_CTRL_USER_FORWARD_2, 
									RECV_CTRL_USER_FORWARD_3, RECV_CTRL_USER_FORWARD_4, RECV_CTRL_USER_FORWARD_5, 
									RECV_CTRL_USER_FORWARD_6, RECV_CTRL_USER_FORWARD_7, RECV_CTRL_USER_FORWARD_9, 
									RECV_CTRL_USER_FORWARD_11, RECV_CTRL_USER_FORWARD_ATTACH_1, 
									FORWARD_CTRL_USER_ON, DOC_CTRL_USER_UPLOAD_ALLOW,
									RECV_CTRL_USER_FORWARD_ATTACH_MAXBYTES_1, SEND_CTRL_USER_ATTACH_MAXBYTES_1
									FROM dbo.fxvw_Users_Permissions WHERE xUserID = @xParam;";
            }
        }

        /// <summary>
        /// sql to retrieve user profiles and settings
        /// </summary>
        public static string Sql_Get_UserGeneralSetting
        {
            // Getter returns the fixed text for the general profile query.
            get
            {
                // Selects nearly the same general columns as Sql_Get_GeneralSetting, with its own
                // _IsSet flags and a terminating semicolon. The two strings are separate literals,
                // so a column added to one does not appear in the other.
                return @"SELECT COMPANY_ADDR_CITY, COMPANY_ADDR_COUNTRY, COMPANY_ADDR_POSTAL,
                  COMPANY_ADDR_STATE, COMPANY_ADDR_STREET1, COMPANY_ADDR_STREET2, 
                  COMPANY_ADDR_STREET3, COMPANY_NAME, CULTURE_DATE_FORMAT, CULTURE_LANGUAGE,
                  CULTURE_TIME_FORMAT, CULTURE_TIME_ZONE, USER_MSG_RECEIVE_FAIL,USER_DEFAULT_COVER_PAGE,
                  USER_MSG_RECEIVE_SUCCESS, USER_MSG_SEND_FAIL, USER_MSG_SEND_SUCCESS,
                  USER_PREFER_PRINT_SAVE_FORMAT, 
                  USER_DEFAULT_GRID_PAGE_SIZE, USER_DEFAULT_GRID_REFRESH_INTERVAL,
                  USER_MSG_IB_SENDER_NAME_MATCH,
									USER_EXCHANGE_DOMAIN, USER_EXCHANGE_INTEGRATION_ENABLE,
									dbo.fxfn_Decrypt(CONVERT(varbinary(MAX),USER_EXCHANGE_PASSWORD)) AS USER_EXCHANGE_PASSWORD, 
									USER_EXCHANGE_USERNAME,USER_DEFAULT_COVER_PAGE, 
									COMPANY_ADDR_CITY_IsSet, COMPANY_ADDR_COUNTRY_IsSet, COMPANY_ADDR_POSTAL_IsSet,
                  COMPANY_ADDR_STATE_IsSet, COMPANY_ADDR_STREET1_IsSet, COMPANY_ADDR_STREET2_IsSet, 
                  COMPANY_ADDR_STREET3_IsSet, COMPANY_NAME_IsSet, CULTURE_DATE_FORMAT_IsSet, CULTURE_LANGUAGE_IsSet,
                  CULTURE_TIME_FORMAT_IsSet, CULTURE_TIME_ZONE_IsSet, USER_MSG_RECEIVE_FAIL_IsSet,USER_DEFAULT_COVER_PAGE_IsSet,
                  USER_MSG_RECEIVE_SUCCESS_IsSet, USER_MSG_SEND_FAIL_IsSet, USER_MSG_SEND_SUCCESS_IsSet,
                  USER_PREFER_PRINT_SAVE_FORMAT_IsSet, 
                  USER_DEFAULT_GRID_PAGE_SIZE_IsSet, USER_DEFAULT_GRID_REFRESH_INTERVAL_IsSet,
                  USER_MSG_IB_SENDER_NAME_MATCH_IsSet,
									USER_EXCHANGE_DOMAIN_IsSet, USER_EXCHANGE_INTEGRATION_ENABLE_IsSet,
									USER_EXCHANGE_PASSWORD_IsSet, USER_EXCHANGE_USERNAME_IsSet, USER_DEFAULT_COVER_PAGE_IsSet           
                  FROM dbo.fxvw_Users_ProfAndSett 
                  WHERE xUserID = @xParam;";
            }
        }

        

        /// <summary>
        /// Looks up inbound route entries that apply to a user, either directly or through group
        /// membership, rather than reading profile settings.
        /// </summary>
        public static string Sql_Get_RouteSetting
        {
            // Getter returns the fixed route lookup text.
            get
            {
                // @xParam is used twice: once as a direct xDestExpr match, and once to collect the
                // user's xGroupID values from dbo.fxtb_Users_Group_Entrys. For example, a user in
                // groups G1 and G2 gets routes whose xDestExpr is the user's own ID, G1 or G2. A
                // user with no group entries gets only the direct matches. ORDER BY xPriority DESC
                // puts a priority 10 route before a priority 5 one, so the first row read is the
                // highest priority. Ties have no defined order. Both tables are read WITH
                // (NOLOCK).
                return @"SELECT xIBRouteID, xIsActive, xPriority, xRouteByStringExpr, xIsRestrict, xAllowLoopBack  
									FROM dbo.fxvw_Route_IB WITH (NOLOCK) 
									WHERE xDestExpr = @xParam 
										OR xDestExpr IN 
												(SELECT e.xGroupID FROM dbo.fxtb_Users_Group_Entrys e WITH (NOLOCK) WHERE e.xUserID = @xParam) 
									ORDER BY xPriority DESC;";
            }
        }

        

        /// <summary>
        /// Sql to get smtp relay related configurations
        /// </summary>
        public static string Sql_Get_UserSMTPRelay
        {
            // Getter returns the fixed SMTP relay query text.
            get
            {
                // Unlike the other password reads, the stored password is taken from
                // dbo.fxfn_CfgValue_get with the key EMAIL.SEND.AUTH.PWD rather than from a view
                // column. It is then converted to varbinary(MAX), decrypted and aliased back to
                // EMAIL_SEND_AUTH_PWD. The remaining relay settings (server, port, SSL, timeout,
                // delivery method, pickup location, credentials) come directly from the view, each
                // followed by its _IsSet flag.
                return @"SELECT EMAIL_SEND_AUTH_USERNAME, EMAIL_SEND_DEFAULT_CREDENTIAL_ON,
									dbo.fxfn_Decrypt(CONVERT(varbinary(MAX),dbo.fxfn_CfgValue_get(@xParam, N'EMAIL.SEND.AUTH.PWD'))) AS EMAIL_SEND_AUTH_PWD, 	
									EMAIL_SEND_DELIVERY_METHOD, EMAIL_SEND_PICKUP_LOCATION, EMAIL_SEND_PORT,
									EMAIL_SEND_SERVER, EMAIL_SEND_SSL_ON, EMAIL_SEND_TIMEOUT,
                  EMAIL_SEND_AUTH_PWD_IsSet, EMAIL_SEND_AUTH_USERNAME_IsSet, EMAIL_SEND_DEFAULT_CREDENTIAL_ON_IsSet,
									EMAIL_SEND_DELIVERY_METHOD_IsSet, EMAIL_SEND_PICKUP_LOCATION_IsSet, EMAIL_SEND_PORT_IsSet,
									EMAIL_SEND_SERVER_IsSet, EMAIL_SEND_SSL_ON_IsSet, EMAIL_SEND_TIMEOUT_IsSet     
                  FROM dbo.fxvw_Users_ProfAndSett 
                  WHERE xUserID = @xParam;";
            }
        }
    }
}
