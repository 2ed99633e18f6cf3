/*
 * Static helper that loads message, transaction, approval and document data through retrieval
 * providers created on first use. It also turns stored configuration rows into objects used for
 * sending: SMTP relay settings for a domain or a user, and attachment permissions. Other members
 * check a number against a user's blacklist, look for the page-count token in a cover page,
 * resolve storage paths, write render jobs as XML and pass them to the render layer, and map raw
 * status codes. The three provider fields are shared static state. Each one is built from the
 * connection string of the first call that needs it, and every later call reuses it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using log4net;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity.Job;
using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL;
using BRIRONIX.BP.Object;
using BRIRONIX.DL.DC;
using BRIRONIX.Network.IO;
using BRIRONIX.Log;
using BRIRONIX.BL.UT.Doc;
using BRIRONIX.Network;
using BRIRONIX.Secure;
using System.Diagnostics;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using BRIRONIX.BP.Render;

namespace BRIRONIX.BP.Helper
{
    /// <summary>
    /// Static, so every caller in the process shares the cached providers below.
    /// </summary>
    static class MsgHelper
    {

#region "Private Fields"
            /// <summary>
            /// Message retrieval provider used by GetMessage, GetXsactByID, GetMsgDocList,
            /// GetPathStorage and the notify, evoke and approval lookups. It stays null until the
            /// first of them runs.
            /// </summary>
            private static IMsgRetrieval msgRetr = null;
            /// <summary>
            /// Domain provider, built only by GetSmtpRelay. GetUserSmtpRelay does not use it; it
            /// makes a fresh user provider on every call.
            /// </summary>
            private static IDmnRetrieval dmnRetr = null;
            /// <summary>
            /// Configuration provider, built only by IsBlackListed.
            /// </summary>
            private static ICfgRetrieval cfgRetr = null;
           
            private static ILog log = LogManager.GetLogger(typeof(MsgHelper));
#endregion
#region "Public Methods"
            public static MsgDetails GetMessage(long msgID, DbConnectionString connStr)
            {
                // The call that first finds the field null builds the provider from its own
                // connStr. Later calls reuse that provider whatever connStr they pass, and the
                // same holds in every method that checks msgRetr.
                if (msgRetr == null)
                    msgRetr = ProviderBL.CreateMsgRetrProvider(connStr);
                return msgRetr.GetMessageInfoByID(msgID);
            }

            public static Transact GetXsactByID(long xsactID, DbConnectionString connStr)
            {
                if (msgRetr == null)
                    msgRetr = ProviderBL.CreateMsgRetrProvider(connStr);
                return msgRetr.GetXsactByID(xsactID);
            }
            

            public static SmtpRelay GetSmtpRelay(long domainID, DbConnectionString connStr)
            {
                if (dmnRetr == null)
                    dmnRetr = ProviderBL.CreateDmnRetrProvider(connStr);
                // Every key read below must exist in the list, because List.Find returns null when
                // no row matches and reading ConfigValue from null throws. The stored ConfigID is
                // upper-cased before comparing, so the case of stored keys does not matter.
                List<DomainConfig> domainCfgList = dmnRetr.GetSmtpRelay(domainID);
                string portStr = domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.PORT")).ConfigValue;
                string deliveryMethod = domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.DELIVERY.METHOD")).ConfigValue;
                // Defaults apply only to blank values: an empty port gives 25, an empty timeout
                // gives 100, and an empty delivery method gives SmtpDeliveryMethod.Network. A
                // non-empty delivery method must name an enum member, such as
                // SpecifiedPickupDirectory, or Enum.Parse throws. The default-credential flag is
                // read with ToInt32 before ToBoolean, so "1" gives true and "0" gives false. SSL
                // stays an integer.
                SmtpRelay relay = new SmtpRelay
                {
                    UserName = domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.AUTH.USERNAME")).ConfigValue,
                    Password = domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.AUTH.PWD")).ConfigValue,
                    UseDefaultCredential = Convert.ToBoolean(Convert.ToInt32(domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.DEFAULT.CREDENTIAL.ON")).ConfigValue)),
                    PickupLocation = domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.PICKUP.LOCATION")).ConfigValue,
                    Port = string.IsNullOrWhiteSpace(portStr) ? 25 : Convert.ToInt32(portStr),
                    IsSSLOn = Convert.ToInt32(domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.SSL.ON")).ConfigValue),
                    Server = domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.SERVER")).ConfigValue,
                    DeliveryMethod = string.IsNullOrWhiteSpace(deliveryMethod) ? SmtpDeliveryMethod.Network : (SmtpDeliveryMethod)Enum.Parse(typeof(SmtpDeliveryMethod), deliveryMethod),
                    TimeOut = string.IsNullOrWhiteSpace(domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.TIMEOUT")).ConfigValue) ? 100 : Convert.ToInt32(domainCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.TIMEOUT")).ConfigValue)
                };

                return relay;
            }

            public static SmtpRelay GetUserSmtpRelay(long userID, DbConnectionString connStr)
            {
                // Builds the relay the same way as GetSmtpRelay, from the user's own settings. The
                // user provider is created anew on each call rather than cached.
                List<UserConfig> userCfgList = ProviderBL.CreateUsrRetrProvider(connStr).GetUserSMTPRelay(userID);
                string portStr = userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.PORT")).ConfigValue;
                string deliveryMethod = userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.DELIVERY.METHOD")).ConfigValue;
                SmtpRelay relay = new SmtpRelay
                {
                    UserName = userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.AUTH.USERNAME")).ConfigValue,
                    Password = userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.AUTH.PWD")).ConfigValue,
                    UseDefaultCredential = Convert.ToBoolean(Convert.ToInt32(userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.DEFAULT.CREDENTIAL.ON")).ConfigValue)),
                    PickupLocation = userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.PICKUP.LOCATION")).ConfigValue,
                    Port = string.IsNullOrWhiteSpace(portStr) ? 25 : Convert.ToInt32(portStr),
                    IsSSLOn = Convert.ToInt32(userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.SSL.ON")).ConfigValue),
                    Server = userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.SERVER")).ConfigValue,
                    DeliveryMethod = string.IsNullOrWhiteSpace(deliveryMethod) ? SmtpDeliveryMethod.Network : (SmtpDeliveryMethod)Enum.Parse(typeof(SmtpDeliveryMethod), deliveryMethod),
                    TimeOut = string.IsNullOrWhiteSpace(userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.TIMEOUT")).ConfigValue) ? 100 : Convert.ToInt32(userCfgList.Find(c => c.ConfigID.ToUpperInvariant().Equals("EMAIL.SEND.TIMEOUT")).ConfigValue)
                };

                return relay;
            }

            /// <summary>
            /// Direction decides first: an inbound message always reads the FAX.RECV.FORWARD keys,
            /// whatever isNotify and isFwdRecv say. For outbound, isNotify takes precedence over
            /// isFwdRecv, and the SEND.CTRL.USER keys are read only when both are false. Flags are
            /// stored as integers, so "0" gives false and any other integer gives true. MaxSize
            /// comes from the MAXBYTES key of the same branch.
            /// </summary>
            public static AttachPermission GetUserAttachPermission(List<UserConfig> cfgList, long userID, bool isOutbound, bool isNotify, bool isFwdRecv)
            {
                AttachPermission permission = new AttachPermission
                {
                    AllowAttachment = isOutbound ?
                                        (isNotify ?
                                            Convert.ToBoolean(Convert.ToInt32(UserHelper.LookupUserConfig(cfgList, "FAX.SEND.NOTIFY.ATTACH_1"))) :
                                            (isFwdRecv ? 
                                                Convert.ToBoolean(Convert.ToInt32(UserHelper.LookupUserConfig(cfgList, "RECV.CTRL.USER.FORWARD.ATTACH_1"))) :
                                                Convert.ToBoolean(Convert.ToInt32(UserHelper.LookupUserConfig(cfgList, "SEND.CTRL.USER.ATTACH_1")))
                                            )
                                        ) : 
                                        Convert.ToBoolean(Convert.ToInt32(UserHelper.LookupUserConfig(cfgList, "FAX.RECV.FORWARD.ATTACH_1"))),
                    MaxSize = isOutbound ?
                                (isNotify ?
                                    Convert.ToInt32(UserHelper.LookupUserConfig(cfgList, "FAX.SEND.NOTIFY.ATTACH.MAXBYTES_1")) :
                                    (isFwdRecv ? 
                                        Convert.ToInt32(UserHelper.LookupUserConfig(cfgList, "RECV.CTRL.USER.FORWARD.ATTACH.MAXBYTES_1")) :
                                        Convert.ToInt32(UserHelper.LookupUserConfig(cfgList, "SEND.CTRL.USER.ATTACH.MAXBYTES_1"))
                                    )
                                ) :
                                Convert.ToInt32(UserHelper.LookupUserConfig(cfgList, "FAX.RECV.FORWARD.ATTACH.MAXBYTES_1"))
                };
                return permission;
            }

            /// <summary>
            /// Returns the message's outbound documents through the cached message provider.
            /// </summary>
            public static List<OBDocument> GetMsgDocList(long msgID, DbConnectionString connStr)
            {
                if (msgRetr == null)
                    msgRetr = ProviderBL.CreateMsgRetrProvider(connStr);
                return msgRetr.GetDocListByMsg(msgID);
            }

            /// <summary>
            /// Returns true as soon as one entry matches, and false when the list is empty or
            /// nothing matches.
            /// </summary>
            public static bool IsBlackListed(long userID, string cleansedAddr, DbConnectionString connStr, int msgType)
            {
                log.Debug("[IsBlackListed]Begin");

                if (cfgRetr == null)
                    cfgRetr = ProviderBL.CreateCfgRetrProvider(connStr);

                log.Debug("[IsBlackListed]GetBlackList Begin");

                // Outbound and inbound numbers are checked against separate per-user lists.
                List<BlackListEntry> blacklist = msgType == (int)MsgType.Outbound ? cfgRetr.GetUserBlackList(userID) : cfgRetr.GetUserInboundBlackList(userID);

                log.Debug("[IsBlackListed]GetBlackList End");

                Boolean isMatch = false;

                foreach (BlackListEntry entry in blacklist)
                {
                    // Wildcards take effect only for outbound checks. An inbound entry containing
                    // * falls through to the suffix test below and is compared literally.
                    if (msgType == (int)MsgType.Outbound && entry.DialString.Contains("*"))
                    {
                        // Each * becomes .* and the pattern is anchored only at the start, so it
                        // acts as a prefix match. For example, entry 1900* becomes ^1900.*, which
                        // matches 19005551234 but not 119005551234.
                        var r = new System.Text.RegularExpressions.Regex(string.Format("^{0}", entry.DialString.Replace("*", ".*")));

                        isMatch = r.IsMatch(cleansedAddr);

                        if (isMatch)
                            break;
                    }
                    else
                    {
                        // Plain entries match by suffix after trimming. For example, entry 5551234
                        // matches the cleansed address 12125551234.
                        if (cleansedAddr.EndsWith(entry.DialString.Trim()))
                        {
                            isMatch = true;
                            break;
                        }
                    }
                }

                log.Debug("[IsBlackListed]End");

                return isMatch;
            }

            /// <summary>
            /// The token search depends on the file type, taken from the extension of cpPath. Text
            /// types are read as a string and searched directly. PDF and DOCX bytes go to the
            /// document factory helper with an empty replacement list, and the helper sets
            /// tokenFound through its ref parameter. Any other extension, or a failed read, returns
            /// false, and read failures are also logged to the database as critical message errors.
            /// </summary>
            public static bool CheckPageCountToken(DocStore docStore, string cpPath, DbConnectionString connStr)
            {
                bool tokenFound = false;

                log.DebugFormat("[CheckPageCountToken]Path: {0}", cpPath);
                // The file manager opens files with the doc store's login and is disposed when the
                // check ends.
                using (FileManager fileManager = new FileManager(docStore.LoginName, docStore.LoginPwd))
                {
                    string cpExtension = Path.GetExtension(cpPath).ToUpperInvariant();
                    // A trailing .ENC is removed once so the inner extension decides the branch.
                    // For example, cover.html.enc is treated as .HTML.
                    if (cpExtension.Equals(".ENC"))
                    {
                        cpExtension = Path.GetExtension(cpPath.Substring(0, cpPath.Length - cpExtension.Length)).ToUpperInvariant();
                    }

                    if (cpExtension.Equals(".HTML") || cpExtension.Equals(".TXT"))
                    {
                        string fileData = string.Empty;
                        if (fileManager.ReadToEnd(cpPath, out fileData))
                        {
                            if (fileData.Contains("$$MESSAGE.XSACT_PAGE_COUNT$$"))
                                tokenFound = true;
                        }
                        else
                        {
                            log.ErrorFormat("[CheckPageCountToken]Error occurred: {0}", fileManager.Error);
                            LoggerManager.LogError(connStr, new System.Exception(string.Format("Failed to read cover page {0}! {1}", cpPath, fileManager.Error)), ErrorGroup.Message, ErrorLevel.Critical);
                        }
                    }
                    else
                    {
                        // Non-text types need the raw bytes, so the file is loaded through
                        // GetFileInfo instead of ReadToEnd.
                        FileMetaInfo fileInfo = new FileMetaInfo();
                        if (fileManager.GetFileInfo(cpPath, out fileInfo))
                        {
                            byte[] cpBytes = fileInfo.FileBytes;
                            BRIRONIX.DocumentFactory.Helper hlpr = new DocumentFactory.Helper();

                            if (cpExtension.Equals(".PDF"))
                            {
                                hlpr.PDFCoverPage(cpBytes, new List<KeyValuePair<string, string>>(), ref tokenFound);
                            }
                            else if (cpExtension.Equals(".DOCX"))
                            {
                                hlpr.DOCXCoverPage(cpBytes, new List<KeyValuePair<string, string>>(), ref tokenFound);
                            }
                            else
                            {
                                // Unsupported types are logged only at debug level and leave
                                // tokenFound false.
                                log.Debug("[CheckPageCountToken]File extension not supported!");
                            }
                        }
                        else
                        {
                            log.ErrorFormat("[CheckPageCountToken]Error occurred: {0}", fileManager.Error);
                            LoggerManager.LogError(connStr, new System.Exception(string.Format("Failed to read cover page {0}! {1}", cpPath, fileManager.Error)), ErrorGroup.Message, ErrorLevel.Critical);
                        }
                    }
                }

                log.DebugFormat("[CheckPageCountToken]Result: {0}", tokenFound);

                return tokenFound;
            }

            /// <summary>
            /// Decodes the whole buffer as UTF-8 and searches for the same token. Unlike the path
            /// overload, it does no per-type handling.
            /// </summary>
            public static bool CheckPageCountToken(byte[] fileBytes)
            {
                bool tokenFound = false;

                string fileStr = System.Text.Encoding.UTF8.GetString(fileBytes);
                if (fileStr.Contains("$$MESSAGE.XSACT_PAGE_COUNT$$"))
                    tokenFound = true;

                return tokenFound;
            }

            #region "Security"

            /// <summary>
            /// Picks the storage and the form of path by document type. Notify and Outbound
            /// documents may move to a storage ID taken from a user setting, and every other type
            /// keeps the storageID passed in. Outbound returns the full file path with doc store,
            /// or only the folder path when showFileName is false. Notify returns a file path under
            /// a folder named after msgID. Every other type returns the plain extended file path.
            /// </summary>
            public static string GetInputPath(long userID, DocTypes docType, string attachPath, int storageID, long msgID, Boolean showFileName, DbConnectionString connStr)
            {
                string inputPath = string.Empty;

                int outStorageID = storageID;

                if (docType == DocTypes.Notify|| docType == DocTypes.Outbound)
                {
                    string outboundStorageStr = string.Empty;

                    if (docType == DocTypes.Outbound)
                    {
                        // Outbound documents use the 102 setting, and notify attachments use the
                        // 105 setting.
                        outboundStorageStr = Retrieval.GetConfigValue(userID, "102.MESSAGE.OUTBOUND", connStr);
                    }
                    else
                    {
                        outboundStorageStr = Retrieval.GetConfigValue(userID, "105.MESSAGE.ATTACHMENT", connStr);
                    }

                    // TryParse writes 0 into outStorageID when it fails, so the caller's storageID
                    // is put back. A missing or non-numeric setting keeps the passed storage,
                    // while a setting of "7" switches to storage 7.
                    if (!int.TryParse(outboundStorageStr, out outStorageID))
                        outStorageID = storageID;
                }

                // The third argument is false only for inbound documents.
                Storage storage = new Storage(Retrieval.GetDocStore(outStorageID, connStr), attachPath, (docType == DocTypes.Inbound ? false : true));

                if (docType == DocTypes.Outbound)
                    inputPath = showFileName ? storage.ExtendedFilePathWithDocStore : storage.ExtendedFolderPath;
                else if (docType == DocTypes.Notify)
                {
                    // msgID is set as the folder before the path is read, so the path includes
                    // that folder.
                    storage.IncludeFolder = msgID.ToString();
                    inputPath = storage.ExtendedFilePathWithDocStore;
                }
                else
                    inputPath = storage.ExtendedFilePath;

                return inputPath;
            }

            public static string CreateXmlRenderJob(RenderJob renderJob, int storageID, long msgID, int index, DbConnectionString connStr)
            {
                DocStore docStore = Retrieval.GetDocStore(storageID, connStr);
                // The file name is the message ID, with _index added when index is not 0. For
                // example, message 1234 gives 1234.xml for index 0 and 1234_2.xml for index 2, so
                // jobs with different indexes for one message get separate files.
                string xmlPath = new Storage(docStore, string.Format("{0}{1}.xml", msgID.ToString().TrimEnd(), index == 0 ? "" : string.Format("_{0}", index.ToString())), true).FilePathWithDocStore;

                using (FileManager fileManager = new FileManager(docStore.LoginName, docStore.LoginPwd))
                {
                    // A failed write throws with the file manager's error text, so a path is
                    // returned only after the XML is written.
                    if (!fileManager.SerializeXml(xmlPath, typeof(RenderJob), renderJob))
                        throw new System.Exception(fileManager.Error);
                }

                return xmlPath;
            }

            public static string CreateXmlRenderJob(RenderJob renderJob, int storageID, long msgID, DbConnectionString connStr)
            {
                // Index 0 produces the plain msgID.xml name.
                return CreateXmlRenderJob(renderJob, storageID, msgID, 0, connStr);
            }

            /// <summary>
            /// When byPassRender is true, the job is recorded with the given size, page count, TIFF
            /// path, TIFF storage and document ID. Otherwise only job is passed to CreateJob and
            /// those other arguments are not used.
            /// </summary>
            public static void CreateRenderJob(long userID, string ipAddr, RenderDocJob job, bool byPassRender, int sizeBytes, int pageCount, string finalTifPath, int tifStorageID, long docID, DbConnectionString connStr)
            {
                IRenderBL rndrBL = ProviderBL.CreateRenderProvider(userID, ipAddr, connStr);
                if (byPassRender)
                {
                    rndrBL.ByPassRenderJob(job, sizeBytes, pageCount, finalTifPath, tifStorageID, docID);
                }
                else
                {
                    rndrBL.CreateJob(job);
                }
            }
            #endregion
            /// <summary>
            /// id is a message ID when isMsg is true and a transaction ID otherwise. The empty
            /// collection created first is always replaced by the provider's result.
            /// </summary>
            public static NameValueCollection GetPathStorage(long id, bool isMsg, DbConnectionString connStr)
            {
                if (msgRetr==null)
                    msgRetr = ProviderBL.CreateMsgRetrProvider(connStr);

                NameValueCollection pathStorage = new NameValueCollection();

                    if (isMsg)
                        pathStorage = msgRetr.GetPathStorageByMsg(id);
                    else
                        pathStorage = msgRetr.GetPathStorageByXsact(id);
                return pathStorage;
            }


            public static List<Transact> GetXsactListByEvoke(long sourceID, EvokeType evokeType, DbConnectionString connStr)
            {
                if (msgRetr == null)
                    msgRetr = ProviderBL.CreateMsgRetrProvider(connStr);
                // The enum is passed to the provider as its integer value.
                return msgRetr.GetXsactListByEvoke(sourceID, (int)evokeType);
            }

            public static List<Transact> GetOBNotifyList(long xsactID, int status, DbConnectionString connStr)
            {
                if (msgRetr == null)
                    msgRetr = ProviderBL.CreateMsgRetrProvider(connStr);
                return msgRetr.GetOBNotifyList(xsactID, status);
            }

            public static Approval GetApprovalByReqID(long reqID, DbConnectionString connStr)
            {
                if (msgRetr == null)
                    msgRetr = ProviderBL.CreateMsgRetrProvider(connStr);
                return msgRetr.GetApprovalByID(reqID);
            }

            public static List<Transact> GetAFNotifyList(long msgID, long xsactID, DbConnectionString connStr)
            {
                if (msgRetr == null)
                    msgRetr = ProviderBL.CreateMsgRetrProvider(connStr);
                return msgRetr.GetAFNotifyList(msgID, xsactID);
            }

            /// <summary>
            /// Folds raw status codes into three results. Codes 1, 2, 16, 18, 20, 21, 28 and 29
            /// give 1. Codes 0, 11, 12, 26 and 27 give 0. Every other code, including unlisted
            /// ones, gives 2; for example, 3 gives 2.
            /// </summary>
            public static int GetMsgStatus(int status)
            {
                if (status == 1 || 
                    status == 16 ||
                    status == 18 || 
                    status == 21 ||
                    status == 28 ||
                    status == 29 ||
                    status == 20 ||
                    status == 2)
                {
                    return 1;
                }
                else if (status == 0 ||
                  status == 11 || 
                  status == 12 || 
                  status == 27 ||
                  status == 26)
                {
                    return 0;
                }
                else
                {
                    return 2;
                }
            }

            /// <summary>
            /// Returns false for the fifteen listed codes and true for all others, including codes
            /// not listed anywhere. Code 20 is in this list and also in the group that GetMsgStatus
            /// maps to 1, so status 20 gives 1 there but false here.
            /// </summary>
            public static bool ShowNotify(int status)
            {
                if (status == 3 || 
                    status == 7 ||
                    status == 5 || 
                    status == 6 || 
                    status == 10 || 
                    status == 13 || 
                    status == 14 ||
                    status == 20 ||
                    status == 22 || 
                    status == 23 ||
                    status == 8 ||
                    status == 9 ||
                    status == 17 ||
                    status == 19 ||
                    status == 24)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        #endregion
    }
}
