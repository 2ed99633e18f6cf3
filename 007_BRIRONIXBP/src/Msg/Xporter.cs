/*
 * Delivers a transaction's message to one destination (email, FTP, HTTP, a file share, a printer
 * or internal users) and records the outcome against a transmission record. The six-argument
 * constructor loads the sender and the transaction and builds the template component list, either
 * from components already stored for the transaction or from raw template components run through
 * DataParser, and it collects the border texts for the address type. A caller then invokes one
 * public Send method. That method reads the shared fields, records any failure in _XmitStatus and
 * _ErrorInfo instead of throwing, and then calls UpdateTransmission to write pages, status, error
 * text and elapsed seconds. The ad-hoc email overloads are meant for the one-argument constructor;
 * they build or parse their own content and never call UpdateTransmission.
 */
#region Using Directive
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Web;
using BRIRONIX.BP.IF.Msg;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.Object;
using BRIRONIX.BP.Render;
using BRIRONIX.BP.Retr;
using BRIRONIX.BP.IF.Retr;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;
using BRIRONIX.BL;
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL.IF.Dir;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BL.UT.Xport;
using BRIRONIX.BL.UT.Enums;
using BRIRONIX.Log;
using BRIRONIX.Network.IO;
using BRIRONIX.Secure;
#endregion

namespace BRIRONIX.BP.Msg
{
    /// <summary>
    /// Transmited data to defination address
    /// </summary>
    public class Xporter : IXporter
    {
        #region Variables
        /// <summary>
        /// Template components that every send path reads by usage name, such as "emailSubject" or
        /// "ftpReportBody", through Helper.LookupComponent. The public send methods treat an empty
        /// list as "No template is setup!" and stop before they read any component.
        /// </summary>
        private List<RawComponent> _ComponentList = new List<RawComponent>();
        /// <summary>
        /// Recipient address text for the email path. The private SendEmail() validates it with
        /// EmailParser, and the parser's FileFormat also decides whether the attachment is rendered
        /// as TIF or PDF.
        /// </summary>
        private string _CanonicalAddr = string.Empty;
        private string _RecipientName = string.Empty;
        /// <summary>
        /// Starts true. The notify ad-hoc email sets it to isMsg. SendFtp, SendHttp and SendFile
        /// record an error when it is false, because those destinations need a file to deliver.
        /// </summary>
        private bool _WithAttach = true;
        /// <summary>
        /// Copied from the transaction in the constructor and cleared for the password ad-hoc
        /// types. It feeds the attachment permission check and decides whether GetHeaderList adds
        /// any headers.
        /// </summary>
        private bool _IsOutbound = true;
        /// <summary>
        /// Priority level used only for non-notification mail. The default of 2 maps to Normal,
        /// values above 2 map to High, and a value equal to FlagPriority.Low maps to Low.
        /// </summary>
        private int _PrioLevel = 2;
        private string _SenderName = string.Empty;
        private string _FileName = string.Empty;
        /// <summary>
        /// Passed to every retrieval, provider and logger call, so one instance always talks to a
        /// single database.
        /// </summary>
        private DbConnectionString _ConnStr;
        /// <summary>
        /// Sending user, whose SMTP relay, user configuration and attachment permission drive each
        /// send. The constructor loads it only when userID is positive, yet every send path reads
        /// _Sender.UserID.
        /// </summary>
        private User _Sender;
        /// <summary>
        /// Most recent error text. Each failure overwrites it, and UpdateTransmission passes it to
        /// UpdateOBResult together with _XmitStatus.
        /// </summary>
        private string _ErrorInfo = string.Empty;
        /// <summary>
        /// True for notification mail. When set, the code ignores the template's "emailFrom",
        /// clears the sender display name, forces Normal priority and uses rendering for the
        /// attachment.
        /// </summary>
        private bool _IsNotify = false;
        /// <summary>
        /// Set only by the PASSWORD and RESETPASSWORD ad-hoc types. It selects the password sender
        /// address, hides the mail body in the debug log and suppresses the custom headers.
        /// </summary>
        private bool _SendPwd = false;
        /// <summary>
        /// Used only in UpdateTransmission, when the message manager is created. It stays empty if
        /// the constructor fails before storing it.
        /// </summary>
        private string _IPAddress = string.Empty;
        private Transact _Xsact;
        /// <summary>
        /// Identifier of what gets rendered: the transaction ID in the constructor, or the message
        /// or transaction ID in the notify ad-hoc email. It is read together with _IsMsg by
        /// MsgBytes and the print path.
        /// </summary>
        private long _ID;
        private bool _IsMsg = false;
        /// <summary>
        /// Transmission record that UpdateOBResult updates. With the one-argument constructor it
        /// stays 0.
        /// </summary>
        private long _XmitID = 0;
        /// <summary>
        /// Pairs of location and border text passed to the renderer. GetBorderTextList fills it,
        /// and it is empty for internal-user transactions or when there are no components.
        /// </summary>
        private NameValueCollection _BorderTextList = new NameValueCollection();
        /// <summary>
        /// 0 until a failure occurs. The shown code only ever assigns MessageStatus.MsgError, so a
        /// send that succeeds reports 0.
        /// </summary>
        private int _XmitStatus = 0;
        /// <summary>
        /// Filled through the out parameter of the render calls or from the printer's return value.
        /// The size-limit branch resets it to 0, so pages that were not attached are not counted.
        /// </summary>
        private int _PagesDelivered = 0;
        /// <summary>
        /// Milliseconds since UTC midnight at construction. UpdateTransmission subtracts it from
        /// the same value taken at update time to get the transmit duration.
        /// </summary>
        private int startTime = 0;
        #endregion

        #region Properties
        /// <summary>
        /// Error message
        /// </summary>
        public string ErrorInfo { get { return this._ErrorInfo; } }
        /// <summary>
        /// Transmission status
        /// </summary>
        public int XmitStatus { get { return this._XmitStatus; } }
        #endregion

        #region Logger
        /// <summary>
        /// One logger shared by all instances. Each entry carries a bracketed tag such as "[SEND
        /// FTP]" so every delivery path can be traced in the log.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Xporter));
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connStr">DB Connection String</param>
        public Xporter(DbConnectionString connStr)
        {
            // Sets only the connection string; every other field keeps its default. The ad-hoc
            // email overloads are meant to follow this constructor.
            this._ConnStr = connStr;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="userID">User ID</param>
        /// <param name="xsactID">Transaction ID</param>
        /// <param name="xmitID">Transmit ID</param>
        /// <param name="fileName">File Name</param>
        /// <param name="connStr">DB Connection String</param>
        public Xporter(long userID, long xsactID, long xmitID, string fileName, string ipAddr, DbConnectionString connStr)
        {
            // Any failure during setup is logged, written to the transmission record as MsgError
            // through UpdateTransmission and then rethrown, so the caller never receives a
            // half-built instance without the record reflecting it.
            try
            {
                log.DebugFormat("[SEND]UserID: {0}", userID.ToString());
                log.DebugFormat("[SEND]TransactID: {0}", xsactID);
                log.DebugFormat("[SEND]TransmitID: {0}", xmitID);
                log.DebugFormat("[SEND]IsNotify: {0}", this._IsNotify);
                log.DebugFormat("[SEND]IsOutbound: {0}", this._IsOutbound);
                // Converts the current UTC time of day to milliseconds. For example, 01:02:03.004
                // gives 3,600,000 + 120,000 + 3,000 + 4 = 3,723,004.
                this.startTime = DateTime.UtcNow.Hour * 60 * 60 * 1000 + DateTime.UtcNow.Minute * 60 * 1000 + DateTime.UtcNow.Second * 1000 + DateTime.UtcNow.Millisecond;
                this._ConnStr = connStr;
                // With userID 0 or negative, _Sender stays null and the parser receives a null
                // user.
                if (userID > 0)
                    this._Sender = Retrieval.GetUserByID(userID, this._ConnStr);
                this._Xsact = MsgHelper.GetXsactByID(xsactID, this._ConnStr);
                this._XmitID = xmitID;
                this._FileName = fileName;
                // The notify and outbound flags come from the transaction and replace the field
                // defaults that the log lines above printed.
                this._IsNotify = this._Xsact.IsNotifyTransaction;
                this._IsOutbound = this._Xsact.IsOutbound;
                this._ID = xsactID;

                // Components already stored for the transaction take priority. Only when there are
                // none is the template read and parsed.
                List<Component> list = Retrieval.GetMsgComponent(xsactID, this._ConnStr);
                if (list.Count == 0)
                {
                    // Raw components are chosen by the transaction's template and address type, so
                    // a fax transaction and an email transaction using one template get different
                    // component sets.
                    this._ComponentList = Retrieval.GetRawComponentList(this._Xsact.TemplateID, this._Xsact.AddressTypeID, this._ConnStr);
                    this._ID = xsactID;

                    // The parser resolves placeholders in each component from the sender, the
                    // transaction and the notify flag. For email, SeparateFiles is set before any
                    // parsing happens.
                    DataParser parser = new DataParser(this._Sender, this._Xsact, this._IsNotify, this._ConnStr);
                    if (this._Xsact.AddressTypeID == (int)AddressType.email)
                        parser.FileMergerType = FileMergeType.SeparateFiles;
                    // Each component keeps its raw Data and gains a ParsedData. The send paths
                    // read ParsedData, while GetBorderTextList reads Data.
                    foreach (RawComponent item in this._ComponentList)
                        item.ParsedData = parser.Parse(item.Data);
                }
                else
                {
                    // Stored components are copied as they are, with ParsedData equal to Data, so
                    // no placeholder substitution runs on them.
                    foreach (BRIRONIX.Entity.Msg.Component component in list)
                    {
                        BRIRONIX.Entity.Cfg.RawComponent rc = new RawComponent();
                        rc.AddressTypeID = component.AddressTypeID;
                        rc.Data = component.Data;
                        rc.ParsedData = component.Data;
                        rc.UsageRef = component.UsageRef;
                        this._ComponentList.Add(rc);
                    }
                }

                // Border texts are collected only when components exist and the destination is not
                // an internal user.
                if (this._ComponentList.Count > 0 && this._Xsact.AddressTypeID != (int)AddressType.internaluser)
                    this.GetBorderTextList(this._Xsact.AddressTypeID);
                this._IPAddress = ipAddr;
            }
            catch (GARTEVIOException eGARTEVIO)
            {
                // GARTEVIOException supplies a Description that is used as the error text; other
                // exceptions use Message.
                this._ErrorInfo = eGARTEVIO.Description;
                this._XmitStatus = (int)MessageStatus.MsgError;

                log.Error("[SEND]Error:", eGARTEVIO);
                // The record update happens before the rethrow. If the failure came before _XmitID
                // was assigned, the update targets transmit ID 0.
                this.UpdateTransmission();
                throw eGARTEVIO;
            }
            catch (Exception ex)
            {
                this._ErrorInfo = ex.Message;
                this._XmitStatus = (int)MessageStatus.MsgError;

                log.Error("[SEND]Error:", ex);
                this.UpdateTransmission();
                throw ex;
            }
        }
        #endregion
        
        #region Method
        /// <summary>
        /// Send ad-hoc email
        /// </summary>
        /// <param name="userID">Fax To: User ID</param>
        /// <param name="notifyUserID">Notify User ID</param>
        /// <param name="id">ID (Message/Transaction)</param>
        /// <param name="isMsg">Is Message</param>
        public void SendAdhocEmail(long userID, long notifyUserID, AdhocType adhocType, long id, bool isMsg)
        {
            // Every failure is caught, logged to log4net and to LoggerManager as a severe email
            // error, and not rethrown. A caller can only see the outcome through XmitStatus and
            // ErrorInfo.
            try
            {
                log.Debug("[SEND ADHOC EMAIL]Begin");
                log.DebugFormat("[SEND ADHOC EMAIL]UserID: {0}", userID);
                log.DebugFormat("[SEND ADHOC EMAIL]NotifyUserID: {0}", notifyUserID);
                log.DebugFormat("[SEND ADHOC EMAIL]Type: {0}", adhocType);
                log.DebugFormat("[SEND ADHOC EMAIL]ID: {0}", id);
                log.DebugFormat("[SEND ADHOC EMAIL]IsMsg: {0}", isMsg);

                // A positive notify user ID is required; otherwise the method throws into the
                // catch below.
                if (notifyUserID > 0)
                {
                    // The ID text serves as the fallback attachment file name, and attachments are
                    // only wanted when the ID is a message.
                    this._FileName = id.ToString();
                    this._ID = id;
                    this._IsMsg = isMsg;
                    this._Sender = Retrieval.GetUserByID(userID, this._ConnStr);
                    this._IsNotify = true;
                    this._WithAttach = isMsg;
                    string templateID = string.Empty;

                    // A message ID is first mapped to its transaction ID; a transaction ID is used
                    // directly.
                    long xsactID = (isMsg ? Retrieval.GetXsactIDBySeqMsg(id, 1, this._ConnStr) : id);
                    this._Xsact = MsgHelper.GetXsactByID(xsactID, this._ConnStr);

                    // Each ad-hoc type maps to a config key read under the sender's domain that
                    // holds a template ID. The two password types also mark the mail as not
                    // outbound and as a password mail.
                    switch (adhocType)
                    {
                        case AdhocType.APPROVALREQUEST:
                            templateID = Retrieval.GetConfigValue(this._Sender.DomainID, "TEMPLATE.NOTIFY.AR", this._ConnStr);
                            break;
                        case AdhocType.APPROVEDMESSAGE:
                            templateID = Retrieval.GetConfigValue(this._Sender.DomainID, "TEMPLATE.NOTIFY.ARS", this._ConnStr);
                            break;
                        case AdhocType.DISAPPROVEDMESSAGE:
                            templateID = Retrieval.GetConfigValue(this._Sender.DomainID, "TEMPLATE.NOTIFY.ARF", this._ConnStr);
                            break;
                        case AdhocType.PASSWORD:
                            templateID = Retrieval.GetConfigValue(this._Sender.DomainID, "TEMPLATE.NOTIFY.SP", this._ConnStr);
                            this._IsOutbound = false;
                            this._SendPwd = true;
                            break;
                        case AdhocType.RESETPASSWORD:
                            templateID = Retrieval.GetConfigValue(this._Sender.DomainID, "TEMPLATE.NOTIFY.RP", this._ConnStr);
                            this._IsOutbound = false;
                            this._SendPwd = true;
                            break;
                        // An AdhocType not listed above stops the send before any template lookup.
                        default:
                            throw new Exception("Invalid adhoc type!");
                    }

                    log.DebugFormat("[SEND ADHOC EMAIL]TemplateID: {0}", templateID);
                    // A blank config value means the domain has no template for this notification
                    // type.
                    if (string.IsNullOrWhiteSpace(templateID))
                        throw new Exception("No template is setup!");

                    ContactAddress address = Retrieval.GetUserPrimaryEmailNotify(notifyUserID, this._ConnStr);
                    if (address != null)
                    {
                        // The template ID text is converted with Convert.ToInt64, so a non-numeric
                        // config value throws a FormatException into the catch.
                        this._ComponentList = Retrieval.GetRawComponentList(Convert.ToInt64(templateID), (int)AddressType.email, this._ConnStr);
                        this._CanonicalAddr = address.CanonicalAddress;
                        this._RecipientName = address.DisplayName;

                        // PASSWORD mail resolves placeholders against the notify user. Every other
                        // type, including RESETPASSWORD, resolves them against the sender.
                        DataParser parser = new DataParser(adhocType == AdhocType.PASSWORD ? Retrieval.GetUserByID(notifyUserID, this._ConnStr) : this._Sender, this._Xsact, this._IsNotify, this._ConnStr);
                        foreach (RawComponent item in this._ComponentList)
                        {
                            string data = item.Data;
                            // For RESETPASSWORD, the placeholder is first replaced by a token. The
                            // token is the parsed value, a ";" and the current UTC time in
                            // "yyyyMMdd HH:mm:ss" form, run through GARTEVIOEncrypt with
                            // UserHelper.resetPwdKey and then Base64-encoded. The rest of the text
                            // is parsed afterwards.
                            if (adhocType == AdhocType.RESETPASSWORD && item.Data.Contains("$$USER.RESET_PASSWORD$$"))
                            {
                                string tmp = string.Format("{0};{1}", parser.Parse("$$USER.RESET_PASSWORD$$"), DateTime.UtcNow.ToString("yyyyMMdd HH:mm:ss"));
                                data = item.Data.Replace("$$USER.RESET_PASSWORD$$", BRIRONIX.BL.UT.Val.DataManipulate.Base64Encode(InfoSecure.GARTEVIOEncrypt(tmp, UserHelper.resetPwdKey)));
                            }
                            // Components without the placeholder, and every component for the
                            // other types, are parsed unchanged.
                            item.ParsedData = parser.Parse(data);
                        }

                        // The private SendEmail reports failure only through _XmitStatus and does
                        // not update the transmission record.
                        this.SendEmail();
                    }
                    else
                        throw new Exception(string.Format("Notify [{0}] user does not own a primary email address!", notifyUserID.ToString()));
                }
                else
                    throw new Exception("No notify user ID!");

                // Turns a failure recorded in _XmitStatus into an exception, so it reaches the
                // catch and the error logs.
                if (this._XmitStatus == (int)MessageStatus.MsgError)
                    throw new Exception("Error send adhoc email!", new Exception(this._ErrorInfo));
            }
            catch (Exception ex)
            {
                log.Error("[SEND ADHOC EMAIL]Error", ex);
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.EmailRelatedErr, ErrorLevel.Severe);
            }
            log.Debug("[SEND ADHOC EMAIL]End");
        }

        /// <summary>
        /// Send Email
        /// </summary>
        /// <param name="canonicalAddr">Canonical Address</param>
        /// <param name="prioLevel">Priority Level</param>
        /// <param name="senderName">Sender Name</param>
        /// <param name="recpName">Recipient's Name</param>
        public void SendEmail(string canonicalAddr, int prioLevel, string senderName, string recpName)
        {
            // Stores the recipient and the priority details in fields for the private SendEmail,
            // turns any exception into MsgError with an "Email error" prefix and always updates
            // the transmission record.
            try
            {
                // With no components the fields below are never assigned, and the record is
                // updated with the error.
                if (this._ComponentList.Count == 0)
                    throw new Exception("No template is setup!");

                this._CanonicalAddr = canonicalAddr;
                this._PrioLevel = prioLevel;
                this._SenderName = senderName;
                this._RecipientName = recpName;

                log.Debug("[SEND EMAIL]Begin");
                log.DebugFormat("[SEND EMAIL]CanonicalAddr: {0}", canonicalAddr);
                log.DebugFormat("[SEND EMAIL]PrioLevel: {0}", prioLevel);
                log.DebugFormat("[SEND EMAIL]SenderName: {0}", senderName);
                log.DebugFormat("[SEND EMAIL]RecpName: {0}", recpName);

                this.SendEmail();
            }
            catch (GARTEVIOException eGARTEVIO)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Email error: {0}", eGARTEVIO.Description);
                log.ErrorFormat("[SEND EMAIL]Email Error: {0} - {1}", eGARTEVIO.ErrorCode, eGARTEVIO.Description);
            }
            catch (Exception ex)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Email error: {0}", ex.Message);
                log.ErrorFormat("[SEND EMAIL]Email Error: {0}", ex);
            }
            // Runs on success and failure alike, so every call produces exactly one record update.
            this.UpdateTransmission();

            log.Debug("[SEND EMAIL]End");
        }

        /// <summary>
        /// Send ad-hoc email
        /// </summary>
        /// <param name="userID">User ID</param>
        /// <param name="subject">Subject</param>
        /// <param name="emailBody">Email body</param>
        /// <param name="senderAddr">Sender Address</param>
        /// <param name="recpAddr">Recipient Address</param>
        public void SendAdhocEmail(long userID, string subject, string emailBody, string senderAddr, string recpAddr)
        {
            // Sends a plain message through the user's SMTP relay without templates. The display
            // name comes from the user's contact, priority is Normal, the body is HTML, and CC and
            // BCC are empty. Errors are logged and not rethrown.
            try
            {
                log.Debug("[SEND ADHOC Email]Begin");
                log.DebugFormat("[SEND ADHOC Email]UserID: {0}", userID);
                log.DebugFormat("[SEND ADHOC Email]Subject: {0}", subject);
                log.DebugFormat("[SEND ADHOC Email]EmailBody: {0}", emailBody);
                log.DebugFormat("[SEND ADHOC Email]Sender: {0}", senderAddr);
                log.DebugFormat("[SEND ADHOC Email]Recp: {0}", recpAddr);

                //Prepare Email
                User sender = Retrieval.GetUserByID(userID, _ConnStr);
                // MailAddress throws a FormatException for a malformed sender or recipient
                // address, and the catch below logs it.
                MailAddress mailFrom = new MailAddress(senderAddr, sender.UserContact.DisplayName, System.Text.Encoding.UTF8);
                MailAddressCollection mailTo = new MailAddressCollection {
                    new MailAddress(recpAddr)
                };
                SmtpRelay smtpRelay = MsgHelper.GetUserSmtpRelay(userID, this._ConnStr);
                // A relay with no server marks the error without attempting a send; the check
                // after the send then turns that into an exception for the logs.
                if (string.IsNullOrWhiteSpace(smtpRelay.Server))
                {
                    this._ErrorInfo = string.Format("SMTP Relay server is not setup! Domain {0}", sender.DomainID.ToString());
                    this._XmitStatus = (int)MessageStatus.MsgError;
                }
                else
                    SendEmail(smtpRelay, MailPriority.Normal, mailTo, new MailAddressCollection(), new MailAddressCollection(), mailFrom, subject, emailBody, null, true);

                if (this._XmitStatus == (int)MessageStatus.MsgError)
                    throw new Exception(this._ErrorInfo);
            }
            catch (Exception ex)
            {
                log.Error("[SEND ADHOC Email]Error", ex);
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.EmailRelatedErr, ErrorLevel.Severe);
            }
            log.Debug("[SEND ADHOC Email]End");
        }

        /// <summary>
        /// Send ad-hoc email
        /// </summary>
        /// <param name="domainID">User Domain ID</param>
        /// <param name="subject">Subject</param>
        /// <param name="emailBody">Email body</param>
        /// <param name="prioLevel">Priority Level</param>
        /// <param name="senderName">Sender Name</param>
        /// <param name="senderAddr">Sender Address</param>
        /// <param name="toList">To list</param>
        /// <param name="ccList">CC list</param>
        /// <param name="bccList">BCC list</param>
        public void SendAdhocEmail(long domainID, string subject, string emailBody, int prioLevel, string senderName, string senderAddr, List<string> toList, List<string> ccList, List<string> bccList)
        {
            // Sends to explicit To, CC and BCC lists through the domain's SMTP relay. Unlike the
            // other ad-hoc overloads, it rethrows every failure after logging it.
            try
            {
                log.Debug("[SEND Adhoc Email]Begin");
                log.DebugFormat("[SEND Adhoc Email]DomainID: {0}", domainID);
                log.DebugFormat("[SEND Adhoc Email]Subject: {0}", subject);
                log.DebugFormat("[SEND Adhoc Email]Email Body: {0}", emailBody);
                log.DebugFormat("[SEND Adhoc Email]Priority: {0}", prioLevel);
                log.DebugFormat("[SEND Adhoc Email]Sender: {0} | {1}", senderName, senderAddr);

                //Prepare Information
                SmtpRelay smtpRelay = MsgHelper.GetSmtpRelay(domainID, this._ConnStr);
                // A missing relay server throws GARTEVIOException with ErrorCodeRef.NoSMTPServer,
                // and the detailed text is kept as the inner exception.
                if (string.IsNullOrWhiteSpace(smtpRelay.Server))
                {
                    this._ErrorInfo = string.Format("SMTP Relay server is not setup! Domain {0}", domainID.ToString());
                    this._XmitStatus = (int)MessageStatus.MsgError;
                    throw new GARTEVIOException(ErrorCodeRef.NoSMTPServer, "No SMTP relay server is setup!", new Exception(this._ErrorInfo));
                }

                // Priority follows the _PrioLevel field and the _IsNotify flag, using the same
                // mapping as the private SendEmail.
                MailPriority mailPriority = MailPriority.Normal;
                if (!this._IsNotify)
                {
                    if (this._PrioLevel > 2)
                        mailPriority = MailPriority.High;
                    else if (this._PrioLevel == (int)FlagPriority.Low)
                        mailPriority = MailPriority.Low;
                }
                MailAddress mailFrom = new MailAddress(senderAddr, senderName, Encoding.UTF8);
                MailAddressCollection mailTo = new MailAddressCollection();
                MailAddressCollection mailCC = new MailAddressCollection();
                MailAddressCollection mailBcc = new MailAddressCollection();
                // Each address is trimmed and used as both the address and the display name. One
                // malformed entry throws and stops the whole send.
                for (int i = 0; i < toList.Count; i++)
                {
                    mailTo.Add(new MailAddress(toList[i].Trim(), toList[i].Trim(), Encoding.UTF8));
                    log.DebugFormat("[SEND Adhoc Email]To[{0}]: {1}", i, toList[i]);
                }

                for (int i = 0; i < ccList.Count; i++)
                {
                    mailCC.Add(new MailAddress(ccList[i].Trim(), ccList[i].Trim(), Encoding.UTF8));
                    log.DebugFormat("[SEND Adhoc Email]CC[{0}]: {1}", i, ccList[i]);
                }

                for (int i = 0; i < bccList.Count; i++)
                {
                    mailBcc.Add(new MailAddress(bccList[i].Trim(), bccList[i].Trim(), Encoding.UTF8));
                    log.DebugFormat("[SEND Adhoc Email]Bcc[{0}]: {1}", i, bccList[i]);
                }

                //Send Email
                SendEmail(smtpRelay, mailPriority, mailTo, mailCC, mailBcc, mailFrom, subject, emailBody, null, true);

                if (this._XmitStatus == (int)MessageStatus.MsgError)
                    throw new Exception(this._ErrorInfo);
            }
            catch (GARTEVIOException feEx)
            {
                log.Error("[SEND Adhoc Email]Error");
                log.ErrorFormat("[SEND Adhoc Email]ErrorCode: {0}", feEx.ErrorCode);
                log.ErrorFormat("[SEND Adhoc Email]Description: {0}", feEx.Description);
                throw feEx;
            }
            catch (Exception ex)
            {
                log.Error("[SEND Adhoc Email]Error", ex);
                throw ex;
            }
            finally
            {
                // Logs the end on both the success path and the rethrow path.
                log.Debug("[SEND Adhoc Email]End");
            }
        }

        /// <summary>
        /// Send Email
        /// </summary>
        private void SendEmail()
        {
            // Builds a mail from the template components and _CanonicalAddr. Validation failures
            // set _XmitStatus and _ErrorInfo and return, but an empty component list only logs and
            // returns without changing the status.
            if (this._ComponentList.Count == 0)
            {
                log.ErrorFormat("[SEND EMAIL] No delivery template is setup! ({0})", this._XmitID);
                return;
            }

            log.DebugFormat("[SEND EMAIL]Address: {0}", this._CanonicalAddr);
            // EmailParser supplies IsValid and ErrorInfo, the trimmed Email, and FileFormat, which
            // decides the attachment type further down.
            EmailParser parser = new EmailParser(this._CanonicalAddr);

            if (!parser.IsValid)
            {
                log.DebugFormat("[SEND EMAIL]Invalid address: {0}", parser.ErrorInfo);
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Invalid email! {0}", parser.ErrorInfo);
                return;
            }

            // The relay is looked up per sender user. A blank server stops the send with an error
            // that names the sender's domain.
            SmtpRelay smtp = MsgHelper.GetUserSmtpRelay(this._Sender.UserID, this._ConnStr);
            if (string.IsNullOrWhiteSpace(smtp.Server))
            {
                log.DebugFormat("[SEND EMAIL]No smtp relay setup: {0}", this._Sender.DomainID);
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("SMTP Relay server is not setup! Domain {0}", this._Sender.DomainID.ToString());
                return;
            }

            // The user configuration list is read once and reused for the sender address and for
            // the attachment permission.
            List<UserConfig> userConfigList = new ObjRetrieval(this._ConnStr).GetUserConfigList(this._Sender.UserID);
            // Notifications ignore the template's sender and take a configured address: the
            // password sender for password mail, otherwise the notification sender. Other mail
            // uses the template value and falls back to the delivery sender config only when that
            // value is blank.
            string emailFrom = Helper.Helper.LookupComponent(this._ComponentList, "emailFrom").ParsedData;
            string senderName = (this._IsNotify ? string.Empty : this._SenderName);
            if (this._IsNotify)
                emailFrom =
                    (this._SendPwd ? UserHelper.LookupUserConfig(userConfigList, "GENERAL.PWD.SENDER.FROM") : UserHelper.LookupUserConfig(userConfigList, "GENERAL.NOTIFICATION.FROM"));
            else if (string.IsNullOrWhiteSpace(emailFrom))
                emailFrom = UserHelper.LookupUserConfig(userConfigList, "GENERAL.DELIVERY.FROM");

            log.DebugFormat("[SEND EMAIL]EmailFrom: {0}", emailFrom);
            // No usable sender address stops the send before any attachment work.
            if (string.IsNullOrWhiteSpace(emailFrom))
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Sender[{0}] does not have an email address!", this._Sender.UserID.ToString());
                return;
            }

            string subject = Helper.Helper.LookupComponent(this._ComponentList, "emailSubject").ParsedData;
            string bodyText = Helper.Helper.LookupComponent(this._ComponentList, "emailBody").ParsedData;
            bool withAttach = this._WithAttach;
            // The format component is read with Convert.ToBoolean. "True" or "False" in any case
            // is accepted, and other text throws out of this method into the caller's catch.
            bool isHtmlBody = Convert.ToBoolean(Helper.Helper.LookupComponent(this._ComponentList, "emailBodyFormat").ParsedData);
            // For plain-text mail, tags are removed from the body so the markup does not show as
            // text.
            if (!isHtmlBody)
                bodyText = StripHtml(bodyText);
            log.DebugFormat("[SEND EMAIL]Subject: {0}", subject);
            log.DebugFormat("[SEND EMAIL]Body: {0}", (this._SendPwd ? "[hidden]" : bodyText));
            log.DebugFormat("[SEND EMAIL]WithAttach: {0}", withAttach);
            log.DebugFormat("[SEND EMAIL]Body Format: {0}", isHtmlBody);
           
            // Notifications are always Normal. Otherwise the default level 2 stays Normal, 3 or
            // higher becomes High, and a level equal to FlagPriority.Low becomes Low.
            MailPriority mailPriority = MailPriority.Normal;
            if (!this._IsNotify)
            {
                if (this._PrioLevel > 2)
                    mailPriority = MailPriority.High;
                else if (this._PrioLevel == (int)FlagPriority.Low)
                    mailPriority = MailPriority.Low;
            }
            log.DebugFormat("[SEND EMAIL]Priority: {0}", mailPriority);

            // A null array sends the mail without attachments; every failure branch below leaves
            // it null.
            Attachment[] attachmentList = null;
            if (this._WithAttach)
            {
                // The permission depends on the user, the direction, the notify flag and whether
                // the transaction's latest message has a source message. When no message is found,
                // that last input is false.
                IMsgRetrieval msgRetrEngine = ProviderBL.CreateMsgRetrProvider(this._ConnStr);
                Message recentMsg = msgRetrEngine.GetMessageByXsact(this._ID);
                AttachPermission perm = MsgHelper.GetUserAttachPermission(
                    userConfigList, this._Sender.UserID, this._IsOutbound, this._IsNotify, recentMsg == null ? false : (recentMsg.SourceMessageID > 0 ? true : false));    
                log.DebugFormat("[SEND EMAIL]AllowAttach: {0}", perm.AllowAttachment);
                if (perm.AllowAttachment)
                {
                    string attachFileName = Helper.Helper.LookupComponent(this._ComponentList, "emailImageFileName").ParsedData;
                    // MaxSize is multiplied by 1000 to get bytes, so a MaxSize of 5000 allows
                    // 5,000,000 bytes. A value of 0 makes the limit 0, which ProceedWithAttach
                    // treats as unlimited.
                    int maxBytes = (perm.MaxSize * 1000);
                    // The address format is trimmed, upper-cased and compared with the enum names
                    // TIF and PDF, so "pdf" and " PDF " both count.
                    bool isTifOrPdf = parser.FileFormat.Trim().ToUpperInvariant().Equals(DownloadFileType.TIF.ToString().Trim()) || parser.FileFormat.Trim().ToUpperInvariant().Equals(DownloadFileType.PDF.ToString().Trim());

                    // A rendered attachment is used when the address asks for TIF or PDF, or when
                    // the mail is a notification. Otherwise the original documents of the message
                    // are attached.
                    if (isTifOrPdf || this._IsNotify)
                    {
                        // The address format is parsed ignoring case. The
                        // RENDER.EMAIL.ATTACHMENT.FORMAT config value is parsed case-sensitively,
                        // and it is parsed outside the try below, so a bad value throws out of
                        // this method.
                        DownloadFileType attachType = (isTifOrPdf ? (DownloadFileType)Enum.Parse(typeof(DownloadFileType), parser.FileFormat.Trim(), true) : (DownloadFileType)Enum.Parse(typeof(DownloadFileType), Retrieval.GetConfigValue(this._Sender.UserID, "RENDER.EMAIL.ATTACHMENT.FORMAT", this._ConnStr)));

                        Retrieval.GetConfigValue(this._Sender.UserID, "RENDER.OUTPUT.FILE.TYPE", this._ConnStr).Trim().ToUpperInvariant().Equals("G4");
                        try
                        {
                            // Renders the message. PDF output gets the PDF flag, the border texts
                            // are applied, and the page count goes to _PagesDelivered.
                            byte[] bytes = MsgBytes.GetMsgFileInBytes(this._ID, this._Sender.UserID, this._IsMsg, attachType, new List<int>(), (attachType == DownloadFileType.PDF), this._BorderTextList, out this._PagesDelivered, _ConnStr);
                            if (this.ProceedWithAttach(maxBytes, bytes.Length))
                            {
                                attachmentList = new Attachment[1];
                                // The name is the template file name, or _FileName without its
                                // extension, plus the lower-case type. For example, "12345.tif"
                                // with a blank component and PDF gives "12345.pdf".
                                string fileName = string.Format("{0}.{1}", (string.IsNullOrWhiteSpace(attachFileName) ? Path.GetFileNameWithoutExtension(this._FileName) : attachFileName), attachType.ToString().ToLowerInvariant());
                                attachmentList[0] = new Attachment(new MemoryStream(bytes), fileName, (attachType == DownloadFileType.PDF ? "application/pdf" : "image/tiff"));
                            }
                            else
                            {
                                this._PagesDelivered = 0;
                                // Only an empty render or one over the limit reaches this branch.
                                // Because the limit is a multiple of 1000 or unlimited, an empty
                                // render gets "[Attachment Failed]" and an oversized one gets
                                // "[Attachment Size Exceeded]".
                                if (bytes.Length > 1)
                                {
                                    subject = string.Format("[Attachment Size Exceeded] {0}", subject);
                                    log.Debug("[SEND EMAIL]Attachment size exceeded");
                                }
                                else
                                {
                                    subject = string.Format("[Attachment Failed] {0}", subject);
                                    log.DebugFormat("[SEND EMAIL]Attachment failed: {0}", bytes.Length.ToString());
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A render exception only prefixes the subject and sets _ErrorInfo.
                            // _XmitStatus is left alone and the mail is still sent without the
                            // file.
                            subject = string.Format("[Attachment Failed] {0}", subject);
                            this._ErrorInfo = string.Format("Attachment failed! {0}", ex.Message);
                            log.DebugFormat("[SEND EMAIL]Attachment failed: {0}", ex.Message);
                        }
                    }
                    else
                    {
                        // Collects the original documents of the transaction's message. It adds up
                        // their sizes, keeps each file's bytes as a stream and checks the combined
                        // size against the limit.
                        int tmpFileSize = 0;
                        List<OBDocument> docList = MsgHelper.GetMsgDocList(this._Xsact.MessageID, this._ConnStr);
                        List<Stream> mStreamList = new List<Stream>();
                        List<string> mFileNameList = new List<string>();
                        bool hasError = false;
                        IDocRetrieval docRetrEngine = ProviderBL.CreateDocRetrProvider(this._ConnStr);
                        foreach (OBDocument item in docList)
                        {
                            // Merged documents use the latest message's storage, and the other
                            // documents use their own. The store gives the login used to read the
                            // file.
                            DocStore ds = docRetrEngine.GetDocStoreByID((item.IsMerge ? recentMsg.StorageID : item.StorageID));
                            string path = item.AttachSourcePath;
                            if (item.IsMerge)
                            {
                                // A merged document's path is rebuilt beside the transaction file
                                // as "<ID>_<Sequence><extension>". For example, ID 77, sequence 2
                                // and source "a.docx" give "77_2.docx" in the transaction file's
                                // directory.
                                string fileName = string.Format("{0}_{1}{2}", this._ID, item.Sequence, Path.GetExtension(item.AttachSourcePath));
                                string sourcePath = msgRetrEngine.GetXsactFilePath(this._ID);
                                path = string.Format(@"{0}\{1}", Path.GetDirectoryName(sourcePath), fileName);
                            }

                            FileManager fileMgr = new FileManager(ds.LoginName, ds.LoginPwd);
                            FileMetaInfo fileInfo = new FileMetaInfo();
                            // Only the first unreadable file prefixes the subject and sets
                            // _ErrorInfo. Later failures only set hasError, and readable files are
                            // still collected.
                            if (fileMgr.GetFileInfo(path, out fileInfo))
                            {
                                tmpFileSize += fileInfo.FileBytes.Length;
                                mStreamList.Add(new MemoryStream(fileInfo.FileBytes));
                                mFileNameList.Add(fileInfo.FileName);
                            }
                            else
                            {
                                if (!hasError)
                                {
                                    subject = string.Format("[Attachment Failed] {0}", subject);
                                    this._ErrorInfo = fileMgr.Error;
                                    log.DebugFormat("[SEND EMAIL]Attachment failed: {0}", fileMgr.Error);
                                }
                                hasError = true;
                            }
                        }

                        // The limit applies to the total: either every collected file is attached
                        // or none is. For example, files of 3,000 and 4,000 bytes with a
                        // 5,000-byte limit give 7,000 bytes, so nothing is attached.
                        if (tmpFileSize > 0)
                        {
                            if (this.ProceedWithAttach(maxBytes, tmpFileSize))
                            {
                                attachmentList = new Attachment[mStreamList.Count];
                                for (int i = 0; i < mStreamList.Count; i++)
                                    attachmentList[i] = new Attachment(mStreamList[i], mFileNameList[i]);
                            }
                            else
                            {
                                subject = string.Format("[Attachment Size Exceeded] {0}", subject);
                                log.Debug("[SEND EMAIL]Attachment size exceeded");
                            }
                        }
                        else
                        {
                            // A total of zero, including when no document could be read, marks the
                            // attachment as failed in the subject.
                            subject = string.Format("[Attachment Failed]{0}", subject);
                            this._ErrorInfo = "No attachment size!";
                            log.Debug("[SEND EMAIL]No attachment size");
                            hasError = true;
                        }
                    }
                }
                else
                    log.Debug("[SEND EMAIL]User is not permitted to send with attachment");
            }
            else
                log.Debug("[SEND EMAIL]No attachment needed");

            // The single recipient is the parsed address with _RecipientName. The sender display
            // name is empty for notifications.
            MailAddressCollection mailTo = new MailAddressCollection();
            mailTo.Add(new MailAddress(parser.Email.Trim(), this._RecipientName, System.Text.Encoding.UTF8));
            MailAddress mailFrom = new MailAddress(emailFrom, senderName, System.Text.Encoding.UTF8);
            // CC and BCC are passed as null here, while the ad-hoc paths pass empty collections.
            SendEmail(smtp, mailPriority, mailTo, null, null, mailFrom, subject, bodyText, attachmentList, isHtmlBody);
        }

        /// <summary>
        /// Send Email
        /// </summary>
        /// <param name="smtp">SMTP Relay</param>
        /// <param name="mailPriority">Priority</param>
        /// <param name="mailTo">To</param>
        /// <param name="mailCC">CC</param>
        /// <param name="mailBcc">BCC</param>
        /// <param name="mailFrom">Sender</param>
        /// <param name="subject">Subject</param>
        /// <param name="body">Body</param>
        /// <param name="attachmentList">Attachment List</param>        
        /// <param name="htmlBody">HTML Format</param>
        private void SendEmail(SmtpRelay smtp, MailPriority mailPriority, MailAddressCollection mailTo, MailAddressCollection mailCC, MailAddressCollection mailBcc, MailAddress mailFrom, string subject, string body, Attachment[] attachmentList = null, bool htmlBody = false)
        {
            // Builds an Email from the relay settings and sends it. Every exception is caught and
            // recorded in _XmitStatus and _ErrorInfo, so callers must check the status instead of
            // waiting for an exception.
            log.DebugFormat("[SEND EMAIL]Server: {0}", smtp.Server);
            log.DebugFormat("[SEND EMAIL]port: {0}", smtp.Port);
            log.DebugFormat("[SEND EMAIL]DefaultCredential: {0}", smtp.UseDefaultCredential);
            log.DebugFormat("[SEND EMAIL]IsSSLOn: {0}", smtp.IsSSLOn);
            log.DebugFormat("[SEND EMAIL]DeliveryMethod: {0}", smtp.DeliveryMethod);

            // Both SSL and STARTTLS turn on the SSL flag. NONE, and any value not listed, leaves
            // it off.
            bool sslOn = false;
            switch ((SmtpIsSSL)smtp.IsSSLOn)
            {
                case SmtpIsSSL.NONE:
                    sslOn = false;
                    break;
                case SmtpIsSSL.SSL:
                case SmtpIsSSL.STARTTLS:
                    sslOn = true;
                    break;
            }
            Email email = null;
            // With the default-credential flag, an empty NetworkCredential is created; otherwise
            // the relay's user name and password are used.
            NetworkCredential networkCredential = smtp.UseDefaultCredential ? new NetworkCredential() : new NetworkCredential(smtp.UserName, smtp.Password);
            // The delivery method chooses the constructor: Network takes server, port, credentials
            // and SSL, and the two pickup-directory methods need only the directory details. Any
            // other method leaves email null, and the first use inside the try below then fails
            // into the generic catch.
            switch (smtp.DeliveryMethod)
            {
                case SmtpDeliveryMethod.Network:
                    email = new Email(mailTo, mailCC, mailBcc, mailFrom, mailFrom, subject, body, attachmentList, htmlBody, System.Text.Encoding.UTF8, mailPriority, smtp.DeliveryMethod, smtp.Server, smtp.Port, smtp.UseDefaultCredential, networkCredential, sslOn);
                    // TLS is switched on only for STARTTLS, so plain SSL relies on the SSL flag
                    // alone.
                    if (smtp.IsSSLOn == (int)SmtpIsSSL.STARTTLS)
                        email.SmtpEnableTls = true;
                    else
                        email.SmtpEnableTls = false;
                    break;
                case SmtpDeliveryMethod.PickupDirectoryFromIis:
                    email = new Email(mailTo, mailCC, mailBcc, mailFrom, mailFrom, subject, body, attachmentList, htmlBody, System.Text.Encoding.UTF8, mailPriority, smtp.DeliveryMethod);
                    break;
                case SmtpDeliveryMethod.SpecifiedPickupDirectory:
                    email = new Email(mailTo, mailCC, mailBcc, mailFrom, mailFrom, subject, body, attachmentList, htmlBody, System.Text.Encoding.UTF8, mailPriority, smtp.DeliveryMethod, smtp.PickupLocation);
                    break;
            }

            try
            {
                NameValueCollection headerList = this.GetHeaderList();
                // The relay timeout is given in seconds and converted to milliseconds, so 30
                // becomes 30,000.
                email.TimeOut = (int)TimeSpan.FromSeconds(smtp.TimeOut).TotalMilliseconds;
                log.DebugFormat("[SEND EMAIL]Send With Headers: {0}", (headerList.Count > 0 ? true.ToString() : false.ToString()));
                log.Debug("[SEND EMAIL]Start sending");
                // Custom headers exist only for the inbound notifications described in
                // GetHeaderList; otherwise a plain send is used.
                if (headerList.Count > 0)
                    email.SendWithHeaders(headerList);
                else
                    email.Send();
                log.Debug("[SEND EMAIL]Sent");
            }
            catch (SmtpException eSmtp)
            {
                // SMTP failures get a "Smtp Error" prefix so they can be told apart from build or
                // header errors in the record.
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Smtp Error : {0}", eSmtp.Message);
                log.ErrorFormat("[SEND EMAIL]SMTP Error: {0}", eSmtp.Message);
            }
            catch (Exception ex)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Error : {0}", ex.Message);
                log.Error("[SEND EMAIL]Exception", ex);
            }
        }

        /// <summary>
        /// Send Fax to FTP
        /// </summary>
        /// <param name="canonicalAddr">Canonical Address</param>
        public void SendFtp(string canonicalAddr)
        {
            // Uploads the rendered message, plus an optional report text, to the FTP location in
            // the address. Every outcome ends in one UpdateTransmission call.
            try
            {
                log.Debug("[SEND FTP]Begin");
                log.DebugFormat("[SEND FTP]Canonical Addr: {0}", canonicalAddr);

                if (this._ComponentList.Count == 0)
                    throw new Exception("No template is setup!");

                // UrlParser supplies the host, port, credentials and the file format requested by
                // the address.
                UrlParser parser = new UrlParser(canonicalAddr);

                if (parser.IsValid)
                {
                    if (this._WithAttach)
                    {
                        string attachFilename = Helper.Helper.LookupComponent(this._ComponentList, "ftpDocumentFileName").ParsedData;

                        // The name comes from the template or from _FileName. Its extension is
                        // replaced unless it matches the requested format exactly, so "12345.tif"
                        // becomes "12345.TIF" when the format is "TIF".
                        string tmpName = (string.IsNullOrWhiteSpace(attachFilename) ? this._FileName : attachFilename);
                        if (!Path.GetExtension(tmpName).TrimStart('.').Equals(parser.FileFormat))
                            tmpName = string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(tmpName), parser.FileFormat);
                        // Only a PDF format renders as PDF; every other format renders as TIF.
                        DownloadFileType attachType = (parser.FileFormat.Trim().ToUpperInvariant().Equals(DownloadFileType.PDF.ToString().Trim()) ? DownloadFileType.PDF : DownloadFileType.TIF);
                        byte[] msgBytes = null;
                        // A render failure is recorded but does not stop the method, so the report
                        // upload below still runs.
                        try
                        {
                            msgBytes = MsgBytes.GetMsgFileInBytes(this._ID, this._Sender.UserID, this._IsMsg, attachType, new List<int>(), (attachType == DownloadFileType.PDF), this._BorderTextList, out this._PagesDelivered, _ConnStr);
                        }
                        catch (Exception ex)
                        {
                            this._XmitStatus = (int)MessageStatus.MsgError;
                            this._ErrorInfo = string.Format("Error retrieve file! {0}", ex.Message);
                            log.Error("[SEND FTP]Error retrieve file", ex);
                        }

                        // The client is created before the byte check so it can be used for the
                        // report even when the file is missing.
                        Ftp ftp = new Ftp(parser.Host, parser.Port, parser.AuthUsr, parser.AuthPwd);

                        if (msgBytes == null)
                        {
                            // A missing file is reported only when no earlier error exists, so a
                            // render failure's message is kept.
                            if (this._XmitStatus != (int)MessageStatus.MsgError)
                            {
                                this._XmitStatus = (int)MessageStatus.MsgError;
                                this._ErrorInfo = string.Format("File does not exist! Transaction {0}", this._Xsact.TransactID.ToString());
                                log.ErrorFormat("[SEND FTP]File does not exist. Transaction: {0}", this._Xsact.TransactID);
                            }
                        }
                        else
                        {
                            log.DebugFormat("[SEND FTP]AttachFileName: {0}", tmpName);
                            log.Debug("[SEND FTP]File uploading to ftp");
                            using (MemoryStream ms = new MemoryStream(msgBytes))
                                ftp.Upload(tmpName, ms);
                            log.Debug("[SEND FTP]Ftp uploaded");
                        }

                        // The report is uploaded whenever its body is non-empty, under the
                        // template's report file name with no default name.
                        string bodyText = Helper.Helper.LookupComponent(this._ComponentList, "ftpReportBody").ParsedData;
                        log.DebugFormat("[SEND FTP]ReportBody: {0}", bodyText);
                        if (!string.IsNullOrEmpty(bodyText))
                        {
                            string reportfileName = Helper.Helper.LookupComponent(this._ComponentList, "ftpReportFileName").ParsedData;
                            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(bodyText);
                            log.DebugFormat("[SEND FTP]ReportFileName: {0}", reportfileName);
                            log.Debug("[SEND FTP]Report uploading to ftp");
                            using (MemoryStream ms = new MemoryStream(bytes))
                                ftp.Upload(reportfileName, ms);
                            log.Debug("[SEND FTP]Report uploaded to ftp");
                        }
                    }
                    else
                    {
                        this._XmitStatus = (int)MessageStatus.MsgError;
                        this._ErrorInfo = string.Format("Send ftp without attachment! Transaction {0}", this._Xsact.TransactID.ToString());
                        log.ErrorFormat("[SEND FTP]Send ftp without attachment. Transaction: {0}", this._Xsact.TransactID);
                    }
                }
                else
                {
                    this._XmitStatus = (int)MessageStatus.MsgError;
                    this._ErrorInfo = string.Format("Invalid ftp address! {0}", parser.ErrorInfo);
                    log.DebugFormat("[SEND FTP]Invalid ftp address: {0}", parser.ErrorInfo);
                }
            }
            catch (GARTEVIOException eGARTEVIO)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Ftp error: {0}", eGARTEVIO.Description);
                log.ErrorFormat("[SEND FTP]Ftp Error: {0} - {1}", eGARTEVIO.ErrorCode, eGARTEVIO.Description);
            }
            catch (Exception ex)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Ftp error: {0}", ex.Message);
                log.Error("[SEND FTP]Ftp Error", ex);
            }
            this.UpdateTransmission();

            log.Debug("[SEND FTP]End");
        }

        /// <summary>
        /// Send Fax to HTTP
        /// </summary>
        /// <param name="canonicalAddr">Canonical Address</param>
        public void SendHttp(string canonicalAddr)
        {
            // Uploads the rendered message by POST or PUT to the HTTP address, then optionally
            // sends a report. Every outcome ends in one UpdateTransmission call.
            try
            {
                log.Debug("[SEND HTTP]Begin");
                log.DebugFormat("[SEND HTTP]Canonical Addr: {0}", canonicalAddr);

                if (this._ComponentList.Count == 0)
                    throw new Exception("No template is setup!");

                UrlParser parser = new UrlParser(canonicalAddr);

                if (parser.IsValid)
                {
                    if (this._WithAttach)
                    {
                        string contentType = "image/tiff";
                        // Enum.Parse here ignores case, so a format not matching a
                        // DownloadFileType name throws into the outer catch.
                        if ((DownloadFileType)Enum.Parse(typeof(DownloadFileType), parser.FileFormat, true) == DownloadFileType.PDF)
                            contentType = "application/pdf";

                        string attachFilename = Helper.Helper.LookupComponent(this._ComponentList, "httpImageQueryString").ParsedData;

                        // The name follows the same rule as FTP: it comes from the component or
                        // from _FileName, and its extension is replaced unless it matches the
                        // format exactly.
                        string tmpName = (string.IsNullOrWhiteSpace(attachFilename) ? this._FileName : attachFilename);
                        if (!Path.GetExtension(tmpName).TrimStart('.').Equals(parser.FileFormat))
                            tmpName = string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(tmpName), parser.FileFormat);
                        log.DebugFormat("[SEND HTTP]AttachFileName: {0}", tmpName);

                        string httpQueryString = Helper.Helper.LookupComponent(this._ComponentList, "httpImageQueryString").ParsedData;
                        string httpMethod = Helper.Helper.LookupComponent(this._ComponentList, "httpMethod").ParsedData;
                        // Only "PUT", trimmed and ignoring case, switches to PUT. Any other value,
                        // including a blank one, uploads with POST.
                        bool postMethod = true;
                        if (httpMethod.Trim().ToUpperInvariant().Equals("PUT"))
                            postMethod = false;
                        log.DebugFormat("[SEND HTTP]HttpQueryString: {0}", httpQueryString);
                        log.DebugFormat("[SEND HTTP]HttpMethod: {0}", httpMethod);

                        byte[] msgBytes = null;
                        // The format is parsed ignoring case. A name that is not a
                        // DownloadFileType throws into the outer catch before any upload.
                        DownloadFileType downType = (DownloadFileType)Enum.Parse(typeof(DownloadFileType), parser.FileFormat, true);
                        try
                        {
                            msgBytes = MsgBytes.GetMsgFileInBytes(this._ID, this._Sender.UserID, this._IsMsg, downType, new List<int>(), (downType == DownloadFileType.PDF), this._BorderTextList, out this._PagesDelivered, _ConnStr);
                        }
                        catch (Exception ex)
                        {
                            this._XmitStatus = (int)MessageStatus.MsgError;
                            this._ErrorInfo = string.Format("Error retrieve file! {0}", ex.Message);
                            log.ErrorFormat("[SEND HTTP]{0}", this._ErrorInfo);
                        }

                        log.DebugFormat("[SEND HTTP]Host: {0}", parser.Host);
                        log.DebugFormat("[SEND HTTP]User: {0}", parser.AuthUsr);
                        log.DebugFormat("[SEND HTTP]Port: {0}", parser.Port);

                        // The port text is converted with Convert.ToInt32, so a non-numeric port
                        // throws into the outer catch.
                        Http http = new Http(parser.Host, parser.AuthUsr, parser.AuthPwd, Convert.ToInt32(parser.Port));
                        if (msgBytes == null)
                        {
                            // A missing file is reported only when the render did not already
                            // record an error.
                            if (this._XmitStatus != (int)MessageStatus.MsgError)
                            {
                                this._XmitStatus = (int)MessageStatus.MsgError;
                                this._ErrorInfo = string.Format("File does not exist! Transaction {0}", this._Xsact.TransactID.ToString());
                                log.ErrorFormat("[SEND HTTP]{0}", this._ErrorInfo);
                            }
                        }
                        else
                        {
                            log.Debug("[SEND HTTP]Sending http");
                            http.Upload(tmpName, new MemoryStream(msgBytes), contentType, httpQueryString, postMethod);
                            log.Debug("[SEND HTTP]Http sent");
                        }

                        string httpReportBody = Helper.Helper.LookupComponent(this._ComponentList, "httpReportBody").ParsedData;
                        string httpReportQueryString = Helper.Helper.LookupComponent(this._ComponentList, "httpQueryString").ParsedData;
                        log.DebugFormat("[SEND HTTP]HttpReportBody: {0}", httpReportBody);
                        // A report goes out when either a report body or a report query string is
                        // present.
                        if (!string.IsNullOrWhiteSpace(httpReportBody) || !string.IsNullOrWhiteSpace(httpReportQueryString))
                        {
                            // A leading "?" is dropped and any other "?" becomes "&". For example,
                            // "?a=1?b=2" becomes "a=1&b=2".
                            httpReportQueryString = (httpReportQueryString.StartsWith("?") ? httpReportQueryString.Substring(1).Replace("?", "&") : httpReportQueryString.Replace("?", "&"));
                            log.DebugFormat("[SEND HTTP]HttpReportQueryString: {0}", httpReportQueryString);

                            byte[] reportBytes = null;
                            if (!string.IsNullOrWhiteSpace(httpReportBody))
                                reportBytes = System.Text.Encoding.UTF8.GetBytes(httpReportBody);
                            log.DebugFormat("[SEND HTTP]HttpReportBytes: {0}", (reportBytes == null ? 0 : reportBytes.Length));

                            log.Debug("[SEND HTTP]Sending http report");
                            // With a body, the report is sent as "<name>.rpt", for example
                            // "12345.pdf.rpt". Without one, an empty name and a null stream send
                            // only the query string.
                            http.Upload((reportBytes == null ? string.Empty : string.Format("{0}.rpt", tmpName)), (reportBytes == null ? null : new MemoryStream(reportBytes)), contentType, httpReportQueryString, postMethod);
                            log.Debug("[SEND HTTP]http report sent");
                        }
                    }
                    else
                    {
                        this._XmitStatus = (int)MessageStatus.MsgError;
                        this._ErrorInfo = string.Format("Send file without attachment! Transaction {0}", this._Xsact.TransactID.ToString());
                        log.ErrorFormat("[SEND HTTP]{0}", this._ErrorInfo);
                    }
                }
                else
                {
                    this._XmitStatus = (int)MessageStatus.MsgError;
                    this._ErrorInfo = string.Format("Invalid http address! {0}", parser.ErrorInfo);
                    log.ErrorFormat("[SEND HTTP]Invalid http address: {0}", parser.ErrorInfo);
                }
            }
            catch (GARTEVIOException eGARTEVIO)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Http error: {0}", eGARTEVIO.Description);
                log.ErrorFormat("[SEND HTTP]HttpError: {0} - {1}", eGARTEVIO.ErrorCode, eGARTEVIO.Description);
            }
            catch (Exception ex)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Http error: {0}", ex.Message);
                log.Error("[SEND HTTP]HttpError", ex);
            }
            this.UpdateTransmission();

            log.Debug("[SEND HTTP]End");
        }

        /// <summary>
        /// Send Fax to FILE
        /// </summary>
        /// <param name="canonicalAddr">Canonical Address</param>
        public void SendFile(string canonicalAddr)
        {
            // Writes the rendered message, plus an optional report file, into the share folder in
            // the address using the address's credentials. Every outcome ends in one
            // UpdateTransmission call.
            try
            {
                log.Debug("[SEND FILE]Begin");
                log.DebugFormat("[SEND FILE]Canonical Addr: {0}", canonicalAddr);

                if (this._ComponentList.Count == 0)
                    throw new Exception("No template is setup!");

                // FileParser supplies the drop folder, domain, user name, password and requested
                // file format.
                FileParser parser = new FileParser(canonicalAddr);

                if (parser.IsValid)
                {
                    if (this._WithAttach)
                    {
                        string attachFilename = Helper.Helper.LookupComponent(this._ComponentList, "fileDocumentFileName").ParsedData;

                        // Check if filename supplied with extension, else append one.
                        string tmpFileName = (string.IsNullOrWhiteSpace(attachFilename) ? this._FileName : attachFilename);
                        if (!Path.GetExtension(tmpFileName).TrimStart('.').Equals(parser.FileFormat))
                            tmpFileName = string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(tmpFileName), parser.FileFormat);
                        log.DebugFormat("[SEND FILE]AttachFileName: {0}", tmpFileName);

                        // As with FTP, only a PDF format renders as PDF; every other format
                        // renders as TIF.
                        DownloadFileType attachType = (parser.FileFormat.Trim().ToUpperInvariant().Equals(DownloadFileType.PDF.ToString().Trim()) ? DownloadFileType.PDF : DownloadFileType.TIF);

                        byte[] msgBytes = null;
                        try
                        {
                            msgBytes = MsgBytes.GetMsgFileInBytes(this._ID, this._Sender.UserID, this._IsMsg, attachType, new List<int>(), (attachType == DownloadFileType.PDF), this._BorderTextList, out this._PagesDelivered, _ConnStr);
                        }
                        catch (Exception ex)
                        {
                            this._XmitStatus = (int)MessageStatus.MsgError;
                            this._ErrorInfo = string.Format("Error retrieve file! {0}", ex.Message);
                            log.ErrorFormat("[SEND FILE]{0}", this._ErrorInfo);
                        }

                        log.DebugFormat("[SEND FILE]Domain: {0}", parser.Domain);
                        log.DebugFormat("[SEND FILE]UserName: {0}", parser.UserName);

                        string dropPath;
                        // The file manager logs on with the user name, domain and password taken
                        // from the address.
                        FileManager fileMgr = new FileManager(parser.UserName, parser.Domain, parser.Password);
                        if (msgBytes != null)
                        {
                            // A backslash is added only when the folder lacks one. For example,
                            // "\\srv\in" and "12345.pdf" give "\\srv\in\12345.pdf".
                            dropPath = string.Format("{0}{1}{2}", parser.DropPath, (parser.DropPath.EndsWith(@"\") ? string.Empty : @"\"), tmpFileName);
                            log.DebugFormat("[SEND FILE]DropPath: {0}", dropPath);
                            log.Debug("[SEND FILE]Dropping file");
                            // DropFile returns false on failure, and its Error text goes into the
                            // message.
                            if (!fileMgr.DropFile(dropPath, msgBytes))
                            {
                                this._XmitStatus = (int)MessageStatus.MsgError;
                                this._ErrorInfo = string.Format("Error File Drop! {0}", fileMgr.Error);
                                log.ErrorFormat("[SEND FILE]{0}", this._ErrorInfo);
                            }
                            else
                                log.Debug("[SEND FILE]File dropped successfully");
                        }
                        else if (this._XmitStatus != (int)MessageStatus.MsgError)
                        {
                            // A missing file is reported only when no render error is already
                            // recorded.
                            this._XmitStatus = (int)MessageStatus.MsgError;
                            this._ErrorInfo = string.Format("File does not exist! Transaction {0}", this._Xsact.TransactID.ToString());
                            log.ErrorFormat("[SEND FILE]{0}", this._ErrorInfo);
                        }

                        //Drop report file
                        string reportFilename = Helper.Helper.LookupComponent(this._ComponentList, "fileReportFileName").ParsedData;
                        // The report is written only when its body is non-blank.
                        string reportBody = Helper.Helper.LookupComponent(this._ComponentList, "fileReportBody").ParsedData;
                        log.DebugFormat("[SEND FILE]ReportBody: {0}", reportBody);
                        if (!string.IsNullOrWhiteSpace(reportBody))
                        {
                            // With no report name, "<_FileName>.report" is used, for example
                            // "12345.tif.report".
                            reportFilename = (string.IsNullOrWhiteSpace(reportFilename) ? string.Format("{0}.report", this._FileName) : reportFilename);
                            log.DebugFormat("[SEND FILE]ReportFileName: {0}", reportFilename);

                            string reportDropPath = string.Format("{0}{1}{2}", parser.DropPath, (parser.DropPath.EndsWith(@"\") ? string.Empty : @"\"), reportFilename);
                            log.DebugFormat("[SEND FILE]ReportDropPath: {0}", reportDropPath);

                            log.Debug("[SEND FILE]Dropping report file");
                            // The report is written in UTF-8. A failure here replaces any error
                            // text from the main file.
                            if (!fileMgr.DropFile(reportDropPath, System.Text.Encoding.UTF8.GetBytes(reportBody)))
                            {
                                this._XmitStatus = (int)MessageStatus.MsgError;
                                this._ErrorInfo = string.Format("Error File(report) Drop! {0}", fileMgr.Error);
                                log.ErrorFormat("[SEND FILE]{0}", this._ErrorInfo);
                            }
                            else
                                log.Debug("[SEND FILE]Report file dropped");
                        }
                        else
                            log.Debug("[SEND FILE]No report body");
                    }
                    else
                    {
                        this._XmitStatus = (int)MessageStatus.MsgError;
                        this._ErrorInfo = string.Format("Send file without attachment! Transaction {0}", this._Xsact.TransactID.ToString());
                        log.ErrorFormat("[SEND FILE]{0}", this._ErrorInfo);
                    }
                }
                else
                {
                    this._XmitStatus = (int)MessageStatus.MsgError;
                    this._ErrorInfo = string.Format("Invalid filepath! {0}", parser.ErrorInfo);
                    log.ErrorFormat("[SEND FILE]{0}", this._ErrorInfo);
                }
            }
            catch (GARTEVIOException eGARTEVIO)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("File error: {0}", eGARTEVIO.Description);
                log.ErrorFormat("[SEND FILE]File error: {0} - {1}", eGARTEVIO.ErrorCode, eGARTEVIO.Description);
            }
            catch (Exception ex)
            {
                // Only this path also logs unexpected exceptions through LoggerManager as a
                // critical service error.
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.IsService, ErrorLevel.Critical);
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("File error: {0}", ex.Message);
                log.ErrorFormat("[SEND FILE]{0}", this._ErrorInfo);
            }
            this.UpdateTransmission();

            log.Debug("[SEND FILE]End");
        }

        /// <summary>
        /// Send Fax to printer
        /// </summary>
        /// <param name="canonicalAddr">Canonical Address</param>
        public void SendPrint(string canonicalAddr)
        {
            // Starts DoSendPrint on a thread-pool thread through the delegate and returns at once.
            // The outcome reaches the transmission record only when DoSendPrint finishes.
            Xporter.DelgPrint delg = new Xporter.DelgPrint(DoSendPrint);
            delg.BeginInvoke(canonicalAddr, null, null);
        }

        /// <summary>
        /// Print Msg
        /// </summary>
        /// <param name="canonicalAddr">Canonical Address</param>
        private void DoSendPrint(string canonicalAddr)
        {
            try
            {
                log.Debug("[SEND PRINT]Begin");
                log.DebugFormat("[SEND PRINT]CanonicalAddr: {0}", canonicalAddr);

                if (this._ComponentList.Count == 0)
                    throw new Exception("No template is setup!");

                // The address must contain a "|" followed by a numeric printer ID; for example,
                // "PRN|12" selects printer 12. A non-numeric ID throws into the generic catch.
                string[] strToken = canonicalAddr.Split('|');
                if (strToken.Length > 1)
                {
                    int printerID = Convert.ToInt32(strToken[1].Trim());
                    // A printer ID with no record stops the print with an error that names the ID.
                    Printer printerObj = Retrieval.GetPrinterByID(printerID, this._ConnStr);
                    if (printerObj != null)
                    {
                        PrintInfo pInfo = new PrintInfo();
                        // Banner page, four border texts and their locations come from the print
                        // components and are handed to the renderer and the printer.
                        pInfo.BannerPage = Helper.Helper.LookupComponent(this._ComponentList, "printBannerPageBody").ParsedData;
                        pInfo.BorderText1 = Helper.Helper.LookupComponent(this._ComponentList, "printBorderText1").ParsedData;
                        pInfo.BorderText2 = Helper.Helper.LookupComponent(this._ComponentList, "printBorderText2").ParsedData;
                        pInfo.BorderText3 = Helper.Helper.LookupComponent(this._ComponentList, "printBorderText3").ParsedData;
                        pInfo.BorderText4 = Helper.Helper.LookupComponent(this._ComponentList, "printBorderText4").ParsedData;
                        pInfo.LocationBorder1 = Helper.Helper.LookupComponent(this._ComponentList, "printBorderTextLoc1").ParsedData;
                        pInfo.LocationBorder2 = Helper.Helper.LookupComponent(this._ComponentList, "printBorderTextLoc2").ParsedData;
                        pInfo.LocationBorder3 = Helper.Helper.LookupComponent(this._ComponentList, "printBorderTextLoc3").ParsedData;
                        pInfo.LocationBorder4 = Helper.Helper.LookupComponent(this._ComponentList, "printBorderTextLoc4").ParsedData;
                        // The font comes from the printer record. Its size goes through
                        // float.Parse, and its weight must be a FontStyle name, matched
                        // case-sensitively.
                        pInfo.PrintFont = new Font(printerObj.FontName, float.Parse(printerObj.FontSize.ToString()), (FontStyle)Enum.Parse(typeof(FontStyle), printerObj.FontWeight.ToString()));
                        printerObj.BannerPageValue = pInfo.BannerPage;
                        // The value is converted with Convert.ToInt32, so a non-numeric component
                        // throws into the generic catch.
                        int printConvertType = Convert.ToInt32(Helper.Helper.LookupComponent(this._ComponentList, "printWith").ParsedData);    //1: Client Printing 2: Server Printing

                        log.DebugFormat("[SEND PRINT]BannerPage: {0}", pInfo.BannerPage);
                        log.DebugFormat("[SEND PRINT]BorderText1: {0}", pInfo.BorderText1);
                        log.DebugFormat("[SEND PRINT]BorderText2: {0}", pInfo.BorderText2);
                        log.DebugFormat("[SEND PRINT]BorderText3: {0}", pInfo.BorderText3);
                        log.DebugFormat("[SEND PRINT]BorderText4: {0}", pInfo.BorderText4);
                        log.DebugFormat("[SEND PRINT]LocationBorder1: {0}", pInfo.LocationBorder1);
                        log.DebugFormat("[SEND PRINT]LocationBorder2: {0}", pInfo.LocationBorder2);
                        log.DebugFormat("[SEND PRINT]LocationBorder3: {0}", pInfo.LocationBorder3);
                        log.DebugFormat("[SEND PRINT]LocationBorder4: {0}", pInfo.LocationBorder4);
                        log.DebugFormat("[SEND PRINT]PrintFont: {0}", pInfo.PrintFont);

                        byte[] msgBytes = null;
                        // Pages are rendered on the server only for values above 1. Client
                        // printing passes null bytes to the printer call below.
                        if (printConvertType > 1)
                        {
                            try
                            {
                                int pageCount = 0;
                                // The page count from rendering is discarded; the pages delivered
                                // come from the print call.
                                msgBytes = RetrieveDeliverPages.ReturnPagesInBytes(this._ID, this._IsMsg, DownloadFileType.TIF, new List<int>(), false, UserHelper.GetRenderOutputType(this._Sender.UserID, this._ConnStr), pInfo, out pageCount, _ConnStr);
                            }
                            catch (Exception ex)
                            {
                                this._XmitStatus = (int)MessageStatus.MsgError;
                                this._ErrorInfo = string.Format("Error retrieve file! {0}", ex.Message);
                                log.ErrorFormat("[SEND PRINT]{0}", this._ErrorInfo);
                            }
                        }

                        // Server printing cannot continue without rendered bytes. Client printing
                        // goes ahead with null bytes.
                        if (msgBytes == null && printConvertType == (int)PrintingType.PRINTSERVER)   //Server-side Printing
                        {
                            if (this._XmitStatus != (int)MessageStatus.MsgError)
                            {
                                this._XmitStatus = (int)MessageStatus.MsgError;
                                this._ErrorInfo = string.Format("File does not exist! Transaction {0}", this._Xsact.TransactID.ToString());
                                log.ErrorFormat("[SEND PRINT]{0}", this._ErrorInfo);
                            }
                        }
                        else
                        {
                            log.DebugFormat("[SEND PRINT]Printing ...binary size {0}", (msgBytes == null ? 0 : msgBytes.Length));

                            MsgAction action = new MsgAction(this._Sender.UserID, Helper.Helper.GetCurrentIpAddr(), UserHelper.GetUserCulture(this._Sender.UserID, this._ConnStr).Name, this._ConnStr);
                            // The print call returns the number of pages delivered, which
                            // UpdateTransmission records.
                            this._PagesDelivered = action.PrintMsgNetwork(this._ID, this._IsMsg, printerObj, msgBytes, printConvertType);

                            log.DebugFormat("[SEND PRINT]Printed: {0}", this._PagesDelivered);
                        }
                    }
                    else
                    {
                        this._XmitStatus = (int)MessageStatus.MsgError;
                        this._ErrorInfo = string.Format("Printer[{0}] record not found!", printerID.ToString());
                        log.ErrorFormat("[SEND PRINT]{0}", this._ErrorInfo);
                    }
                }
                else
                {
                    this._XmitStatus = (int)MessageStatus.MsgError;
                    this._ErrorInfo = "Printer ID not found!";
                    log.ErrorFormat("[SEND PRINT]{0}", this._ErrorInfo);
                }
            }
            catch (GARTEVIOException eGARTEVIO)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Print error: {0} - {1}", eGARTEVIO.ErrorCode, eGARTEVIO.Description);
                log.ErrorFormat("[SEND PRINT]{0} - {1}", this._ErrorInfo, eGARTEVIO.InnerException.StackTrace);
            }
            catch (Exception ex)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Print error: {0}", ex.Message);
                log.ErrorFormat("[SEND PRINT EX]{0} - {1}", this._ErrorInfo, ex.StackTrace);
            }
            this.UpdateTransmission();
            
            log.Debug("[SEND PRINT]End");
        }

        /// <summary>
        /// Send to internal user
        /// </summary>
        /// <param name="localCSID">Local CSID of the sender</param>
        /// <param name="localCallerID">Local caller ID (P-Asserted-Identity) of the sender</param>
        /// <param name="recpList">Recipient User ID List</param>
        /// <param name="recpName">Recipient(s) name</param>
        /// <param name="msgID">Message ID</param>
        /// <param name="bytes">Message binary (can be null)</param>
        public void SendInternal(string localCSID, string localCallerID, List<long> recpList, string recpName, long msgID, byte[] bytes)
        {
            // Renders the transaction as TIF and feeds it to a message manager as if it were an
            // incoming fax for the listed recipient user IDs.
            try
            {
                log.Debug("[SEND INTERNAL]Begin");
                log.DebugFormat("[SEND INTERNAL]LocalCSID: {0}", localCSID);
                log.DebugFormat("[SEND INTERNAL]LocalCallerID: {0}", localCallerID);
                log.DebugFormat("[SEND INTERNAL]Recp Name: {0}", recpName);
                log.DebugFormat("[SEND INTERNAL]MsgID: {0}", msgID);

                //Prepare internal receiver to receive fax from internal sender
                IMsgManager receiver = ProviderBP.CreateMsgManager(string.Empty, this._ConnStr);

                //Get message binary content
                byte[] msgBytes = MsgBytes.GetMsgFileInBytes(this._ID, this._Sender.UserID, false, DownloadFileType.TIF, new List<int>(), false, this._BorderTextList, out this._PagesDelivered, _ConnStr);

                //Prepare internal fax job in
                FaxJobIn faxJob = new FaxJobIn();
                // The sender's caller ID becomes the calling number, the recipient name becomes
                // the called number and the CSID becomes the remote ID. The received page count
                // equals the rendered pages.
                faxJob.CallingNumber = localCallerID;
                faxJob.CalledNumber = recpName;
                faxJob.RemoteId = localCSID;
                faxJob.PagesReceived = this._PagesDelivered;
                faxJob.DateIn = DateTime.UtcNow;
                faxJob.InFaxResult = "OK";

                foreach (long recp in recpList)
                    log.DebugFormat("[SEND INTERNAL]Recp: {0}", recp);

                log.Debug("[SEND INTERNAL]Receiving message");
                //Receive internal fax
                receiver.ReceiveMessage(faxJob, msgBytes, string.Empty, string.Empty, (int)AddressType.internaluser, msgID, recpList);
                // The incoming job carries the internal-user address type and the original message
                // ID so the receiving side can link the two.
                log.Debug("[SEND INTERNAL]Message received");
            }
            catch (GARTEVIOException eGARTEVIO)
            {
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = string.Format("Internal user error: {0}", eGARTEVIO.Description);
                log.ErrorFormat("[SEND INTERNAL]{0}", this._ErrorInfo);
            }
            catch (Exception)
            {
                // The original exception text is not kept; the record shows only a fixed message.
                this._XmitStatus = (int)MessageStatus.MsgError;
                this._ErrorInfo = "Error sending to internal user!";
                log.ErrorFormat("[SEND INTERNAL]{0}", this._ErrorInfo);
            }
            // Runs after both success and failure, like the other delivery paths.
            this.UpdateTransmission();

            log.Debug("[SEND INTERNAL]Begin");
        }

        /// <summary>
        /// Update Transmission
        /// </summary>
        private void UpdateTransmission()
        {
            // Writes the transmit ID, pages, status, error text and elapsed seconds through the
            // message manager's UpdateOBResult. Every public delivery path and the constructor's
            // error handlers call it.
            log.Debug("[SEND]Updating Transmission");
            log.DebugFormat("[SEND] Transmit ID: {0} | Status: {1} | Error: {2}", this._XmitID, this._XmitStatus, this._ErrorInfo);

            IMsgManager msgMgrBP = ProviderBP.CreateMsgManager(this._IPAddress, this._ConnStr);
            // Subtracts startTime from the current time of day in milliseconds. For example, a
            // start of 3,723,004 and a current value of 3,725,504 give 2,500 ms.
            float elapsedMs = DateTime.UtcNow.Hour * 60 * 60 * 1000 + DateTime.UtcNow.Minute * 60 * 1000 + DateTime.UtcNow.Second * 1000 + DateTime.UtcNow.Millisecond - this.startTime;
            float transmitTime = elapsedMs / 1000;
            log.DebugFormat("Transmit time: {0}", transmitTime);
            // Convert.ToInt32 on a float rounds half to even, so 2.5 seconds is stored as 2 and
            // 3.5 seconds as 4.
            log.DebugFormat("Transmit time (nearest): {0}", Convert.ToInt32(transmitTime));
            msgMgrBP.UpdateOBResult(this._XmitID, this._PagesDelivered, this._XmitStatus, this._ErrorInfo, Convert.ToInt32(transmitTime));
            log.Debug("[SEND]Transmission updated");
        }

        /// <summary>
        /// Get NotifyInfo
        /// </summary>
        /// <returns>Notify Info</returns>
        private NameValueCollection GetHeaderList()
        {
            // Adds headers only to inbound notifications that are not password mail, when the
            // transaction has a non-blank reference code and its parent transaction exists.
            // Otherwise the collection stays empty.
            NameValueCollection nvcHeaderList = new NameValueCollection();
            if (this._IsNotify && !this._IsOutbound && !this._SendPwd)
            {
                if (!string.IsNullOrWhiteSpace(this._Xsact.ExchRefCode.Trim()) && MsgHelper.GetXsactByID(this._Xsact.ParentTransactID, this._ConnStr) != null)
                {
                    // Strips the surrounding angle brackets, splits on ";" and finds the item
                    // starting with "msexchumcontext", ignoring case. The text between its first
                    // and second "=" is URL-decoded; for example, "msexchumcontext=ab%20c" gives
                    // "ab c".
                    string[] splitter = this._Xsact.ExchRefCode.TrimStart('<').TrimEnd('>').Split(';');
                    string contentID = string.Empty;
                    foreach (string item in splitter)
                    {
                        if (item.Trim().ToLowerInvariant().StartsWith("msexchumcontext"))
                        {
                            contentID = HttpUtility.UrlDecode(item.Split('=')[1].TrimEnd());
                            break;
                        }
                    }

                    // A blank error means "200 OK". A line failure or unexpected disconnect with
                    // pages gives 206, zero pages gives 204 and anything else gives 500. For
                    // example, "LineFailure" with 3 pages gives "206 Fax incomplete. LineFailure".
                    string msgStatus = "200 OK";
                    if (!string.IsNullOrWhiteSpace(this._Xsact.ErrorInfo.Trim()))
                    {
                        string errInfo = this._Xsact.ErrorInfo.Trim();
                        if ((errInfo.ToUpperInvariant().Equals("LINEFAILURE") || errInfo.ToUpperInvariant().Equals("UNEXPECTEDDISCONNECT")) && this._Xsact.PageCount > 0)
                            msgStatus = string.Format("206 Fax incomplete. {0}", errInfo);
                        else if (this._Xsact.PageCount == 0)
                            msgStatus = string.Format("204 Fax cancelled. {0}", errInfo);
                        else
                            msgStatus = string.Format("500 Internal server error. {0}", errInfo);
                    }

                    // The status, the decoded context and the transaction's page count travel as
                    // mail headers. An empty context is still added when no matching item was
                    // found.
                    nvcHeaderList.Add("Content-Class", "MS-Exchange-UM-Partner");
                    nvcHeaderList.Add("X-MS-Exchange-UM-PartnerContent", "Fax");
                    nvcHeaderList.Add("X-MS-Exchange-UM-PartnerStatus", msgStatus);
                    nvcHeaderList.Add("X-MS-Exchange-UM-PartnerContext", contentID);
                    nvcHeaderList.Add("X-FaxNumberOfPages", this._Xsact.PageCount.ToString());
                }
            }

            // An empty result makes the full SendEmail call Send instead of SendWithHeaders.
            return nvcHeaderList;
        }

        /// <summary>
        /// Check if the message could be attached with the notification
        /// </summary>
        /// <param name="maxAttachSize">Max attachment size</param>
        /// <param name="fileSize">File size of the message</param>
        /// <returns>Result</returns>
        private bool ProceedWithAttach(int maxAttachSize, int fileSize)
        {
            // Zero bytes never attach, and a limit of 0 means no limit. For example, 6,000 bytes
            // against 5,000 is refused, while 5,000 against 5,000 is allowed.
            bool result = true;
            if (fileSize == 0)
                result = false;
            else if (fileSize > maxAttachSize && maxAttachSize != 0)
                result = false;
            return result;
        }
        #endregion

        #region Pivate Method
        /// <summary>
        /// Get BorderText List - By Addr Type
        /// </summary>
        /// <param name="addrTypeID">Address Type ID</param>
        /// <returns>BorderText List</returns>
        private void GetBorderTextList(int addrTypeID)
        {
            // Maps the address type to the component name prefix. Types not listed keep the
            // initial "fax" prefix.
            string prefix = "fax";
            switch (addrTypeID)
            {
                case (int)AddressType.email:
                    prefix = "email";
                    break;
                case (int)AddressType.fax:
                case (int)AddressType.faxraw:
                    prefix = "fax";
                    break;
                case (int)AddressType.http:
                    prefix = "http";
                    break;
                case (int)AddressType.ftp:
                    prefix = "ftp";
                    break;
                case (int)AddressType.file:
                    prefix = "file";
                    break;
                case (int)AddressType.printer:
                    prefix = "print";
                    break;
            }
            log.DebugFormat("[SEND-GetBorderTexList]Get border text list: {0}", prefix);
            log.DebugFormat("[SEND-GetBorderTexList]Total Compontents: {0}", (this._ComponentList == null ? 0 : this._ComponentList.Count));

            // For each of slots 1 to 4 with a non-blank "<prefix>BorderTextN", the raw Data of
            // "<prefix>BorderTextLocN" is added as the key and the text as the value. Two slots
            // with the same location share one key, whose values NameValueCollection joins with
            // commas.
            this._BorderTextList = new NameValueCollection();
            if (!string.IsNullOrWhiteSpace(Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderText1", prefix).Trim()).Data.Trim()))
                this._BorderTextList.Add(Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderTextLoc1", prefix).Trim()).Data.Trim(), Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderText1", prefix).Trim()).Data.Trim());
            if (!string.IsNullOrWhiteSpace(Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderText2", prefix).Trim()).Data.Trim()))
                this._BorderTextList.Add(Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderTextLoc2", prefix).Trim()).Data.Trim(), Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderText2", prefix).Trim()).Data.Trim());
            if (!string.IsNullOrWhiteSpace(Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderText3", prefix).Trim()).Data.Trim()))
                this._BorderTextList.Add(Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderTextLoc3", prefix).Trim()).Data.Trim(), Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderText3", prefix).Trim()).Data.Trim());
            if (!string.IsNullOrWhiteSpace(Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderText4", prefix).Trim()).Data.Trim()))
                this._BorderTextList.Add(Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderTextLoc4", prefix).Trim()).Data.Trim(), Helper.Helper.LookupComponent(this._ComponentList, string.Format("{0}BorderText4", prefix).Trim()).Data.Trim());
        }

        /// <summary>
        /// Strip html away
        /// </summary>
        /// <param name="content">Raw content</param>
        /// <returns>Result</returns>
        private string StripHtml(string content)
        {
            log.DebugFormat("[StripHtml]Before length: {0}", (content == null ? 0 : content.Length));

            // Turns "<br/>" into a newline and "&nbsp;" into a space before the tags are removed,
            // so line breaks survive. For example, "<p>Hi<br/>there</p>" becomes "Hi", a newline
            // and "there".
            string tmp = content.Replace("<br/>", Environment.NewLine).Replace("&nbsp;", " ");
            if (tmp.ToLowerInvariant().Contains("<style"))
            {
                // Removes the first "<style" block through its closing tag, where the 8 added is
                // the length of "</style>". Only one block is removed, and a closing "</style>"
                // must follow the opening tag.
                string styleContent = tmp.Substring(tmp.ToLowerInvariant().IndexOf("<style"), (tmp.ToLowerInvariant().IndexOf("</style>") - tmp.ToLowerInvariant().IndexOf("<style")) + 8);
                tmp = tmp.Replace(styleContent, "");
            }
            // Removes every tag, including an unterminated "<..." at the end of the text, while
            // keeping the text between tags.
            tmp = System.Text.RegularExpressions.Regex.Replace(tmp, "<[^>]*(>|$)", string.Empty);

            log.DebugFormat("[StripHtml]After length: {0}", tmp.Length);
            return tmp;
        }
        #endregion

        #region Call Back Delegate
        /// <summary>
        /// Lets SendPrint run DoSendPrint asynchronously through BeginInvoke.
        /// </summary>
        private delegate void DelgPrint(string canonicalAddr);
        #endregion
    }
}
