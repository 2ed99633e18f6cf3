/*
 * Names the placeholder tokens that text templates can contain, as public const strings whose
 * values are upper-case dotted names, most of them opening and closing with $$. The first dotted
 * segment sorts them into CONFIG, MESSAGE, USER and UTIL tokens. The class declares only these
 * constants and holds no state or replacement logic.
 */
namespace BRIRONIX.Entity.Lib
{
    /// <summary>
    /// Because every member is const, the compiler copies each value into the code that references
    /// it. Changing a token's text reaches another assembly only once that assembly is rebuilt, and
    /// templates must then contain the new text.
    /// </summary>
    public class TokenDictionary
    {
        public const string ConfigCompAddrCity = "$$CONFIG.COMPANY_ADDRESS_CITY";
        public const string ConfigCompAddrCountry = "$$CONFIG.COMPANY_ADDRESS_COUNTRY$$";
        public const string ConfigCompAddrPostal = "$$CONFIG.COMPANY_ADDRESS_POSTAL$$";
        public const string ConfigCompAddrState = "$$CONFIG.COMPANY_ADDRESS_STATE$$";
        /// <summary>
        /// The CONFIG.COMPANY_ADDRESS_ tokens keep the ADDRESS_ segment, while the matching
        /// USER.COMPANY_ tokens further down omit it. The two sets therefore cannot be swapped by
        /// changing only the prefix.
        /// </summary>
        public const string ConfigCompAddrStreet1 = "$$CONFIG.COMPANY_ADDRESS_STREET1$$";
        public const string ConfigCompAddrStreet2 = "$$CONFIG.COMPANY_ADDRESS_STREET2$$";
        public const string ConfigCompAddrStreet3 = "$$CONFIG.COMPANY_ADDRESS_STREET3$$";
        public const string ConfigCompName = "$$CONFIG.COMPANY_NAME$$";
        public const string ConfigFaxDialPrefix = "$$CONFIG.FAX.DIAL_PREFIX$$";
        public const string ConfigFaxDialSuffix = "$$CONFIG.FAX.DIAL_SUFFIX$$";
        public const string ConfigFaxLocalCallerID = "$$CONFIG.FAX.LOCAL_CALLER_ID$$";
        /// <summary>
        /// CONFIG.FAX.LOCAL_CALLER_ID, LOCAL_CSID and LOCAL_NUMBER have USER.FAX counterparts with
        /// the same field names. Only the prefix keeps them distinct, so a template can refer to
        /// either one.
        /// </summary>
        public const string ConfigFaxLocalCSID = "$$CONFIG.FAX.LOCAL_CSID$$";
        public const string ConfigFaxLocalNumber = "$$CONFIG.FAX.LOCAL_NUMBER$$";
        public const string ConfigFaxXmitFooter = "$$CONFIG.FAX.XMIT_FOOTER$$";
        public const string ConfigFaxXmitHeader = "$$CONFIG.FAX.XMIT_HEADER$$";
        public const string ConfigGeneralDeliveryFrom = "$$CONFIG.GENERAL.DELIVERY_FROM$$";
        /// <summary>
        /// The GENERAL tokens for HTTP mode, port and server share a common segment after GENERAL.,
        /// so copy their values exactly rather than rebuilding them from the constant names.
        /// </summary>
        public const string ConfigGeneralHttpMode = "$$CONFIG.GENERAL.GARTEVIO_HTTP_MODE$$";
        public const string ConfigGeneralPort = "$$CONFIG.GENERAL.GARTEVIO_PORT$$";
        public const string ConfigGeneralServer = "$$CONFIG.GENERAL.GARTEVIO_SERVER$$";
        public const string ConfigGeneralNotificationFrom = "$$CONFIG.GENERAL.NOTIFICATION_FROM$$";
        public const string ConfigGeneralPwdSenderFrom = "$$CONFIG.GENERAL.PASSWORD_SENDER_FROM$$";
        public const string ConfigGeneralUrlMsgViewer = "$$CONFIG.GENERAL.URL_MESSAGE_VIEWER$$";
        public const string ConfigServerUrl = "$$CONFIG.SERVER.URL$$";
        public const string ConfigTelcoDialAreaCode = "$$CONFIG.TELCO.DIAL_RULES_AREA_CODE$$";
        public const string ConfigTelcoDialCountryCode = "$$CONFIG.TELCO.DIAL_RULES_COUNTRY_CODE$$";
        public const string MessageApprovalDesc = "$$MESSAGE.APPROVAL.DESC$$";
        public const string MessageApprovalReply = "$$MESSAGE.APPROVAL.REPLY$$";
        public const string MessageBarcode = "$$MESSAGE.BARCODE$$";
        public const string MessageBillingCode = "$$MESSAGE.BILLING_CODE$$";
        public const string MessageCreateDate = "$$MESSAGE.CREATE_DATE$$";
        public const string MessageCreateDateTime = "$$MESSAGE.CREATE_DATE_TIME$$";
        public const string MessageCreateTime = "$$MESSAGE.CREATE_TIME$$";
        /// <summary>
        /// The closing $$ stops a shorter token from matching inside a longer one. $$MESSAGE.DATE$$
        /// is not a substring of $$MESSAGE.DATE_TIME$$, because after DATE the longer value
        /// continues with _ instead of $$, so replacing one leaves the other intact.
        /// </summary>
        public const string MessageDate = "$$MESSAGE.DATE$$";
        public const string MessageDateTime = "$$MESSAGE.DATE_TIME$$";
        public const string MessageExchRefCode = "$$MESSAGE.EXCH_REF_CODE$$";
        public const string MessageExchUMRecp = "$$MESSAGE.EXCH_UM_RECIPIENT";
        public const string MessageFromCompanyName = "$$MESSAGE.FROM_COMPANY_NAME$$";
        public const string MessageFromName = "$$MESSAGE.FROM_NAME$$";
        /// <summary>
        /// Holds token text, not a number: TokenDictionary.MessageID is a string constant, unlike
        /// the long MessageID properties of QJob and FJob.
        /// </summary>
        public const string MessageID = "$$MESSAGE.ID$$";
        public const string MessageIsOutbound = "$$MESSAGE.IS_OUTBOUND$$";
        public const string MessageIsSuccess = "$$MESSAGE.IS_SUCCESS$$";
        public const string MessageNote = "$$MESSAGE.NOTE$$";
        public const string MessageNumber = "$$MESSAGE.NUMBER$$";
        public const string MessageOwnerDomainID = "$$MESSAGE.OWNER_DOMAIN_ID$$";
        public const string MessageOwnerDomainName = "$$MESSAGE.OWNER_DOMAIN_NAME$$";
        public const string MessageOwnerUserID = "$$MESSAGE.OWNER_USER_ID$$";
        public const string MessageOwnerUserName = "$$MESSAGE.OWNER_USERNAME$$";
        public const string MessageRefNumber = "$$MESSAGE.REFERENCE_NUMBER$$";
        public const string MessageSenderCompName = "$$MESSAGE.SENDER_COMPANY_NAME$$";
        public const string MessageSenderName = "$$MESSAGE.SENDER_NAME$$";
        public const string MessageStatus = "$$MESSAGE.STATUS$$";
        public const string MessageSubject = "$$MESSAGE.SUBJECT$$";
        public const string MessageTime = "$$MESSAGE.TIME$$";
        public const string MessageTrackingKey = "$$MESSAGE.TRACKING_KEY$$";
        /// <summary>
        /// The total and the four per-state transaction counts are five separate tokens.
        /// $$MESSAGE.TRANSACTION_COUNT$$ does not occur inside the per-state ones, since they
        /// continue with _ after COUNT.
        /// </summary>
        public const string MessageXsactCount = "$$MESSAGE.TRANSACTION_COUNT$$";
        public const string MessageXsactCountCancel = "$$MESSAGE.TRANSACTION_COUNT_CANCELLED$$";
        public const string MessageXsactCountComplete = "$$MESSAGE.TRANSACTION_COUNT_COMPLETED$$";
        public const string MessageXsactCountFail = "$$MESSAGE.TRANSACTION_COUNT_FAILED$$";
        public const string MessagexsactCountInProcess = "$$MESSAGE.TRANSACTION_COUNT_IN_PROCESS$$";
        /// <summary>
        /// The MESSAGE.XSACT tokens form their own group apart from the message-level tokens above,
        /// so MessageXsactID and MessageID have different text although both name an ID.
        /// </summary>
        public const string MessageXsactAddrFormatType = "$$MESSAGE.XSACT.ADDRESS_FORMAT_TYPE$$";
        public const string MessageXsactAttemptCount = "$$MESSAGE.XSACT.ATTEMPT_COUNT$$";
        public const string MessageXsactCompleteDate = "$$MESSAGE.XSACT.COMPLETE_DATE$$";
        public const string MessageXsactCompleteDateTime = "$$MESSAGE.XSACT.COMPLETE_DATE_TIME$$";
        public const string MessageXsactCompleteTime = "$$MESSAGE.XSACT.COMPLETE_TIME$$";
        public const string MessageXsactDisplayAddr = "$$MESSAGE.XSACT.DISPLAY_ADDRESS$$";
        public const string MessageXsactImagePath = "$$MESSAGE.XSACT.IMAGE_PATH$$";
        public const string MessageXsactIsSuccess = "$$MESSAGE.XSACT.IS_SUCCESS$$";
        public const string MessageXsactListAddrType = "$$MESSAGE.XSACT.LIST.ADDRESS_TYPE";
        /// <summary>
        /// The MESSAGE.XSACT.LIST tokens repeat several fields of the MESSAGE.XSACT group, such as
        /// DISPLAY_ADDRESS, RECIPIENT_NAME and TRANSACTION_ID, under their own segment, so each
        /// pair has distinct text.
        /// </summary>
        public const string MessageXsactListCompleteDateTime = "$$MESSAGE.XSACT.LIST.COMPLETE_DATE_TIME$$";
        public const string MessageXsactListCrDateTime = "$$MESSAGE.XSACT.LIST.CREATE_DATE_TIME$$";
        public const string MessageXsactListDisplayAddr = "$$MESSAGE.XSACT.LIST.DISPLAY_ADDRESS$$";
        public const string MessageXsactListErrorInfo = "$$MESSAGE.XSACT.LIST.ERROR_INFO$$";
        public const string MessageXsactListRecpCompName = "$$MESSAGE.XSACT.LIST.RECIPIENT_COMPANY_NAME$$";
        public const string MessageXsactListRecpName = "$$MESSAGE.XSACT.LIST.RECIPIENT_NAME$$";
        public const string MessageXsactListStatus = "$$MESSAGE.XSACT.LIST.STATUS$$";
        public const string MessageXsactListXsactID = "$$MESSAGE.XSACT.LIST.TRANSACTION_ID$$";
        public const string MessageXsactNotifyFromName = "$$MESSAGE.XSACT.NOTIFY.FROM_NAME$$";
        public const string MessageXsactNotifyMatchFromSenderComp = "$$MESSAGE.XSACT.NOTIFY.MATCH.FROM_SENDER_COMPANY$$";
        public const string MessageXsactNotifyMatchFromSenderName = "$$MESSAGE.XSACT.NOTIFY.MATCH.FROM_SENDER_NAME$$";
        public const string MessageXsactNotifyXsactID = "$$MESSAGE.XSACT.NOTIFY.TRANSACTION_ID$$";
        public const string MessageXsactNumberPagesSent = "$$MESSAGE.XSACT.NUMBER_PAGES_SENT$$";
        public const string MessageXsactRecpCompName = "$$MESSAGE.XSACT.RECIPIENT_COMPANY_NAME$$";
        public const string MessageXsactRecpName = "$$MESSAGE.XSACT.RECIPIENT_NAME$$";
        public const string MessageXsactID = "$$MESSAGE.XSACT.TRANSACTION_ID$$";
        /// <summary>
        /// These tokens put a dot after XMIT, while the call time, error and time tokens below use
        /// XMIT_ with an underscore and the page count uses XSACT_. Each value must be matched
        /// character for character.
        /// </summary>
        public const string MessageXsactAgentID = "$$MESSAGE.XSACT.XMIT.AGENT_ID$$";
        public const string MessageXsactCallerNumber = "$$MESSAGE.XSACT.XMIT.CALLED_NUMBER$$";
        public const string MessageXsactCallerID = "$$MESSAGE.XSACT.XMIT.CALLER_ID$$";
        public const string MessageXsactPortNo = "$$MESSAGE.XSACT.XMIT.PORT_NO$$";
        public const string MessageXsactRemoteCSID = "$$MESSAGE.XSACT.XMIT.REMOTE_CSID$$";
        public const string MessageXsactRouteDigit = "$$MESSAGE.XSACT.XMIT.ROUTE_DIGITS$$";
        public const string MessageXsactServerName = "$$MESSAGE.XSACT.XMIT.SERVER_NAME$$";
        public const string MessageXsactStatus = "$$MESSAGE.XSACT.XMIT.STATUS$$";
        public const string MessageXsactCallTime = "$$MESSAGE.XSACT.XMIT_CALL_TIME$$";
        public const string MessageXsactErrorDesc = "$$MESSAGE.XSACT.XMIT_ERROR_DESC$$";
        public const string MessageXsactErrorID = "$$MESSAGE.XSACT.XMIT_ERROR_ID$$";
        public const string MessageXsactErrorInfo = "$$MESSAGE.XSACT.XMIT_ERROR_INFO$$";
        public const string MessageXsactTime = "$$MESSAGE.XSACT.XMIT_TIME$$";
        public const string MessageXsactPageCount = "$$MESSAGE.XSACT_PAGE_COUNT$$";
        public const string UserCompCity = "$$USER.COMPANY_CITY$$";
        public const string UserCompCountry = "$$USER.COMPANY_COUNTRY$$";
        public const string UserCompPostal = "$$USER.COMPANY_POSTAL$$";
        public const string UserCompState = "$$USER.COMPANY_STATE$$";
        public const string UserCompStreet1 = "$$USER.COMPANY_STREET1$$";
        public const string UserCompStreet2 = "$$USER.COMPANY_STREET2$$";
        public const string UserCompStreet3 = "$$USER.COMPANY_STREET3$$";
        public const string UserCompName = "$$USER.COMPANY_NAME$$";
        public const string UserDesc = "$$USER.DESC$$";
        public const string UserDisplayName = "$$USER.DISPLAY_NAME$$";
        public const string UserDomainDesc = "$$USER.DOMAIN_DESC$$";
        public const string UserDomainID = "$$USER.DOMAIN_ID$$";
        public const string UserDomainName = "$$USER.DOMAIN_NAME$$";
        public const string UserFaxLocalCallerID = "$$USER.FAX.LOCAL_CALLER_ID$$";
        public const string UserFaxLocalCSID = "$$USER.FAX.LOCAL_CSID$$";
        public const string UserFaxLocalNumber = "$$USER.FAX.LOCAL_NUMBER$$";
        public const string UserFirstName = "$$USER.FIRST_NAME$$";
        public const string UserLastName = "$$USER.LAST_NAME$$";
        /// <summary>
        /// The USER.LIST tokens are separate from the USER.PRIMARY ones; for example,
        /// $$USER.LIST.FAX$$ and $$USER.PRIMARY_FAX$$ are different text.
        /// </summary>
        public const string UserListEmail = "$$USER.LIST.EMAIL$$";
        public const string UserListFax = "$$USER.LIST.FAX$$";
        public const string UserListMobile = "$$USER.LIST.MOBILE_PHONE$$";
        public const string UserListPhone = "$$USER.LIST.PHONE$$";
        public const string UserMiddleName = "$$USER.MIDDLE_NAME$$";
        /// <summary>
        /// DOMAINID here has no underscore, unlike DOMAIN_ID in $$USER.DOMAIN_ID$$, so the two
        /// spellings are not interchangeable.
        /// </summary>
        public const string UserParentDomainID = "$$USER.PARENT.DOMAINID$$";
        /// <summary>
        /// $$USER.PASSWORD$$ does not occur inside $$USER.RESET_PASSWORD$$, because RESET_ comes
        /// between USER. and PASSWORD, so replacing one leaves the other intact.
        /// </summary>
        public const string UserPassword = "$$USER.PASSWORD$$";
        /// <summary>
        /// PRIMARY.MOBILE_PHONE puts a dot after PRIMARY, whereas the email, fax and phone tokens
        /// below use PRIMARY_ with an underscore.
        /// </summary>
        public const string UserPrimaryMobilePhone = "$$USER.PRIMARY.MOBILE_PHONE$$";
        public const string UserPrimaryEmail = "$$USER.PRIMARY_EMAIL$$";
        public const string UserPrimaryFax = "$$USER.PRIMARY_FAX$$";
        public const string UserPrimaryPhone = "$$USER.PRIMARY_PHONE$$";
        public const string UserRoleID = "$$USER.ROLE_ID$$";
        /// <summary>
        /// Referenced as TokenDictionary.UserID, this is a string token and not the long UserID
        /// property of QJob or FJob.
        /// </summary>
        public const string UserID = "$$USER.USERID$$";
        public const string UserName = "$$USER.USERNAME$$";
        public const string UtilDateTime = "$$UTIL.DATE_TIME$$";
        /// <summary>
        /// $$UTIL.DATE$$ does not match inside $$UTIL.DATE_TIME$$ for the same reason as the
        /// MESSAGE date tokens: the value after DATE continues with _ rather than $$.
        /// </summary>
        public const string UtilDate = "$$UTIL.DATE$$";
        public const string UtilTime = "$$UTIL.TIME$$";
        /// <summary>
        /// Declaration order has no effect on constants. These three sit after the UTIL tokens, but
        /// their values belong to the CONFIG, USER and MESSAGE groups.
        /// </summary>
        public const string ConfigGeneralURLResetPwd = "$$CONFIG.GENERAL.URL_RESET_PASSWORD$$";
        public const string UserResetPwd = "$$USER.RESET_PASSWORD$$";
        public const string MsgDeliveryPageUrl = "$$MESSAGE.DELIVERYPAGE.URL$$";
    }

}
