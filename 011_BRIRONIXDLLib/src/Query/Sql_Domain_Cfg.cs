/*
 * Holds fixed T-SQL query texts, one read-only static property per group of settings, that read
 * per-domain configuration from the view dbo.fxvw_Domains_ProfAndSett. Every query filters on
 * xDomainID = @xParam, so the caller must add a parameter named @xParam, holding the domain id, to
 * its command before running the text. Most settings appear as a value column plus a column with
 * the same name and an _IsSet suffix. The properties share no state and may be read in any order,
 * since each getter only returns a constant string literal.
 */
namespace BRIRONIX.DL.Lib.Query
{
    /// <summary>
    /// The class is static and cannot be instantiated. Each getter returns a string literal, so
    /// repeated reads give the same interned string rather than building a new query each time.
    /// </summary>
    public static class Sql_Domain_Cfg
    {
        #region properties
        /// <summary>
        /// Returns the query for the server, queue, render, retry and OCR settings. The value
        /// columns come first and the _IsSet columns follow in the same order, so the first value
        /// column pairs with the first _IsSet column, and so on. Adding a setting therefore means
        /// adding both names at matching places. The numbered SEND_XMIT series is selected for
        /// suffixes 1 to 7 and 9.
        /// </summary>
        public static string Sql_Get_ServerSetting
        {
            get
            {
                // This is a verbatim (@) literal, so its line breaks and tabs are sent as part of
                // the SQL, where they are only whitespace. A double quote inside it would have to
                // be doubled. The text is a single statement, ended by the semicolon after the
                // WHERE clause.
                return @"SELECT GARTEVIO_HTTP_MODE, GARTEVIO_PORT, GARTEVIO_SERVER, QUEUE_PRIORITY, QUEUE_PRIORITY_DECREMENT,
                  RENDER_EMAIL_ATTACHMENT_FORMAT, RENDER_INTERNAL, RENDER_DITHER_MODE,
                  RENDER_OUTPUT_FILE_TYPE, RENDER_OUTPUT_RESO, RENDER_PAGE_TYPE,
                  SEND_XMIT_MX_ATTEMPT_1, SEND_XMIT_MX_ATTEMPT_2, 
                  SEND_XMIT_MX_ATTEMPT_3, SEND_XMIT_MX_ATTEMPT_4, SEND_XMIT_MX_ATTEMPT_5, 
                  SEND_XMIT_MX_ATTEMPT_6, SEND_XMIT_MX_ATTEMPT_7, SEND_XMIT_MX_ATTEMPT_9,
                  SEND_XMIT_RETRY_DELAY_1, SEND_XMIT_RETRY_DELAY_2, SEND_XMIT_RETRY_DELAY_3, 
                  SEND_XMIT_RETRY_DELAY_4, SEND_XMIT_RETRY_DELAY_5, SEND_XMIT_RETRY_DELAY_6, 
                  SEND_XMIT_RETRY_DELAY_7, SEND_XMIT_RETRY_DELAY_9, DOMAIN_OCR_ALLOW, DOMAIN_OCR_LANGUAGE, RENDER_SKIP_BLANK, 		
									GARTEVIO_HTTP_MODE_IsSet, GARTEVIO_PORT_IsSet, GARTEVIO_SERVER_IsSet, QUEUE_PRIORITY_IsSet, QUEUE_PRIORITY_DECREMENT_IsSet,
                  RENDER_EMAIL_ATTACHMENT_FORMAT_IsSet, RENDER_INTERNAL_IsSet, RENDER_DITHER_MODE_IsSet,
                  RENDER_OUTPUT_FILE_TYPE_IsSet, RENDER_OUTPUT_RESO_IsSet, RENDER_PAGE_TYPE_IsSet,
                  SEND_XMIT_MX_ATTEMPT_1_IsSet, SEND_XMIT_MX_ATTEMPT_2_IsSet, 
                  SEND_XMIT_MX_ATTEMPT_3_IsSet, SEND_XMIT_MX_ATTEMPT_4_IsSet, SEND_XMIT_MX_ATTEMPT_5_IsSet, 
                  SEND_XMIT_MX_ATTEMPT_6_IsSet, SEND_XMIT_MX_ATTEMPT_7_IsSet, SEND_XMIT_MX_ATTEMPT_9_IsSet,
                  SEND_XMIT_RETRY_DELAY_1_IsSet, SEND_XMIT_RETRY_DELAY_2_IsSet, SEND_XMIT_RETRY_DELAY_3_IsSet, 
                  SEND_XMIT_RETRY_DELAY_4_IsSet, SEND_XMIT_RETRY_DELAY_5_IsSet, SEND_XMIT_RETRY_DELAY_6_IsSet, 
                  SEND_XMIT_RETRY_DELAY_7_IsSet, SEND_XMIT_RETRY_DELAY_9_IsSet, DOMAIN_OCR_ALLOW_IsSet, DOMAIN_OCR_LANGUAGE_IsSet,
									RENDER_SKIP_BLANK_IsSet
                  FROM dbo.fxvw_Domains_ProfAndSett WHERE xDomainID = @xParam;";
            }
        }

        /// <summary>
        /// Returns the query for the domain-level flags for receive forwarding, send control,
        /// document upload, forwarding, Exchange integration and delegation. A domain id with no
        /// row in the view gives zero rows, so a caller that reads the first row must handle an
        /// empty result.
        /// </summary>
        public static string Sql_Get_DomainPermission
        {
            get
            {
                // The layout is mirrored: 29 value columns, then their 29 _IsSet partners in the
                // same order. The RECV and SEND series skip suffix 8, as in the other queries.
                return @"SELECT RECV_CTRL_DOMAIN_FORWARD_ON, RECV_CTRL_DOMAIN_FORWARD_1, RECV_CTRL_DOMAIN_FORWARD_ATTACH_1, 
                        RECV_CTRL_DOMAIN_FORWARD_ATTACH_MAXBYTES_1, RECV_CTRL_DOMAIN_FORWARD_2, RECV_CTRL_DOMAIN_FORWARD_3,
                        RECV_CTRL_DOMAIN_FORWARD_4, RECV_CTRL_DOMAIN_FORWARD_5,RECV_CTRL_DOMAIN_FORWARD_6, RECV_CTRL_DOMAIN_FORWARD_7,
                        RECV_CTRL_DOMAIN_FORWARD_9, SEND_CTRL_DOMAIN_ON, SEND_CTRL_DOMAIN_1,
                        SEND_CTRL_DOMAIN_2, SEND_CTRL_DOMAIN_2_COLOR, SEND_CTRL_DOMAIN_2_INTL, SEND_CTRL_DOMAIN_3, SEND_CTRL_DOMAIN_4, 
                        SEND_CTRL_DOMAIN_5, SEND_CTRL_DOMAIN_6, SEND_CTRL_DOMAIN_7, SEND_CTRL_DOMAIN_9,
                        DOC_CTRL_DOMAIN_UPLOAD_ALLOW, DOC_CTRL_DOMAIN_UPLOAD_QUOTA, FORWARD_CTRL_DOMAIN_ON,
												SEND_CTRL_DOMAIN_ATTACH_MAXBYTES_1, SEND_CTRL_DOMAIN_ATTACH_1,
												DOMAIN_EXCHANGE_INTEGRATION_ENABLE, DOMAIN_DELEGATION_ALLOW,
												RECV_CTRL_DOMAIN_FORWARD_ON_IsSet, RECV_CTRL_DOMAIN_FORWARD_1_IsSet, RECV_CTRL_DOMAIN_FORWARD_ATTACH_1_IsSet, 
                        RECV_CTRL_DOMAIN_FORWARD_ATTACH_MAXBYTES_1_IsSet, RECV_CTRL_DOMAIN_FORWARD_2_IsSet, RECV_CTRL_DOMAIN_FORWARD_3_IsSet,
                        RECV_CTRL_DOMAIN_FORWARD_4_IsSet, RECV_CTRL_DOMAIN_FORWARD_5_IsSet,RECV_CTRL_DOMAIN_FORWARD_6_IsSet, RECV_CTRL_DOMAIN_FORWARD_7_IsSet,
                        RECV_CTRL_DOMAIN_FORWARD_9_IsSet, SEND_CTRL_DOMAIN_ON_IsSet, SEND_CTRL_DOMAIN_1_IsSet,
                        SEND_CTRL_DOMAIN_2_IsSet, SEND_CTRL_DOMAIN_2_COLOR_IsSet, SEND_CTRL_DOMAIN_2_INTL_IsSet, SEND_CTRL_DOMAIN_3_IsSet, SEND_CTRL_DOMAIN_4_IsSet, 
                        SEND_CTRL_DOMAIN_5_IsSet, SEND_CTRL_DOMAIN_6_IsSet, SEND_CTRL_DOMAIN_7_IsSet, SEND_CTRL_DOMAIN_9_IsSet,
                        DOC_CTRL_DOMAIN_UPLOAD_ALLOW_IsSet, DOC_CTRL_DOMAIN_UPLOAD_QUOTA_IsSet, FORWARD_CTRL_DOMAIN_ON_IsSet,
												SEND_CTRL_DOMAIN_ATTACH_MAXBYTES_1_IsSet, SEND_CTRL_DOMAIN_ATTACH_1_IsSet,
												DOMAIN_EXCHANGE_INTEGRATION_ENABLE_IsSet, DOMAIN_DELEGATION_ALLOW_IsSet 
												FROM dbo.fxvw_Domains_ProfAndSett WHERE xDomainID = @xParam;";
            }
        }

        /// <summary>
        /// Returns the query for the domain's company, culture, sender, support, template, retry,
        /// queue and user-default settings. The SEND_XMIT retry series,
        /// RENDER_EMAIL_ATTACHMENT_FORMAT, QUEUE_PRIORITY and QUEUE_PRIORITY_DECREMENT are also
        /// selected by Sql_Get_ServerSetting. A change to how one of them is read may need to be
        /// made in both queries.
        /// </summary>
        public static string Sql_Get_DomainSetting
        {
            get
            {
                // Only SEND_XMIT_RES_1 and SEND_XMIT_RES_3 are read from that series. The _IsSet
                // half repeats the value half name for name and in the same order, ending with
                // TEMPLATE_NOTIFY_MSB_IsSet and TEMPLATE_NOTIFY_RP_IsSet.
                return @"SELECT AUTH_APPROVAL_USER_ID, COMPANY_ADDR_CITY, COMPANY_ADDR_COUNTRY, COMPANY_ADDR_POSTAL, COMPANY_ADDR_STATE, 
                        COMPANY_ADDR_STREET1, COMPANY_ADDR_STREET2, COMPANY_ADDR_STREET3, COMPANY_NAME, CULTURE_DATE_FORMAT, 
                        CULTURE_LANGUAGE, CULTURE_TIME_FORMAT, CULTURE_TIME_ZONE, GENERAL_DELIVERY_FROM, 
                        GENERAL_NOTIFICATION_FROM, GENERAL_PWD_SENDER_FROM, SUPPORT_ADDRESS, SUPPORT_COMPANY, SUPPORT_EMAIL_FROM,
                        SUPPORT_PHONE, SUPPORT_REQUEST_EMAIL, SUPPORT_REQUEST_URL, SUPPORT_WEBSITE, SEND_XMIT_RES_1, SEND_XMIT_RES_3,
                        TEMPLATE_NOTIFY_MAR, TEMPLATE_NOTIFY_MFR, TEMPLATE_NOTIFY_MRF, TEMPLATE_NOTIFY_MRS, TEMPLATE_NOTIFY_MSF, 
                        TEMPLATE_NOTIFY_MSS, TEMPLATE_NOTIFY_RE, TEMPLATE_NOTIFY_RRF, TEMPLATE_NOTIFY_RRS, TEMPLATE_NOTIFY_SP, 
                        TEMPLATE_PRINT_MSG, SEND_CTRL_TRACK_MAX, TEMPLATE_DELIVERY, TEMPLATE_NOTIFY_AR, TEMPLATE_NOTIFY_ARS,
                        TEMPLATE_NOTIFY_ARF, SEND_XMIT_MX_ATTEMPT_1, SEND_XMIT_MX_ATTEMPT_2, 
                        SEND_XMIT_MX_ATTEMPT_3, SEND_XMIT_MX_ATTEMPT_4, SEND_XMIT_MX_ATTEMPT_5, 
                        SEND_XMIT_MX_ATTEMPT_6, SEND_XMIT_MX_ATTEMPT_7, SEND_XMIT_MX_ATTEMPT_9,
                        SEND_XMIT_RETRY_DELAY_1, SEND_XMIT_RETRY_DELAY_2, SEND_XMIT_RETRY_DELAY_3, 
                        SEND_XMIT_RETRY_DELAY_4, SEND_XMIT_RETRY_DELAY_5, SEND_XMIT_RETRY_DELAY_6, 
                        SEND_XMIT_RETRY_DELAY_7, SEND_XMIT_RETRY_DELAY_9, RENDER_EMAIL_ATTACHMENT_FORMAT,
												QUEUE_PRIORITY, QUEUE_PRIORITY_DECREMENT, USER_PREFER_PRINT_SAVE_FORMAT, 
												USER_DEFAULT_GRID_PAGE_SIZE, USER_DEFAULT_GRID_REFRESH_INTERVAL,
                        USER_MSG_IB_SENDER_NAME_MATCH, TEMPLATE_NOTIFY_MSB, TEMPLATE_NOTIFY_RP,
												AUTH_APPROVAL_USER_ID_IsSet, COMPANY_ADDR_CITY_IsSet, COMPANY_ADDR_COUNTRY_IsSet, COMPANY_ADDR_POSTAL_IsSet, COMPANY_ADDR_STATE_IsSet, 
                        COMPANY_ADDR_STREET1_IsSet, COMPANY_ADDR_STREET2_IsSet, COMPANY_ADDR_STREET3_IsSet, COMPANY_NAME_IsSet, CULTURE_DATE_FORMAT_IsSet, 
                        CULTURE_LANGUAGE_IsSet, CULTURE_TIME_FORMAT_IsSet, CULTURE_TIME_ZONE_IsSet, GENERAL_DELIVERY_FROM_IsSet, 
                        GENERAL_NOTIFICATION_FROM_IsSet, GENERAL_PWD_SENDER_FROM_IsSet, SUPPORT_ADDRESS_IsSet, SUPPORT_COMPANY_IsSet, SUPPORT_EMAIL_FROM_IsSet,
                        SUPPORT_PHONE_IsSet, SUPPORT_REQUEST_EMAIL_IsSet, SUPPORT_REQUEST_URL_IsSet, SUPPORT_WEBSITE_IsSet, SEND_XMIT_RES_1_IsSet, SEND_XMIT_RES_3_IsSet,
                        TEMPLATE_NOTIFY_MAR_IsSet, TEMPLATE_NOTIFY_MFR_IsSet, TEMPLATE_NOTIFY_MRF_IsSet, TEMPLATE_NOTIFY_MRS_IsSet, TEMPLATE_NOTIFY_MSF_IsSet, 
                        TEMPLATE_NOTIFY_MSS_IsSet, TEMPLATE_NOTIFY_RE_IsSet, TEMPLATE_NOTIFY_RRF_IsSet, TEMPLATE_NOTIFY_RRS_IsSet, TEMPLATE_NOTIFY_SP_IsSet, 
                        TEMPLATE_PRINT_MSG_IsSet, SEND_CTRL_TRACK_MAX_IsSet, TEMPLATE_DELIVERY_IsSet, TEMPLATE_NOTIFY_AR_IsSet, TEMPLATE_NOTIFY_ARS_IsSet,
                        TEMPLATE_NOTIFY_ARF_IsSet, SEND_XMIT_MX_ATTEMPT_1_IsSet, SEND_XMIT_MX_ATTEMPT_2_IsSet, 
                        SEND_XMIT_MX_ATTEMPT_3_IsSet, SEND_XMIT_MX_ATTEMPT_4_IsSet, SEND_XMIT_MX_ATTEMPT_5_IsSet, 
                        SEND_XMIT_MX_ATTEMPT_6_IsSet, SEND_XMIT_MX_ATTEMPT_7_IsSet, SEND_XMIT_MX_ATTEMPT_9_IsSet,
                        SEND_XMIT_RETRY_DELAY_1_IsSet, SEND_XMIT_RETRY_DELAY_2_IsSet, SEND_XMIT_RETRY_DELAY_3_IsSet, 
                        SEND_XMIT_RETRY_DELAY_4_IsSet, SEND_XMIT_RETRY_DELAY_5_IsSet, SEND_XMIT_RETRY_DELAY_6_IsSet, 
                        SEND_XMIT_RETRY_DELAY_7_IsSet, SEND_XMIT_RETRY_DELAY_9_IsSet, RENDER_EMAIL_ATTACHMENT_FORMAT_IsSet,
												QUEUE_PRIORITY_IsSet, QUEUE_PRIORITY_DECREMENT_IsSet, USER_PREFER_PRINT_SAVE_FORMAT_IsSet, 
												USER_DEFAULT_GRID_PAGE_SIZE_IsSet, USER_DEFAULT_GRID_REFRESH_INTERVAL_IsSet,
                        USER_MSG_IB_SENDER_NAME_MATCH_IsSet, TEMPLATE_NOTIFY_MSB_IsSet, TEMPLATE_NOTIFY_RP_IsSet 
                        FROM dbo.fxvw_Domains_ProfAndSett WHERE xDomainID = @xParam;";
            }
        }

        public static string Sql_Get_UserPermission
        {
            get
            {
                // The value columns come first, then their _IsSet partners in the same order.
                // QUEUE_PRIORITY_DECREMENT_LOW appears only in this query. The space before the
                // comma after USER_EXCHANGE_INTEGRATION_ENABLE is ordinary whitespace to SQL.
                return @"SELECT RECV_CTRL_USER_FORWARD_ON, RECV_CTRL_USER_FORWARD_1, RECV_CTRL_USER_FORWARD_ATTACH_MAXBYTES_1, 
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
                  USER_ADDRBOOK_EDIT_PRIV, USER_ADVANCED_EVENTS, USER_ADVANCED_SEND, 
                  USER_AUTO_LOGON, USER_MSG_ASSIGN, USER_MSG_DELETE_PERMANENT_ALLOW,
                  USER_MSG_RECEIVE_FAIL, USER_MSG_RECEIVE_SUCCESS, USER_MSG_SEND_FAIL, 
                  USER_MSG_SEND_SUCCESS, USER_OPTION_SET, USER_P_FOLDER_LEVEL_ALLOW,
                  AUTH_APPROVAL_USER_ID, AUTH_EXT_ON, DOC_CTRL_USER_UPLOAD_ALLOW, 
                  DOC_CTRL_USER_UPLOAD_QUOTA, QUEUE_PRIORITY, QUEUE_PRIORITY_DECREMENT,
                  QUEUE_PRIORITY_DECREMENT_LOW, FORWARD_CTRL_USER_ON,
                  USER_PREFER_PRINT_SAVE_FORMAT, 
                  USER_DEFAULT_GRID_PAGE_SIZE, USER_DEFAULT_GRID_REFRESH_INTERVAL,
								USER_EXCHANGE_INTEGRATION_ENABLE ,
								SEND_CTRL_USER_ATTACH_1, SEND_CTRL_USER_ATTACH_MAXBYTES_1,
								USER_BROADCAST_ALLOW, USER_DELEGATION_ALLOW,
								USER_MSG_AUTO_RESUME_ON, USER_MSG_HISTORY_VIEW_ALLOW, USER_MSG_SEND_BATCH,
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
                  USER_ADDRBOOK_EDIT_PRIV_IsSet, USER_ADVANCED_EVENTS_IsSet, USER_ADVANCED_SEND_IsSet, 
                  USER_AUTO_LOGON_IsSet, USER_MSG_ASSIGN_IsSet, USER_MSG_DELETE_PERMANENT_ALLOW_IsSet,
                  USER_MSG_RECEIVE_FAIL_IsSet, USER_MSG_RECEIVE_SUCCESS_IsSet, USER_MSG_SEND_FAIL_IsSet, 
                  USER_MSG_SEND_SUCCESS_IsSet, USER_OPTION_SET_IsSet, USER_P_FOLDER_LEVEL_ALLOW_IsSet,
                  AUTH_APPROVAL_USER_ID_IsSet, AUTH_EXT_ON_IsSet, DOC_CTRL_USER_UPLOAD_ALLOW_IsSet, 
                  DOC_CTRL_USER_UPLOAD_QUOTA_IsSet, QUEUE_PRIORITY_IsSet, QUEUE_PRIORITY_DECREMENT_IsSet,
                  QUEUE_PRIORITY_DECREMENT_LOW_IsSet, FORWARD_CTRL_USER_ON_IsSet,
                  USER_PREFER_PRINT_SAVE_FORMAT_IsSet, 
                  USER_DEFAULT_GRID_PAGE_SIZE_IsSet, USER_DEFAULT_GRID_REFRESH_INTERVAL_IsSet,
								USER_EXCHANGE_INTEGRATION_ENABLE_IsSet ,
								SEND_CTRL_USER_ATTACH_1_IsSet, SEND_CTRL_USER_ATTACH_MAXBYTES_1_IsSet,
								USER_BROADCAST_ALLOW_IsSet, USER_DELEGATION_ALLOW_IsSet,
								USER_MSG_AUTO_RESUME_ON_IsSet, USER_MSG_HISTORY_VIEW_ALLOW_IsSet, USER_MSG_SEND_BATCH_IsSet  
              FROM dbo.fxvw_Domains_ProfAndSett WHERE xDomainID = @xParam;";
            }
        }

		/// <summary>
		/// Returns the query for dial rules and fax receive and send options. Its first 26 value
		/// columns are followed by their 26 _IsSet partners in the same order.
		/// SEND_CTRL_USER_XSACT_LIMIT and its _IsSet column are then appended together at the very
		/// end. Code that reads these columns by position cannot assume a clean split into a value
		/// half and an _IsSet half.
		/// </summary>
		public static string Sql_Get_FaxSetting
		{
			get
			{
				// FAX_SEND_RAW_DIAL_RULE_INHERIT and its _IsSet flag are also the only two columns
				// of Sql_Get_DomainCustomRule, so either query can supply that setting.
				return @"SELECT TELCO_DIAL_RULES_AREA_CODE, TELCO_DIAL_RULES_COUNTRY_CODE, FAX_RECV_ALLOW_PARTIAL, 
                        FAX_RECV_FORWARD_ATTACH_1, FAX_RECV_FORWARD_ATTACH_MAXBYTES_1, FAX_RECV_UNASSIGNED_USER, 
                        FAX_SEND_DEFAULT_ADDR_TYPE, FAX_SEND_DIAL_PREFIX, FAX_SEND_DIAL_SUFFIX, FAX_SEND_LOCAL_CALLER_ID, 
                        FAX_SEND_LOCAL_CSID, FAX_SEND_LOCAL_NUMBER, FAX_SEND_XMIT_COLOR, FAX_SEND_XMIT_HEADER,  
                        FAX_SEND_XMIT_FOOTER, FAX_SEND_XMIT_PROTOCOL, FAX_SEND_XMIT_RESO, FAX_SEND_XMIT_SPEED,
                        USER_DEFAULT_COVER_PAGE, FAX_SEND_DIAL_PREFIX_RULE, FAX_SEND_DIAL_SUFFIX_RULE,
												FAX_SEND_NOTIFY_ATTACH_MAXBYTES_1, FAX_SEND_NOTIFY_ATTACH_1, FAX_SEND_RAW_DIAL_RULE_ON,
                        FAX_SEND_RAW_DIAL_RULE_INHERIT, FAX_SEND_PAGE_COUNT_LIMIT ,
												TELCO_DIAL_RULES_AREA_CODE_IsSet, TELCO_DIAL_RULES_COUNTRY_CODE_IsSet, FAX_RECV_ALLOW_PARTIAL_IsSet, 
                        FAX_RECV_FORWARD_ATTACH_1_IsSet, FAX_RECV_FORWARD_ATTACH_MAXBYTES_1_IsSet, FAX_RECV_UNASSIGNED_USER_IsSet, 
                        FAX_SEND_DEFAULT_ADDR_TYPE_IsSet, FAX_SEND_DIAL_PREFIX_IsSet, FAX_SEND_DIAL_SUFFIX_IsSet, FAX_SEND_LOCAL_CALLER_ID_IsSet, 
                        FAX_SEND_LOCAL_CSID_IsSet, FAX_SEND_LOCAL_NUMBER_IsSet, FAX_SEND_XMIT_COLOR_IsSet, FAX_SEND_XMIT_HEADER_IsSet,  
                        FAX_SEND_XMIT_FOOTER_IsSet, FAX_SEND_XMIT_PROTOCOL_IsSet, FAX_SEND_XMIT_RESO_IsSet, FAX_SEND_XMIT_SPEED_IsSet,
                        USER_DEFAULT_COVER_PAGE_IsSet, FAX_SEND_DIAL_PREFIX_RULE_IsSet, FAX_SEND_DIAL_SUFFIX_RULE_IsSet,
												FAX_SEND_NOTIFY_ATTACH_MAXBYTES_1_IsSet, FAX_SEND_NOTIFY_ATTACH_1_IsSet, FAX_SEND_RAW_DIAL_RULE_ON_IsSet,
                        FAX_SEND_RAW_DIAL_RULE_INHERIT_IsSet, FAX_SEND_PAGE_COUNT_LIMIT_IsSet,
												SEND_CTRL_USER_XSACT_LIMIT, SEND_CTRL_USER_XSACT_LIMIT_IsSet
                        FROM dbo.fxvw_Domains_ProfAndSett WHERE xDomainID = @xParam;";
			}
		}

		public static string Sql_Get_SmtpRelay
		{
			get
			{
				// The aliases give the computed columns the same name and name_IsSet shape as the
				// view columns. The _IsSet alias is written as an N'' string literal, which SQL
				// Server accepts as a column alias. This computed pair sits second and third. The
				// other eight settings still have their _IsSet columns after all the values, in
				// the same order.
				return @"SELECT EMAIL_SEND_AUTH_USERNAME,
										dbo.fxfn_Decrypt(CONVERT(varbinary(MAX),dbo.fxfn_CfgValue_get(@xParam, N'EMAIL.SEND.AUTH.PWD'))) AS EMAIL_SEND_AUTH_PWD,
										dbo.fxfn_Domain_Cfg_IsSet_get(@xParam,N'EMAIL.SEND.AUTH.PWD') AS N'EMAIL_SEND_AUTH_PWD_IsSet',
										EMAIL_SEND_DEFAULT_CREDENTIAL_ON, EMAIL_SEND_DELIVERY_METHOD,
										EMAIL_SEND_PICKUP_LOCATION, EMAIL_SEND_PORT, EMAIL_SEND_SERVER, EMAIL_SEND_SSL_ON ,EMAIL_SEND_TIMEOUT, 
										EMAIL_SEND_AUTH_USERNAME_IsSet, 
										EMAIL_SEND_DEFAULT_CREDENTIAL_ON_IsSet, EMAIL_SEND_DELIVERY_METHOD_IsSet,
										EMAIL_SEND_PICKUP_LOCATION_IsSet, EMAIL_SEND_PORT_IsSet, EMAIL_SEND_SERVER_IsSet, EMAIL_SEND_SSL_ON_IsSet,
										EMAIL_SEND_TIMEOUT_IsSet
										FROM dbo.fxvw_Domains_ProfAndSett WHERE xDomainID = @xParam;";
			}
		}

		/// <summary>
		/// Returns the smallest query: just FAX_SEND_RAW_DIAL_RULE_INHERIT and its _IsSet flag,
		/// from the same view and with the same domain filter as the full fax group.
		/// </summary>
		public static string Sql_Get_DomainCustomRule
		{
			get
			{
				// For example, with @xParam bound to 7, the statement returns these two columns
				// for each view row whose xDomainID is 7, and zero rows when there is none.
				return @"SELECT FAX_SEND_RAW_DIAL_RULE_INHERIT, FAX_SEND_RAW_DIAL_RULE_INHERIT_IsSet 
                        FROM dbo.fxvw_Domains_ProfAndSett WHERE xDomainID = @xParam;";
			}
		}

		#endregion properties
	}
}
