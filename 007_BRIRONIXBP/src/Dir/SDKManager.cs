/*
 * Exposes a service facade through which SDK callers send fax messages, read and change message
 * state, manage address books and contacts and, as administrators, manage users, inbound route
 * rules, domains and fax settings. Each public method first checks the caller held in _UserID. It
 * then turns flat arguments or SDK entity arrays into business entities and hands them to managers
 * and retrieval providers built through ProviderBP and ProviderBL, using the stored connection
 * string and IP address. Credentials given to the constructor are authenticated at once and set
 * _WCFSdk, which switches on the stricter user-ID and ownership checks that many methods run
 * before doing any work. Read results come back either as "id||name" strings or as XML produced by
 * SerializeXml, and rejections surface as GARTEVIOException carrying an ErrorCodeRef code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using BRIRONIX.BL;
using BRIRONIX.BL.Data;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL.IF.Fax;
using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.UT;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BL.UT.Val;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Dir;
using BRIRONIX.DL;
using BRIRONIX.DL.DC;
using BRIRONIX.DocumentFactory;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Sdk;
using BRIRONIX.Log;

using ContactAddress = BRIRONIX.Entity.Dir.ContactAddress;
using UserConfig = BRIRONIX.Entity.Cfg.UserConfig;

namespace BRIRONIX.BP.Dir
{
    using AddressType = BRIRONIX.Entity.Sdk.AddressType;
    /// <summary>
    /// Holds one caller's identity for the instance's lifetime: every method reads the _UserID and
    /// _WCFSdk values set by whichever constructor was used, so an instance acts for the user it
    /// was built with.
    /// </summary>
    public class SDKManager : ISDKManager
    {
        /// <summary>
        /// Caller's user ID. It stays 0 when built from IP and connection alone. After a credential
        /// login it holds the real ID or the failure value 1 or 2 returned by AuthenticateUser, and
        /// the repeated _UserID &lt; 3 guards reject all three of those values.
        /// </summary>
        private long _UserID;
        /// <summary>
        /// Receives the message of any exception caught while authenticating in AuthenticateUser.
        /// </summary>
        private string _ErrorInfo = string.Empty;
        private string _IPAddress = string.Empty;
        private DbConnectionString _ConnStr;
        /// <summary>
        /// True only when the credentials constructor was used. When set, methods enforce the
        /// _UserID &lt; 3 guard and message ownership checks; several methods skip those checks
        /// when it is false and rely on IsUserActive alone, or on no check at all.
        /// </summary>
        private bool _WCFSdk;

        /// <summary>
        /// Base constructor: leaves _UserID at 0 and _WCFSdk false, so calls on such an instance
        /// take the unscoped branches, for example GetMessageDetails returning details by message
        /// ID alone.
        /// </summary>
        public SDKManager(string ipAddr, DbConnectionString connStr)
        {
            _IPAddress = ipAddr;
            _ConnStr = connStr;
        }

        /// <summary>
        /// Accepts an already known user ID without authenticating it; _WCFSdk stays false, so
        /// per-method checks fall back to IsUserActive where a method makes that check.
        /// </summary>
        public SDKManager(long userID, string ipAddr, DbConnectionString connStr)
            : this(ipAddr, connStr)
        {
            _UserID = userID;
        }

        /// <summary>
        /// Logs in during construction. A failed login does not throw here: _UserID becomes 1 or 2,
        /// and the first guarded call made afterwards throws InvalidUsrID.
        /// </summary>
        public SDKManager(string userName, string password, string ipAddr, DbConnectionString connStr)
            : this(ipAddr, connStr)
        {
            _UserID = AuthenticateUser(userName, password);
            _WCFSdk = true;
        }

        public long AuthenticatedUID
        {
            get { return _UserID; }
        }

        /// <summary>
        /// Returns the logged-in user's ID on success, 1 when the login is rejected (Login returns
        /// false or throws a LoginInvalid error), and 2 for any other exception. Every exception is
        /// caught here, so callers must inspect the returned value; any value below 3 is treated
        /// elsewhere as no valid user.
        /// </summary>
        public long AuthenticateUser(string userName, string password)
        {
            long uid = 0;

            try
            {
                ILoginManager loginMgr = ProviderBP.CreateLoginMgr(_IPAddress, _ConnStr);
                if (loginMgr.Login(userName, password))
                {
                    uid = loginMgr.UserID;
                }
                else
                {
                    uid = 1;
                }
            }
            catch(System.Exception ex)
            {
                // Separates bad credentials from other failures so the returned 1 or 2 tells
                // callers which case occurred.
                GARTEVIOException gartevioEx = ex as GARTEVIOException;
                if (gartevioEx != null && gartevioEx.ErrorCode == ErrorCodeRef.LoginInvalid)
                {
                    uid = 1;
                }
                else
                {
                    uid = 2;
                }
                _ErrorInfo = ex.Message;
            }

            return uid;
        }

        #region Send Message

        /// <summary>
        /// Sends one message built from SDK entity arrays. Steps: check the caller, convert the
        /// schedule date to UTC, build the message, document, recipient and tracking lists, apply
        /// an optional delegator named by user name, send through the user manager, then attach
        /// preset agents to the created message ID. documents and recipients must be non-null
        /// arrays, while null elements inside them are skipped; a null trackings array is allowed.
        /// </summary>
        public OBMsgCreated SendMessage(string senderName, string senderCompName, string subject, string note,
            string billingCode, int priority, string scheduleDate, bool isOnHold,
            bool mss, bool msf, bool msb, bool useDefaultNotify, bool useDefaultCP,
            MsgDocument[] documents, MsgRecipient[] recipients,
            MsgTracking[] trackings, string delegatorUsn, PresetAgent[] presetAgents, bool byPassRender)
        {
            // Rejects 0 and the login failure values 1 and 2 before any database work is done.
            if (_UserID < 3)
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            // The active-state check runs only for instances that were not built from credentials.
            if (!_WCFSdk && !ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
            {
                throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
            }
            // A blank or null schedule date passes through unchanged and means no schedule.
            // Otherwise it is parsed with the user's culture, treated as local time in the zone
            // named by the CULTURE.TIME.ZONE setting, converted to UTC and re-rendered with
            // DateTime.ToString; for example 09:00 in a zone at UTC+8 becomes 01:00. An unknown
            // zone ID makes FindSystemTimeZoneById throw.
            if (!string.IsNullOrWhiteSpace(scheduleDate))
            {
                DateTime sd = scheduleDate.ConvertDate(UserHelper.GetUserCulture(_UserID, _ConnStr));
                sd = TimeZoneInfo.ConvertTimeToUtc(sd, TimeZoneInfo.FindSystemTimeZoneById(Retrieval.GetConfigValue(_UserID, "CULTURE.TIME.ZONE", _ConnStr)));
                scheduleDate = sd.ToString();
            }

            OBMessage newMessage = GetOBMessage(senderName, senderCompName, subject, note, billingCode, scheduleDate,
                priority, isOnHold, mss, msf, msb, useDefaultNotify);
            // The caller's ID is passed so documents given only by name are looked up among that
            // user's stored documents.
            List<OBDocument> newDocList = GetOBDocList(documents, useDefaultCP, _UserID);
            List<OBRecipient> newRecpList = GetOBRecpList(recipients);
            List<TrackRec> trackRecList = GetTrackRecList(trackings);

            IUserManager userMgr = ProviderBP.CreateUserManager(_UserID, _IPAddress);
            // A named delegator must resolve to a positive ID for this caller; otherwise the send
            // is refused with InvalidDelegator before anything is sent.
            if (!string.IsNullOrWhiteSpace(delegatorUsn))
            {
                long delegatorID = ProviderBL.CreateDelgRetrProvider(_ConnStr).GetDelegatorByUserName(delegatorUsn, _UserID);
                if (delegatorID > 0)
                {
                    userMgr.DelegatorID = delegatorID;
                }
                else
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidDelegator, "Invalid delegator ID!");
                }
            }
            // byPassRender is handed straight through to the user manager.
            OBMsgCreated newMessageCreate = userMgr.SendSDKMessage(newMessage, newDocList, newRecpList, trackRecList, byPassRender);
            // Preset agents are created only after the send returns, since each one needs the new
            // MessageID; if the send throws, none are created. Sequence numbers start at 1 and
            // follow array order, so three agents get 1, 2 and 3.
            if (presetAgents != null && presetAgents.Length > 0)
            {
                int seq = 1;
                foreach (PresetAgent a in presetAgents)
                {
                    // A new agent provider is created for every preset in this overload.
                    ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _ConnStr).CreatePresetAgent(newMessageCreate.MessageID, seq, a.AgentID, a.PresetType, a.PresetValue);
                    seq++;
                }
            }

            return newMessageCreate;
        }

        /// <summary>
        /// Flat-array overload: applies the same caller checks as the entity overload, then
        /// delegates to SendSDKMessage with delegatorID 0, meaning no delegator. Here scheduleDate
        /// precedes priority in the parameter list, the reverse of the entity overload.
        /// </summary>
        public OBMsgCreated SendMessage(string senderName, string senderCompName, string subject, string note,
            string billingCode, string scheduleDate, int priority, bool isOnHold,
            bool mss, bool msf, bool msb, bool useDefaultNotify, bool useDefaultCP,
            string[] trackLabel, string[] trackValue,
            string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn,
            string[] documentName, string[] documentPath, object[] documentBytes, bool[] documentIsMerge,
            int[] agentID, int[] presetType, int[] presetValue, bool byPassRender)
        {
            if (_UserID < 3)
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            if (!_WCFSdk && !ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
            {
                throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
            }

            return SendSDKMessage(0, senderName, senderCompName, subject, note, billingCode, scheduleDate, priority, isOnHold, mss, msf, msb,
                useDefaultNotify, useDefaultCP,
                trackLabel, trackValue, recpName, recpCompName, recpAddress, recpRawFax, recpNotifyAddr, recpIsRRFOn, recpIsRRSOn,
                documentName, documentPath, documentBytes, documentIsMerge, agentID, presetType, presetValue, byPassRender);
        }

        /// <summary>
        /// Sends on behalf of the delegator named by userName. Credential-built instances check
        /// only the ID guard, while other instances check only that the caller is active. The
        /// delegator is resolved for this caller and must be above 1, and any failure in that
        /// lookup, including lookup exceptions, is rethrown as InvalidDelegator with the original
        /// exception as its inner exception.
        /// </summary>
        public OBMsgCreated DelegateMessage(string userName, string senderName, string senderCompName, string subject, string note,
            string billingCode, string scheduleDate, int priority, bool isOnHold,
            bool mss, bool msf, bool msb, bool useDefaultNotify, bool useDefaultCP,
            string[] trackLabel, string[] trackValue,
            string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn,
            string[] documentName, string[] documentPath, object[] documentBytes, bool[] documentIsMerge,
            int[] agentID, int[] presetType, int[] presetValue, bool byPassRender)
        {
            if (_WCFSdk)
            {
                if (_UserID < 3)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
                }
            }
            else
            {
                if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }
            }

            IDelgRetrieval bl_delg = ProviderBL.CreateDelgRetrProvider(_ConnStr);
            long delegatorID = 0;
            try
            {
                // The range check sits inside the try, so the InvalidDelegator thrown here is
                // itself caught and wrapped in a second InvalidDelegator.
                delegatorID = bl_delg.GetDelegatorByUserName(userName, _UserID);
                if (delegatorID <= 1)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidDelegator, "Invalid delegator ID!");
                }
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidDelegator, "Invalid delegator ID!", ex);
            }

            return SendSDKMessage(delegatorID, senderName, senderCompName, subject, note,
                billingCode, scheduleDate, priority, isOnHold, mss, msf, msb, useDefaultNotify, useDefaultCP,
                trackLabel, trackValue, recpName, recpCompName, recpAddress, recpRawFax, recpNotifyAddr, recpIsRRFOn, recpIsRRSOn,
                documentName, documentPath, documentBytes, documentIsMerge, agentID, presetType, presetValue, byPassRender);
        }

        /// <summary>
        /// Shared body of the flat-array send methods. The parallel arrays are read by index: each
        /// document array must be at least as long as documentName, each required recipient array
        /// at least as long as recpName, and presetType and presetValue at least as long as
        /// agentID; a shorter array throws IndexOutOfRangeException. A delegatorID of 0 leaves the
        /// user manager acting for the caller alone.
        /// </summary>
        private OBMsgCreated SendSDKMessage(long delegatorID, string senderName, string senderCompName, string subject, string note,
            string billingCode, string scheduleDate, int priority, bool isOnHold,
            bool mss, bool msf, bool msb, bool useDefaultNotify, bool useDefaultCP,
            string[] trackLabel, string[] trackValue,
            string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn,
            string[] documentName, string[] documentPath, object[] documentBytes, bool[] documentIsMerge, 
            int[] agentID, int[] presetType, int[] presetValue, bool byPassRender)
        {
            // Same UTC conversion of the schedule date as in the entity overload of SendMessage.
            if (!string.IsNullOrWhiteSpace(scheduleDate))
            {
                DateTime sd = scheduleDate.ConvertDate(UserHelper.GetUserCulture(_UserID, _ConnStr));
                sd = TimeZoneInfo.ConvertTimeToUtc(sd, TimeZoneInfo.FindSystemTimeZoneById(Retrieval.GetConfigValue(_UserID, "CULTURE.TIME.ZONE", _ConnStr)));
                scheduleDate = sd.ToString();
            }

            OBMessage newMessage = GetOBMessage(senderName, senderCompName, subject, note, billingCode, scheduleDate,
                priority, isOnHold, mss, msf, msb, useDefaultNotify);
            List<OBDocument> newDocList = GetOBDocList(documentName, documentPath, documentBytes, documentIsMerge, useDefaultCP, _UserID);
            List<OBRecipient> newRecpList =
                GetOBRecpList(recpName, recpCompName, recpAddress, recpRawFax, recpNotifyAddr, recpIsRRFOn, recpIsRRSOn);
            List<TrackRec> trackRecList = GetTrackRecList(trackLabel, trackValue);

            IUserManager userMgr = ProviderBP.CreateUserManager(_UserID, _IPAddress);
            // Only a positive delegator ID is applied; DelegateMessage always passes one above 1,
            // SendMessage always passes 0.
            if (delegatorID > 0)
            {
                userMgr.DelegatorID = delegatorID;
            }

            OBMsgCreated newMessageCreated = userMgr.SendSDKMessage(newMessage, newDocList, newRecpList, trackRecList, byPassRender);
            // A null agentID skips presets entirely. One agent provider is reused for the loop,
            // and each preset gets sequence i + 1, so the first agent is 1.
            if (agentID != null)
            {
                IFaxAgentBL bl_agent = ProviderBL.CreateAgentProvider(_UserID, _IPAddress, _ConnStr);
                for (int i = 0; i < agentID.Length; i++)
                {
                    bl_agent.CreatePresetAgent(newMessageCreated.MessageID, i + 1, agentID[i], presetType[i], presetValue[i]);
                }
            }

            return newMessageCreated;
        }

        /// <summary>
        /// Maps the send arguments onto a new OBMessage: mss, msf and msb become NotifySendSuccess,
        /// NotifySendFailed and NotifySendBatch, isOnHold becomes HoldPreview, and scheduleDate is
        /// stored as the already converted UTC string or left blank.
        /// </summary>
        private OBMessage GetOBMessage(string senderName, string senderCompName, string subject, string note,
            string billingCode, string scheduleDate, int priority, bool isOnHold,
            bool mss, bool msf, bool msb, bool useDefaultNotify)
        {
            return new OBMessage()
            {
                SenderName = senderName,
                SenderCompName = senderCompName,
                Subject = subject,
                Notes = note,
                BillingCode = billingCode,
                ScheduleDate = scheduleDate,
                Priority = priority,
                NotifySendSuccess = mss,
                NotifySendFailed = msf,
                NotifySendBatch = msb,
                HoldPreview = isOnHold,
                UseDefaultNotify = useDefaultNotify
            };
        }

        /// <summary>
        /// Builds the ordered document list for an entity-based send. When useDefaultCP is set and
        /// the user's USER.DEFAULT.COVER.PAGE ID resolves to a stored document, that cover page
        /// goes first. Each non-null MsgDocument is then resolved from inline bytes, a file path,
        /// or a stored document of the same name owned by userID. Sequence is Count + 1 at
        /// creation, so with a cover page, an unknown stored name and a found one, the numbers are
        /// 1 and 2.
        /// </summary>
        private List<OBDocument> GetOBDocList(MsgDocument[] documents, bool useDefaultCP, long userID)
        {
            List<OBDocument> newDocList = new List<OBDocument>();
            IDocRetrieval bl_doc = ProviderBL.CreateDocRetrProvider(_ConnStr);

            if (useDefaultCP)
            {
                // When present, the config value must be numeric: Convert.ToInt64 throws
                // FormatException otherwise.
                string cpid = Retrieval.GetConfigValue(userID, "USER.DEFAULT.COVER.PAGE", _ConnStr);
                if (!string.IsNullOrWhiteSpace(cpid))
                {
                    Document dcp = bl_doc.GetDocByID(Convert.ToInt64(cpid));
                    if (dcp != null)
                    {
                        newDocList.Add(new OBDocument()
                        {
                            FileName = dcp.FileName,
                            DocumentID = dcp.DocumentID,
                            IsMerge = dcp.IsMerge,
                            Sequence = newDocList.Count + 1,
                            StorageID = dcp.StorageID,
                            DocType = (DocTypes)Enum.Parse(typeof(DocTypes), dcp.DocTypeID.ToString())
                        });
                    }
                }
            }
            foreach (MsgDocument doc in documents)
            {
                if (doc != null)
                {
                    bool bvalid = true;
                    // Defaults assume a stored document: merge documents start as ExtMergeFile and
                    // others as StandardDoc; the branches below replace the type when bytes, a
                    // file or a stored record are found.
                    OBDocument obDoc = new OBDocument()
                    {
                        FileName = doc.Name,
                        IsMerge = doc.IsMerge,
                        Sequence = newDocList.Count + 1,
                        DocType = doc.IsMerge ? DocTypes.ExtMergeFile : DocTypes.StandardDoc,
                        Remove1stPage = doc.RemoveFirstPage
                    };
                    // Inline bytes take precedence over a path, and a path takes precedence over a
                    // stored-document lookup by name.
                    if ((doc.Bytes == null) || (doc.Bytes.Length == 0))
                    {
                        if (string.IsNullOrWhiteSpace(doc.Path))
                        {
                            // The name is trimmed and the lookup is scoped to userID; a miss marks
                            // the entry invalid so it is left out instead of failing the whole
                            // send.
                            Document d = bl_doc.GetDocByNameUser(doc.Name.Trim(), userID);
                            if (d == null)
                            {
                                bvalid = false;
                            }
                            else
                            {
                                obDoc.DocType = (DocTypes)Enum.Parse(typeof(DocTypes), d.DocTypeID.ToString());
                                obDoc.DocumentID = d.DocumentID;
                                obDoc.IsMerge = d.IsMerge;
                                obDoc.FileName = d.FileName;
                                obDoc.StorageID = d.StorageID;
                            }
                        }
                        else
                        {
                            // A path that does not exist on this server leaves the entry as built
                            // above, without bytes, and it is still added to the list.
                            if (File.Exists(doc.Path.Trim()))
                            {
                                // Bytes read from disk keep the caller's merge flag and take the
                                // file name from the path, so a path ending in report.pdf yields
                                // FileName report.pdf.
                                obDoc.DocType = obDoc.IsMerge ? DocTypes.ExtMergeFile : DocTypes.ExtFile;
                                obDoc.FileName = Path.GetFileName(doc.Path.Trim());
                                obDoc.FileBytes = File.ReadAllBytes(doc.Path.Trim());
                            }
                        }
                    }
                    else
                    {
                        obDoc.FileBytes = doc.Bytes;
                        obDoc.DocType = DocTypes.ExtFile;
                    }
                    // Only valid entries are added, which is what keeps the Sequence numbers
                    // contiguous.
                    if (bvalid) newDocList.Add(obDoc);
                }
            }

            return newDocList;
        }

        /// <summary>
        /// Flat-array counterpart of the entity overload, with the same cover-page handling and
        /// sequence numbering. documentName drives the loop and its elements are trimmed;
        /// documentIsMerge and documentBytes are read at each index. documentPath may be null as a
        /// whole, in which case every entry without bytes is looked up as a stored document by
        /// name.
        /// </summary>
        private List<OBDocument> GetOBDocList(string[] documentName, string[] documentPath, object[] documentBytes, bool[] documentIsMerge,
            bool useDefaultCP, long userID)
        {
            List<OBDocument> newDocList = new List<OBDocument>();
            IDocRetrieval bl_doc = ProviderBL.CreateDocRetrProvider(_ConnStr);

            if (useDefaultCP)
            {
                string cpid = Retrieval.GetConfigValue(userID, "USER.DEFAULT.COVER.PAGE", _ConnStr);
                if (!string.IsNullOrWhiteSpace(cpid))
                {
                    Document dcp = bl_doc.GetDocByID(Convert.ToInt64(cpid));
                    if (dcp != null)
                    {
                        newDocList.Add(new OBDocument()
                        {
                            FileName = dcp.FileName,
                            DocumentID = dcp.DocumentID,
                            IsMerge = dcp.IsMerge,
                            Sequence = newDocList.Count + 1,
                            StorageID = dcp.StorageID,
                            DocType = (DocTypes)Enum.Parse(typeof(DocTypes), dcp.DocTypeID.ToString())
                        });
                    }
                }
            }
            for (int i = 0; i < documentName.Length; i++)
            {
                bool bvalid = true;
                OBDocument doc = new OBDocument()
                {
                    FileName = documentName[i].Trim(),
                    IsMerge = documentIsMerge[i],
                    Sequence = newDocList.Count + 1,
                    DocType = documentIsMerge[i] ? DocTypes.ExtMergeFile : DocTypes.StandardDoc
                };

                // Each documentBytes element is expected to be a byte[] or null; an empty array
                // counts the same as no bytes.
                if ((documentBytes[i] == null) || ((documentBytes[i] as byte[]).Length == 0))
                {
                    // A null path array and a blank path element both lead to the same
                    // stored-document lookup by name for the caller.
                    if (documentPath == null)
                    {
                        Document storedDoc = bl_doc.GetDocByNameUser(documentName[i].Trim(), userID);
                        if (storedDoc == null)
                        {
                            bvalid = false;
                        }
                        else
                        {
                            doc.DocType = (DocTypes)Enum.Parse(typeof(DocTypes), storedDoc.DocTypeID.ToString());
                            doc.DocumentID = storedDoc.DocumentID;
                            doc.IsMerge = storedDoc.IsMerge;
                            doc.FileName = storedDoc.FileName;
                            doc.StorageID = storedDoc.StorageID;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrWhiteSpace(documentPath[i]))
                        {
                            Document storedDoc = bl_doc.GetDocByNameUser(documentName[i].Trim(), userID);
                            if (storedDoc == null)
                            {
                                bvalid = false;
                            }
                            else
                            {
                                doc.DocType = (DocTypes)Enum.Parse(typeof(DocTypes), storedDoc.DocTypeID.ToString());
                                doc.DocumentID = storedDoc.DocumentID;
                                doc.IsMerge = storedDoc.IsMerge;
                                doc.FileName = storedDoc.FileName;
                                doc.StorageID = storedDoc.StorageID;
                            }
                        }
                        else
                        {
                            // A file that does not exist keeps the entry as built above, without
                            // bytes, and it is still added.
                            if (File.Exists(documentPath[i].Trim()))
                            {
                                doc.DocType = doc.IsMerge ? DocTypes.ExtMergeFile : DocTypes.ExtFile;
                                doc.FileName = Path.GetFileName(documentPath[i].Trim());
                                doc.FileBytes = File.ReadAllBytes(documentPath[i].Trim());
                            }
                        }
                    }
                }
                else
                {
                    // Inline bytes keep the caller's merge choice: ExtMergeFile when IsMerge is
                    // set, otherwise ExtFile.
                    doc.DocType = doc.IsMerge ? DocTypes.ExtMergeFile : DocTypes.ExtFile;
                    doc.FileBytes = documentBytes[i] as byte[];
                }

                if (bvalid) newDocList.Add(doc);
            }

            return newDocList;
        }

        /// <summary>
        /// Copies each non-null MsgRecipient into an OBRecipient, taking the caller's address and
        /// AddressType as given: the same Address fills both DisplayAddr and CanonicalAddr without
        /// any parsing. A non-blank NotifyAddress is parsed as an email and added as the single
        /// notify entry. recipients itself must not be null.
        /// </summary>
        private List<OBRecipient> GetOBRecpList(MsgRecipient[] recipients)
        {
            List<OBRecipient> newRecpList = new List<OBRecipient>();

            foreach (MsgRecipient r in recipients)
            {
                if (r != null)
                {
                    OBRecipient recp = new OBRecipient()
                    {
                        Name = r.Name,
                        CompanyName = r.CompName,
                        DisplayAddr = r.Address,
                        AddressType = r.AddressType,
                        IsRRFOn = r.IsRRFOn,
                        IsRRSOn = r.IsRRSOn,
                        CanonicalAddr = r.Address
                    };
                    if (!string.IsNullOrWhiteSpace(r.NotifyAddress))
                    {
                        EmailParser email = new EmailParser(r.NotifyAddress.Trim());
                        recp.NotifyList.Add(new OBNotify()
                        {
                            AddressTypeID = (int)AddressType.Email,
                            DisplayAddress = email.DisplayAddr,
                            CanonicalAddress = email.CanonicalAddr
                        });
                    }
                    newRecpList.Add(recp);
                }
            }

            return newRecpList;
        }

        /// <summary>
        /// Builds fax recipients from parallel arrays indexed by recpName. recpAddress and
        /// recpRawFax are required at every index; the company, notify and receipt-flag arrays are
        /// optional and are skipped entirely when null. Raw fax addresses are kept verbatim as the
        /// canonical form, while normal fax addresses are canonicalised by TelcoParser.
        /// </summary>
        private List<OBRecipient> GetOBRecpList(string[] recpName, string[] recpCompName, string[] recpAddress, bool[] recpRawFax, string[] recpNotifyAddr, bool[] recpIsRRFOn, bool[] recpIsRRSOn)
        {
            List<OBRecipient> newRecpList = new List<OBRecipient>();

            for (int i = 0; i < recpName.Length; i++)
            {
                // The parser runs for every recipient, but its canonical result is used only when
                // recpRawFax[i] is false.
                TelcoParser fparser = new TelcoParser(recpAddress[i]);
                OBRecipient recp = new OBRecipient()
                {
                    Name = recpName[i].Trim(),
                    DisplayAddr = recpAddress[i].Trim(),
                    AddressType = recpRawFax[i] ? (int)AddressType.RawFax : (int)AddressType.Fax,
                    CanonicalAddr = recpRawFax[i] ? recpAddress[i].Trim() : fparser.CanonicalAddr
                };
                if (recpCompName != null)
                {
                    recp.CompanyName = recpCompName[i].Trim();
                }
                // When the notify array is supplied, every recipient gets one email notify entry
                // parsed from its trimmed element.
                if (recpNotifyAddr != null)
                {
                    EmailParser email = new EmailParser(recpNotifyAddr[i].Trim());
                    recp.NotifyList.Add(new OBNotify()
                    {
                        AddressTypeID = (int)AddressType.Email,
                        DisplayAddress = email.DisplayAddr,
                        CanonicalAddress = email.CanonicalAddr
                    });
                }
                // Receipt flags are copied only when their arrays are given; otherwise the
                // OBRecipient defaults stay.
                if (recpIsRRFOn != null)
                {
                    recp.IsRRFOn = recpIsRRFOn[i];
                }
                if (recpIsRRSOn != null)
                {
                    recp.IsRRSOn = recpIsRRSOn[i];
                }
                newRecpList.Add(recp);
            }

            return newRecpList;
        }


        /// <summary>
        /// Turns tracking entries into TrackRec rows; a null array gives an empty list and null
        /// elements are skipped.
        /// </summary>
        private List<TrackRec> GetTrackRecList(MsgTracking[] tracks)
        {
            List<TrackRec> trackRecList = new List<TrackRec>();
            foreach (MsgTracking c in tracks ?? new MsgTracking[0])
            {
                if (c != null)
                {
                    trackRecList.Add(new TrackRec()
                    {
                        DisplayLabel = c.TrackLabel,
                        TrackValue = c.TrackValue
                    });
                }
            }

            return trackRecList;
        }

        /// <summary>
        /// Pairs labels with values by index, trimming both. A null trackLabel yields an empty
        /// list; otherwise trackValue must be at least as long as trackLabel.
        /// </summary>
        private List<TrackRec> GetTrackRecList(string[] trackLabel, string[] trackValue)
        {
            List<TrackRec> trackRecList = new List<TrackRec>();
            for (int i = 0; trackLabel != null && i < trackLabel.Length; i++)
            {
                trackRecList.Add(new TrackRec()
                {
                    DisplayLabel = trackLabel[i].Trim(),
                    TrackValue = trackValue[i].Trim()
                });
            }

            return trackRecList;
        }

        #endregion Send Message

        #region Get Message Resource

        /// <summary>
        /// Returns the file bytes of one transaction. When isMsg is true, id is a message ID and
        /// deliveryNum selects which of its transactions; otherwise id is already the transaction
        /// ID. downloadType must name a DownloadFileType member and is matched case-insensitively
        /// through ToUpperInvariant; an unknown name makes Enum.Parse throw ArgumentException.
        /// </summary>
        public byte[] DownloadMessage(long id, bool isMsg, int deliveryNum, string downloadType, int startPageIndex, int[] excludedPageList)
        {
            long xsactID = id;
            IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);

            // Only credential-built instances run the ID guard and ownership check here.
            if (_WCFSdk)
            {
                if (_UserID < 3)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
                }
                long msgID = id;
                if (!isMsg)
                {
                    // A transaction ID is first mapped back to its message, so access is always
                    // checked at message level.
                    msgID = bl_msg.GetXsactByID(id).MessageID;
                }
                if (!bl_msg.IsMsgAccessibleBy(_UserID, msgID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                }
            }
            if (isMsg)
            {
                // The message ID and delivery number are turned into the transaction ID that
                // GetMsgFile needs.
                xsactID = bl_msg.GetXsactIDByMsgAndSeq(id, deliveryNum);
            }
            DownloadFileType dtype = (DownloadFileType)Enum.Parse(typeof(DownloadFileType),
                downloadType.ToUpperInvariant());
            List<int> excPageList = new List<int>();
            // Pages before startPageIndex are excluded by zero-based index and explicit exclusions
            // are appended after them; startPageIndex 3 with {5} gives 0, 1, 2, 5. Duplicates are
            // not removed.
            if (startPageIndex > 0)
            {
                for (int i = 0; i < startPageIndex; i++)
                {
                    excPageList.Add(i);
                }
            }
            if (excludedPageList != null)
            {
                excPageList.AddRange(excludedPageList);
            }
            // The action object is built with user ID 0 and culture en-US rather than with the
            // caller's ID.
            MsgAction ma = new MsgAction(0, _IPAddress, "en-US", _ConnStr);
            return ma.GetMsgFile(xsactID, false, dtype, excPageList, true);
        }

        /// <summary>
        /// Returns message details as XML. With a user (a credential login or a non-zero _UserID),
        /// the caller must pass the ID guard, exist and be active, the message must exist, and
        /// details are fetched scoped to the user as MessageDetails2, where no result means the
        /// caller does not own it. With _UserID 0 and no credentials, details are fetched by
        /// message ID alone as MessageDetails. Both paths then attach transaction attempts and
        /// barcodes before serialising.
        /// </summary>
        public string GetMessageDetails(long msgID)
        {
            string strMsgDetails = string.Empty;

            try
            {
                IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);

                if (_WCFSdk || (_UserID > 0))
                {
                    if (_UserID < 3)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
                    }

                    IUsrRetrieval bl_usr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                    // A user that does not exist is reported as inactive, the same code used for a
                    // deactivated user.
                    if (bl_usr.GetUserByID(_UserID) == null)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                    }
                    if (!bl_usr.IsUserActive(_UserID))
                    {
                        throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                    }
                    // Existence is checked before the scoped lookup, so a missing message reports
                    // MsgNotFound rather than NotMsgOwner.
                    if (bl_msg.GetOBMessageByID(msgID) == null)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
                    }
                    MessageDetails2 msgDetails = bl_msg.GetMessageDetailsByMIDnUID(msgID, _UserID);
                    if (msgDetails == null)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                    }
                    // Transactions and barcodes are filled in after the ownership check, so their
                    // queries run only for messages the caller may see.
                    msgDetails.Transactions = FillXsactDetails(bl_msg, msgID);
                    msgDetails.Barcodes = bl_msg.GetBarcodeListByMsg(msgID);
                    strMsgDetails = SerializeXml(typeof(MessageDetails2), msgDetails);
                }
                else
                {
                    MessageDetails msgDetails = bl_msg.GetMessageDetailsByID(msgID);
                    if (msgDetails == null)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
                    }
                    msgDetails.Transactions = FillXsactDetails(bl_msg, msgID);
                    msgDetails.Barcodes = bl_msg.GetBarcodeListByMsg(msgID);
                    strMsgDetails = SerializeXml(typeof(MessageDetails), msgDetails);
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return strMsgDetails;
        }

        /// <summary>
        /// Loads the message's transactions and, for each one, replaces Attempts with the details
        /// of every transmit, fetched by transmit ID and its base address type. This costs one
        /// query for the list, one per transaction and one per transmit.
        /// </summary>
        private List<TransactionDetails> FillXsactDetails(IMsgRetrieval msgRetr, long msgID)
        {
            List<TransactionDetails> xsactDetailsList = msgRetr.GetXsactDetailsListByMsg(msgID);
            foreach (TransactionDetails x in xsactDetailsList)
            {
                // TransactionID is converted with Convert.ToInt64, so it must hold a numeric
                // value.
                List<Transmit> xmitList = msgRetr.GetXmitListByXsact(Convert.ToInt64(x.TransactionID));
                x.Attempts = new List<TransmissionDetails>();
                foreach (Transmit xmit in xmitList)
                {
                    x.Attempts.Add(msgRetr.GetXmitDetailsByIDAndAddrType(xmit.TransmitID, xmit.BaseAddressTypeID));
                }
            }

            return xsactDetailsList;
        }

        /// <summary>
        /// Returns the status string for a message. The existence check applies to every instance;
        /// the ID guard and ownership check apply only to credential-built instances, and no
        /// active-user check is made here.
        /// </summary>
        public string GetMessageStatus(long msgID)
        {
            IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);

            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            if (bl_msg.GetMessageInfoByID(msgID) == null)
            {
                throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
            }
            if (_WCFSdk)
            {
                if (!bl_msg.IsMsgAccessibleBy(_UserID, msgID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                }
            }

            return bl_msg.GetMessageStatusByID(msgID);
        }

        /// <summary>
        /// Reports whether the message is deleted for this caller. The caller must be active, and
        /// the message must exist and be accessible; an inactive caller gets UserPermInactive
        /// rather than false.
        /// </summary>
        public bool IsMessageDeleted(long msgID)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            bool bIsDeleted = false;
            try
            {
                if (ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                {
                    IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);
                    if (bl_msg.GetMessageInfoByID(msgID) == null)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
                    }
                    if (!bl_msg.IsMsgAccessibleBy(_UserID, msgID))
                    {
                        throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                    }
                    // Deletion is judged per user, since the caller's ID is passed along with the
                    // message ID.
                    bIsDeleted = bl_msg.IsMessageDeleted(msgID, _UserID);
                }
                else
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }
            }
            catch(GARTEVIOException ex)
            {
                throw ex;
            }
            catch(System.Exception ex)
            {
                throw ex;
            }

            return bIsDeleted;
        }

        /// <summary>
        /// Reports whether the caller has read the message. Checks run in order: active caller,
        /// message exists, message accessible, owner row present; any failure throws instead of
        /// returning false.
        /// </summary>
        public bool IsMessageRead(long msgID)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            bool bIsRead = false;
            try
            {
                if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }
                IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);
                if (bl_msg.GetOBMessageByID(msgID) == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
                }
                if (!bl_msg.IsMsgAccessibleBy(_UserID, msgID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                }
                Owner ownerInfo = bl_msg.GetOwnerByMsgAndUser(msgID, _UserID, false);
                if (ownerInfo == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
                }
                // Only a ProcessSignID of 2 is reported as read; every other value returns false.
                if (ownerInfo.ProcessSignID == 2)
                {
                    bIsRead = true;
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return bIsRead;
        }

        /// <summary>
        /// Runs one action on a message chosen by actionID: 1 moves the caller's copy to Trash, 2
        /// continues transmission as a retry, 3 cancels a message still in Outbox, 4 copies and 5
        /// assigns it to the users named in usnList. Any other ID passes the checks and does
        /// nothing. On every path that completes, the returned string is string.Empty.
        /// </summary>
        public string PerformMsgAction(int actionID, long msgID, string[] usnList)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            string strMsgID = string.Empty;
            try
            {
                IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);
                MsgDetails msgDetails = bl_msg.GetMessageInfoByID(msgID);
                if (msgDetails == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
                }

                // userID starts as the caller but is replaced by the unassigned-messages user for
                // action 5, so access and owner lookups for assign run against that user.
                long userID = _UserID;
                // With _UserID 0 the active, assign-permission and access checks are all skipped
                // and userID stays 0.
                if (_UserID > 0)
                {
                    if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                    {
                        throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                    }

                    if (actionID == 5)
                    {
                        // Assign is refused when USER.MSG.ASSIGN is exactly "0"; the
                        // FAX.RECV.UNASSIGNED.USER value must then parse as a long or
                        // InvalidUnassignUser is thrown.
                        if (Retrieval.GetConfigValue(_UserID, "USER.MSG.ASSIGN", _ConnStr) == "0")
                        {
                            throw new GARTEVIOException(ErrorCodeRef.AssignNotAllow, "Assign message is not allow!");
                        }
                        if (!long.TryParse(Retrieval.GetConfigValue(_UserID, "FAX.RECV.UNASSIGNED.USER", _ConnStr), out userID))
                        {
                            throw new GARTEVIOException(ErrorCodeRef.InvalidUnassignUser, "Invalid unassigned user!");
                        }
                    }
                    if (!bl_msg.IsMsgAccessibleBy(userID, msgID))
                    {
                        throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                    }
                }

                Owner msgOwner;
                switch (actionID)
                {
                    // Trash: a message still in Outbox is refused as in process, and the caller's
                    // own owner row is what gets moved.
                    case 1:
                        if (msgDetails.FolderID == (long)MsgFolders.Outbox)
                        {
                            throw new GARTEVIOException(ErrorCodeRef.MsgInProcess, "Message in process!");
                        }
                        msgOwner = bl_msg.GetOwnerByMsgAndUser(msgID, _UserID, false);
                        MsgAction trashAction = new MsgAction(_UserID, _IPAddress, "en-US", _ConnStr);
                        trashAction.MoveMsgList(new List<Owner>() { msgOwner }, (int)MsgFolders.Trash);
                        break;
                    // Retry: continuation is requested through MsgManager with no folder check
                    // made here.
                    case 2:
                        MsgManager msgMgr = new MsgManager(_IPAddress, _ConnStr);
                        msgMgr.ContinueTransmission(msgID, true, MsgTypes.Retry, false);
                        break;
                    // Cancel: allowed only while the message is in Outbox, and performed as the
                    // message's own user (msgDetails.UserID) rather than as the caller.
                    case 3:
                        if (msgDetails.FolderID == (long)MsgFolders.Outbox)
                        {
                            msgOwner = bl_msg.GetOwnerByMsgAndUser(msgID, msgDetails.UserID, false);
                            MsgAction cancelAction = new MsgAction(msgDetails.UserID, _IPAddress, "en-US", _ConnStr);
                            cancelAction.ExeActionMsg(ActionType.Cancel, msgOwner, new List<long>());
                        }
                        else
                        {
                            throw new GARTEVIOException(ErrorCodeRef.CancelNotAllow, "Cancel message is not allow!");
                        }
                        break;
                    // Copy and assign share this path. The owner row comes from userID, which for
                    // assign is the unassigned-messages user, and the action then runs as the
                    // caller toward the resolved target user IDs.
                    case 4:
                    case 5:
                        List<long> userIDList = GetUserList(usnList);
                        msgOwner = bl_msg.GetOwnerByMsgAndUser(msgID, userID, false);
                        if (msgOwner == null)
                        {
                            throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                        }
                        MsgAction copyOrAssignAction = new MsgAction(_UserID, _IPAddress, "en-US", _ConnStr);
                        copyOrAssignAction.ExeActionMsg(actionID == 4 ? ActionType.Copy : ActionType.Assign, msgOwner, userIDList);
                        break;
                }
            }
            catch(GARTEVIOException ex)
            {
                throw ex;
            }
            catch(System.Exception ex)
            {
                throw ex;
            }

            return strMsgID;
        }

        /// <summary>
        /// Resolves user names to IDs in order, trimming each and skipping blank or null entries;
        /// usnList itself must not be null. Each ID is added exactly as GetUserIDByName returns it.
        /// </summary>
        private List<long> GetUserList(string[] usnList)
        {
            List<long> userIDList = new List<long>();
            IUsrRetrieval bl_user = ProviderBL.CreateUsrRetrProvider(_ConnStr);
            foreach (string u in usnList)
            {
                if (!string.IsNullOrWhiteSpace(u))
                {
                    userIDList.Add(bl_user.GetUserIDByName(u.Trim()));
                }
            }
            return userIDList;
        }

        /// <summary>
        /// Returns message IDs from one folder for an active caller. The folder name is trimmed and
        /// compared case-insensitively with the built-in folders, with UNROUTED and UNASSIGNED both
        /// mapping to the same folder; any other name is looked up as one of the caller's personal
        /// folders. The read filter, date range, order, limit and download option go unchanged to
        /// GetMessageIDList.
        /// </summary>
        public string[] GetMessageList(string folder, int isRead,
            string startDate, string endDate, bool sortDesc, int maxResults, int downloadOption)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }

            string[] xsactIDList = null;
            try
            {
                if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }
                int folderID = 0;
                
                switch (folder.Trim().ToUpperInvariant())
                {
                    case "INBOX":
                        folderID = (int)MsgFolders.Inbox;
                        break;
                    case "OUTBOX":
                        folderID = (int)MsgFolders.Outbox;
                        break;
                    case "SENT":
                        folderID = (int)MsgFolders.Sent;
                        break;
                    case "FAILED":
                        folderID = (int)MsgFolders.Failed;
                        break;
                    case "CANCELLED":
                        folderID = (int)MsgFolders.Cancelled;
                        break;
                    case "HOLD":
                        folderID = (int)MsgFolders.Hold;
                        break;
                    case "TRASH":
                        folderID = (int)MsgFolders.Trash;
                        break;
                    case "UNROUTED":
                    case "UNASSIGNED":
                        folderID = (int)MsgFolders.Unrouted;
                        break;
                    default:
                        // The personal folder lookup uses the name exactly as given, not the
                        // trimmed form used by the switch.
                        folderID = ProviderBL.CreateDocRetrProvider(_ConnStr).GetPFolderByUser(_UserID, folder).FolderID;
                        break;
                }

                xsactIDList = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetMessageIDList(_UserID, folderID, isRead, 
                    startDate, endDate, sortDesc, maxResults, downloadOption);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return xsactIDList;
        }

        /// <summary>
        /// Marks a message for an active caller who can access it: markAsType 1 marks it
        /// downloaded, 2 marks the caller's owner row read, and any other value marks it unread.
        /// </summary>
        public void MarkMessage(long msgID, int markAsType)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }

            try
            {
                if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }
                IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);
                if (bl_msg.GetOBMessageByID(msgID) == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
                }
                if (!bl_msg.IsMsgAccessibleBy(_UserID, msgID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                }
                if (markAsType == 1)
                {
                    ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _ConnStr).MarkAsDownloaded(msgID);
                }
                else
                {
                    IUserManager usrMgr = ProviderBP.CreateUserManager(_UserID, _IPAddress);
                    // The owner row is fetched only for read and unread, which act on the caller's
                    // owner record rather than on the message ID.
                    Owner ownerInfo = bl_msg.GetOwnerByMsgAndUser(msgID, _UserID, false);
                    if (markAsType == 2)
                    {
                        usrMgr.MarkMsgAsRead(ownerInfo);
                    }
                    else
                    {
                        usrMgr.MarkMsgAsUnread(ownerInfo);
                    }
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the message's tracking records, copying label, value and record ID.
        /// Credential-built instances must pass the ID guard, be active and be able to access the
        /// message; other instances only need the message to exist.
        /// </summary>
        public MsgTracking[] GetTrackRecords(long msgID)
        {
            if (_WCFSdk)
            {
                if (_UserID < 3)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
                }
                if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }
            }
            IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);
            if (bl_msg.GetMessageInfoByID(msgID) == null)
            {
                throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
            }
            if (_WCFSdk)
            {
                if (!bl_msg.IsMsgAccessibleBy(_UserID, msgID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                }
            }

            MsgTracking[] msgTracking = null;

            try
            {
                List<TrackRec> trackList = bl_msg.GetTrackRecListByMsg(msgID);
                // The array is sized to the list, so each record fills one slot in list order.
                msgTracking = new MsgTracking[trackList.Count];
                int i = 0;
                foreach (TrackRec t in trackList)
                {
                    msgTracking[i] = new MsgTracking()
                    {
                        TrackLabel = t.DisplayLabel,
                        TrackValue = t.TrackValue,
                        TrackID = t.TrackRecID
                    };
                    i++;
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return msgTracking;
        }

        /// <summary>
        /// Changes the value of one tracking record under the same checks as GetTrackRecords. Only
        /// the record ID, new value, caller and message ID are set on the TrackRec, and the update
        /// goes through a message provider created for the caller.
        /// </summary>
        public void UpdateTrackRecord(long msgID, long trackID, string trackValue)
        {
            if (_WCFSdk)
            {
                if (_UserID < 3)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
                }
                if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }
            }
            IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);
            if (bl_msg.GetMessageInfoByID(msgID) == null)
            {
                throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
            }
            if (_WCFSdk)
            {
                if (!bl_msg.IsMsgAccessibleBy(_UserID, msgID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                }
            }
            try
            {
                IMessageBL msgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _ConnStr);
                TrackRec trackRec = new TrackRec()
                {
                    TrackRecID = trackID,
                    TrackValue = trackValue,
                    UserID = _UserID,
                    MessageID = msgID
                };
                msgBL.UpdateTrackRec(trackRec);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #endregion Get Message Resource

        #region Manage Message

        /// <summary>
        /// Moves the caller's copy of a message into a folder found by name. Checks run in order:
        /// ID guard, active caller, message exists, message not in Outbox, caller can access it,
        /// owner row exists, folder exists. The target is looked up only through GetPFolderByUser,
        /// with no mapping of the built-in names used by GetMessageList.
        /// </summary>
        public void MoveMessage(long msgID, string folderName)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }

            if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
            {
                throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
            }
            IMsgRetrieval bl_msg = ProviderBL.CreateMsgRetrProvider(_ConnStr);
            MsgDetails msgDetails = bl_msg.GetMessageInfoByID(msgID);
            if (msgDetails == null)
            {
                throw new GARTEVIOException(ErrorCodeRef.MsgNotFound, "Message not found!");
            }
            if (msgDetails.FolderID == (long)MsgFolders.Outbox)
            {
                throw new GARTEVIOException(ErrorCodeRef.MsgInProcess, "Message in process!");
            }
            if (!bl_msg.IsMsgAccessibleBy(_UserID, msgID))
            {
                throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
            }
            try
            {
                MsgAction ma = new MsgAction(_UserID, _IPAddress, "en-US", _ConnStr);
                Owner msgOwner = bl_msg.GetOwnerByMsgAndUser(msgID, _UserID, false);
                if (msgOwner == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.NotMsgOwner, "Not message owner!");
                }

                Folder f = ProviderBL.CreateDocRetrProvider(_ConnStr).GetPFolderByUser(_UserID, folderName);
                if (f == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.FolderNotFound, "Found name not found!");
                }
                int toFolderID = f.FolderID;
                ma.MoveMsg(msgOwner, toFolderID);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists folder names for an active caller: six fixed lower-case built-in names, then
        /// "unrouted" when USER.MSG.ASSIGN is "1", "approval" when the caller has pending
        /// approvals, then the caller's personal folder names. A caller with assignment enabled, no
        /// approvals and one personal folder gets eight names.
        /// </summary>
        public string[] GetMsgFolders()
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            string[] folders = null;
            try
            {
                if (!ProviderBL.CreateUsrRetrProvider(_ConnStr).IsUserActive(_UserID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }

                List<string> currentFolders = new List<string>() 
                        { "inbox", "outbox", "sent", "cancelled", "hold", "trash" };
                // The value is trimmed before comparing, so surrounding spaces still enable the
                // unrouted folder.
                if (Retrieval.GetConfigValue(_UserID, "USER.MSG.ASSIGN", _ConnStr).Trim().Equals("1"))
                {
                    currentFolders.Add("unrouted");
                }
                if (ProviderBL.CreateMsgRetrProvider(_ConnStr).GetTotalApprovalCount(_UserID) > 0)
                {
                    currentFolders.Add("approval");
                }
                foreach(Folder f in ProviderBL.CreateDocRetrProvider(_ConnStr).GetPFolderListByUser(_UserID))
                {
                    currentFolders.Add(f.FolderName);
                }
                folders = new string[currentFolders.Count];
                currentFolders.CopyTo(folders);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return folders;
        }

        #endregion Manage Message

        #region Address Book

        /// <summary>
        /// Creates an address book for the caller through the user manager and returns its new ID.
        /// Only the ID guard is checked; no active-user check is made.
        /// </summary>
        public int CreateAddrBook(string addrBookName)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            int newAbID = 0;
            try
            {
                IUserManager mgr = ProviderBP.CreateUserManager(_UserID, _IPAddress);
                newAbID = mgr.CreateAddrBook(addrBookName);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return newAbID;
        }

        /// <summary>
        /// Renames an address book through the user manager, behind the same ID guard only.
        /// </summary>
        public void UpdateAddrBook(int addrBookID, string addrBookName)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            try
            {
                IUserManager mgr = ProviderBP.CreateUserManager(_UserID, _IPAddress);
                mgr.RenameAddrBook(addrBookID, addrBookName);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes an address book through the user manager, behind the same ID guard only.
        /// </summary>
        public void DeleteAddrBook(int addrBookID)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            try
            {
                IUserManager mgr = ProviderBP.CreateUserManager(_UserID, _IPAddress);
                mgr.DeleteAddrBook(addrBookID);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the caller's address books as "id||name" strings built from the trimmed xID and
        /// xName columns, in table order. No caller guard runs here.
        /// </summary>
        public string[] GetAddressBookList()
        {
            string[] ablist = null;
            try
            {
                DataTable dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetUserAddrBookDt(_UserID);
                ablist = new string[dt.Rows.Count];
                int i = 0;
                foreach (DataRow d in dt.Rows)
                {
                    ablist[i] = string.Format("{0}||{1}", d["xID"].ToString().Trim(), d["xName"].ToString().Trim());
                    i++;
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return ablist;
        }

        #region Contact Management

        /// <summary>
        /// Creates a contact in the given address book by calling SaveContact with contactID 0, and
        /// returns the new contact ID.
        /// </summary>
        public long CreateContact(int addrBookID, string displayName, string firstName, string middleName, string lastName, string compName,
            AddressType preferAddressType, int visibility, string description, bool notifyOnFailed, bool notifyOnSuccess,
            List<AddressDetail> addressList)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            long newContactID = 0;
            try
            {
                newContactID = SaveContact(0, addrBookID, displayName, firstName, middleName, lastName, compName, 
                    preferAddressType, visibility, description, notifyOnFailed, notifyOnSuccess, addressList);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return newContactID;
        }

        /// <summary>
        /// Picks the parser that normalises an address of the given type: email, telephone-style
        /// for fax, mobile and phone, file, or URL for FTP and HTTP. It returns null for CSID,
        /// Printer, RawFax and any other type, and callers then use the address verbatim for both
        /// forms.
        /// </summary>
        private AddrParser GetAddrParser(string address, AddressType addrType)
        {
            AddrParser aparser = null;
            switch (addrType)
            {
                case AddressType.Email:
                    aparser = new EmailParser(address);
                    break;
                case AddressType.Fax:
                case AddressType.Mobile:
                case AddressType.Phone:
                    aparser = new TelcoParser(address);
                    break;
                case AddressType.File:
                    aparser = new FileParser(address);
                    break;
                case AddressType.Ftp:
                case AddressType.Http:
                    aparser = new UrlParser(address);
                    break;
            }
            return aparser;
        }

        /// <summary>
        /// Converts each listed enum value to its integer ID; any value outside the list maps to 1.
        /// </summary>
        private int GetAddressTypeID(AddressType addrType)
        {
            int addrTypeID = 1;
            switch (addrType)
            {
                case AddressType.CSID:
                    addrTypeID = (int)AddressType.CSID;
                    break;
                case AddressType.Email:
                    addrTypeID = (int)AddressType.Email;
                    break;
                case AddressType.Fax:
                    addrTypeID = (int)AddressType.Fax;
                    break;
                case AddressType.File:
                    addrTypeID = (int)AddressType.File;
                    break;
                case AddressType.Ftp:
                    addrTypeID = (int)AddressType.Ftp;
                    break;
                case AddressType.Http:
                    addrTypeID = (int)AddressType.Http;
                    break;
                case AddressType.Mobile:
                    addrTypeID = (int)AddressType.Mobile;
                    break;
                case AddressType.Phone:
                    addrTypeID = (int)AddressType.Phone;
                    break;
                case AddressType.Printer:
                    addrTypeID = (int)AddressType.Printer;
                    break;
                case AddressType.RawFax:
                    addrTypeID = (int)AddressType.RawFax;
                    break;
            }
            return addrTypeID;
        }

        /// <summary>
        /// Shared by contact create and update. Builds the contact with the caller as owner and
        /// converts each address through its parser into display and canonical forms; addressList
        /// must not be null. When contactID is positive, every address currently stored for the
        /// contact is appended with IsRemoved set, so the user manager receives the new set and
        /// removal markers for the old set in one call. The user manager's SaveContact result is
        /// returned.
        /// </summary>
        private long SaveContact(long contactID, int addrBookID, string displayName, string firstName, string middleName, string lastName, string compName,
            AddressType preferAddressType, int visibility, string description, bool notifyOnFailed, bool notifyOnSuccess,
            List<AddressDetail> addressList)
        {
            Contact c = new Contact
            {
                DisplayName = displayName,
                FirstName = firstName,
                MiddleName = middleName,
                LastName = lastName,
                UserID = _UserID,
                AddrBookID = addrBookID,
                CompName = compName,
                Desc = description,
                VisibilityID = visibility,
                PreferAddressTypeID = GetAddressTypeID(preferAddressType),
                IsRRFOn = notifyOnFailed,
                IsRRSOn = notifyOnSuccess
            };
            List<ContactAddress> addrList = new List<ContactAddress>();
            foreach (var addr in addressList)
            {
                AddrParser p = GetAddrParser(addr.Address, addr.AddrType);
                // Without a parser the address is kept as typed for both canonical and display
                // forms.
                string canonicalAddr = (p == null) ? addr.Address : p.CanonicalAddr;
                string displayAddr = (p == null) ? addr.Address : p.DisplayAddr;
                ContactAddress newCA = new ContactAddress()
                {
                    AddressTypeID = GetAddressTypeID(addr.AddrType),
                    DisplayAddress = displayAddr,
                    CanonicalAddress = canonicalAddr,
                    NOR = addr.NotifyOnReceive,
                    NOS = addr.NotifyOnSend,
                    IsPrimary = addr.IsPrimary,
                    AddressID = addr.AddressID
                };
                addrList.Add(newCA);
            }
            // Old addresses follow the new ones: updating with two new addresses over three stored
            // ones sends five entries, the last three marked removed.
            if (contactID > 0)
            {
                c.ContactID = contactID;
                IABRetrieval bl_ab = ProviderBL.CreateABRetrProvider(_ConnStr);
                foreach (ContactAddress addr in bl_ab.GetAddrListByContact(contactID))
                {
                    addr.IsRemoved = true;
                    addrList.Add(addr);
                }
            }
            return ProviderBP.CreateUserManager(_UserID, _IPAddress).SaveContact(c, addrList);
        }

        /// <summary>
        /// Updates an existing contact through SaveContact with addrBookID 0; changing a contact's
        /// address book is done by MoveContact.
        /// </summary>
        public void UpdateContact(long contactID, string displayName, string firstName, string middleName, string lastName, string compName,
            AddressType preferAddressType, int visibility, string description, bool notifyOnFailed, bool notifyOnSuccess,
            List<AddressDetail> addressList)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            try
            {
                SaveContact(contactID, 0, displayName, firstName, middleName, lastName, compName,
                    preferAddressType, visibility, description, notifyOnFailed, notifyOnSuccess, addressList);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Moves the listed contacts to another address book in one user-manager call.
        /// </summary>
        public void MoveContact(List<long> contactList, int newAddrBookID)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            try
            {
                ProviderBP.CreateUserManager(_UserID, _IPAddress, _ConnStr).MoveContactList(contactList, newAddrBookID);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes one contact by wrapping its ID in a single-item list for DeleteContactList.
        /// </summary>
        public void DeleteContact(long contactID)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            try
            {
                ProviderBP.CreateUserManager(_UserID, _IPAddress, _ConnStr).DeleteContactList(new List<long>() { contactID });
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the contacts of one address book as "id||display name" strings built from the
        /// trimmed xContactID and xDisplayName columns. The address book is not checked against the
        /// caller here.
        /// </summary>
        public string[] GetContactList(int addrBookID)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            string[] contactList = null;
            try
            {
                DataTable dt = ProviderBL.CreateABRetrProvider(_ConnStr).GetContactDtByAddrBook(addrBookID);
                contactList = new string[dt.Rows.Count];
                int i = 0;
                foreach (DataRow d in dt.Rows)
                {
                    contactList[i] = string.Format("{0}||{1}", d["xContactID"].ToString().Trim(), d["xDisplayName"].ToString().Trim());
                    i++;
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return contactList;
        }

        /// <summary>
        /// Builds an XML ContactDetails for one contact. Each stored address is reported by its
        /// canonical form, with type names from GetAddrTypeDef, visibility from GetVisibilityDef,
        /// and ContactType shown as "Contact" for individuals and "Distribution List" for any other
        /// type. A missing contact gives ContactNotFound.
        /// </summary>
        public string GetContactDetails(long contactID)
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            string strCD = string.Empty;
            try
            {
                IABRetrieval bl_ab = ProviderBL.CreateABRetrProvider(_ConnStr);
                Contact c = bl_ab.GetContactByID(contactID);
                if (c == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.ContactNotFound, "Contact not found!");
                }

                List<ContactAddress> caList = bl_ab.GetAddrListByContact(contactID);
                List<BRIRONIX.Entity.Sdk.ContactAddress> sdkCAList = new List<BRIRONIX.Entity.Sdk.ContactAddress>();
                foreach (var x in caList)
                {
                    BRIRONIX.Entity.Sdk.ContactAddress caTemp = new BRIRONIX.Entity.Sdk.ContactAddress()
                    {
                        Address = x.CanonicalAddress,
                        AddressID = x.AddressID,
                        AddressType = GetAddrTypeDef(x.AddressTypeID),
                        IsPrimary = x.IsPrimary,
                        NotifyOnReceive = x.NOR,
                        NotifyOnSend = x.NOS
                    };
                    sdkCAList.Add(caTemp);
                }

                ContactDetails cd = new ContactDetails()
                {
                    DisplayName = c.DisplayName,
                    FirstName = c.FirstName,
                    MiddleName = c.MiddleName,
                    LastName = c.LastName,
                    CompanyName = c.CompName,
                    Description = c.Desc,
                    NotifyOnFailed = c.IsRRFOn,
                    NotifyOnSuccess = c.IsRRSOn,
                    PreferAddrType = GetAddrTypeDef(c.PreferAddressTypeID),
                    Visibility = GetVisibilityDef(c.VisibilityID),
                    ContactType = c.ContactTypeID == (int)ContactType.Individual ? "Contact" : "Distribution List",
                    AddressList = sdkCAList
                };

                strCD = SerializeXml(typeof(ContactDetails), cd);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return strCD;
        }

        #endregion Contact Management

        #endregion Address Book

        #region Cover Page

        /// <summary>
        /// Returns the caller's cover pages as "key||value" strings taken from the user's
        /// cover-page data source dictionary, in its enumeration order.
        /// </summary>
        public string[] GetCoverPageList()
        {
            if ((_WCFSdk) && (_UserID < 3))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
            }
            string[] cpList = null;
            try
            {
                System.Collections.IDictionary cpSources = DataRetrieval.GetUserDataSources(_UserID, RetrieveTypes.UserCoverPages);
                cpList = new string[cpSources.Count];
                int i = 0;
                foreach (System.Collections.DictionaryEntry e in cpSources)
                {
                    cpList[i] = string.Format("{0}||{1}", e.Key.ToString().Trim(), e.Value.ToString().Trim());
                    i++;
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return cpList;
        }

        #endregion Cover Page

        #region User Management

        /// <summary>
        /// Gatekeeper for the admin methods. The caller must be active (else InvalidAdminID) and
        /// hold an admin role. When userID is positive, the target must exist, must be active only
        /// if checkUserActive is set, and the caller must be allowed to update it; a userID of 0
        /// skips all target checks.
        /// </summary>
        private void CheckAdminID(long userID, bool checkUserActive)
        {
            IUsrRetrieval bl_usr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
            if (!bl_usr.IsUserActive(_UserID))
            {
                throw new GARTEVIOException(ErrorCodeRef.InvalidAdminID, "Invalid admin ID!");
            }
            if (!bl_usr.IsAdminRole(_UserID))
            {
                throw new GARTEVIOException(ErrorCodeRef.NonAdminRole, "Non admin role!");
            }
            if (userID > 0)
            {
                if (bl_usr.GetUserByID(userID) == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidUsrID, "Invalid user ID!");
                }
                if ((!bl_usr.IsUserActive(userID)) && checkUserActive)
                {
                    throw new GARTEVIOException(ErrorCodeRef.UserPermInactive, "User is inactive!");
                }
                if (!bl_usr.IsAdminAllowToUpdate(_UserID, userID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.AdminNotAllow, "Admin not allow to update!");
                }
            }
        }

        /// <summary>
        /// Creates a user from flat fields. domainName may be a numeric domain ID or a name to look
        /// up. Up to three addresses are built from email, fax and rawFax, each sharing the nor and
        /// nos flags and marked primary when preferAddrType equals its type ID. The user is saved
        /// first, because the caller ID, company name and CSID settings need the new user ID; those
        /// settings are saved only when at least one is non-blank.
        /// </summary>
        public long CreateUser(string domainName, string userName, string password, int roleID,
            bool isExternalAuth, bool isActive, string displayName, string firstName, string middleName, string lastName,
            string companyName, int preferAddrType, string email, string fax, string rawFax, bool nor, bool nos,
            string desc, string callerID, string csid)
        {
            long newUserID = 0;
            try
            {
                CheckAdminID(0, false);
                long domainID = 0;
                // Numeric text is taken as the domain ID directly; anything else goes through the
                // name lookup.
                if (!long.TryParse(domainName, out domainID))
                {
                    domainID = ProviderBL.CreateDmnRetrProvider(_ConnStr).GetDomainIDByName(domainName);
                }
                IAdminManager userMgr = ProviderBP.CreateAdminManager(_UserID, _IPAddress);
                Contact c = new Contact() { DisplayName = displayName, FirstName = firstName, LastName = lastName, CompName = companyName, 
                    PreferAddressTypeID = preferAddrType, Desc = desc };                
                User u = new User()
                {
                    UserName = userName,
                    Password = password,
                    RoleID = roleID,
                    IsExternalAuth = isExternalAuth,
                    IsUserActive = isActive,
                    UserContact = c,
                    Description = desc,
                    DomainID = domainID
                };
                AddrParser parser = null;
                List<ContactAddress> addrList = new List<ContactAddress>();
                if (!string.IsNullOrWhiteSpace(email))
                {
                    parser = new EmailParser(email);
                    addrList.Add(new ContactAddress() { AddressTypeID = (int)AddressType.Email, DisplayAddress = parser.DisplayAddr, 
                        CanonicalAddress = parser.CanonicalAddr, NOR = nor, NOS = nos, IsPrimary = preferAddrType == (int)AddressType.Email ? true : false });
                }
                if (!string.IsNullOrWhiteSpace(fax))
                {
                    // Fax numbers are canonicalised by TelcoParser, while the raw fax below is
                    // stored verbatim in both forms.
                    parser = new TelcoParser(fax);
                    addrList.Add(new ContactAddress()
                    {
                        AddressTypeID = (int)AddressType.Fax,
                        DisplayAddress = parser.DisplayAddr,
                        CanonicalAddress = parser.CanonicalAddr,
                        NOR = nor,
                        NOS = nos,
                        IsPrimary = preferAddrType == (int)AddressType.Fax ? true : false
                    });
                }
                if (!string.IsNullOrWhiteSpace(rawFax))
                {
                    addrList.Add(new ContactAddress()
                    {
                        AddressTypeID = (int)AddressType.RawFax,
                        DisplayAddress = rawFax,
                        CanonicalAddress = rawFax,
                        NOR = nor,
                        NOS = nos,
                        IsPrimary = preferAddrType == (int)AddressType.RawFax ? true : false
                    });
                }
                // The first save gets an empty config list; the settings follow once the new ID is
                // known.
                newUserID = userMgr.SaveUser(u, addrList, new List<UserConfig>());
                List<UserConfig> configList = new List<UserConfig>();
                if (!string.IsNullOrWhiteSpace(callerID))
                {
                    configList.Add(new UserConfig() { UserID = newUserID, ConfigID = "FAX.SEND.LOCAL.CALLER.ID", ConfigValue = callerID });
                }
                if (!string.IsNullOrWhiteSpace(companyName))
                {
                    configList.Add(new UserConfig() { UserID = newUserID, ConfigID = "COMPANY.NAME", ConfigValue = companyName });
                }
                if (!string.IsNullOrWhiteSpace(csid))
                {
                    configList.Add(new UserConfig() { UserID = newUserID, ConfigID = "FAX.SEND.LOCAL.CSID", ConfigValue = csid });
                }
                if (configList.Count > 0)
                {
                    userMgr.SaveUserConfigList(configList);
                }                
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return newUserID;
        }

        /// <summary>
        /// Overload taking typed address details. Each address is normalised through GetAddrParser
        /// and keeps its own primary and notify flags, and addressList may be null. Caller ID and
        /// CSID settings are saved after the user exists; this overload writes no COMPANY.NAME
        /// setting.
        /// </summary>
        public long CreateUser(string domainName, string userName, string password, int roleID,
            bool isExternalAuth, bool isActive, string displayName, string firstName, string middleName, string lastName,
            string companyName, AddressType preferAddrType, string desc, AddressDetail[] addressList,
            string callerID, string csid)
        {
            long newUserID = 0;
            try
            {
                CheckAdminID(0, false);
                long domainID = 0;
                if (!long.TryParse(domainName, out domainID))
                {
                    domainID = ProviderBL.CreateDmnRetrProvider(_ConnStr).GetDomainIDByName(domainName);
                }
                IAdminManager userMgr = ProviderBP.CreateAdminManager(_UserID, _IPAddress);
                Contact c = new Contact()
                {
                    DisplayName = displayName,
                    FirstName = firstName,
                    LastName = lastName,
                    CompName = companyName,
                    PreferAddressTypeID = GetAddressTypeID(preferAddrType),
                    Desc = desc
                };
                User u = new User()
                {
                    UserName = userName,
                    Password = password,
                    RoleID = roleID,
                    IsExternalAuth = isExternalAuth,
                    IsUserActive = isActive,
                    UserContact = c,
                    Description = desc,
                    DomainID = domainID
                };
                List<ContactAddress> addrList = new List<ContactAddress>();
                if (addressList != null)
                {
                    foreach (AddressDetail a in addressList)
                    {
                        AddrParser p = GetAddrParser(a.Address, a.AddrType);
                        string canonicalAddr = (p == null) ? a.Address : p.CanonicalAddr;
                        string displayAddr = (p == null) ? a.Address : p.DisplayAddr;
                        ContactAddress newCA = new ContactAddress()
                        {
                            AddressTypeID = GetAddressTypeID(a.AddrType),
                            CanonicalAddress = canonicalAddr,
                            DisplayAddress = displayAddr,
                            NOR = a.NotifyOnReceive,
                            NOS = a.NotifyOnSend,
                            IsPrimary = a.IsPrimary
                        };
                        addrList.Add(newCA);
                    }
                }
                newUserID = userMgr.SaveUser(u, addrList, new List<UserConfig>());
                List<UserConfig> configList = new List<UserConfig>();
                if (!string.IsNullOrWhiteSpace(callerID))
                {
                    configList.Add(new UserConfig() { UserID = newUserID, ConfigID = "FAX.SEND.LOCAL.CALLER.ID", ConfigValue = callerID });
                }
                if (!string.IsNullOrWhiteSpace(csid))
                {
                    configList.Add(new UserConfig() { UserID = newUserID, ConfigID = "FAX.SEND.LOCAL.CSID", ConfigValue = csid });
                }
                if (configList.Count > 0)
                {
                    userMgr.SaveUserConfigList(configList);
                }          
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return newUserID;
        }

        /// <summary>
        /// Updates an existing user the caller may manage; the target need not be active. Addresses
        /// carry their AddressID, and SDK config entries are copied as ConfigName and ConfigValue
        /// pairs. Everything is saved in one SaveUser call; user name, password and domain are not
        /// set on the User passed in.
        /// </summary>
        public void UpdateUser(long userID, int role,
            bool isExternalAuth, bool isActive, string displayName, string firstName, string middleName, string lastName,
            string companyName, int preferAddrType, string desc, AddressDetail[] addressList, BRIRONIX.Entity.Sdk.UserConfig[] config)
        {
            try
            {
                CheckAdminID(userID, false);
                Contact c = new Contact()
                {
                    DisplayName = displayName,
                    FirstName = firstName,
                    MiddleName = middleName,
                    LastName = lastName,
                    CompName = companyName,
                    PreferAddressTypeID = preferAddrType,
                    Desc = desc
                };
                User u = new User()
                {
                    UserID = userID,
                    RoleID = role,
                    IsExternalAuth = isExternalAuth,
                    IsUserActive = isActive,
                    UserContact = c,
                    Description = desc
                };
                List<ContactAddress> addrList = new List<ContactAddress>();
                if (addressList != null)
                {
                    foreach (AddressDetail a in addressList)
                    {
                        AddrParser p = GetAddrParser(a.Address, a.AddrType);
                        string canonicalAddr = (p == null) ? a.Address : p.CanonicalAddr;
                        string displayAddr = (p == null) ? a.Address : p.DisplayAddr;
                        ContactAddress newCA = new ContactAddress()
                        {
                            AddressTypeID = GetAddressTypeID(a.AddrType),
                            CanonicalAddress = canonicalAddr,
                            DisplayAddress = displayAddr,
                            NOR = a.NotifyOnReceive,
                            NOS = a.NotifyOnSend,
                            IsPrimary = a.IsPrimary,
                            AddressID = a.AddressID
                        };
                        addrList.Add(newCA);
                    }
                }
                List<UserConfig> configList = new List<UserConfig>();
                if (config != null)
                {
                    foreach (BRIRONIX.Entity.Sdk.UserConfig cfg in config)
                    {
                        configList.Add(new UserConfig() { ConfigID = cfg.ConfigName, ConfigValue = cfg.ConfigValue });
                    }
                }
                ProviderBP.CreateAdminManager(_UserID, _IPAddress).SaveUser(u, addrList, configList);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes one user after CheckAdminID confirms the caller may update it, passing a
        /// single-item list.
        /// </summary>
        public void DeleteUser(long userID)
        {
            try
            {
                CheckAdminID(userID, false);
                IAdminManager userMgr = ProviderBP.CreateAdminManager(_UserID, _IPAddress);
                List<long> users = new List<long>() { userID };
                userMgr.DeleteUserList(users);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Activates or deactivates one user after CheckAdminID; the target's current state is not
        /// checked.
        /// </summary>
        public void SetUserActive(long userID, bool setToActive)
        {
            try
            {
                CheckAdminID(userID, false);
                IAdminManager userMgr = ProviderBP.CreateAdminManager(_UserID, _IPAddress);
                List<long> users = new List<long>() { userID };
                if (setToActive)
                {
                    userMgr.SetUserListToActive(users);
                }
                else
                {
                    userMgr.SetUserListToInactive(users);
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Applies the change to every listed user the caller may update and returns false if any
        /// user was skipped or was inactive before the call. For IDs A (active, allowed), B
        /// (inactive, allowed) and C (active, not allowed), A and B are passed on, C is left out,
        /// and the result is false.
        /// </summary>
        public bool SetUserListActive(long[] userIDList, bool setToActive)
        {
            bool allSet = true;
            try
            {
                CheckAdminID(0, false);
                IAdminManager userMgr = ProviderBP.CreateAdminManager(_UserID, _IPAddress);
                List<long> users = new List<long>();

                IUsrRetrieval bl_usr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                foreach (var u in userIDList)
                {
                    bool valid_user = true;
                    if (!bl_usr.IsUserActive(u))
                    {
                        valid_user = false;
                    }
                    // Permission alone decides whether a user is passed on; the active check above
                    // only affects the returned flag.
                    if (!bl_usr.IsAdminAllowToUpdate(_UserID, u))
                    {
                        valid_user = false;
                    }
                    else
                    {
                        users.Add(u);
                    }

                    if (!valid_user)
                    {
                        allSet = false;
                    }
                }
                if (setToActive)
                {
                    userMgr.SetUserListToActive(users);
                }
                else
                {
                    userMgr.SetUserListToInactive(users);
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return allSet;
        }

        /// <summary>
        /// Lists users of one domain as "id||user name". Numeric text is used as the domain ID
        /// directly; otherwise the name is looked up and a negative result gives InvalidDomain. The
        /// domain must be a child of the caller's domain, or AdminNotAllow is thrown.
        /// </summary>
        public string[] GetUserList(string domain)
        {
            string[] userList = null;
            try
            {
                CheckAdminID(0, false);
                long domainID = 0;
                if (!long.TryParse(domain, out domainID))
                {
                    domainID = ProviderBL.CreateDmnRetrProvider(_ConnStr).GetDomainIDByName(domain);
                    if (domainID < 0)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.InvalidDomain, "Invalid domain name!");
                    }
                }
                IUsrRetrieval bl_usr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                if (!bl_usr.IsDomainChildToUserDomain(domainID, _UserID))
                {
                    throw new GARTEVIOException(ErrorCodeRef.AdminNotAllow, "Admin not allow to update!");
                }
                List<User> users = bl_usr.GetUserListByDomain(domainID);
                userList = new string[users.Count];
                for (int i = 0; i < users.Count; i++)
                {
                    User u = users[i];
                    userList[i] = string.Format("{0}||{1}", u.UserID, u.UserName);
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return userList;
        }

        /// <summary>
        /// Returns XML details for a user identified by ID text when isID is set, or by user name
        /// otherwise. Lookup exceptions and an ID of 0 both give UsnNotFound. The caller must be an
        /// active admin allowed to update an active target, and the details are then completed with
        /// the user's address list.
        /// </summary>
        public string GetUserDetails(string user, bool isID)
        {
            string strUD = string.Empty;
            try
            {
                IUsrRetrieval bl_usr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                long userID = 0;
                if (isID)
                {
                    if (!long.TryParse(user, out userID))
                    {
                        throw new GARTEVIOException(ErrorCodeRef.UsnNotFound, "User name not found!");
                    }
                }
                else
                {
                    try
                    {
                        userID = bl_usr.GetUserIDByName(user);
                    }
                    catch(System.Exception ex)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.UsnNotFound, "User name not found!", ex);
                    }
                    if (userID == 0)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.UsnNotFound, "User name not found!");
                    }
                }
                CheckAdminID(userID, true);
                UserDetails ud = bl_usr.GetUserDetailsByID(userID);

                IABRetrieval bl_ab = ProviderBL.CreateABRetrProvider(_ConnStr);
                ud.Addresses = bl_ab.GetAddrListByUser(userID);

                strUD = SerializeXml(typeof(UserDetails), ud);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return strUD;
        }

        #endregion User Management

        #region Route Rule

        /// <summary>
        /// Creates an inbound route that forwards matching faxes to a named user. Each condition
        /// with a positive code becomes "field = expression" through GetConditionType, and two
        /// conditions are joined by AND or OR; condition1 1 with 1234 and condition2 4 with 555
        /// under AND gives "$$MESSAGE.XSACT.BARCODE$$ = 1234 AND $$MESSAGE.XSACT.XMIT.CALLER_ID$$ =
        /// 555". No condition at all gives NoRouteString.
        /// </summary>
        public void CreateIBRouteRule(string forwardedUserName, int condition1, string conditionExp1, bool isAndOperator, 
            int condition2, string conditionExp2, bool isActive, int priority)
        {
            try
            {
                CheckAdminID(0, false);

                string routeByString = string.Empty;
                string c1RouteByString = string.Empty;
                string c2RouteByString = string.Empty;

                if (condition1 > 0)
                {
                    c1RouteByString = string.Format("{0} = {1}", GetConditionType(condition1), conditionExp1);
                }
                if (condition2 > 0)
                {
                    c2RouteByString = string.Format("{0} = {1}", GetConditionType(condition2), conditionExp2);
                }

                // Trim removes the padding the format leaves when only the first condition is
                // present, so "X = a  " becomes "X = a".
                routeByString = string.Format(@"{0} {1} {2}", c1RouteByString,
                    string.IsNullOrWhiteSpace(c2RouteByString) ? "" : (isAndOperator ? "AND" : "OR"), c2RouteByString).Trim();

                if (string.IsNullOrWhiteSpace(routeByString.Trim()))
                {
                    throw new GARTEVIOException(ErrorCodeRef.NoRouteString, "No route by string created!");
                }

                // A user name that resolves to 0 is treated as unknown and rejected with
                // InvalidFwdUsn.
                long forwardedUserID = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetUserIDByName(forwardedUserName);
                if (forwardedUserID == 0)
                {
                    throw new GARTEVIOException(ErrorCodeRef.InvalidFwdUsn, "Invalid forward user name!",
                        new System.Exception("[SDK-CreateIBRouteRule]Invalid forward to username"));
                }

                IAdminManager adminMgr = ProviderBP.CreateAdminManager(_UserID, _IPAddress);
                // The route carries no time or day restriction and no loopback; the forward target
                // is stored as the user ID in text form.
                IBRoute route = new IBRoute()
                {
                    IsActive = isActive,
                    Priority = priority,
                    DestTypeID = 11,
                    DestExprID = forwardedUserID.ToString(),
                    RouteByString = routeByString,
                    IsRestrict = false,
                    ValidBeginTime = string.Empty,
                    ValidDay = string.Empty,
                    ValidEndTime = string.Empty,
                    AllowLoopBack = false
                };
                adminMgr.SaveIBRoute(route);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps a condition code to its field placeholder: 1 barcode, 2 port number, 3 route
        /// digits, 4 caller ID, 5 remote CSID, 6 server name; any other code falls back to barcode.
        /// </summary>
        private string GetConditionType(int condition)
        {
            string conditionType = "$$MESSAGE.XSACT.BARCODE$$";
            switch (condition)
            {
                case 1:
                    conditionType = "$$MESSAGE.XSACT.BARCODE$$";
                    break;
                case 2:
                    conditionType = "$$MESSAGE.XSACT.XMIT.PORT_NO$$";
                    break;
                case 4:
                    conditionType = "$$MESSAGE.XSACT.XMIT.CALLER_ID$$";
                    break;
                case 5:
                    conditionType = "$$MESSAGE.XSACT.XMIT.REMOTE_CSID$$";
                    break;
                case 3:
                    conditionType = "$$MESSAGE.XSACT.XMIT.ROUTE_DIGITS$$";
                    break;
                case 6:
                    conditionType = "$$MESSAGE.XSACT.XMIT.SERVER_NAME$$";
                    break;
            }
            return conditionType;
        }

        /// <summary>
        /// Returns inbound route rules as XML for an admin caller: all rules when input is blank,
        /// otherwise the rules returned by FilterIBRouteRuleList for that input.
        /// </summary>
        public string SearchIBRouteRules(string input)
        {
            string strRR = string.Empty;
            try
            {
                CheckAdminID(0, false);
                IFaxRetrieval bl_fax = ProviderBL.CreateFaxRetrProvider(_ConnStr);

                Rules rr = new Rules();
                if (string.IsNullOrWhiteSpace(input))
                {
                    rr.IBRouteRules = bl_fax.GetIBRouteRuleList();
                }
                else
                {
                    rr.IBRouteRules = bl_fax.FilterIBRouteRuleList(input);
                }

                strRR = SerializeXml(typeof(Rules), rr);
            }
            catch(GARTEVIOException ex)
            {
                throw ex;
            }
            catch(System.Exception ex)
            {
                throw ex;
            }

            return strRR;
        }

        /// <summary>
        /// Deactivates an inbound route by ID: loads it, sets IsActive to false and saves it
        /// through the route rule provider. A missing route gives RouteNotFound.
        /// </summary>
        public void DisabledIBRouteRule(int routeID)
        {
            try
            {
                CheckAdminID(0, false);

                IBRoute route = ProviderBL.CreateFaxRetrProvider(_ConnStr).GetInboundRouteByID(routeID);
                if (route == null)
                {
                    throw new GARTEVIOException(ErrorCodeRef.RouteNotFound, "Route not found!", false);
                }
                route.IsActive = false;

                ProviderBL.CreateRouteRuleProvider(_UserID, _IPAddress, _ConnStr).UpdateInbound(route);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion Route Rule

        #region Domain and Fax Setting

        /// <summary>
        /// Lists the child domains of the admin caller as "id||name" strings in list order.
        /// </summary>
        public string[] GetDomainList()
        {
            string[] domainList = null;
            try
            {
                CheckAdminID(0, false);
                List<Domain> dd = ProviderBL.CreateDmnRetrProvider(_ConnStr).GetChildDomainListByUser(_UserID);
                domainList = new string[dd.Count];
                for (int i = 0; i < dd.Count; i++)
                {
                    Domain d = dd[i];
                    domainList[i] = string.Format("{0}||{1}", d.DomainID, d.DomainName);
                }
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return domainList;
        }

        /// <summary>
        /// Builds a readable summary of a user's fax settings as XML. user may be an ID or a user
        /// name; the caller must be an active admin allowed to update the active target. Raw
        /// configuration values become labels: dial rule 3 reads "Use agent then domain
        /// configuration (append)", and any value outside 1 to 4 reads "No prefix" or "No suffix".
        /// </summary>
        public string GetUserFaxSetting(string user)
        {
            string result = string.Empty;
            try
            {
                IUsrRetrieval bl_usr = ProviderBL.CreateUsrRetrProvider(_ConnStr);
                long userID = 0;
                if (!long.TryParse(user, out userID))
                {
                    try
                    {
                        userID = bl_usr.GetUserIDByName(user);
                    }
                    catch (System.Exception ex)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.UsnNotFound, "User name not found!", ex);
                    }
                    if (userID == 0)
                    {
                        throw new GARTEVIOException(ErrorCodeRef.UsnNotFound, "User name not found!");
                    }
                }
                CheckAdminID(userID, true);
                List<UserConfig> uc = bl_usr.GetFaxSetting(userID);
                UserFaxSetting ufs = new UserFaxSetting();
                ufs.AllowFaxRecvPartially = UserHelper.LookupUserConfigInBool(uc, "FAX.RECV.ALLOW.PARTIAL") ? "Yes" : "No";
                ufs.AreaCode = UserHelper.LookupUserConfig(uc, "TELCO.DIAL.RULES.AREA.CODE");
                ufs.CountryCode = UserHelper.LookupUserConfig(uc, "TELCO.DIAL.RULES.COUNTRY.CODE");
                // A cover page setting must be numeric; it is shown by document name only when the
                // document still exists.
                string cpid = UserHelper.LookupUserConfig(uc, "USER.DEFAULT.COVER.PAGE");
                if (!string.IsNullOrWhiteSpace(cpid))
                {
                    IDocRetrieval bl_doc = ProviderBL.CreateDocRetrProvider(_ConnStr);
                    Document doc = bl_doc.GetDocByID(Convert.ToInt64(cpid));
                    if (doc != null)
                    {
                        ufs.DefaultSendCoverPage = doc.DocName;
                    }
                }
                // Only the value 2 is reported as Fax; any other value, blank included, reads Raw
                // Fax.
                ufs.DefaultSendFaxFormat = UserHelper.LookupUserConfig(uc, "FAX.SEND.DEFAULT.ADDR.TYPE").Trim().Equals("2") ? "Fax" : "Raw Fax";
                ufs.DialPrefix = UserHelper.LookupUserConfig(uc, "FAX.SEND.DIAL.PREFIX");
                string prefixRule = UserHelper.LookupUserConfig(uc, "FAX.SEND.DIAL.PREFIX.RULE");
                ufs.DialPrefixRule = prefixRule.Trim().Equals("1") ? "Use agent configuration only" :
                    (prefixRule.Trim().Equals("2") ? "Use domain configuration only" :
                    (prefixRule.Trim().Equals("3") ? "Use agent then domain configuration (append)" :
                    (prefixRule.Trim().Equals("4") ? "Use domain then agent configuration (append)" : "No prefix")));
                ufs.DialSuffix = UserHelper.LookupUserConfig(uc, "FAX.SEND.DIAL.SUFFIX");
                string suffixRule = UserHelper.LookupUserConfig(uc, "FAX.SEND.DIAL.SUFFIX.RULE");
                ufs.DialSuffixRule = suffixRule.Trim().Equals("1") ? "Use agent configuration only" :
                    (suffixRule.Trim().Equals("2") ? "Use domain configuration only" :
                    (suffixRule.Trim().Equals("3") ? "Use agent then domain configuration (append)" :
                    (suffixRule.Trim().Equals("4") ? "Use domain then agent configuration (append)" : "No suffix")));
                // Sizes are read as whole numbers: 0 means Unlimited, above 1000 is shown in MB by
                // integer division by 1000, anything else in KB. So 2500 gives "2 MB" and 1000
                // gives "1000 KB".
                int maxByte = Convert.ToInt32(UserHelper.LookupUserConfig(uc, "FAX.RECV.FORWARD.ATTACH.MAXBYTES_1"));
                ufs.EmailRecvAttachMaxSize = maxByte == 0 ? "Unlimited" : (maxByte > 1000 ? string.Format("{0} MB", maxByte / 1000) : string.Format("{0} KB", maxByte));
                ufs.EmailRecvNotifyFormat = UserHelper.LookupUserConfig(uc, "FAX.RECV.FORWARD.ATTACH_1").Trim().Equals("1") ? "With Attachment" : "Without Attachment";
                maxByte = Convert.ToInt32(UserHelper.LookupUserConfig(uc, "FAX.SEND.NOTIFY.ATTACH.MAXBYTES_1"));
                ufs.EmailSendAttachMaxSize = maxByte == 0 ? "Unlimited" : (maxByte > 1000 ? string.Format("{0} MB", maxByte / 1000) : string.Format("{0} KB", maxByte));
                ufs.EmailSendNotifyFormat = UserHelper.LookupUserConfig(uc, "FAX.SEND.NOTIFY.ATTACH_1").Trim().Equals("1") ? "With Attachment" : "Without Attachment";
                ufs.FaxHeader = UserHelper.LookupUserConfig(uc, "FAX.SEND.XMIT.HEADER");
                ufs.LocalCallerID = UserHelper.LookupUserConfig(uc, "FAX.SEND.LOCAL.CALLER.ID");
                ufs.LocalCSID = UserHelper.LookupUserConfig(uc, "FAX.SEND.LOCAL.CSID");
                ufs.LocalNumber = UserHelper.LookupUserConfig(uc, "FAX.SEND.LOCAL.NUMBER");
                ufs.PageSendLimit = UserHelper.LookupUserConfig(uc, "FAX.SEND.PAGE.COUNT.LIMIT");
                string resolution = UserHelper.LookupUserConfig(uc, "FAX.SEND.XMIT.RESO");
                // Only 204x196 is labelled Fine and the raw value is repeated in brackets, giving
                // "Fine (204x196dpi)"; any other value is labelled Standard.
                ufs.Resolution = string.Format("{0} ({1}dpi)", resolution.Trim().Equals("204x196") ? "Fine" : "Standard", resolution);
                string unassignedUser = UserHelper.LookupUserConfig(uc, "FAX.RECV.UNASSIGNED.USER");
                if (!string.IsNullOrWhiteSpace(unassignedUser))
                {
                    // The unassigned-messages user is shown by name and domain instead of by ID.
                    ufs.UnassignedMessageUser = bl_usr.GetUserNameAndDomain(Convert.ToInt64(unassignedUser));
                }
                ufs.UserID = userID;

                result = SerializeXml(typeof(UserFaxSetting), ufs);
            }
            catch (GARTEVIOException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return result;
        }

        #endregion Domain and Fax Setting

        #region General

        /// <summary>
        /// Serialises obj with XmlSerializer into indented UTF-8 text without a byte order mark,
        /// returning an empty string for null. The bytes are read back from the writer's base
        /// stream and decoded as UTF-8 into the returned string.
        /// </summary>
        private string SerializeXml(System.Type type, object obj)
        {
            string xml = string.Empty;
            if (obj != null)
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
                MemoryStream mstream = new MemoryStream();
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding(false);
                System.Xml.XmlTextWriter xtwriter = new System.Xml.XmlTextWriter(mstream, encoding);
                xtwriter.Formatting = System.Xml.Formatting.Indented;
                serializer.Serialize(xtwriter, obj);
                mstream = (MemoryStream)xtwriter.BaseStream;
                xml = System.Text.Encoding.UTF8.GetString(mstream.ToArray());
                mstream.Close();
                mstream.Flush();
                mstream.Dispose();
            }

            return xml;
        }

        /// <summary>
        /// Names the four known visibility IDs; any other ID gives an empty string.
        /// </summary>
        private string GetVisibilityDef(int visibilityID)
        {
            string def = string.Empty;
            switch (visibilityID)
            {
                case (int)BRIRONIX.Entity.Dir.VisibilityID.PrivateSingle :
                    def = "Private";
                    break;
                case (int)BRIRONIX.Entity.Dir.VisibilityID.PublicGroup:
                    def = "Public";
                    break;
                case (int)BRIRONIX.Entity.Dir.VisibilityID.Global:
                    def = "Global";
                    break;
                case (int)BRIRONIX.Entity.Dir.VisibilityID.Disabled:
                    def = "Disabled";
                    break;
            }
            return def;
        }

        /// <summary>
        /// Gives a display name for each known address type ID, with RawFax shown as "Raw Fax";
        /// unknown IDs give an empty string.
        /// </summary>
        private string GetAddrTypeDef(int addrTypeID)
        {
            string def = string.Empty;
            switch (addrTypeID)
            {
                case (int)AddressType.Email:
                    def = "Email";
                    break;
                case (int)AddressType.Fax:
                    def = "Fax";
                    break;
                case (int)AddressType.Http:
                    def = "Http";
                    break;
                case (int)AddressType.Ftp:
                    def = "Ftp";
                    break;
                case (int)AddressType.File:
                    def = "File";
                    break;
                case (int)AddressType.Printer:
                    def = "Printer";
                    break;
                case (int)AddressType.Mobile:
                    def = "Mobile";
                    break;
                case (int)AddressType.RawFax:
                    def = "Raw Fax";
                    break;
                case (int)AddressType.Phone:
                    def = "Phone";
                    break;
                case (int)AddressType.CSID:
                    def = "CSID";
                    break;
            }
            return def;
        }
        #endregion General

    }
}
