/*
 * Gathers dotted upper-case text keys as public string constants on one class: company details,
 * culture, email, fax, queue, forwarding, sending, rendering, support, templates, user options and
 * storage, plus three date-time format patterns. The class holds no state and no methods, so no
 * call order applies. A member can be named, such as ConfigDictionary.CompanyName, instead of
 * repeating its literal text. Several families share a numbered suffix scheme in which _1 to _7
 * and _9 sit beside Email, Fax, Http, Ftp, File, Printer, Mobile and FaxRaw members.
 */
using System;
using System.Collections.Generic;

namespace BRIRONIX.Entity.Lib
{
    /// <summary>
    /// Every member is a const, which C# treats as static, so members are reached through the type
    /// name and an instance carries nothing. Const values are copied into each compiled caller at
    /// build time, so a changed string here reaches another assembly only after that assembly is
    /// rebuilt.
    /// </summary>
    public class ConfigDictionary
    {
#region CompanyInfo
        // CompanyInfo
        public const String CompanyName = "COMPANY.NAME";
        /// <summary>
        /// Address keys share the COMPANY.ADDR. prefix and differ only in the last segment; the
        /// street lines are three separate keys, STREET1 to STREET3, not one key holding several
        /// lines.
        /// </summary>
        public const String CompanyAddrCity = "COMPANY.ADDR.CITY";
        public const String CompanyAddrStreet1 = "COMPANY.ADDR.STREET1";
        public const String CompanyAddrStreet2 = "COMPANY.ADDR.STREET2";
        public const String CompanyAddrStreet3 = "COMPANY.ADDR.STREET3";
        public const String CompanyAddrPostal = "COMPANY.ADDR.POSTAL";
        public const String CompanyAddrState = "COMPANY.ADDR.STATE";
        public const String CompanyAddrCountry = "COMPANY.ADDR.COUNTRY";

        // Culture
        public const String CultureDateFormat = "CULTURE.DATE.FORMAT";
        public const String CultureLanguage = "CULTURE.LANGUAGE";
        public const String CultureTimeFormat = "CULTURE.TIME.FORMAT";
        public const String CultureTimeZone = "CULTURE.TIME.ZONE";

        // Options
        public const String AuthApprovalUserID = "AUTH.APPROVAL.USER.ID";
        /// <summary>
        /// Document control has a DOMAIN pair and a USER pair, each with an ALLOW key and a QUOTA
        /// key; the identifiers shorten these to Dmn and Usr, but only the full words appear in the
        /// values.
        /// </summary>
        public const String AuthExtOn = "AUTH.EXT.ON";
        public const String DocCtrlDmnUploadAllow = "DOC.CTRL.DOMAIN.UPLOAD.ALLOW";
        public const String DocCtrlDmnUploadQuota = "DOC.CTRL.DOMAIN.UPLOAD.QUOTA";
        public const String DocCtrlUsrUploadAllow = "DOC.CTRL.USER.UPLOAD.ALLOW";
        public const String DocCtrlUsrUploadQuota = "DOC.CTRL.USER.UPLOAD.QUOTA";

        // Email
        public const String EmailSendAuthPwd = "EMAIL.SEND.AUTH.PWD";
        /// <summary>
        /// Only the string value carries the key, so identifiers may abbreviate: EmailSendAuthUsn
        /// holds USERNAME, and EmailSendDefaultCredential holds a value ending in .ON that its name
        /// does not show. These constants are key text only and contain no credential.
        /// </summary>
        public const String EmailSendAuthUsn = "EMAIL.SEND.AUTH.USERNAME";
        public const String EmailSendDefaultCredential = "EMAIL.SEND.DEFAULT.CREDENTIAL.ON"; 
        public const String EmailSendDeliveryMethod = "EMAIL.SEND.DELIVERY.METHOD"; 
        public const String EmailSendPickupLocation = "EMAIL.SEND.PICKUP.LOCATION"; 
        public const String EmailSendPort = "EMAIL.SEND.PORT";   
        public const String EmailSendServer = "EMAIL.SEND.SERVER"; 
        public const String EmailSendSSL = "EMAIL.SEND.SSL.ON";
        public const String EmailSendTimeout = "EMAIL.SEND.TIMEOUT";

        // Fax
        public const String FaxRecvAllowPartial = "FAX.RECV.ALLOW.PARTIAL";
        /// <summary>
        /// The trailing _1 puts these attachment keys in the Email slot of the numbered scheme that
        /// the forward, send and retry families below also use.
        /// </summary>
        public const String FaxRecvFwdAttachSizeEmail = "FAX.RECV.FORWARD.ATTACH.MAXBYTES_1";
        public const String FaxRecvFwdAttachEmail = "FAX.RECV.FORWARD.ATTACH_1";
        public const String FaxRecvUnassignedUser = "FAX.RECV.UNASSIGNED.USER";  // User
        public const String FaxSendDefaultAddrType = "FAX.SEND.DEFAULT.ADDR.TYPE";
        public const String FaxSendDialPrefix = "FAX.SEND.DIAL.PREFIX";
        public const String FaxSendDialPrefixRule = "FAX.SEND.DIAL.PREFIX.RULE";
        public const String FaxSendDialSuffix = "FAX.SEND.DIAL.SUFFIX";
        public const String FaxSendDialSuffixRule = "FAX.SEND.DIAL.SUFFIX.RULE";
        public const String FaxSendLocalCallerID = "FAX.SEND.LOCAL.CALLER.ID";
        public const String FaxSendLocalCSID = "FAX.SEND.LOCAL.CSID";
        public const String FaxSendLocalNumber = "FAX.SEND.LOCAL.NUMBER";
        public const String FaxSendXmitColor = "FAX.SEND.XMIT.COLOR";
        public const String FaxSendXmitFooter = "FAX.SEND.XMIT.FOOTER";
        public const String FaxSendXmitHeader = "FAX.SEND.XMIT.HEADER";
        public const String FaxSendXmitProtocol = "FAX.SEND.XMIT.PROTOCOL";
        public const String FaxSendXmitReso = "FAX.SEND.XMIT.RESO";
        public const String FaxSendXmitSpeed = "FAX.SEND.XMIT.SPEED";
        public const String FaxSendNotifyAttachSizeEmail = "FAX.SEND.NOTIFY.ATTACH.MAXBYTES_1";
        public const String FaxSendNotifyAttachEmail = "FAX.SEND.NOTIFY.ATTACH_1";
        public const String FaxSendPageCountLimit = "FAX.SEND.PAGE.COUNT.LIMIT";

        /// <summary>
        /// These GARTEVIO. and GENERAL. keys follow the fax group but do not begin with FAX., so a
        /// search on that prefix will not find them.
        /// </summary>
        public const String GartevioHttpMode = "GARTEVIO.HTTP.MODE";
        public const String GartevioPort = "GARTEVIO.PORT";
        public const String GartevioServer = "GARTEVIO.SERVER";
        public const String GeneralDeliveryFrm = "GENERAL.DELIVERY.FROM";
        public const String GeneralNotificationFrm = "GENERAL.NOTIFICATION.FROM";
        public const String GeneralPwdSenderFrm = "GENERAL.PWD.SENDER.FROM";

        // Queue
        public const String QueuePriority = "QUEUE.PRIORITY";
        /// <summary>
        /// QUEUE.PRIORITY is the leading text of both decrement keys, and QUEUE.PRIORITY.DECREMENT
        /// leads the LOW key, so a lookup that matches by prefix instead of by whole string would
        /// return all three for the shortest one.
        /// </summary>
        public const String QueuePriorityDec = "QUEUE.PRIORITY.DECREMENT";
        public const String QueuePriorityDecLow = "QUEUE.PRIORITY.DECREMENT.LOW";

        // Recv.Control.Domain
        public const String RecvCtrlDmnFwdAttachSizeEmail =
            "RECV.CTRL.DOMAIN.FORWARD.ATTACH.MAXBYTES_1";
        /// <summary>
        /// Domain forwarding mirrors the user forwarding group below key for key, differing only in
        /// the DOMAIN or USER segment, so adding a slot to one group without the other leaves them
        /// out of step.
        /// </summary>
        public const String RecvCtrlDmnFwdAttachEmail = "RECV.CTRL.DOMAIN.FORWARD.ATTACH_1";
        public const String RecvCtrlDmnFwdOn = "RECV.CTRL.DOMAIN.FORWARD.ON";
        /// <summary>
        /// Suffixes pair with channels as the identifiers show: _1 Email, _2 Fax, _3 Http, _4 Ftp,
        /// _5 File, _6 Printer, _7 Mobile, _9 FaxRaw. No key in this class uses _8, so building
        /// keys with a loop from 1 to 8 would produce text that none of these constants hold.
        /// </summary>
        public const String RecvCtrlDmnFwdEmail = "RECV.CTRL.DOMAIN.FORWARD_1";
        public const String RecvCtrlDmnFwdFax = "RECV.CTRL.DOMAIN.FORWARD_2";
        public const String RecvCtrlDmnFwdHttp = "RECV.CTRL.DOMAIN.FORWARD_3";
        public const String RecvCtrlDmnFwdFtp = "RECV.CTRL.DOMAIN.FORWARD_4";
        public const String RecvCtrlDmnFwdFile = "RECV.CTRL.DOMAIN.FORWARD_5";
        public const String RecvCtrlDmnFwdPrinter = "RECV.CTRL.DOMAIN.FORWARD_6";
        public const String RecvCtrlDmnFwdMobile = "RECV.CTRL.DOMAIN.FORWARD_7";
        public const String RecvCtrlDmnFwdFaxRaw = "RECV.CTRL.DOMAIN.FORWARD_9"; // FaxRaw

        // Recv.Control.User
        public const String RecvCtrlUsrFwdAttachSizeEmail = "RECV.CTRL.USER.FORWARD.ATTACH.MAXBYTES_1";
        /// <summary>
        /// Same layout as the domain group above with USER in place of DOMAIN, for example
        /// RECV.CTRL.USER.FORWARD_2 beside RECV.CTRL.DOMAIN.FORWARD_2 for Fax.
        /// </summary>
        public const String RecvCtrlUsrFwdAttachEmail = "RECV.CTRL.USER.FORWARD.ATTACH_1";
        public const String RecvCtrlUsrFwdOn = "RECV.CTRL.USER.FORWARD.ON";
        public const String RecvCtrlUsrFwdEmail = "RECV.CTRL.USER.FORWARD_1";
        public const String RecvCtrlUsrFwdFax = "RECV.CTRL.USER.FORWARD_2";
        public const String RecvCtrlUsrFwdHttp = "RECV.CTRL.USER.FORWARD_3";
        public const String RecvCtrlUsrFwdFtp = "RECV.CTRL.USER.FORWARD_4";
        public const String RecvCtrlUsrFwdFile = "RECV.CTRL.USER.FORWARD_5";
        public const String RecvCtrlUsrFwdPrinter = "RECV.CTRL.USER.FORWARD_6";
        public const String RecvCtrlUsrFwdMobile = "RECV.CTRL.USER.FORWARD_7";
        public const String RecvCtrlUsrFwdFaxRaw = "RECV.CTRL.USER.FORWARD_9"; // FaxRaw

        // Render
        public const String RenderDitherMode = "RENDER.DITHER.MODE";
        public const String RenderEmailAttachFormat = "RENDER.EMAIL.ATTACHMENT.FORMAT";
        public const String RenderInternal = "RENDER.INTERNAL";
        public const String RenderOutputFileType = "RENDER.OUTPUT.FILE.TYPE";
        public const String RenderOutputReso = "RENDER.OUTPUT.RESO";
        public const String RenderPageType = "RENDER.PAGE.TYPE";

        // Send.Control.Domain
        public const String SendCtrlDmnOn = "SEND.CTRL.DOMAIN.ON";

        /// <summary>
        /// Unlike the receive groups, send-control channel keys put the number straight after
        /// DOMAIN with no FORWARD segment, so the text is SEND.CTRL.DOMAIN_2, not
        /// SEND.CTRL.DOMAIN.FORWARD_2.
        /// </summary>
        public const String SendCtrlDmnEmail = "SEND.CTRL.DOMAIN_1";
        public const String SendCtrlDmnFax = "SEND.CTRL.DOMAIN_2";
        /// <summary>
        /// COLOR and INTL extend the Fax key SEND.CTRL.DOMAIN_2 by one segment; in both
        /// send-control groups these are the only channel keys with text after the number.
        /// </summary>
        public const String SendCtrlDmnFaxColor = "SEND.CTRL.DOMAIN_2.COLOR";
        public const String SendCtrlDmnFaxIntl = "SEND.CTRL.DOMAIN_2.INTL";
        public const String SendCtrlDmnHttp = "SEND.CTRL.DOMAIN_3";
        public const String SendCtrlDmnFtp = "SEND.CTRL.DOMAIN_4";
        public const String SendCtrlDmnFile = "SEND.CTRL.DOMAIN_5";
        public const String SendCtrlDmnPrinter = "SEND.CTRL.DOMAIN_6";
        public const String SendCtrlDmnMobile = "SEND.CTRL.DOMAIN_7";
        public const String SendCtrlDmnFaxRaw = "SEND.CTRL.DOMAIN_9"; // FaxRaw

        // Send.Control.User
        public const String SendCtrlUsrOn = "SEND.CTRL.USER.ON";
        /// <summary>
        /// User send-control keys repeat the domain list slot for slot, SEND.CTRL.USER_n beside
        /// SEND.CTRL.DOMAIN_n for n from 1 to 7 and 9.
        /// </summary>
        public const String SendCtrlUsrEmail = "SEND.CTRL.USER_1";
        public const String SendCtrlUsrFax = "SEND.CTRL.USER_2";
        public const String SendCtrlUsrFaxColor = "SEND.CTRL.USER_2.COLOR";
        public const String SendCtrlUsrFaxIntl = "SEND.CTRL.USER_2.INTL";
        public const String SendCtrlUsrHttp = "SEND.CTRL.USER_3";
        public const String SendCtrlUsrFtp = "SEND.CTRL.USER_4";
        public const String SendCtrlUsrFile = "SEND.CTRL.USER_5";
        public const String SendCtrlUsrPrinter = "SEND.CTRL.USER_6";
        public const String SendCtrlUsrMobile = "SEND.CTRL.USER_7";
        public const String SendCtrlUsrFaxRaw = "SEND.CTRL.USER_9"; // FaxRaw

        /// <summary>
        /// In this class every ATTACH key ends in _1, the Email slot; no other channel has an
        /// attachment key in either send group.
        /// </summary>
        public const String SendCtrlUsrAttachSizeEmail = "SEND.CTRL.USER.ATTACH.MAXBYTES_1";
        public const String SendCtrlUsrAttachEmail = "SEND.CTRL.USER.ATTACH_1";

        public const String SendCtrlDmnAttachSizeEmail = "SEND.CTRL.DOMAIN.ATTACH.MAXBYTES_1";
        public const String SendCtrlDmnAttachEmail = "SEND.CTRL.DOMAIN.ATTACH_1";
        /// <summary>
        /// SEND.CTRL.TRACK.MAX sits under SEND.CTRL. but has neither DOMAIN nor USER, so it belongs
        /// to neither paired group.
        /// </summary>
        public const String SendCtrlTrackMax = "SEND.CTRL.TRACK.MAX";

        // Send.Transmit
        public const String SendXmitMxAttemptEmail = "SEND.XMIT.MX_ATTEMPT_1";
        /// <summary>
        /// MX_ATTEMPT joins the channel number with an underscore, one key per slot from 1 to 7 and
        /// 9, for example SEND.XMIT.MX_ATTEMPT_4 for Ftp.
        /// </summary>
        public const String SendXmitMxAttemptFax = "SEND.XMIT.MX_ATTEMPT_2";
        public const String SendXmitMxAttemptHttp = "SEND.XMIT.MX_ATTEMPT_3";
        public const String SendXmitMxAttemptFtp = "SEND.XMIT.MX_ATTEMPT_4";
        public const String SendXmitMxAttemptFile = "SEND.XMIT.MX_ATTEMPT_5";
        public const String SendXmitMxAttemptPrinter = "SEND.XMIT.MX_ATTEMPT_6";
        public const String SendXmitMxAttemptMobile = "SEND.XMIT.MX_ATTEMPT_7";
        public const String SendXmitMxAttemptFaxRaw = "SEND.XMIT.MX_ATTEMPT_9"; // FaxRaw

        /// <summary>
        /// Only slots 1 and 3, Email and Http, have a RES key; the other channels have none.
        /// </summary>
        public const String SendXmitResEmail = "SEND.XMIT.RES_1";
        public const String SendXmitResHttp = "SEND.XMIT.RES_3";

        /// <summary>
        /// Retry delay keys cover the same eight slots as the attempt keys above, so the two
        /// families pair one to one by suffix.
        /// </summary>
        public const String SendXmitRetryDelayEmail = "SEND.XMIT.RETRY.DELAY_1";
        public const String SendXmitRetryDelayFax = "SEND.XMIT.RETRY.DELAY_2";
        public const String SendXmitRetryDelayHttp = "SEND.XMIT.RETRY.DELAY_3";
        public const String SendXmitRetryDelayFtp = "SEND.XMIT.RETRY.DELAY_4";
        public const String SendXmitRetryDelayFile = "SEND.XMIT.RETRY.DELAY_5";
        public const String SendXmitRetryDelayPrinter = "SEND.XMIT.RETRY.DELAY_6";
        public const String SendXmitRetryDelayMobile = "SEND.XMIT.RETRY.DELAY_7";
        public const String SendXmitRetryDelayFaxRaw = "SEND.XMIT.RETRY.DELAY_9"; // FaxRaw
        // Support
        public const String SupportAddr = "SUPPORT.ADDRESS";
        /// <summary>
        /// Values spell out what identifiers shorten: SupportComp holds COMPANY, SupportReqEmail
        /// holds REQUEST.EMAIL and SupportEmailFrm holds EMAIL.FROM.
        /// </summary>
        public const String SupportComp = "SUPPORT.COMPANY";
        public const String SupportEmailFrm = "SUPPORT.EMAIL.FROM";
        public const String SupportPhone = "SUPPORT.PHONE";
        public const String SupportReqEmail = "SUPPORT.REQUEST.EMAIL";
        public const String SupportReqUrl = "SUPPORT.REQUEST.URL";
        public const String SupportWebsite = "SUPPORT.WEBSITE";

        // Telco.Dial.Rules
        public const String TelcoDialRulesAreaCode = "TELCO.DIAL.RULES.AREA.CODE";
        public const String TelcoDialRulesCountryCode = "TELCO.DIAL.RULES.COUNTRY.CODE";
        // Template
        public const String TemplateDelivery = "TEMPLATE.DELIVERY";
        /// <summary>
        /// Template keys end in short letter codes, and the identifier repeats each code exactly.
        /// The TEMPLATE.NOTIFY. set is split: MSB and RP are declared further down.
        /// </summary>
        public const String TemplateNotifyAR = "TEMPLATE.NOTIFY.AR";
        public const String TemplateNotifyARF = "TEMPLATE.NOTIFY.ARF";
        public const String TemplateNotifyARS = "TEMPLATE.NOTIFY.ARS";
        public const String TemplateNotifyMAR = "TEMPLATE.NOTIFY.MAR";
        public const String TemplateNotifyMFR = "TEMPLATE.NOTIFY.MFR";
        public const String TemplateNotifyMRF = "TEMPLATE.NOTIFY.MRF";
        public const String TemplateNotifyMRS = "TEMPLATE.NOTIFY.MRS";
        public const String TemplateNotifyMSF = "TEMPLATE.NOTIFY.MSF";
        public const String TemplateNotifyMSS = "TEMPLATE.NOTIFY.MSS";
        public const String TemplateNotifyRE = "TEMPLATE.NOTIFY.RE";
        public const String TemplateNotifyRRF = "TEMPLATE.NOTIFY.RRF";
        public const String TemplateNotifyRRS = "TEMPLATE.NOTIFY.RRS";
        public const String TemplateNotifySP = "TEMPLATE.NOTIFY.SP";
        public const String TemplatePrintMsg = "TEMPLATE.PRINT.MSG";

        // User
        public const String UsrAddrBookEdit = "USER.ADDRBOOK.EDIT";
        public const String UsrAddrBookEditPriv = "USER.ADDRBOOK.EDIT.PRIV";
        public const String UsrAdvancedEvents = "USER.ADVANCED.EVENTS";
        public const String UsrAdvancedSend = "USER.ADVANCED.SEND";
        public const String UsrAutoLogon = "USER.AUTO.LOGON";
        public const String UsrDefaultCP = "USER.DEFAULT.COVER.PAGE";

        public const String UsrMsgAssign = "USER.MSG.ASSIGN";
        public const String UsrMsgDeletePermanentAllow = "USER.MSG.DELETE.PERMANENT.ALLOW";
        public const String UsrMsgRecvFail = "USER.MSG.RECEIVE.FAIL";
        public const String UsrMsgRecvSuccess = "USER.MSG.RECEIVE.SUCCESS";
        public const String UsrMsgSendFail = "USER.MSG.SEND.FAIL";
        public const String UsrMsgSendSuccess = "USER.MSG.SEND.SUCCESS";
        public const String UsrOptionSet = "USER.OPTION.SET";
        public const String UsrPFolderLevelAllow = "USER.P.FOLDER.LEVEL.ALLOW";
        public const String UsrDelegationAllow = "USER.DELEGATION.ALLOW";
        //Exchange intergration
        public const String UsrExchDomain = "USER.EXCHANGE.DOMAIN";
        /// <summary>
        /// A matching DOMAIN.EXCHANGE.INTEGRATION.ENABLE key is declared further down beside the
        /// history key, not next to this USER.EXCHANGE. group.
        /// </summary>
        public const String UsrExchIntEnable = "USER.EXCHANGE.INTEGRATION.ENABLE";
        public const String UsrExchPwd = "USER.EXCHANGE.PASSWORD";
        public const String UsrExchUsn = "USER.EXCHANGE.USERNAME";
        //Preferences
        public const String UsrPreferPrintSaveFormat = "USER.PREFER.PRINT.SAVE.FORMAT";       
        public const String UsrDefaultGridPageSize = "USER.DEFAULT.GRID.PAGE.SIZE";
        public const String UsrDefaultGridRefreshInterval = "USER.DEFAULT.GRID.REFRESH.INTERVAL";
        /// <summary>
        /// The value USER.MSG.IB.SENDER.NAME.MATCH contains neither PREFER nor FILTER from the
        /// identifier, so searching key text for the identifier's words will not find it.
        /// </summary>
        public const String UsrPreferSendernameFilter = "USER.MSG.IB.SENDER.NAME.MATCH";

        //Skip raw dial rules
        public const String FaxSendRawDialRuleOn = "FAX.SEND.RAW.DIAL.RULE.ON";
        /// <summary>
        /// The raw dial rule has an ON key and an INHERIT key that share FAX.SEND.RAW.DIAL.RULE.
        /// and differ only in the last segment.
        /// </summary>
        public const String FaxSendRawDialRuleInherit = "FAX.SEND.RAW.DIAL.RULE.INHERIT";

        public const String UsrBroadcastAllow = "USER.BROADCAST.ALLOW";

        //Forward 
        public const String FwdCtrlUsrOn = "FORWARD.CTRL.USER.ON";
        /// <summary>
        /// Forward control has one ON key per level, USER and DOMAIN, like the ON keys of the
        /// receive and send groups.
        /// </summary>
        public const String FwdCtrlDmnOn = "FORWARD.CTRL.DOMAIN.ON";

        //Storage Reassign
        public const String StorageUploadDoc = "101.UPLOAD.DOCUMENT";
        /// <summary>
        /// Storage keys begin with the three-digit numbers 101 to 106, which makes them the only
        /// values here that start with a digit; in an ordinal string sort they come before every
        /// letter-led key.
        /// </summary>
        public const String StorageMsgOutbound = "102.MESSAGE.OUTBOUND";
        public const String StorageMsgInbound = "103.MESSAGE.INBOUND";
        public const String StorageRenderXmlFile = "104.RENDER.XML.FILE.STORAGE";
        public const String StorageMsgAttachment= "105.MESSAGE.ATTACHMENT";
        public const String StorageRenderTemp = "106.RENDER.TEMP.STORAGE";

        //Auto resume
        public const String UsrMsgAutoResumeOn = "USER.MSG.AUTO.RESUME.ON";

        //View msg history
        public const String UsrMsgHistoryViewAllow = "USER.MSG.HISTORY.VIEW.ALLOW";
        /// <summary>
        /// These two keys sit under the history comment but start with DOMAIN;
        /// DOMAIN.DELEGATION.ALLOW pairs with USER.DELEGATION.ALLOW declared above.
        /// </summary>
        public const String DmnExchIntEnable = "DOMAIN.EXCHANGE.INTEGRATION.ENABLE";
        public const String DmnDelgAllow = "DOMAIN.DELEGATION.ALLOW";

        //Batch
        public const String UsrMsgSendBatch = "USER.MSG.SEND.BATCH";
        public const String TemplateNotifyMSB = "TEMPLATE.NOTIFY.MSB";

        //ocr
        public const String DmnOcrAllow = "DOMAIN.OCR.ALLOW";
        /// <summary>
        /// Both OCR keys are domain level; no USER.OCR key exists in this class.
        /// </summary>
        public const String DmnOcrLang = "DOMAIN.OCR.LANGUAGE";

        /// <summary>
        /// RENDER.SKIP.BLANK shares the RENDER. prefix of the render group above but is declared
        /// apart from it.
        /// </summary>
        public const String RenderSkipBlank = "RENDER.SKIP.BLANK";

        //notify reset password
        public const String TemplateResetPwd = "TEMPLATE.NOTIFY.RP";

        /// <summary>
        /// The last segment, XSACT_LIMIT, joins its words with an underscore, where
        /// FAX.SEND.PAGE.COUNT.LIMIT separates them with dots.
        /// </summary>
        public const String SendCtrlUsrXsactLimit = "SEND.CTRL.USER.XSACT_LIMIT";

        /// <summary>
        /// These three are .NET custom date and time format patterns, not keys: yyyy is the
        /// four-digit year, MM the month, dd the day, HH the 24-hour hour, mm the minutes, ss the
        /// seconds, and the dot is copied as a literal. This one yields 15 characters: eight
        /// digits, a dot and six digits.
        /// </summary>
        public const String SdkDateTimeFormat1 = "yyyyMMdd.HHmmss";
        /// <summary>
        /// Same pattern without seconds, 13 characters in all. An exact parse needs the whole
        /// layout to match, so text in one of these forms does not parse exactly with another.
        /// </summary>
        public const String SdkDateTimeFormat2 = "yyyyMMdd.HHmm";
        /// <summary>
        /// Date only: eight digits with no dot and no time part.
        /// </summary>
        public const String SdkDateTimeFormat3 = "yyyyMMdd";
#endregion
    }
}
