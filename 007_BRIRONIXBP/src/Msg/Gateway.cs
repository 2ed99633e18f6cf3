/*
 * Connects the SMTP and file gateways to the business layers. It records a license per source and
 * type, resolves a sender to a user ID, checks whether a sender's domain has any email map, and
 * turns gateway input into an outbound message. Every method creates its business-layer providers
 * on demand from the one connection string built in the constructor. Authenticate and Filter share
 * the private domain extraction and email-map lookup, so both key on the text after the first "@".
 * Both SendMsg overloads resolve documents, can add the user's default cover page, and hand the
 * message to a user manager created for the sender and IP address.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.IO;

using BRIRONIX.BL;
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL.UT;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BP;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Msg;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Log;
using BRIRONIX.Secure;
using BRIRONIX.Entity.Doc;

namespace BRIRONIX.BP.Msg
{
    /// <summary>
    /// This is business provider gateway class.
    /// </summary>
    public class Gateway : IGateway
    {
        #region Members

        /// <summary>
        /// Created once per instance and passed to every provider and to error logging, so all
        /// calls on one gateway use the same connection settings.
        /// </summary>
        private DbConnectionString _ConnStr;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public Gateway()
        {
            _ConnStr = new DbConnectionString(true);
        }

        /// <summary>
        /// This function is invoked when gateway is called.
        /// </summary>
        public void InvokeGateway(int sourceID, string licType, string licCode, string licStatus, string evalInfo)
        {
            // Set only just before Create, so a failure in IsExist or Update is logged as Warning
            // and a failure in Create as Application.
            bool isInserting = false;

            try
            {
                SysLicense license = new SysLicense
                {
                    SourceID = sourceID,
                    Type = licType,
                    Code = licCode,
                    Status = licStatus,
                    EvalInfo = evalInfo
                };
                ISysLicenseBL licenseMgr = ProviderBL.CreateSysLicProvider(this._ConnStr);

                // Upsert keyed on source ID and license type: an existing pair is overwritten with
                // all five values, otherwise a new row is created.
                if (licenseMgr.IsExist(sourceID, licType))
                {
                    licenseMgr.Update(license);
                }
                else
                {
                    isInserting = true;

                    licenseMgr.Create(license);
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.Helo, isInserting ? ErrorLevel.Application : ErrorLevel.Warning);
                throw ex;
            }
            catch (System.Exception ex)
            {
                // Other exceptions are wrapped without being logged here, and the original is kept
                // as the inner exception.
                throw new GARTEVIOException(4001003, "Failed to invoke gateway!", ex);
            }
        }

        public long Authenticate(GatewayType gType, string email)
        {
            // Stays -1 when the gateway type is neither Smtp nor FileGateway, or when the sender's
            // domain has no email maps.
            long userID = -1;

            try
            {
                if (gType == GatewayType.Smtp)
                {
                    List<EmailMap> emailMapList = this.SearchEmailMapList(this.ExtractDomain(email));

                    if (emailMapList.Count > 0)
                    {
                        IEmailMapBL emailMapMgr = ProviderBL.CreateEmailMapProvider(0, string.Empty, this._ConnStr);
                        // The user name is the trimmed text before the first "@". An email with no
                        // "@" makes IndexOf return -1, so Substring throws; that is logged and
                        // wrapped as an authentication error below.
                        string userName = email.Substring(0, email.IndexOf("@")).Trim();
                        bool isFound = false;

                        // Maps are tried in list order, and the first positive ID wins. A zero or
                        // negative result keeps the search going, and userID holds whatever the
                        // last Check returned.
                        foreach (EmailMap emap in emailMapList)
                        {
                            userID = emailMapMgr.Check(userName, email, emap.DomainID, emap.IsAllowSubDomainSearch);

                            if (userID > 0)
                            {
                                isFound = true;
                                break;
                            }
                        }

                        // Fallback pass: the first map that allows anonymous users and whose
                        // anonymous user is still active supplies the ID. If none qualifies, the
                        // last Check result is returned as it stands.
                        if (!isFound)
                        {
                            //-- Check anonymous support
                            IUsrRetrieval userMgr = ProviderBL.CreateUsrRetrProvider(this._ConnStr);

                            foreach (EmailMap emap in emailMapList)
                            {
                                if (emap.IsAllowAnonymousUser && userMgr.IsUserActive(emap.AnonymousUserID))
                                {
                                    userID = emap.AnonymousUserID;
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (gType == GatewayType.FileGateway)
                {
                    IUsrRetrieval userMgr = ProviderBL.CreateUsrRetrProvider(this._ConnStr);

                    //-- In case of file gateway, it authenticates with userName only.
                    string userName = email;
                    // For this gateway the email parameter carries a plain user name, looked up
                    // directly with no email-map check.
                    userID = userMgr.GetUserIDByName(userName);
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.Authen, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                // Non-gateway exceptions are logged too, then wrapped with
                // ErrorCodeRef.AuthenticateGateway so callers see a single exception type.
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.Authen, ErrorLevel.Error);
                throw new GARTEVIOException(ErrorCodeRef.AuthenticateGateway, "Failed to authenticate user via gateway!", ex);
            }

            return userID;
        }

        /// <summary>
        /// Return false if there is no email map at all.
        /// Return true if there is at least 1 email map or any sub-domain search successful.
        /// </summary>
        public bool Filter(GatewayType gType, string email)
        {
            bool isNotEmpty = false;

            try
            {
                // True as soon as the configuration lookup returns any map for the extracted
                // domain. A string without "@" is looked up whole.
                if (this.SearchEmailMapList(this.ExtractDomain(email)).Count > 0)
                    isNotEmpty = true;
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.GwFilter, ErrorLevel.Error);
                throw ex;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.GwFilter, ErrorLevel.Error);
                // As in Authenticate, other failures are logged before they are wrapped, here with
                // ErrorCodeRef.FilterGateway.
                throw new GARTEVIOException(ErrorCodeRef.FilterGateway, "Failed to filter gateway!", ex);
            }

            return isNotEmpty;
        }

        private List<EmailMap> SearchEmailMapList(string domain)
        {
            // A new configuration provider is created for each lookup.
            ICfgRetrieval cfgMgr = ProviderBL.CreateCfgRetrProvider(this._ConnStr);

            return cfgMgr.SearchEmailMapList(domain);
        }

        private string ExtractDomain(string email)
        {
            // Returns the trimmed text after the first "@". With no "@", IndexOf gives -1 and the
            // offset becomes 0, so the whole string is returned.
            return email.Substring(email.IndexOf("@") + 1).Trim();
        }

        public OBMsgCreated SendMsg(long userID, OBMessage obMsg,
                                    List<OBDocument> documentList, List<OBRecipient> recpList, List<TrackRec> trackList, bool useDefaultCP, string ipAddress)
        {
            IDocRetrieval docMgr = ProviderBL.CreateDocRetrProvider(this._ConnStr);

            if (useDefaultCP)
            {
                //-- Select default cover page here for the user
                string docID = Retrieval.GetConfigValue(userID, "USER.DEFAULT.COVER.PAGE", this._ConnStr);

                if (!string.IsNullOrEmpty(docID))
                {
                    Document defCP = docMgr.GetDocByID(Convert.ToInt64(docID));

                    if (defCP != null)
                    {
                        // The caller's list is changed in place. The cover page goes to index 0
                        // with Sequence 1, and the Sequence values of the caller's documents are
                        // left as they are.
                        documentList.Insert(0, new OBDocument
                        {
                            DocType = DocTypes.CoverPage,
                            DocumentID = defCP.DocumentID,
                            FileName = defCP.DocName,
                            IsMerge = true,
                            Sequence = 1
                        });
                    }
                }
            }

            // The loop also visits the cover page just inserted, but its DocumentID is nonzero, so
            // neither branch touches it.
            foreach (OBDocument doc in documentList)
            {
                // Non-inline entries with no ID but with a file name are resolved by stored name,
                // and their type, name and merge flag are replaced. An unmatched name keeps
                // DocumentID 0.
                if (doc.DocType != DocTypes.Inline && doc.DocumentID == 0 && !string.IsNullOrWhiteSpace(doc.FileName))
                {
                    Document tempDoc = docMgr.GetDocByName(doc.FileName);

                    if (tempDoc != null)
                    {
                        doc.DocumentID = tempDoc.DocumentID;
                        // The numeric DocTypeID is turned into text and parsed back as the enum's
                        // underlying value.
                        doc.DocType = (DocTypes)Enum.Parse(typeof(DocTypes), tempDoc.DocTypeID.ToString());
                        doc.FileName = tempDoc.DocName;
                        doc.IsMerge = tempDoc.IsMerge;
                    }
                }
                else if (doc.DocType == DocTypes.Inline && doc.FileBytes == null)
                {
                    // Inline entries without bytes are loaded from FileName as a path first, then
                    // from AttachSourcePath. If neither file exists, FileBytes stays null.
                    if (File.Exists(doc.FileName))
                    {
                        doc.FileBytes = File.ReadAllBytes(doc.FileName);
                    }
                    else if (File.Exists(doc.AttachSourcePath))
                    {
                        doc.FileBytes = File.ReadAllBytes(doc.AttachSourcePath);
                    }
                }
            }

            string compName = Retrieval.GetConfigValue(userID, "COMPANY.NAME", this._ConnStr);
            obMsg.SenderCompName = compName;

            // The user manager is bound to this user and IP address and performs the actual send
            // with the resolved lists.
            IF.Dir.IUserManager bp = ProviderBP.CreateUserManager(userID, ipAddress);
            return bp.SendGatewayMessage(obMsg, documentList, recpList, trackList);
        }

        public OBMsgCreated SendMsg(long userID, OBMessage obMsg, string[] trackLabelList, string[] trackValueList,
                                    string[] recpNameList, string[] recpCompNameList, string[] recpAddressList, bool[] recpRawFaxList, bool[] recpEmailList,
                                    string[] recpNotifyAddrList, bool[] recpIsRRFOnList, bool[] recpIsRRSOnList,
                                    string[] docNameList, string[] docPathList, object[] docByteList, bool[] docIsMergeList,
                                    bool useDefaultCP, string ipAddress)
        {
            // The parallel arrays are read by index. Each companion array must be at least as long
            // as the array driving its loop (trackLabelList, recpNameList, docNameList), or an
            // IndexOutOfRangeException is thrown.
            List<OBDocument> documentList = new List<OBDocument>();
            List<OBRecipient> recpList = new List<OBRecipient>();
            List<TrackRec> trackList = new List<TrackRec>();

            if (trackLabelList != null)
            {
                for (int i = 0; i < trackLabelList.Length; i++)
                {
                    trackList.Add(new TrackRec
                    {
                        DisplayLabel = trackLabelList[i],
                        TrackValue = trackValueList[i],
                        UserID = userID
                    });
                }
            }

            if (recpNameList != null)
            {
                for (int i = 0; i < recpNameList.Length; i++)
                {
                    List<OBNotify> notifyList = new List<OBNotify>();

                    // Only one notify address per recipient is taken, and it is always parsed as
                    // an email.
                    if (!string.IsNullOrWhiteSpace(recpNotifyAddrList[i]))
                    {
                        //-- only input notify address is email
                        EmailParser emailParser = new EmailParser(recpNotifyAddrList[i].Trim());
                        notifyList.Add(new OBNotify
                        {
                            AddressTypeID = (int)AddressType.email,
                            DisplayAddress = emailParser.DisplayAddr,
                            CanonicalAddress = emailParser.CanonicalAddr
                        });
                    }

                    // The email flag wins over the raw fax flag, which wins over the default fax.
                    // For example, email false and raw fax true gives faxraw.
                    int addressType = recpEmailList[i] ? (int)AddressType.email : recpRawFaxList[i] ? (int)AddressType.faxraw : (int)AddressType.fax;
                    string displayAddr = recpAddressList[i].Trim();
                    string canonicalAddr = recpAddressList[i].Trim();

                    // Raw fax addresses keep the trimmed input as both display and canonical form.
                    // Email and fax addresses go through their parsers to get both forms.
                    if (addressType == (int)AddressType.email || addressType == (int)AddressType.fax)
                    {
                        AddrParser p;

                        if (addressType == (int)AddressType.email)
                        {
                            p = new EmailParser(recpAddressList[i].Trim());
                        }
                        else
                        {
                            p = new TelcoParser(recpAddressList[i].Trim());
                        }

                        displayAddr = p.DisplayAddr;

                        canonicalAddr = p.CanonicalAddr;
                    }

                    recpList.Add(new OBRecipient
                    {
                        Name = recpNameList[i].Trim(), 
                        CompanyName = recpCompNameList[i],
                        AddressType = addressType,
                        DisplayAddr = displayAddr,
                        CanonicalAddr = canonicalAddr,
                        IsRRSOn = recpIsRRSOnList[i],
                        IsRRFOn = recpIsRRFOnList[i], 
                        NotifyList = notifyList
                    });
                }
            }

            if (useDefaultCP)
            {
                //-- Select default cover page here for the user
                string docID = Retrieval.GetConfigValue(userID, "USER.DEFAULT.COVER.PAGE", this._ConnStr);

                if (!string.IsNullOrEmpty(docID))
                {
                    IDocRetrieval docMgr = ProviderBL.CreateDocRetrProvider(this._ConnStr);
                    Document defCP = docMgr.GetDocByID(Convert.ToInt64(docID));

                    if (defCP != null)
                    {
                        // documentList is still empty here, so the cover page lands first with
                        // Sequence 1.
                        documentList.Add(new OBDocument
                        {
                            DocType = DocTypes.CoverPage,
                            DocumentID = defCP.DocumentID,
                            FileName = defCP.DocName,
                            IsMerge = true,
                            Sequence = 1
                        });
                    }
                }
            }

            if (docNameList != null)
            {
                for (int i = 0; i < docNameList.Length; i++)
                {
                    // With neither a path nor bytes, the name is treated as a stored document
                    // name. A name with no match is dropped without error.
                    if (string.IsNullOrWhiteSpace(docPathList[i]) && docByteList[i] == null)
                    {
                        IDocRetrieval docMgr = ProviderBL.CreateDocRetrProvider(this._ConnStr);
                        Document tempDoc = docMgr.GetDocByName(docNameList[i].Trim());

                        if (tempDoc != null)
                        {
                            // Sequence is Count + 1 at the moment of adding. With a cover page the
                            // first document gets 2, without one it gets 1, and dropped entries
                            // leave no gap.
                            documentList.Add(new OBDocument
                            {
                                DocType = (DocTypes)Enum.Parse(typeof(DocTypes), tempDoc.DocTypeID.ToString()),
                                DocumentID = tempDoc.DocumentID,
                                FileName = tempDoc.DocName,
                                IsMerge = tempDoc.IsMerge,
                                Sequence = documentList.Count + 1
                            });
                        }
                    }
                    else if (docByteList[i] != null)
                    {
                        // Bytes take priority over a path. The as cast leaves FileBytes null if
                        // the element is not a byte array.
                        documentList.Add(new OBDocument
                        {
                            DocType = DocTypes.Inline,
                            FileName = docNameList[i],
                            IsMerge = docIsMergeList[i],
                            Sequence = documentList.Count + 1,
                            FileBytes = docByteList[i] as byte[]
                        });
                    }
                    else if (File.Exists(docPathList[i].Trim()))
                    {
                        // A path is used only if the file exists, and only its file name is kept
                        // as FileName. A missing file is dropped without error.
                        documentList.Add(new OBDocument
                        {
                            DocType = DocTypes.Inline,
                            FileName = Path.GetFileName(docPathList[i].Trim()),
                            FileBytes = File.ReadAllBytes(docPathList[i].Trim()),
                            IsMerge = docIsMergeList[i],
                            Sequence = documentList.Count + 1
                        });
                    }
                }
            }

            IF.Dir.IUserManager bp = ProviderBP.CreateUserManager(userID, ipAddress);
            return bp.SendGatewayMessage(obMsg, documentList, recpList, trackList);
        }
    }
}
