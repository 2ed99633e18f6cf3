/*
 * Runs the message life cycle: receiving faxes, sending outbound messages, handing render jobs
 * back and forth, recording delivery results and sending notifications. ReceiveMessage stores an
 * incoming fax and its records, then routes it to owners either at once or from the OCR callback.
 * SendMessage checks permissions, creates one transaction per resolved recipient and queues a
 * single render job. The update methods react to render and delivery results by creating the next
 * transmission, retry or sender notification. The instance fields carry the acting user, the
 * current message ID and the inbound route snapshot between these methods, so each entry point
 * sets them before the helpers read them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;

using BRIRONIX.BL;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.UT.Doc;
using BRIRONIX.BL.UT.Enums;
using BRIRONIX.BL.UT.Merge;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BL.UT.Val;
using BRIRONIX.BP;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.Object;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Img.Util;
using BRIRONIX.Log;
using BRIRONIX.Network.IO;
using BRIRONIX.BP.IF.Msg;
using BRIRONIX.Secure;

using log4net;

using BarCode = BRIRONIX.Entity.Msg.BarCode;

namespace BRIRONIX.BP
{
  /// <summary>
  /// Every entry point writes the instance fields before calling the private helpers, and the
  /// helpers read them without parameters. An instance therefore holds the state of the last call
  /// it served, and a later call on the same instance can change what an earlier background OCR
  /// callback sees.
  /// </summary>
  public class MsgManager : IMsgManager
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(Msg.Xporter));

    /// <summary>
    /// Acting user for provider creation, config lookups and ownership grants. ReceiveMessage
    /// replaces it with the configured receiving user.
    /// </summary>
    private long _UserID = 0;
    private User _User = null;
    /// <summary>
    /// Starts as "en-US" and is replaced by the constructor, either from the user's
    /// CULTURE.LANGUAGE setting or from the culture passed in. It is also used to build the token
    /// culture for template merging.
    /// </summary>
    private string _Culture = "en-US";
    private string _IPAddress = string.Empty;
    private string _ErrorInfo = string.Empty;
    private int _ErrorCode = 0;
    /// <summary>
    /// ID of the message currently being built. SendMessage resets it and sets it once the message
    /// is created, and ReceiveMessage sets it too. GetMsgOwnerObj, GetMessageDocObj, DeleteMessage
    /// and SendApprovalRequest read it, so it must be set before they run.
    /// </summary>
    private long _MessageID = 0;
    /// <summary>
    /// Message business provider. Constructors create it, and ReceiveMessage, UpdateWFRendering and
    /// both public UpdateOBResult overloads create it again with the three-argument overload before
    /// they use it.
    /// </summary>
    private IMessageBL _MsgBL = null;
    /// <summary>
    /// Defaults to true and is cleared only by ReceiveMessage. OCRCallback reads it to decide
    /// whether OCR output feeds inbound routing.
    /// </summary>
    private bool _IsOutbound = true;
    /// <summary>
    /// When set, the delegator's ID replaces _UserID for permission checks, ownership of the sent
    /// message, config lookups and purging.
    /// </summary>
    private bool _IsDelegated = false;
    private long _DelegatorID = 0;
    /// <summary>
    /// Snapshot of the inbound records that DoInboundRoute needs. It is filled by ReceiveMessage
    /// before routing runs, either directly or later on the OCR callback thread.
    /// </summary>
    private InboundRoute _IB = null;
    private DbConnectionString _ConnStr = null;

    /// <summary>
    /// Bundles the inbound data that DoInboundRoute needs. That data must outlive ReceiveMessage
    /// when routing is deferred until OCR results arrive.
    /// </summary>
    private class InboundRoute
    {
      private long prevMsgID = 0;
      public long PrevMsgID
      {
        get { return prevMsgID; }
        set { prevMsgID = value; }
      }

      private Transact xsact = new Transact();
      public Transact Xsact
      {
        get { return xsact; }
        set { xsact = value; }
      }

      private List<BarCode> bcList = new List<BarCode>();
      public List<BarCode> BCList
      {
        get { return bcList; }
        set { bcList = value; }
      }

      private List<long> intUserList = new List<long>();
      public List<long> IntUserList
      {
        get { return intUserList; }
        set { intUserList = value; }
      }

      private Transmit xmit = new Transmit();
      public Transmit Xmit
      {
        get { return xmit; }
        set { xmit = value; }
      }

      /// <summary>
      /// Holds the time of creation until ReceiveMessage overwrites it with the job's receive date.
      /// </summary>
      private DateTime dateIn = DateTime.UtcNow;
      public DateTime DateIn
      {
        get { return dateIn; }
        set { dateIn = value; }
      }

      private byte[] fileBytes;
      public byte[] FileBytes
      {
        get { return fileBytes; }
        set { fileBytes = value; }
      }
    }

    /// <summary>
    /// Looks up the user's CULTURE.LANGUAGE setting first, because the message provider is created
    /// with that culture.
    /// </summary>
    public MsgManager(long userID, User user, string ipAddress, DbConnectionString connStr)
    {
      _User = user;
      _UserID = userID;
      _ConnStr = connStr;
      _Culture = Retrieval.GetConfigValue(userID, "CULTURE.LANGUAGE", _ConnStr);
      _IPAddress = ipAddress;
      _MsgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _Culture, _ConnStr);
    }

    /// <summary>
    /// Takes the culture from the caller and skips the config lookup. It otherwise matches the
    /// first constructor.
    /// </summary>
    public MsgManager(long userID, User user, string culture, string ipAddress, DbConnectionString connStr)
    {
      _User = user;
      _ConnStr = connStr;
      _UserID = userID;
      _Culture = culture;
      _IPAddress = ipAddress;
      _MsgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _Culture, _ConnStr);
    }

    /// <summary>
    /// Leaves the user unset, the culture at "en-US" and _MsgBL null. The methods that build their
    /// own provider do not depend on _MsgBL: ReceiveMessage, UpdateWFRendering, the public
    /// UpdateOBResult overloads and the queue getters.
    /// </summary>
    public MsgManager(string ipAddress, DbConnectionString connStr)
    {
      _IPAddress = ipAddress;
      _ConnStr = connStr;
    }

    #region INBOUND

    /// <summary>
    /// Stores one received fax. The steps run in order: message, barcode rows, transaction with a
    /// new document ID, TIFF upload, render record, transmit record, owners for the listed internal
    /// users, then optional OCR. Each record needs the ID produced by the step before it. Routing
    /// to further owners runs at the end only when OCR was not started. Otherwise OCRCallback runs
    /// it with the OCR text.
    /// </summary>
    public void ReceiveMessage(FaxJobIn job, byte[] fileBytes, string serverIP, string agentID, int addrTypeID, long prevMsgID, List<long> intUserList)
    {
      log.Debug("[ReceiveMessage]Begin");
      _IsOutbound = false;

      // Fallback receiving user, used when FAX.RECV.UNASSIGNED.USER is missing or does not parse
      // as a number.
      _UserID = 2006;
      long unassignedUserID;
      if (long.TryParse(Retrieval.GetConfigValue(0, "FAX.RECV.UNASSIGNED.USER", _ConnStr), out unassignedUserID))
      {
        _UserID = unassignedUserID;
      }

      Transact xsact = null;
      Transmit xmit = null;
      bool hasOCR = false;
      // Barcodes are parsed before the try block, so an XML or format error leaves the method as
      // thrown. It is neither logged nor wrapped, and no records have been created yet.
      List<BarCode> bcList = this.GetBarCodeListObj(job.BarcodeCount, job.BarcodeXML);

      // The provider is created only after _UserID is settled, so every inbound record is created
      // as the receiving user.
      _MsgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _ConnStr);
      try
      {
        log.DebugFormat("ReceiveMsgProgress: CalledNo[{0}] - CallingNo[{1}] - CSID[{2}] - RoutingInfo[{3}]", job.CalledNumber, job.CallingNumber, job.RemoteId, job.RoutingInfo);

        Message msg = this.GetIBMessageObj(job);
        // CreateInbound returns the stored message with its new ID. That ID is copied into
        // _MessageID because owner objects built later read it from there.
        msg = _MsgBL.CreateInbound(msg);
        _MessageID = msg.MessageID;
        log.DebugFormat("ReceiveMsgProgress: MessageID: {0}", msg.MessageID);

        // Each parsed barcode is stamped with the new message ID before its row is written. An
        // empty list writes nothing.
        if (bcList.Count > 0)
        {
          foreach (BarCode bc in bcList)
          {
            bc.MessageID = _MessageID;
            _MsgBL.CreateBarCode(bc);
          }
        }

        log.DebugFormat("ReceiveMsgProgress: Barcode record progress [{0}]", bcList.Count);

        // Gives the transaction a new document ID and keeps prevMsgID in its AdditionalInfo. The
        // document ID also names the stored image: ID 5012 becomes "5012.tif".
        xsact = this.GetIBXsactObj(msg.MessageID, job, prevMsgID, addrTypeID);
        _MsgBL.CreateIBXsact(xsact);

        log.DebugFormat("ReceiveMsgProgress: Create Xsact Progress: XsactID[{0}]", xsact.TransactID);

        Storage storage = this.GetIBStorageObj(string.Format("{0}.tif", xsact.DocumentID.ToString()), msg.StorageID);

        // Starts with the received byte count and the page count reported by the fax job. After a
        // successful upload the size becomes the one measured on the stored file.
        int fileSize = fileBytes.Length;
        int pgCount = job.PagesReceived;
        int storageID = 0;
        string pgPath = string.Empty;
        log.DebugFormat("[IBStorageInfo: FullPath={0}; Size={1}; Pages={2}]", storage.FilePathWithDocStore, fileSize, pgCount);
        // Without storage the render record gets an empty path and storage ID 0. Upload or read
        // failures are logged rather than thrown, so reception still goes on to create the render
        // and transmit records.
        if (storage != null)
        {
          pgPath = storage.FilePathWithDocStore;
          storageID = storage.DocStorage.StorageID;
          try
          {
            DocHelper.UploadDoc(storage.ExtendedFilePathWithDocStore, fileBytes);
            ImageMetaInfo imageInfo = DocHelper.GetImageInfo(storage.ExtendedFilePathWithDocStore);
            log.DebugFormat("[IMI]Name:{0}; Size:{1}; Path:{2}; PageCount:{3}", imageInfo.FileName, imageInfo.FileSize, imageInfo.FullPath, imageInfo.PageCount);

            if (imageInfo != null)
            {
              fileSize = imageInfo.FileSize;
            }
            else
            {
              LoggerManager.LogError(_ConnStr, new System.Exception(string.Format("Inbound file not found after upload![{0}]", msg.MessageID.ToString())), ErrorGroup.Message, ErrorLevel.High);
            }
          }
          catch (System.Exception fe)
          {
            LoggerManager.LogError(_ConnStr, new System.Exception(string.Format("Inbound file not found![{0}] {1}", msg.MessageID.ToString(), fe.Message)), ErrorGroup.Message, ErrorLevel.High);
          }
        }
        else
        {
          LoggerManager.LogError(_ConnStr, new System.Exception(string.Format("Inbound storage not found![{0}]", msg.StorageID.ToString())), ErrorGroup.Message, ErrorLevel.High);
        }

        //RENDERING CREATE
        IRenderBL renderBL = ProviderBL.CreateRenderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
        // The render record is keyed by the transaction's document ID, which ties the stored image
        // to this reception.
        Entity.Msg.Render render = GetIBRenderObj(xsact.DocumentID, fileSize, pgCount, pgPath, storageID);
        renderBL.CreateIB(render);

        // Must follow CreateIBXsact, because the transmit record needs the TransactID assigned
        // there.
        xmit = this.GetIBXmitObj(xsact, job, serverIP, agentID);
        _MsgBL.CreateIBXmit(xmit);
        
        User destUser = Retrieval.GetUserByID(_UserID, _ConnStr);

        // The snapshot is taken before OCR is started, so the deferred callback routes with the
        // same transaction, barcodes, listed users and receive date.
        _IB = new InboundRoute
        {
          PrevMsgID = prevMsgID,
          Xsact = xsact,
          BCList = bcList,
          IntUserList = intUserList,
          Xmit = xmit,
          DateIn = job.DateIn
        };
        
        // Each listed internal user gets an inbox owner row. A user whose blocklist matches the
        // calling number is filed in folder 1012 instead and gets no shadow record. Each shadow
        // carries NotifyType "N" and that user's ID.
        if (intUserList.Count > 0)
        {
          Transact destInfo = xsact;
          destInfo.AdditionalInfo["NotifyType"] = "N";

          foreach (long intUserID in intUserList)
          {
            Owner owner = this.GetMsgOwnerObj(intUserID, 1, (int)MsgFolders.Inbox, _UserID);
            if (MsgHelper.IsBlackListed(intUserID, job.CallingNumber, _ConnStr, (int)MsgType.Inbound))
            {
              owner.FolderID = 1012;
            }
            _MsgBL.CreateOwner(owner);
            destInfo.NotifyUserID = intUserID;
            if (owner.FolderID != 1012)
            {
              _MsgBL.CreateIBShadow(destInfo);
            }
          }
        }
        // OCR permission is read from the receiving user's domain. A true result means OCR is
        // already running in the background and routing has been handed to OCRCallback.
        hasOCR = this.DelegateOCRMsg(destUser.DomainID, xsact.DocumentID, 0, string.Empty, fileBytes);
      }
      catch (GARTEVIOException fe)
      {
        LoggerManager.LogError(_ConnStr, fe, ErrorGroup.Message, ErrorLevel.High);
        throw fe;
      }
      catch (System.Exception e)
      {
        LoggerManager.LogError(_ConnStr, e, ErrorGroup.Message, ErrorLevel.High);
        throw new GARTEVIOException(ErrorCodeRef.MsgRecv, "Failed to receive message!", e);
      }

      // Routes synchronously with an empty OCR result when OCR was not started. Routing errors are
      // logged inside DoInboundRoute and do not reach the caller.
      if (!hasOCR)
      {
        this.DoInboundRoute(new NameValueCollection());
      }
      log.Debug("[ReceiveMessage]End");
    }

    /// <summary>
    /// Grants one routed user ownership of the inbound message. A user already in intUserList is
    /// skipped, since ReceiveMessage gave them ownership. With intUserList {11, 12} and destID 12
    /// nothing happens. A partial reception (xmitStatus 1) is refused when the user's
    /// FAX.RECV.ALLOW.PARTIAL is "0". A refusal writes a MsgReceptionError action trail and no
    /// owner. Otherwise the owner, blocklist and shadow handling match the listed users in
    /// ReceiveMessage.
    /// </summary>
    private void CreateMsgOwnership(Transact xsact, List<long> intUserList, long destID, int xmitStatus)
    {
      log.DebugFormat("[CreateMsgOwnership]Begin");
      bool grantOwnership = true;
      if (intUserList.Count > 0)
      {
        foreach (long intUserID in intUserList)
        {
          if (destID == intUserID) { grantOwnership = false; break; }
        }
      }

      if (grantOwnership)
      {
        bool allow = true;
        //if incomplete transmission
        if (xmitStatus == 1 && Retrieval.GetConfigValue(destID, "FAX.RECV.ALLOW.PARTIAL", _ConnStr).Trim().Equals("0"))
        {
          allow = false;
        }

        if (allow)
        {
          Transact destInfo = xsact;
          destInfo.AdditionalInfo["NotifyType"] = "N";

          Owner owner = this.GetMsgOwnerObj(destID, 1, (int)MsgFolders.Inbox, _UserID);
          // DisplayAddr holds the calling number, set by GetIBXsactObj, so the blocklist is
          // checked against the sender's number.
          if (MsgHelper.IsBlackListed(destID, xsact.DisplayAddr, _ConnStr, (int)MsgType.Inbound))
          {
            owner.FolderID = 1012;
          }
          _MsgBL.CreateOwner(owner);
          destInfo.NotifyUserID = destID;
          if (owner.FolderID != 1012)
          {
            _MsgBL.CreateIBShadow(destInfo);
          }
        }
        else
        {
          LoggerManager.LogActionTrail(_ConnStr, (int)ActionTrailSetting.ActionIDList.MsgReceptionError, destID, string.Empty, _MessageID.ToString(), _IPAddress);
        }
      }
      log.DebugFormat("[CreateMsgOwnership]End");
    }

    /// <summary>
    /// Status and ErrorID are both 0 when InFaxResult equals "OK" ignoring case, and 1 otherwise.
    /// ErrorInfo then keeps the raw result text. A blank agentID becomes 0, while a non-numeric one
    /// makes Convert.ToInt32 throw. The connect time fills both call and transmit duration.
    /// </summary>
    private Transmit GetIBXmitObj(Transact xsact, FaxJobIn job, string serverIP, string agentID)
    {
      return new Transmit
      {
        TransactID = xsact.TransactID,
        CalledNumber = job.CalledNumber,
        CallingNumber = job.CallingNumber,
        PageCountInit = job.PagesReceived,
        PortNo = job.Channel,
        ServerIP = serverIP,
        AgentID = string.IsNullOrWhiteSpace(agentID) ? 0 : Convert.ToInt32(agentID),
        TransmitSpeed = job.ConnectSpeed,
        CallDuration = job.ConnectTime,
        TransmitDuration = job.ConnectTime,
        RemoteCSID = job.RemoteId,
        RoutingInfo = job.RoutingInfo,
        TransmitStatus = job.InFaxResult.ToUpperInvariant().Equals("OK") ? 0 : 1,
        CompressionMode = job.FaxEncoding,
        ErrorID = job.InFaxResult.ToUpperInvariant().Equals("OK") ? 0 : 1,
        ErrorInfo = job.InFaxResult.ToUpperInvariant().Equals("OK") ? string.Empty : job.InFaxResult,
        CrDate = job.DateIn
      };
    }

    private Entity.Msg.Render GetIBRenderObj(long docID, int fileSize, int pgCount, string fullPath, int storageID)
    {
      return new Entity.Msg.Render
      {
        SourceID = docID,
        OpSizeBytes = fileSize,
        PageCount = pgCount,
        FullPath = fullPath,
        StorageID = storageID
      };
    }

    private Storage GetIBStorageObj(string fileName, int storageID)
    {
      return new Storage(Retrieval.GetDocStore(storageID, _ConnStr), fileName, true);
    }

    /// <summary>
    /// DisplayAddr is the caller's number, and prevMsgID is stored as text under "PrevMsgID". Each
    /// call draws a fresh document ID.
    /// </summary>
    private Transact GetIBXsactObj(long msgID, FaxJobIn job, long prevMsgID, int addrTypeID)
    {
      Transact xsact = new Transact();
      xsact.MessageID = msgID;
      xsact.DisplayAddr = job.CallingNumber;
      xsact.AddressTypeID = addrTypeID;
      xsact.DocumentID = UserHelper.GetDocumentID(_ConnStr);
      xsact.CrDate = job.DateIn;

      xsact.AdditionalInfo = new NameValueCollection();
      xsact.AdditionalInfo["PrevMsgID"] = prevMsgID.ToString();
      return xsact;
    }

    /// <summary>
    /// Returns an empty list without touching the XML when bcCount is zero or less. Otherwise every
    /// "barcode" element at any depth becomes one BarCode, so bcCount decides only whether parsing
    /// happens. A missing "type" attribute or a non-numeric page child throws, and the exception is
    /// rethrown to the caller.
    /// </summary>
    private List<BarCode> GetBarCodeListObj(int bcCount, string xmlString)
    {
      List<BarCode> list = new List<BarCode>();
      if (bcCount > 0)
      {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        // A null resolver keeps LoadXml from fetching external DTDs or entities named in the
        // received XML.
        doc.XmlResolver = null;
        try
        {
          doc.LoadXml(xmlString);
          System.Collections.IEnumerator em = doc.DocumentElement.GetElementsByTagName("barcode").GetEnumerator();
          while (em.MoveNext())
          {
            BarCode barCode = new BarCode();
            System.Xml.XmlNode node = (System.Xml.XmlNode)em.Current;
            barCode.BarCodeType = node.Attributes["type"].Value;

            // A child named "value" (trimmed, any case) gives the barcode text, and any other
            // child is read as the page number. For example, <barcode
            // type="T"><value>A1</value><page>2</page></barcode> gives type T, value A1 and page
            // 2.
            foreach (System.Xml.XmlNode child in node.ChildNodes)
            {
              if (child.Name.Trim().ToUpperInvariant().Equals("VALUE"))
              {
                barCode.BarCodeValue = child.InnerText;
              }
              else
              {
                barCode.AppearInPage = Convert.ToInt32(child.InnerText);
              }
            }
            list.Add(barCode);
          }
        }
        catch (System.Exception e)
        {
          throw e;
        }
      }
      return list;
    }

    /// <summary>
    /// Keeps the remote CSID and calling number in AdditionalInfo next to the receive date and
    /// exchange reference.
    /// </summary>
    private Message GetIBMessageObj(FaxJobIn job)
    {
      Message msg = new Message();
      msg.CrDate = job.DateIn;
      msg.ExchRefCode = job.ReferredID;
      msg.AdditionalInfo = new NameValueCollection();
      msg.AdditionalInfo["RemoteCSID"] = job.RemoteId;
      msg.AdditionalInfo["CallingNumber"] = job.CallingNumber;
      return msg;
    }

    /// <summary>
    /// Assigns owners and sends inbound notifications using the _IB snapshot. It runs either at the
    /// end of ReceiveMessage or from OCRCallback, with the OCR text passed to the router. All
    /// exceptions are logged and swallowed, so neither caller sees routing failures.
    /// </summary>
    private void DoInboundRoute(NameValueCollection ocrResult)
    {
      try
      {
        log.Debug("[InboundRoute]Begin");
        
        // A non-zero PrevMsgID skips routing entirely, and only the notification step below runs.
        if (_IB.PrevMsgID == 0)
        {
          Helper.Router router = new Helper.Router(_UserID, _Culture, _ConnStr);
          List<IBRoute> routeList = router.GetIBRouteList(_IB.Xsact, _IB.BCList, false, _IB.DateIn, ocrResult);

          if (routeList.Count > 0)
          {
            log.DebugFormat("[InboundRoute]Total: {0}", routeList.Count);
            foreach (IBRoute route in routeList)
            {
              // DestExprID is a user ID for internal-user routes and a group ID otherwise. Each
              // active member of a group is given ownership.
              long destID = Convert.ToInt64(route.DestExprID);
              if (route.DestTypeID == (int)AddressType.internaluser)
              {
                this.CreateMsgOwnership(_IB.Xsact, _IB.IntUserList, destID, _IB.Xmit.TransmitStatus);
              }
              else
              {
                //if routed to group
                foreach (UserGroupEntry entry in ProviderBL.CreateUsrRetrProvider(_ConnStr).GetActiveUserListByGroup(destID))
                {
                  this.CreateMsgOwnership(_IB.Xsact, _IB.IntUserList, entry.UserID, _IB.Xmit.TransmitStatus);
                }
              }
            }
          }
          else
          {
            // With no matching route, the message goes to the configured unassigned user only if
            // no internal users were listed. Here the value is converted without a fallback, so a
            // non-numeric setting throws and is logged by the catch below.
            if (_IB.IntUserList.Count == 0)
            {
              long destID = Convert.ToInt64(Retrieval.GetConfigValue(0, "FAX.RECV.UNASSIGNED.USER", _ConnStr));
              this.CreateMsgOwnership(_IB.Xsact, _IB.IntUserList, destID, _IB.Xmit.TransmitStatus);
            }
          }
        }

        log.DebugFormat("[InboundRoute]Create IBNotify Begin");

        IMsgRetrieval retrBL = ProviderBL.CreateMsgRetrProvider(_ConnStr);

        log.Debug("[InboundRoute]GetIBNotifyList Begin");
        // Notify entries are fetched for this transaction and its transmit status.
        List<Transact> notifyXsact = retrBL.GetIBNotifyList(_IB.Xsact.TransactID, _IB.Xmit.TransmitStatus);
        log.Debug("[InboundRoute]GetIBNotifyList Begin");

        if (notifyXsact.Count > 0)
        {
          // Each notify entry is given the inbound TransactID and a sequence from 1 upward before
          // CreateNotification. For three entries the sequences are 1, 2 and 3.
          int seq = 1;
          foreach (Transact item in notifyXsact)
          {
            item.TransactID = _IB.Xsact.TransactID;
            item.Seq = seq;
            this.CreateNotification(item);
            seq++;
          }
        }
        log.DebugFormat("[InboundRoute]Create IBNotify End");
      }
      catch (GARTEVIOException fe)
      {
        LoggerManager.LogError(_ConnStr, fe, ErrorGroup.Message, ErrorLevel.High);
      }
      catch (System.Exception e)
      {
        LoggerManager.LogError(_ConnStr, e, ErrorGroup.Message, ErrorLevel.High);
      }
      log.Debug("[InboundRoute]End");
    }
    #endregion

    #region OUTBOUND
    /// <summary>
    /// Creates one outbound message and returns its ID and number. In order it validates the lists
    /// and permission, sets the status, creates the message, track rows and documents, then expands
    /// recipients into transactions. It then queues one render job, files approvals and records
    /// delegation. On any failure the partly created message is purged before the exception leaves.
    /// </summary>
    internal OBMsgCreated SendMessage(
      bool isDelegated
      , long delegatorID
      , OBMessage ob
      , List<OBDocument> obDocList
      , List<OBRecipient> recpList
      , List<TrackRec> trackList
      , SendType sendType
      , SendFromType sendFrmType
      , bool byPassRender
      , int delgProfileID)
    {

      OBMsgCreated retVal = null;
      try
      {
        // Reset so that a failure before CreateOutbound makes DeleteMessage look up message 0, not
        // a message left over from an earlier call on this instance.
        _MessageID = 0;
        log.DebugFormat("[SendMsg]UserID:{0}; IsDelegated:{1}; SendType: {2}; SendFrmType: {3}", _UserID, isDelegated ? delegatorID : 0, sendType, sendFrmType);
        if (recpList.Count == 0)
        {
          throw new GARTEVIOException(ErrorCodeRef.MsgNoRecp, "No recipient(s) added!");
        }

        if (obDocList.Count == 0)
        {
          throw new GARTEVIOException(ErrorCodeRef.MsgNoDoc, "No document(s) added!");
        }

        _IsDelegated = isDelegated;
        _DelegatorID = delegatorID;

        // Permission is evaluated for the delegator when delegated, and for the acting user
        // otherwise.
        SendPermission sendPerm = new SendPermission(_IsDelegated ? this._DelegatorID : this._UserID, sendType, _ConnStr);

        if (!sendPerm.On)
        {
          throw new GARTEVIOException(ErrorCodeRef.UserPermSend, "User has no permission to send!");
        }

        // With UseDefaultNotify the permission values apply as they are. Otherwise the sender's
        // choice counts only where the permission is on, and an off permission always gives false.
        // For example, MSS on with NotifySendSuccess false gives mss false. A batch notice turns
        // off both the success and the failure notices.
        bool mss = ob.UseDefaultNotify ? sendPerm.MSS : sendPerm.MSS ? ob.NotifySendSuccess : sendPerm.MSS;
        bool msf = ob.UseDefaultNotify ? sendPerm.MSF : sendPerm.MSF ? ob.NotifySendFailed : sendPerm.MSF;
        bool msb = ob.UseDefaultNotify ? sendPerm.MSB : sendPerm.MSB ? ob.NotifySendBatch : sendPerm.MSB;
        if (msb)
        {
          mss = false;
          msf = false;
        }

        Message msg = this.GetOBMessageObj(ob, sendType);

        // The schedule text is parsed with the user's culture. A non-blank value is then treated
        // as local time in CULTURE.TIME.ZONE and converted to UTC. An unknown zone ID makes
        // FindSystemTimeZoneById throw.
        msg.ScheduleDate = DataManipulate.ConvertDate(ob.ScheduleDate, UserHelper.GetUserCulture(_UserID, _ConnStr));
        if (!string.IsNullOrWhiteSpace(ob.ScheduleDate))
        {
          msg.ScheduleDate = TimeZoneInfo.ConvertTimeToUtc(msg.ScheduleDate, TimeZoneInfo.FindSystemTimeZoneById(Retrieval.GetConfigValue(_UserID, "CULTURE.TIME.ZONE", _ConnStr)));
        }

        // First match wins: hold-for-preview gives 19, then approval, then a schedule date gives
        // 6, else 3. A held message that is also scheduled gets 19. The value is passed to
        // CreateOutbound and later set as the status of every transaction.
        int overallStatus = 3;
        if (ob.HoldPreview)
        {
          overallStatus = 19;
        }
        else if(sendPerm.Approval)
        {
          overallStatus = (int)MessageStatus.APPROVALREQUIRED;
        }
        else if(!string.IsNullOrWhiteSpace(ob.ScheduleDate))
        {
          overallStatus = 6;
        }
        
        msg.AdditionalInfo = new NameValueCollection();
        msg.AdditionalInfo.Add("OverallStatus", overallStatus.ToString());

        msg = _MsgBL.CreateOutbound(msg);
        _MessageID = msg.MessageID;

        // Track rows are stamped with the acting user (the delegator when delegated) and the new
        // message ID.
        foreach (TrackRec track in trackList)
        {
          track.UserID = _IsDelegated ? _DelegatorID : _UserID;
          track.MessageID = msg.MessageID;
          _MsgBL.CreateTrackRec(track);
        }

        //XSACT LIST
        List<MessageDoc> msgDocList = new List<MessageDoc>();
        List<RenderDoc> renderDocList = new List<RenderDoc>();
        int withMergeDoc = 0;
        bool hasPageCountToken = false;
        // Each document gets a message-doc row, and ad hoc attachments are uploaded to their input
        // path. Merge documents set WithMergeDoc and are counted in order. Their render Properties
        // read "ordinal||ext||token flag": documents [plain, merge .docx, merge .pdf with token]
        // give "" then "1||.docx||0" then "2||.pdf||1". The input path is encrypted with the
        // message ID as key, and AdditionalProperties is "1" only when the first page is to be
        // removed.
        foreach (OBDocument obDoc in obDocList)
        {
          MessageDoc msgDoc = this.GetMessageDocObj(obDoc, ob.SourceMessageID);
          _MsgBL.CreateMsgDoc(msgDoc);

          if (msgDoc.IsAdHocAttach) { DocHelper.UploadDoc(msgDoc.InputPath, msgDoc.FileBytes);
          }

          if (msgDoc.IsMerge) {
            withMergeDoc++; 
            msg.WithMergeDoc = true;

            if (msgDoc.HasPageCountToken)
            {
              hasPageCountToken = true;
            }
          }

          msgDocList.Add(msgDoc);
          renderDocList.Add(new RenderDoc { Seq = msgDoc.Seq, Path = InfoSecure.GARTEVIOEncrypt(msgDoc.InputPath, msg.MessageID.ToString()), Properties = obDoc.IsMerge ? string.Format("{0}||{1}||{2}", withMergeDoc.ToString(), msgDoc.FileExt, Convert.ToInt32(msgDoc.HasPageCountToken).ToString()) : string.Empty, AdditionalProperties = obDoc.Remove1stPage ? Convert.ToInt32(obDoc.Remove1stPage).ToString() : string.Empty });
        }
        
        // Shared by reference across all recipients: CreateOBXsact draws a new document ID only
        // when useSameDocID is true, and otherwise reuses the last one.
        long documentID = 0;
        List<RenderRecp> renderRecpList = new List<RenderRecp>();
        IABRetrieval abRetr = ProviderBL.CreateABRetrProvider(_ConnStr);

        for (int i = 0; i < recpList.Count; i++)
        {
          // Without merge documents only recipient 0 draws an ID, so later recipients share it.
          // With merge documents every transaction draws its own, since each gets its own merged
          // cover. For three individual recipients without merges, all three carry the first ID.
          bool useSameDocID = (i == 0 && !msg.WithMergeDoc) || msg.WithMergeDoc;
          Transact xsact = null;
          //IND
          if (recpList[i].ContactTypeID == (int)ContactType.Individual)
          {
            xsact = GetOBTransactObj(recpList[i]);
            this.CreateOBXsact(xsact, overallStatus, msg, sendPerm, ref documentID, ref renderRecpList, recpList[i].NotifyList, useSameDocID, mss, msf, msb, msgDocList);
          }
          else
          {
            //Sent to user group
            if (recpList[i].AddressType == (int)AddressType.internaluser)
            {
              // An internal-user group is expanded into its active members. The canonical address
              // becomes the member's user ID, and the display becomes "name[group]", for example
              // display X in group Y shows "X[Y]". The company name comes from that member's
              // COMPANY.NAME setting, while the notify list stays the group recipient's.
              List<UserGroupEntry> userList = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetActiveUserListByGroup(Convert.ToInt64(recpList[i].CanonicalAddr));
              string addrGroup = recpList[i].DisplayAddr;
              foreach (UserGroupEntry entry in userList)
              {
                OBRecipient recp = recpList[i];
                recp.CanonicalAddr = entry.UserID.ToString();
                recp.DisplayAddr = string.Format("{0}[{1}]", entry.DisplayName, addrGroup);
                recp.Name = entry.DisplayName;
                recp.CompanyName = Retrieval.GetConfigValue(entry.UserID, "COMPANY.NAME", _ConnStr);
                xsact = GetOBTransactObj(recp);
                this.CreateOBXsact(xsact, overallStatus, msg, sendPerm, ref documentID, ref renderRecpList, recpList[i].NotifyList, useSameDocID, mss, msf, msb, msgDocList);
              }
            }
            else
            {
              //NAB or QUERY (CONTACT GROUP)
              List<ContactAddress> addrList = Retrieval.GetMsgAddrListByContactGrp(recpList[i].ContactID, _ConnStr);
              long contactID = 0;
              Contact cont = null;
              for (int x = 0; x < addrList.Count; x++)
              {
                ContactAddress addr = addrList[x];

                //if not the 1st entry, force new docID
                if (x > 0) { useSameDocID = msg.WithMergeDoc; }

                if (addr.ContactID != contactID)
                {
                  cont = abRetr.GetContactByID(addr.ContactID);
                  contactID = addr.ContactID;
                }

                OBRecipient recp = new OBRecipient
                {
                  AddressID = addr.AddressID,
                  AddressType = addr.AddressTypeID,
                  CanonicalAddr = addr.CanonicalAddress,
                  DisplayAddr = addr.DisplayAddress,
                  Name = addr.DisplayName,
                  CompanyName = addr.CompanyName,
                  IsRRSOn = cont.IsRRSOn,
                  IsRRFOn = cont.IsRRFOn
                };

                // A blank notify address gives an empty list. Otherwise the text is parsed into
                // notify addresses.
                List<OBNotify> notifyList = string.IsNullOrWhiteSpace(addr.NotifyAddress.Trim()) ? new List<OBNotify>() : DataManipulate.GetNotifyAddrList(addr.NotifyAddress.Trim());
                xsact = GetOBTransactObj(recp);
                this.CreateOBXsact(xsact, overallStatus, msg, sendPerm, ref documentID, ref renderRecpList, notifyList, useSameDocID, mss, msf, msb, msgDocList);
              }
            }
          }
        }

        // One render job covers the whole message. Its recipient list pairs every created
        // transaction with its document ID, and index 0 marks it as the message job.
        this.CreateMsgRenderJob(msg.MessageID, renderDocList, renderRecpList, msg.WithMergeDoc, hasPageCountToken, byPassRender, 0, false);
        
        #region SEND APPROVAL REQUEST
        // Each entry in the approval list is a user ID. A user of type 2 is expanded into its
        // active group members, and each assignee gets one approval record from the acting user
        // for this message.
        if (sendPerm.Approval)
        {
          IApprovalBL apprvlBL = ProviderBL.CreateApprovalProvider(_UserID, _IPAddress, _Culture, _ConnStr);
          foreach (string userStr in sendPerm.ApprovalList)
          {
            long userID = Convert.ToInt64(userStr);
          
            User intUser = Retrieval.GetUserByID(userID, _ConnStr);
            if (intUser.UserType == 2)
            {
              List<UserGroupEntry> list = ProviderBL.CreateUsrRetrProvider(_ConnStr).GetActiveUserListByGroup(userID);
              foreach (UserGroupEntry entry in list)
              {
                Approval approval = new Approval
                {
                  FromUserID = _IsDelegated ? _DelegatorID : _UserID,
                  AssignToUserID = entry.UserID,
                  MessageID = msg.MessageID,
                  Desc = ob.ApprovalDesc
                };
                apprvlBL.Create(approval);
              }
            }
            else
            {

              Approval approval = new Approval
              {
                FromUserID = _IsDelegated ? _DelegatorID : _UserID,
                AssignToUserID = userID,
                MessageID = msg.MessageID,
                Desc = ob.ApprovalDesc
              };
              apprvlBL.Create(approval);
            }
          }
        }
        #endregion

        #region DELEGATOR
        // A delegated send is logged twice, as an action trail and as delegation history. Forward
        // and ForwardReceive use the forward action ID, and all other send types use the sent
        // action ID.
        if (_IsDelegated)
        {
          LoggerManager.LogActionTrail(_ConnStr, (sendType == SendType.Forward || sendType == SendType.ForwardReceive) ? (int)ActionTrailSetting.ActionIDList.MsgForwardByDelg : (int)ActionTrailSetting.ActionIDList.MsgSentByDelg, _UserID, _DelegatorID.ToString(), _MessageID.ToString(), _IPAddress);
          MsgAction msgAction = new MsgAction(_UserID, this._DelegatorID, this._IsDelegated, _IPAddress, _Culture, _ConnStr);
          msgAction.CreateDelgHistory(_MessageID, (sendType == SendType.Forward || sendType == SendType.ForwardReceive) ? (int)ActionTrailSetting.ActionIDList.MsgForwardByDelg : (int)ActionTrailSetting.ActionIDList.MsgSentByDelg);
        }
        #endregion

        #region RESPONSE
        retVal = new OBMsgCreated { MessageID = msg.MessageID, MessageNo = msg.MessageNo };
        #endregion

        #region UPDATE SOURCE MSG OWNER (UPDATE OUTBOUND MESSAGE)
        // For forwards of an existing message, the source message's owner row is updated for the
        // Sent view.
        if (ob.SourceMessageID > 0)
        {
          if (sendType == SendType.Forward || sendType == SendType.ForwardReceive)
          {
            MsgAction msgAction = new MsgAction(_UserID, this._DelegatorID, this._IsDelegated, _IPAddress, _Culture, _ConnStr);
            msgAction.UpdateMsgOwner(ob.SourceMessageID, true, (int)ViewType.Sent);
          }
        }
        #endregion
      }
      catch (GARTEVIOException fe)
      {
        this.DeleteMessage();

        LoggerManager.LogError(_ConnStr, fe, ErrorGroup.Message, ErrorLevel.High);
        throw fe;
      }
      catch (System.Exception e)
      {
        this.DeleteMessage();

        LoggerManager.LogError(_ConnStr, e, ErrorGroup.Message, ErrorLevel.High);
        throw new GARTEVIOException(ErrorCodeRef.MsgSend, "Failed to send message!", e);
      }
      return retVal;
    }

    /// <summary>
    /// Purges the message in _MessageID by looking up the acting user's owner row. Nothing is done
    /// when that row is missing. Its own errors are logged and swallowed, so the exception that
    /// triggered the purge is the one that propagates.
    /// </summary>
    private void DeleteMessage()
    {
      try
      {
        Owner owner = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetOwnerByMsgAndUser(_MessageID, _UserID, false);

        if (owner != null)
        {
          ProviderBL.CreatePurgeProvider(_UserID, _IPAddress, _Culture, _ConnStr).ExePurgeByMsg(_IsDelegated ? _DelegatorID : _UserID, owner.UserMsgID, _MessageID, false, false);
        }
      }
      catch (GARTEVIOException e)
      {
        LoggerManager.LogError(_ConnStr, e, ErrorGroup.Message, ErrorLevel.High);
      }
      catch (System.Exception e)
      {
        LoggerManager.LogError(_ConnStr, e, ErrorGroup.Message, ErrorLevel.High);
      }
    }

    /// <summary>
    /// Applies the permission and blocklist checks to one recipient transaction and assigns its
    /// document ID. It then stores the transaction, adds a render recipient, writes shadow records
    /// for the notify addresses and merges each merge document for this recipient. documentID and
    /// renderRecpList are passed by ref so the caller sees the shared ID and the growing list.
    /// </summary>
    private void CreateOBXsact
    (
      Transact xsactObj
      , int xsactStatus
      , Message msg
      , SendPermission sendPerm
      , ref long documentID
      , ref List<RenderRecp> renderRecpList
      , List<OBNotify> notifyList
      , bool useSameDocID
      , bool mss
      , bool msf
      , bool msb
      , List<MessageDoc> msgDocList
    )
    {
      xsactObj.MessageID = msg.MessageID;
      xsactObj.Status = xsactStatus;

      // The numeric address type is parsed into the enum. A number with no named member matches no
      // case below, so the status stays as passed in.
      AddressType addrType = (AddressType)Enum.Parse(typeof(AddressType), xsactObj.AddressTypeID.ToString());
      switch (addrType)
      {
        case AddressType.email:
          if (!sendPerm.Email) { xsactObj.Status = 20; }
          break;
        case AddressType.fax:
        case AddressType.faxraw:
          // Raw fax keeps the trimmed canonical address, and normal fax uses the parser's cleansed
          // number. With international fax off, a number whose parsed country code differs from
          // the configured code, or whose cleansed form does not start with it, gets status 20;
          // blank values are ignored. With code "65", "6512345678" passes and "4420..." gets 20.
          string cleansedAddr = xsactObj.CanonicalAddr.Trim();
          if (addrType == AddressType.fax)
          {
            TelcoParser parser = new TelcoParser(xsactObj.CanonicalAddr.Trim());
            cleansedAddr = parser.CleansedAddr.Trim();
            if (sendPerm.Fax)
            {
              //Intl fax not allowed
              if (!sendPerm.FaxIntl)
              {
                string countryCode = Retrieval.GetConfigValue(_IsDelegated ? this._DelegatorID : _UserID, "TELCO.DIAL.RULES.COUNTRY.CODE", _ConnStr);
                if ((!parser.CountryCode.Trim().Equals(countryCode) && !string.IsNullOrWhiteSpace(parser.CountryCode.Trim())) || (!parser.CleansedAddr.Trim().StartsWith(countryCode) && !string.IsNullOrWhiteSpace(parser.CleansedAddr.Trim())))
                {
                  xsactObj.Status = 20;
                }
              }
            }
            else
            {
              xsactObj.Status = 20;
            }
          }
          else if (!sendPerm.RawFax && addrType == AddressType.faxraw)
          {
            xsactObj.Status = 20;
          }

          // The blocklist is checked only for numbers not already refused, and a match sets status
          // 28.
          if (xsactObj.Status != 20)
          {
            if (MsgHelper.IsBlackListed(_IsDelegated ? this._DelegatorID : _UserID, cleansedAddr, _ConnStr, (int)MsgType.Outbound))
            {
              xsactObj.Status = 28;
            }
          }
          break;
        case AddressType.http:
          if (!sendPerm.Http) { xsactObj.Status = 20; }
          break;
        case AddressType.ftp:
          if (!sendPerm.Ftp) { xsactObj.Status = 20; }
          break;
        case AddressType.file:
          if (!sendPerm.File) { xsactObj.Status = 20; }
          break;
        case AddressType.printer:
          if (!sendPerm.Printer) { xsactObj.Status = 20; }
          break;
      }

      if (useSameDocID)
      {
        documentID = UserHelper.GetDocumentID(_ConnStr);
      }

      xsactObj.DocumentID = documentID;
      //GET TRANSACT ID
      xsactObj = _MsgBL.CreateOBXsact(xsactObj);
      // The render recipient uses the transaction ID and the document ID. The document ID also
      // serves as the render output file name in CreateMsgRenderJob.
      renderRecpList.Add(new RenderRecp(xsactObj.TransactID.ToString(), documentID.ToString()));

      //CREATE SHADOW
      xsactObj.AdditionalInfo["MSF"] = Convert.ToInt32(msf).ToString();
      xsactObj.AdditionalInfo["MSS"] = Convert.ToInt32(mss).ToString();
      xsactObj.AdditionalInfo["MSB"] = Convert.ToInt32(msb).ToString();
      int recpAddrTypeID = xsactObj.AddressTypeID;
      string recpDisplayAddr = xsactObj.DisplayAddr;
      string recpCanonicalAddr = xsactObj.CanonicalAddr;
      Transact shadow = xsactObj;

      // One shadow per notify address. Without notify addresses a single shadow with address type
      // 0 and empty addresses is still written.
      if (notifyList.Count > 0)
      {
        foreach (OBNotify notify in notifyList)
        {
          shadow.AddressTypeID = notify.AddressTypeID;
          shadow.DisplayAddr = notify.DisplayAddress;
          shadow.CanonicalAddr = notify.CanonicalAddress;
          _MsgBL.CreateOBShadow(shadow);
        }
      }
      else
      {
        shadow.AddressTypeID = 0;
        shadow.DisplayAddr = string.Empty;
        shadow.CanonicalAddr = string.Empty;
        _MsgBL.CreateOBShadow(shadow);
      }
      // The recipient's own address fields, saved above, are written back after the shadow loop.
      // The merge step then sees the recipient's address, not the last notify address.
      xsactObj.AddressTypeID = recpAddrTypeID;
      xsactObj.DisplayAddr = recpDisplayAddr;
      xsactObj.CanonicalAddr = recpCanonicalAddr;

      // The merge type follows the extension: .html or .htm gives HTML, .txt gives PLAINTEXT, .pdf
      // gives PDF, and anything else, such as .rtf, gives DOCX. seq counts merge documents only,
      // matching the ordinal written into the render Properties in SendMessage.
      if (msg.WithMergeDoc)
      {
        Msg.DataParser parser = new Msg.DataParser(_User, xsactObj, false, new string[] { "$$MESSAGE.XSACT_PAGE_COUNT$$" }, _ConnStr);
        int seq = 1;
        foreach (MessageDoc doc in msgDocList)
        {
          if (doc.IsMerge)
          {
            parser.FileMergerType = (doc.FileExt.ToUpperInvariant().Equals(".HTML")||doc.FileExt.ToUpperInvariant().Equals(".HTM")) ? FileMergeType.HTML : doc.FileExt.ToUpperInvariant().Equals(".TXT") ? FileMergeType.PLAINTEXT : doc.FileExt.ToUpperInvariant().Equals(".PDF") ? FileMergeType.PDF : FileMergeType.DOCX;
            DocHelper.MergeCoverPage(parser, doc, seq, xsactObj.TransactID, _ConnStr);
            seq++;
          }
        }
      }
    }

    /// <summary>
    /// With merge documents, Properties reads "flag||$$MESSAGE.XSACT_PAGE_COUNT$$", where the flag
    /// is 1 when any merge document holds the page-count token. The output folder comes from the
    /// doc store named by 102.MESSAGE.OUTBOUND and is encrypted with the message ID. The raw
    /// setting text is kept as SID, and a non-numeric value makes Convert.ToInt32 throw.
    /// </summary>
    private RenderJob CreateRenderJobObj(long msgID, List<RenderDoc> docList, List<RenderRecp> recpList, bool hasMergeDoc, bool hasPageCountToken)
    {
      string properties = string.Empty;
      if (hasMergeDoc)
      {
        properties = string.Format("{0}||{1}", Convert.ToInt32(hasPageCountToken).ToString(), "$$MESSAGE.XSACT_PAGE_COUNT$$");
      }

      string SID = Retrieval.GetConfigValue(_IsDelegated ? _DelegatorID : _UserID, "102.MESSAGE.OUTBOUND", _ConnStr);
      Storage storage = new Storage(Retrieval.GetDocStore(Convert.ToInt32(SID), _ConnStr), string.Empty, true);
      return new RenderJob
      {
        Recipients = recpList,
        InputFiles = docList,
        OutputFile = InfoSecure.GARTEVIOEncrypt(storage.ExtendedFolderPath, msgID.ToString()),
        SID = SID,
        Properties = properties
      };
    }

    /// <summary>
    /// RecvType To maps to the TO action ID, CC to CC, and any other value to BC. The fax dial
    /// string is filled only for fax and raw fax addresses. RRS and RRF are stored as "0" or "1".
    /// </summary>
    private Transact GetOBTransactObj(OBRecipient recp)
    {
      NameValueCollection info = new NameValueCollection();
      info.Add("RRS", Convert.ToInt32(recp.IsRRSOn).ToString());
      info.Add("RRF", Convert.ToInt32(recp.IsRRFOn).ToString());
      return new Transact
      {
        UserID = _IsDelegated ? _DelegatorID : _UserID,
        TransactAsTypeID = recp.RecvType == RecvType.To ? (int)ActionTrailSetting.ActionIDList.AsTypeTO : (recp.RecvType == RecvType.CC ? (int)ActionTrailSetting.ActionIDList.AsTypeCC : (int)ActionTrailSetting.ActionIDList.AsTypeBC),
        RecpName = recp.Name,
        RecpCompName = recp.CompanyName,
        DisplayAddr = recp.DisplayAddr,
        CanonicalAddr = recp.CanonicalAddr,
        IncludeRawDoc = recp.IncludeRawDoc,
        AddressTypeID = recp.AddressType,
        FaxDialString = (recp.AddressType == (int)AddressType.fax || recp.AddressType == (int)AddressType.faxraw) ? recp.CanonicalAddr : string.Empty,
        AdditionalInfo = info
      };
    }

    /// <summary>
    /// Returns true at the first merge document, and false for an empty list or one without merges.
    /// </summary>
    private bool HasMergeDoc(List<OBDocument> docList)
    {
      bool hasMergeDoc = false;

      foreach (OBDocument doc in docList)
      {
        if (doc.IsMerge) { hasMergeDoc = true; break; }
      }
      return hasMergeDoc;
    }

    /// <summary>
    /// Notes longer than 1000 characters go whole into OverflowNote and leave Note empty. A
    /// 1200-character note is stored only as overflow, and a 1000-character one stays in Note. The
    /// source message is kept only for ForwardReceive.
    /// </summary>
    private Message GetOBMessageObj(OBMessage ob, SendType sendType)
    {
      return new Message
      {
        SenderName = ob.SenderName,
        SenderCompName = ob.SenderCompName,
        Subject = ob.Subject,
        Note = ob.Notes.Length > 1000 ? string.Empty : ob.Notes,
        OverflowNote = ob.Notes.Length > 1000 ? ob.Notes : string.Empty,
        Priority = ob.Priority,
        BillingCode = ob.BillingCode,
        UserID = _IsDelegated ? _DelegatorID : _UserID,
        SourceMessageID = sendType == SendType.ForwardReceive ? ob.SourceMessageID : 0
      };
    }

    /// <summary>
    /// Builds the message-doc row for one outbound document. Ad hoc attachments are stored under
    /// the attachment store from 105.MESSAGE.ATTACHMENT and loaded when no bytes came with them:
    /// the whole source file when no pages are deselected, otherwise the source message's TIF
    /// without those pages. Other document types take their path, store, extension and name from
    /// the server document, which stay empty or 0 if it is missing.
    /// </summary>
    private MessageDoc GetMessageDocObj(OBDocument ob, long sourceMsgID)
    {
      long docID = UserHelper.GetDocumentID(_ConnStr);
      string filePath = string.Empty;
      int storageID = 0;
      string fileExt = Path.GetExtension(ob.FileName);
      string fileName = Path.GetFileNameWithoutExtension(ob.FileName);
      // A ".enc" suffix keeps the inner extension, so "report.pdf.enc" gives extension ".pdf.enc"
      // and name "report".
      if (fileExt.ToLowerInvariant().Equals(".enc"))
      {
        fileExt = string.Format("{0}.enc", Path.GetExtension(fileName));
        fileName = Path.GetFileNameWithoutExtension(fileName);
      }

      if (ob.DocType == DocTypes.AdHocAttach)
      {
        storageID = Convert.ToInt32(Retrieval.GetConfigValue(_IsDelegated ? _DelegatorID : _UserID, "105.MESSAGE.ATTACHMENT", _ConnStr));
        if (ob.FileBytes == null)
        {
          if (ob.DeselectedPages.Count == 0)
          {
            DocStore ds = Retrieval.GetDocStore(ob.StorageID, _ConnStr);
            using (FileManager fileMan = new FileManager(ds.LoginName, ds.LoginPwd))
            {
              FileMetaInfo fMetaInfo = new FileMetaInfo(); 
              if (fileMan.GetFileInfo(ob.AttachSourcePath, out fMetaInfo))
              {
                ob.FileBytes = fMetaInfo.FileBytes;
              }
            }
          }
          else
          {
            ob.FileBytes = Helper.MsgBytes.GetMsgFileInBytes(sourceMsgID, _UserID, true, DownloadFileType.TIF, ob.DeselectedPages, true, false, _ConnStr);
          }
        }
      }
      else
      {
        Document doc = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDocByID(ob.DocumentID);
        if (doc != null)
        {
          filePath = doc.UploadPath;
          storageID = doc.StorageID;
          fileExt = doc.DocFileExt;
          fileName = doc.DocumentID.ToString();
        }
      }

      DocStore msgDocStore = null;
      string inputPath = filePath;
      // Formulated documents and ad hoc attachments with a store get a new stored name
      // "<docID><ext>". An ad hoc file is placed in a folder named after _MessageID, and that path
      // also becomes its attach source path, which is why SendMessage sets _MessageID before
      // building documents. For doc 900, ".pdf" and message 77 the file is "900.pdf" in folder
      // "77".
      if (storageID > 0)
      {
        if (ob.DocType == DocTypes.FormulatedDoc || ob.DocType == DocTypes.AdHocAttach)
        {
          msgDocStore = Retrieval.GetDocStore(storageID, _ConnStr);
          Storage storage = new Storage(msgDocStore, string.Format("{0}{1}", docID.ToString(), fileExt), true);
          if (ob.DocType == DocTypes.AdHocAttach)
          {
            storage.IncludeFolder = _MessageID.ToString();
            filePath = storage.FilePathWithDocStore;
          }
          inputPath = storage.FilePath;
        }
      }

      // A formulated document is scanned for the page-count token at its stored path, an ad hoc
      // merge attachment in its bytes, and anything else counts as having none.
      bool hasPageCountToken = ob.DocType == DocTypes.FormulatedDoc ? MsgHelper.CheckPageCountToken(msgDocStore, filePath, _ConnStr) : ob.DocType == DocTypes.AdHocAttach && ob.IsMerge ? MsgHelper.CheckPageCountToken(ob.FileBytes) : false;
      string path = MsgHelper.GetInputPath(_IsDelegated ? this._DelegatorID : _UserID, ob.DocType, inputPath, storageID, _MessageID, false, _ConnStr);

      return new MessageDoc
      {
        MessageID = _MessageID,
        DocumentID = docID,
        FileName = fileName,
        FileExt = fileExt,
        IsAdHocAttach = ob.DocType == DocTypes.AdHocAttach ? true : false,
        IsMerge = ob.IsMerge,
        IsOutbound = true,
        ServerDocID = ob.DocumentID,
        StorageID = storageID,
        Seq = ob.Sequence,
        AttachSourcePath = filePath,
        FileBytes = ob.FileBytes,
        HasPageCountToken = hasPageCountToken,
        InputPath = path
      };
    }

    /// <summary>
    /// With sendAsOne, all recipients go into one message. Otherwise each recipient gets its own
    /// SendMessage call, using its own track list when it has entries and the shared one otherwise.
    /// Each call purges only its own message on failure, so messages already sent stay, and a
    /// failure stops the remaining recipients.
    /// </summary>
    internal void BroadcastMessage(
      bool isDelegated
      , long delegatorID
      , OBMessage msg
      , List<OBDocument> docList
      , List<OBRecipient> recpList
      , List<TrackRec> trackList
      , bool sendAsOne
      , int delgProfileID)
    {
      try
      {
        if (sendAsOne)
        {
          SendMessage(isDelegated, delegatorID, msg, docList, recpList, trackList, SendType.Normal, SendFromType.Web, false, delgProfileID);
        }
        else
        {
          foreach (OBRecipient recp in recpList)
          {
            List<OBRecipient> destList = new List<OBRecipient>();
            destList.Add(recp);
            SendMessage(isDelegated, delegatorID, msg, docList, destList, (recp.TrackRecList.Count > 0) ? recp.TrackRecList : trackList, SendType.Normal, SendFromType.Web, false, delgProfileID);
          }
        }
      }
      catch (GARTEVIOException fe)
      {
        // Only a wrapped send failure (MsgSend) is rethrown as MsgBroadcast. Any other
        // GARTEVIOException ends the loop and is rethrown as it is, so later recipients are not
        // sent.
        if (fe.ErrorCode == ErrorCodeRef.MsgSend)
        {
          throw new GARTEVIOException(ErrorCodeRef.MsgBroadcast, "Failed to send broadcast message(s)!", fe.ExceptionObj);
        }
        throw fe;
      }
      catch (System.Exception e)
      {
        throw new GARTEVIOException(ErrorCodeRef.MsgBroadcast, "Failed to send broadcast message(s)!", e);
      }
    }

    /// <summary>
    /// Reads _MessageID, so it must be called after the message has been created.
    /// </summary>
    private Owner GetMsgOwnerObj(long userID, int grantOwnerType, int folderID, long grantByUserID)
    {
      return new Owner
      {
        UserID = userID,
        MessageID = _MessageID,
        GrantOwnerType = grantOwnerType,
        FolderID = folderID,
        GrantByUserID = grantByUserID
      };
    }

    /// <summary>
    /// Builds a new transmission for an outbound transaction. The creation type and server type
    /// travel in AdditionalInfo.
    /// </summary>
    private Transmit GetOBXmitObj(long xsactID, int startPageNo, int portNo, string boardID, string serverIP, int agentID, string crType, string serverType)
    {
      NameValueCollection info = new NameValueCollection();
      info["CrType"] = crType;
      info["ServerType"] = serverType;

      return new Transmit
      {
        TransactID = xsactID,
        StartPageNo = startPageNo,
        PortNo = portNo,
        BoardID = boardID,
        ServerIP = serverIP,
        AgentID = agentID,
        AdditionalInfo = info
      };
    }

    /// <summary>
    /// Maps a delivery result onto an existing transmission by TransmitID. The called and calling
    /// numbers are sent empty.
    /// </summary>
    private Transmit GetOBXmitObj(JobSent job)
    {
      return new Transmit
      {
        TransmitID = job.TransmitID,
        PageCountSent = job.PagesDelivered,
        TransmitStatus = job.Status,
        TransmitSpeed = job.ConnectSpeed,
        CallDuration = job.ConnectTime,
        TransmitDuration = job.ConnectTime,
        CalledNumber = string.Empty,
        CallingNumber = string.Empty,
        RemoteCSID = job.RemoteID,
        CompressionMode = job.FaxEncoding,
        ErrorID = job.ErrorID,
        ErrorInfo = job.ErrorInfo,
        CompleteDate = job.CompletedDate
      };
    }

    /// <summary>
    /// Fax transactions are routed first, and the router may update the transaction through ref.
    /// Other address types keep no route, so the transmission gets port and agent -1 and empty
    /// board, server and server type. Returns 0 when createXmit is false, and otherwise the ID from
    /// CreateOBXmit, which ContinueTransmission treats as failure when 0.
    /// </summary>
    private long CreateOBTransmission(Transact xsact, string xmitCrType, int startPageNo, bool createXmit)
    {
      long xmitID = 0;
      OBRoute route = null;
      if (xsact.AddressTypeID == (int)AddressType.fax || xsact.AddressTypeID == (int)AddressType.faxraw)
      {
        Helper.Router router = new Helper.Router(xsact.UserID, this._Culture, _ConnStr);
        route = router.DoOBRouting(ref xsact, _MsgBL, 0);
      }
      
      if (createXmit)
      {
        Transmit xmit = GetOBXmitObj(xsact.TransactID, startPageNo, route == null ? -1 : route.PortID, route == null ? string.Empty : route.BoardID, route == null ? string.Empty : route.ServerIP, route == null ? -1 : route.AgentID, xmitCrType, route == null ? string.Empty : route.ServerType.ToString());
        xmitID = _MsgBL.CreateOBXmit(xmit);
      }
      return xmitID;
    }

    /// <summary>
    /// Writes the render job XML into the store from 104.RENDER.XML.FILE.STORAGE, with index
    /// telling jobs of one source apart, and then registers the job. With byPassRender the first
    /// input file is copied straight to the output folder as "&lt;first recipient's output
    /// name&gt;.tif". Its size is recorded, and its frame count too if it is a .tif. Without bypass
    /// the size, frame count and path stay 0 and empty.
    /// </summary>
    private void CreateMsgRenderJob(long msgID, List<RenderDoc> docList, List<RenderRecp> renderRecpList, bool withMergeDoc, bool hasPageCountToken, bool byPassRender, int index, bool isNotify)
    {
      RenderJob job = CreateRenderJobObj(msgID, docList, renderRecpList, withMergeDoc, hasPageCountToken);

      int storageID = Convert.ToInt32(Retrieval.GetConfigValue(_IsDelegated ? this._DelegatorID : _UserID, "104.RENDER.XML.FILE.STORAGE", _ConnStr));
      string xmlFilePath = Helper.MsgHelper.CreateXmlRenderJob(job, storageID, msgID, index, _ConnStr);
      
      RenderDocJob renderMsgJob = new RenderDocJob
      {
        SourceID = msgID,
        SourceTypeID = isNotify ? (int)ActionTrailSetting.ActionIDList.Notify : (int)ActionTrailSetting.ActionIDList.Message,
        XmlJobFilePath = xmlFilePath,
        OutputFileType = "tif",
        StorageID = storageID
      };

      int totalSize = 0;
      int totalFrameCount = 0;
      string finalPath = string.Empty;
      int renSID = 0;
      long rendID = 0;
      if (byPassRender)
      {
        renSID = Convert.ToInt32(job.SID);
        ExtPathParser outputStore = new ExtPathParser(InfoSecure.GARTEVIODecrypt(job.OutputFile, msgID.ToString()));
        // A slash is added only when the folder lacks one: "/out" and "/out/" with name 123 both
        // give "/out/123.tif".
        finalPath = string.Format("{0}{1}{2}.tif", outputStore.FilePath, outputStore.FilePath.EndsWith("/") ? "" : "/", renderRecpList[0].OutputFileName);

        ExtPathParser inputStore = new ExtPathParser(InfoSecure.GARTEVIODecrypt(job.InputFiles[0].Path, msgID.ToString()));
        using (FileManager fileMan = new FileManager(inputStore.LoginName, inputStore.LoginDomain, inputStore.LoginPwd))
        {
          FileMetaInfo fMetaInfo = null;
          if (fileMan.GetFileInfo(inputStore.FilePath, out fMetaInfo))
          {
            totalSize = fMetaInfo.FileSize;
            if (System.IO.Path.GetExtension(inputStore.FilePath).ToLowerInvariant().Equals(".tif"))
            {
              totalFrameCount = ImgConvert.GetFrameCount(fMetaInfo.FileBytes);
            }

            //DROP BYTES
            using (FileManager outputFileMan = new FileManager(outputStore.LoginName, outputStore.LoginDomain, outputStore.LoginPwd))
            {
              if (!outputFileMan.DropFile(finalPath, fMetaInfo.FileBytes))
              {
                throw new System.Exception(outputFileMan.Error);
              }
            }
          }
          else
          {
            throw new System.Exception(fileMan.Error);
          }
        }
      }
      MsgHelper.CreateRenderJob(_IsDelegated ? this._DelegatorID : _UserID, _IPAddress, renderMsgJob, byPassRender, totalSize, totalFrameCount, finalPath, renSID, rendID, _ConnStr);
    }

    /// <summary>
    /// Sends one notification. Non-fax notifications get their merged template components and a
    /// "SEND" transmission from page 1. Fax notifications need template components, then a cover
    /// page and/or the message image to render, and an address unless they go to the user's
    /// profile. Each missing piece closes the notification as failed with its own error text.
    /// </summary>
    private void CreateNotification(Transact notifyXsact)
    {
      List<RawComponent> compList = Retrieval.GetRawComponentList(notifyXsact.TemplateID, notifyXsact.AddressTypeID, _ConnStr);
      if (notifyXsact.AddressTypeID == (int)AddressType.fax || notifyXsact.AddressTypeID == (int)AddressType.faxraw)
      {
        //insert notify xsact
        long notifyID = CreateNotifyXsact(notifyXsact, ref compList);
        if (compList.Count == 0)
        {
          string error = "Fax Error: No template is setup!";
          UpdateFailedFaxNotify(notifyXsact, error, true);
          log.ErrorFormat("[Notification] No delivery template is setup! ({0} - {1})",notifyXsact.TransactID, notifyXsact.AddressTypeID);
          return;
        }

        // These values are already token-merged, because CreateNotifyXsact wrote the merged text
        // back into compList. faxImageFileName must read "True" or "False", and faxUserProfile
        // must be an integer, where any non-zero value means true.
        bool includeImage = Convert.ToBoolean(Helper.Helper.LookupComponent(compList, "faxImageFileName").Data.Trim());
        string subject = Helper.Helper.LookupComponent(compList, "faxSubject").Data.Trim();
        string coverPagePath = Helper.Helper.LookupComponent(compList, "faxCoverPage").Data.Trim();
        string noteBody = Helper.Helper.LookupComponent(compList, "faxNote").Data.Trim();
        string header = Helper.Helper.LookupComponent(compList, "faxHeader").Data.Trim();
        int faxAddrTypeID = Convert.ToInt32(Helper.Helper.LookupComponent(compList, "faxIsRaw").Data.Trim());
        bool send2UserProfile = Convert.ToBoolean(int.Parse(Helper.Helper.LookupComponent(compList, "faxUserProfile").Data.Trim()));
        string faxAddress = Helper.Helper.LookupComponent(compList, "faxRecipient").Data.Trim();

        if (send2UserProfile || !string.IsNullOrWhiteSpace(faxAddress))
        {
          // An explicit address is used as given for raw fax, and parsed into canonical and
          // display forms for normal fax.
          if (!send2UserProfile)
          {
            notifyXsact.AddressTypeID = faxAddrTypeID;
            string displayAddr = faxAddress;
            string canonicalAddr = faxAddress;
            if (faxAddrTypeID == (int)AddressType.fax)
            {
              TelcoParser parser = new TelcoParser(faxAddress);
              canonicalAddr = parser.CanonicalAddr;
              displayAddr = parser.DisplayAddr;
            }
            notifyXsact.CanonicalAddr = canonicalAddr;
            notifyXsact.DisplayAddr = displayAddr;
          }
          
          List<RenderDoc> renderDocList = new List<RenderDoc>();
          bool hasMergeDoc = false;
          bool hasPageCountToken = false;
          bool hasAttachment = false;

          if (!string.IsNullOrWhiteSpace(coverPagePath))
          {
            // The cover page setting holds a document ID. A missing document is logged and
            // skipped, so the notification can still go with the image alone.
            Document coverPage = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDocByID(Convert.ToInt64(coverPagePath));
            if (coverPage == null)
            {
              LoggerManager.LogError(_ConnStr, new System.Exception(string.Format("Cover page does not exist![{0}]", coverPagePath)), ErrorGroup.Notification, ErrorLevel.High);
            }
            else
            {
              hasMergeDoc = true;
              // _User is replaced by the notification's user for the data parser. The field keeps
              // that user for later calls on this instance.
              _User = Retrieval.GetUserByID(notifyXsact.UserID, _ConnStr);
              Msg.DataParser parser = new Msg.DataParser(_User, notifyXsact, true, new string[] { "$$MESSAGE.XSACT_PAGE_COUNT$$" }, _ConnStr);
              NameValueCollection dict = new NameValueCollection();
              dict.Add("$$MESSAGE.SUBJECT$$", subject);
              dict.Add("$$MESSAGE.NOTE$$", noteBody);
              parser.ReplaceTokenList = dict;

              DocStore coverStore = Retrieval.GetDocStore(coverPage.StorageID, _ConnStr);
              Storage coverStorage = new Storage(coverStore, coverPage.UploadPath, false);
              // Both paths use the name "<notifyID>_1<ext>" and differ only in GetInputPath's
              // flag. The merge writes the cover through the first, and the render job reads it
              // through the second.
              string coverPath = MsgHelper.GetInputPath(_UserID, DocTypes.FormulatedDoc, string.Format("{0}_1{1}", notifyID.ToString(), coverPage.DocFileExt), coverPage.StorageID, 0, true, _ConnStr);
              string outputPath = MsgHelper.GetInputPath(_UserID, DocTypes.FormulatedDoc, string.Format("{0}_1{1}", notifyID.ToString(), coverPage.DocFileExt), coverPage.StorageID, 0, false, _ConnStr);

              hasPageCountToken = MsgHelper.CheckPageCountToken(coverStore, coverStorage.FilePath, _ConnStr);
              
              // A failed merge is logged, and the cover page is still listed for rendering.
              try
              {
                DocHelper.MergeCoverPage(parser, coverPage, coverPath, _ConnStr);
              }
              catch (System.Exception ex)
              {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Notification, ErrorLevel.High);
              }
              renderDocList.Add(new RenderDoc
              {
                Seq = 1,
                Properties = string.Format("1||{0}||{1}", coverPage.DocFileExt, Convert.ToInt32(hasPageCountToken).ToString()),
                Path = InfoSecure.GARTEVIOEncrypt(outputPath, notifyID.ToString())
              });
              hasAttachment = true;
            }
          }

          // The message image is added from the transaction's stored path. It is sequence 2 after
          // a cover page and 1 otherwise. Nothing is added when no path is found.
          if (includeImage)
          {
            NameValueCollection paths = MsgHelper.GetPathStorage(notifyXsact.TransactID, false, _ConnStr);
            if (paths.Count > 0)
            {
              int xStorageID = Convert.ToInt32(paths["xStorageID"].Trim());
              string opPath = MsgHelper.GetInputPath(_UserID, DocTypes.AdHocDoc, paths["xPath"].Trim(), xStorageID, notifyXsact.MessageID, false, _ConnStr);
              renderDocList.Add(new RenderDoc { Seq = hasAttachment ? 2 : 1, Path = InfoSecure.GARTEVIOEncrypt(opPath, notifyID.ToString()) });
            }
          }

          if (renderDocList.Count > 0)
          {
            // The notification gets a fresh document ID, which is also its render output file
            // name. Its address is reset before UpdateNotify stores the final values.
            notifyXsact.DocumentID = UserHelper.GetDocumentID(_ConnStr);
            List<RenderRecp> renderRecpList = new List<RenderRecp>();

            if (!send2UserProfile && !string.IsNullOrWhiteSpace(faxAddress))
            {
              if (faxAddrTypeID == (int)AddressType.fax)
              {
                TelcoParser parser = new TelcoParser(faxAddress);
                notifyXsact.DisplayAddr = parser.DisplayAddr;
                notifyXsact.CanonicalAddr = parser.CanonicalAddr;
              }
              else
              {
                notifyXsact.DisplayAddr = faxAddress;
                notifyXsact.CanonicalAddr = faxAddress;
              }
              notifyXsact.AddressTypeID = faxAddrTypeID;
            }

            _MsgBL.UpdateNotify(notifyXsact);
            renderRecpList.Add(new RenderRecp { ID = notifyXsact.TransactID.ToString(), OutputFileName = notifyXsact.DocumentID.ToString() });
            // The render job is keyed by the notify ID, uses the notification's sequence as index,
            // and is marked as a notify job.
            CreateMsgRenderJob(notifyID, renderDocList, renderRecpList, hasMergeDoc, hasPageCountToken, false, notifyXsact.Seq, true);
          }
          else
          {
            string error = "Fax Error: No document to be sent!";
            UpdateFailedFaxNotify(notifyXsact, error, true);
            log.ErrorFormat("[Notification] No document to be sent! ({0} - {1})", notifyXsact.TransactID, notifyXsact.AddressTypeID);
          }
        }
        else
        {
          string error = "Fax Error: No Fax Address setup for non user profile in template!";
          UpdateFailedFaxNotify(notifyXsact, error, true);
          log.ErrorFormat("[Notification] No Fax Address setup for non user profile in template! ({0} - {1})", notifyXsact.TransactID, notifyXsact.AddressTypeID);
        }
      }
      else
      {
        this.CreateNotifyXsact(notifyXsact, ref compList);
        this.CreateOBTransmission(notifyXsact, "SEND", 1, true);
      }
    }

    /// <summary>
    /// Closes a fax notification that cannot be rendered. A transmission is created first to obtain
    /// an ID, its schedule entry is removed, and the result is then recorded against that ID.
    /// </summary>
    private void UpdateFailedFaxNotify(Transact notifyXsact,string error, bool createXmit)
    {
      long xmitID = this.CreateOBTransmission(notifyXsact, "SEND", 1, createXmit);
      _MsgBL.DeleteScheduleTable(xmitID); 
      // A failed notify is closed with status 1 and the given text.
      UpdateOBResult(xmitID, 0, (int)MessageStatus.MsgError, error, 0);
    }

    /// <summary>
    /// The components are merged with the new transaction ID. compList is passed by ref, and its
    /// entries hold the merged text afterwards.
    /// </summary>
    private long CreateNotifyXsact(Transact notifyXsact, ref List<RawComponent> compList)
    {
      long notifyID = _MsgBL.CreateNotify(notifyXsact).TransactID;
      CreateTemplateComponents(notifyXsact, ref compList);
      return notifyID;
    }

    /// <summary>
    /// Merges each template component as plain text against the transaction's tokens and stores it
    /// as a component row. XSACT uses the parent transaction when there is one: parent 40 and ID 41
    /// give XSACT 40 and XSACT_INTR 41. A failed merge is logged and the unmerged text is stored.
    /// An empty list does nothing and skips the time zone lookup.
    /// </summary>
    private void CreateTemplateComponents(Transact notifyXsact, ref List<RawComponent> compList)
    {
      if (compList.Count > 0)
      {
        System.Collections.IDictionary dict = new System.Collections.Hashtable();
        dict.Add(TokenSet.CONFIG, notifyXsact.DomainID);
        dict.Add(TokenSet.MESSAGE, notifyXsact.MessageID);
        dict.Add(TokenSet.USER, notifyXsact.UserID);
        dict.Add(TokenSet.XSACT_INTR, notifyXsact.TransactID);
        dict.Add(TokenSet.XSACT, notifyXsact.ParentTransactID > 0 ? notifyXsact.ParentTransactID : notifyXsact.TransactID);
        BRIRONIX.BP.Object.Token token = new BRIRONIX.BP.Object.Token("$$", dict, new CultureInfo(this._Culture), TimeZoneInfo.FindSystemTimeZoneById(Retrieval.GetConfigValue(notifyXsact.UserID, "CULTURE.TIME.ZONE", _ConnStr)));

        foreach (RawComponent comp in compList)
        {
          string merged = comp.Data;

          try
          {
            merged = Merger.MergeInputs(comp.Data, token, FileMergeType.PLAINTEXT, _ConnStr);
            comp.Data = merged;
          }
          catch (System.Exception ex)
          {
            LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Template, ErrorLevel.High);
          }

          BRIRONIX.Entity.Msg.Component compt = new BRIRONIX.Entity.Msg.Component
          {
            TransactID = notifyXsact.TransactID,
            AddressTypeID = notifyXsact.AddressTypeID,
            ComptSeq = comp.ComptSeq,
            TemplateID = notifyXsact.TemplateID,
            UsageRef = comp.UsageRef,
            FileExtension = comp.FileExtension,
            Data = merged
          };
          _MsgBL.CreateComponent(compt);
        }
      }
    }
    #endregion

    #region JOB MANAGEMENT (PICK, DROP, GET FAILED RENDERING)
    /// <summary>
    /// Asks the render provider for the next job, starting from an empty job object.
    /// </summary>
    public PickAndDropJob PickJob()
    {
      return PickAndDropJob(new RenderDocJob(), true);
    }

    /// <summary>
    /// Picks or drops a render job and maps the provider's result. A null result gives null.
    /// RenderDoc is true when the source type is 1, and IsError is true when ErrorInfo is not
    /// blank. Only picks carry render settings: "204x196" means FINE and anything else STANDARD.
    /// The page type and output type must match enum names, or the pick fails as MsgPickJob. The
    /// job XML path is encrypted with the source ID.
    /// </summary>
    private PickAndDropJob PickAndDropJob(RenderDocJob job, bool isPick)
    {
      PickAndDropJob retVal = null;

      try
      {
        IRenderBL renderBL = ProviderBL.CreateRenderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
        RenderDocJob renMsgJob = null;
        if (isPick)
        {
          renMsgJob = renderBL.PickJob(job);
        }
        else
        {
          renMsgJob = renderBL.DropJob(job);
        }

        if (renMsgJob != null)
        {
          retVal = new PickAndDropJob
          {
            RenderJobID = renMsgJob.JobID.ToString(),
            IsError = string.IsNullOrWhiteSpace(renMsgJob.ErrorInfo) ? false : true,
            IsReRender = renMsgJob.IsReRender,
            MessageID = renMsgJob.SourceID,
            RenderDoc = renMsgJob.SourceTypeID == 1 ? true : false,
            UserID = renMsgJob.UserID
          };
          if (isPick)
          {
            retVal.FaxReso = renMsgJob.OutputReso.Equals("204x196") ? RenderResolution.FINE : RenderResolution.STANDARD;
            retVal.PageType = (RenderPaperSize)Enum.Parse(typeof(RenderPaperSize), renMsgJob.PageType);
            retVal.RenderType = (RenderOutputType)Enum.Parse(typeof(RenderOutputType), renMsgJob.OutputFileType);
            retVal.SkipBlank = renMsgJob.SkipBlank;
            Entity.Doc.DocStore jobDS = Retrieval.GetDocStore(renMsgJob.StorageID, _ConnStr);
            try
            {
              Storage jobStorage = new Storage(jobDS, renMsgJob.XmlJobFilePath, true);
              retVal.XmlJobFilePath = InfoSecure.GARTEVIOEncrypt(jobStorage.ExtendedFilePath, renMsgJob.SourceID.ToString().Trim());
            }
            catch (System.Exception de)
            {
              LoggerManager.LogError(_ConnStr, de, ErrorGroup.RenderJob, ErrorLevel.High);
              throw de;
            }
          }
        }
      }
      catch (GARTEVIOException fe)
      {
        throw fe;
      }
      catch (System.Exception e)
      {
        throw new GARTEVIOException(isPick ? ErrorCodeRef.MsgPickJob : ErrorCodeRef.MsgDropJob, isPick ? "Failed to pick job from rendering!" : "Failed to drop job to rendering!", e);
      }
      return retVal;
    }

    /// <summary>
    /// Lists failed renders of one job as "renderingID&amp;&amp;sourceID||" per item. Two failures
    /// with IDs 5 and 6 on source 9 give "5&amp;&amp;9||6&amp;&amp;9||", and no failures give an
    /// empty string.
    /// </summary>
    public string GetFailedRender(long jobID)
    {
      string retVal = string.Empty;

      try
      {
        IMsgRetrieval msgRetr = ProviderBL.CreateMsgRetrProvider(_ConnStr);
        List<WFRenderJob> renderList = msgRetr.GetFailedRenderByJob(jobID);

        try
        {
          System.Text.StringBuilder builder = new System.Text.StringBuilder();
          foreach (WFRenderJob item in renderList)
          {
            builder.AppendFormat("{0}&&{1}||", item.RenderingID.ToString(), item.SourceID.ToString());
          }
          retVal = builder.ToString();
        }
        catch (System.Exception de)
        {
          LoggerManager.LogError(_ConnStr, de, ErrorGroup.RenderJob, ErrorLevel.Med);
          throw de;
        }
      }
      catch (GARTEVIOException fe)
      {
        throw fe;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException(ErrorCodeRef.FailedRenderList, "Failed to retrieve list of rendering failed!", ex);
      }
      return retVal;
    }
    #endregion

    #region UPDATE MESSAGE (RENDERING, INBOUND AND OUTBOUND RESULT)
    /// <summary>
    /// Drops the finished job first. Only an error-free drop of a message render (not a document
    /// render) with status 0 and a known user sends the approval request. _MessageID is set first
    /// because SendApprovalRequest reads it.
    /// </summary>
    public void UpdateRenderingStatus(RenderDocJob job)
    {
      PickAndDropJob retVal = PickAndDropJob(job, false);

      if (retVal != null && !retVal.IsError)
      {
        if (job.Status == 0 && retVal.UserID > 0 && !retVal.RenderDoc)
        {
          _MessageID = retVal.MessageID;
          SendApprovalRequest(retVal.UserID);
        }
      }
    }

    /// <summary>
    /// Stores or updates the render result, depending on whether this was a re-render. Document
    /// renders stop there. A successful message render creates transmissions for the listed
    /// transactions and starts OCR on the final file. A failed one sends failure notices for the
    /// transactions the RenderFailed evoke returns.
    /// </summary>
    public void UpdateWFRendering(WFRenderJob job)
    {
      try
      {
        _MsgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _ConnStr);

        Entity.Msg.Render render = GetRenderObj(job);
        IRenderBL renderBL = ProviderBL.CreateRenderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
        if (job.IsReRender)
        {
          renderBL.Update(render);
        }
        else
        {
          renderBL.Create(render);
        }

        if (!job.RenderDoc)
        {

          if (job.Status == 0)
          {
            //TRANSMISSION CREATION FOR MESSAGE XSACT ID (SUCCESS - NOTIFY - SAME MESSAGE/DIFFERENT MSG ID)
            long domainID = UpdateWFTransmission(job.XsactList);

            //OCR
            DelegateOCRMsg(domainID, job.SourceID, job.StorageID, job.FinalPath, null);
          }
          else
          {
            //RENDERING FAILED
            List<Entity.Msg.Transact> actionIBList = MsgHelper.GetXsactListByEvoke(job.SourceID, EvokeType.RenderFailed, _ConnStr);
            try
            {
              foreach (Entity.Msg.Transact xsact in actionIBList)
              {
                CreateSenderNotification(xsact.TransactID, true);
              }
            }
            catch (System.Exception tde)
            {
              LoggerManager.LogError(_ConnStr, tde, ErrorGroup.Notification, ErrorLevel.High);
              throw tde;
            }
          }
        }
      }
      catch (GARTEVIOException fe)
      {
        throw fe;
      }
      catch (System.Exception e)
      {
        throw new GARTEVIOException(ErrorCodeRef.MsgWFRendering, "Failed to update wf rendering!", e);
      }
    }

    /// <summary>
    /// Statuses 20, 28 and 29 get a sender failure notice and no transmission. The
    /// approval-required status, 15 and 19 are skipped. Any other transaction gets its delivery
    /// templates and a "SEND" transmission from page 1. Returns the domain of the last transaction
    /// read.
    /// </summary>
    private long UpdateWFTransmission(List<long> xsactList)
    {
      long domainID = -1;

      try
      {
        foreach (long xsactID in xsactList)
        {
          Transact xsact = MsgHelper.GetXsactByID(xsactID, _ConnStr);
          domainID = xsact.DomainID;
          if (xsact != null)
          {
            if (xsact.Status == 20 || xsact.Status == 28 || xsact.Status == 29)
            {
              CreateSenderNotification(xsact.TransactID, true);
              continue;
            }
            else if (xsact.Status == (int)MessageStatus.APPROVALREQUIRED || xsact.Status == 15 || xsact.Status == 19)
            {
              continue;
            }
          }

          AssignDeliveryTemplates(xsact);
          CreateOBTransmission(xsact, "SEND", 1, true);
        }
      }
      catch (System.Exception ex)
      {
        LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OBResult, ErrorLevel.High);
        throw ex;
      }
      return domainID;
    }

    /// <summary>
    /// Fetches notify entries for the transaction with status 1 for failure or 0 for success. Only
    /// entries coded "MSF" on failure or "MSS" on success, in any case, produce a notification.
    /// </summary>
    private void CreateSenderNotification(long xsactID, bool sendFailed)
    {
      IMsgRetrieval msgRetr = ProviderBL.CreateMsgRetrProvider(_ConnStr);
      int status = sendFailed ? 1 : 0;
      foreach (Transact xsact in msgRetr.GetOBNotifyList(xsactID, status))
      {
        if (status == 1 && xsact.NotifyDefCode.ToUpperInvariant().Equals("MSF"))
        {
          this.CreateNotification(xsact);
        }
        else if (status == 0 && xsact.NotifyDefCode.ToUpperInvariant().Equals("MSS"))
        {
          this.CreateNotification(xsact);
        }
      }
    }

    private Entity.Msg.Render GetRenderObj(WFRenderJob job)
    {
      return new Entity.Msg.Render
      {
        RenderJobID = job.JobID,
        OpSizeBytes = job.FileSize,
        PageCount = job.PageCount,
        FullPath = job.FinalPath,
        StorageID = job.StorageID,
        RenderStatus = job.Status,
        ErrorInfo = job.ErrorInfo,
        SourceID = job.SourceID,
        RenderingID = job.RenderingID
      };
    }

    /// <summary>
    /// Sends approval mails only when the provider's Update confirms with a positive value. The
    /// request list is split on ";" with empty parts dropped, so "12;15;" mails users 12 and 15.
    /// </summary>
    private void SendApprovalRequest(long userID)
    {
      try
      {
        long confirm = ProviderBL.CreateApprovalProvider(userID, _IPAddress, _Culture, _ConnStr).Update(_MessageID);
        if (confirm > 0)
        {
          string list = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetApprovalReqList(_MessageID);
          string[] userList = list.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
          foreach (string approvalTo in userList)
          {
            Msg.Xporter xportMan = new Msg.Xporter(_ConnStr);
            xportMan.SendAdhocEmail(userID, Convert.ToInt64(approvalTo), AdhocType.APPROVALREQUEST, _MessageID, true);
          }
        }
      }
      catch (GARTEVIOException fe)
      {
        throw fe;
      }
      catch (System.Exception ex)
      {
        throw new GARTEVIOException(ErrorCodeRef.MsgSendApprReq, "Failed to send approval request!", ex);
      }
    }

    /// <summary>
    /// Converts a fax agent result. Status is 0 when the result text is "OK" after trimming and
    /// ignoring case, and 1 otherwise, with the raw text kept as error info. The TAG must hold the
    /// numeric transmission ID, otherwise the update fails as MsgOBResultFA.
    /// </summary>
    public void UpdateOBResult(FaxJobOut jobOut)
    {
      try
      {
        JobSent job = new JobSent
        {
          CompletedDate = jobOut.DateOut,
          ConnectSpeed = jobOut.ConnectSpeed,
          ConnectTime = jobOut.ConnectTime,
          FaxEncoding = jobOut.FaxEncoding,
          PagesDelivered = jobOut.PagesDelivered,
          RemoteID = jobOut.RemoteId,
          Status = jobOut.OutFaxResult.ToUpperInvariant().Trim().Equals("OK") ? 0 : 1,
          TransmitID = Convert.ToInt64(jobOut.TAG),
          ErrorID = jobOut.ExtendedResult,
          ErrorInfo = jobOut.OutFaxResult.ToUpperInvariant().Trim().Equals("OK") ? string.Empty : jobOut.OutFaxResult
        };

        _MsgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _ConnStr);
        UpdateOBResult(job);
      }
      catch (GARTEVIOException fe)
      {
        LoggerManager.LogError(_ConnStr, fe, ErrorGroup.OBResult, ErrorLevel.High);
        throw fe;
      }
      catch (System.Exception ex)
      {
        LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OBResult, ErrorLevel.High);
        throw new GARTEVIOException(ErrorCodeRef.MsgOBResultFA, "Failed to update outbound result returned by fax agent!", ex);
      }
    }

    /// <summary>
    /// Records a result for non-fax deliveries, or for a notification closed without a fax. ErrorID
    /// is always 0 here.
    /// </summary>
    public void UpdateOBResult(long xmitID, int pagesDelivered, int xmitStatus, string errorInfo, int transmitTime)
    {
      try
      {
        _MsgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _ConnStr);

        JobSent job = new JobSent
        {
          TransmitID = xmitID,
          PagesDelivered = pagesDelivered,
          Status = xmitStatus,
          ErrorID = 0,
          ErrorInfo = errorInfo,
          ConnectTime = transmitTime
        };
        UpdateOBResult(job);
      }
      catch (GARTEVIOException fe)
      {
        LoggerManager.LogError(_ConnStr, fe, ErrorGroup.OBResult, ErrorLevel.High);
        throw fe;
      }
      catch (System.Exception ex)
      {
        LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OBResult, ErrorLevel.High);
        throw new GARTEVIOException(ErrorCodeRef.MsgOBResultOth, "Failed to update outbound result returned by other address types!", ex);
      }
    }

    /// <summary>
    /// The updated transmission says what comes next, and the first check wins. A further
    /// transmission is created as "RE-ATTEMPT" from the returned start page only when exactly one
    /// transaction is found. Otherwise notifications matching the transmit status are sent.
    /// </summary>
    private void UpdateOBResult(JobSent job)
    {
      Transmit xmit = GetOBXmitObj(job);
      xmit = _MsgBL.UpdateOBXmit(xmit);
      if (xmit.ContinueCrXmit)
      {
        List<Transact> actionXsactList = MsgHelper.GetXsactListByEvoke(xmit.TransactID, EvokeType.CreateNextXmit, _ConnStr);
        if (actionXsactList.Count == 1)
        {
          Transact nextXsact = actionXsactList[0];
          this.CreateOBTransmission(nextXsact, "RE-ATTEMPT", xmit.StartPageNo, true);
        }
      }
      else if (xmit.ContinueNotify)
      {
        List<Transact> notifyXsactList = MsgHelper.GetOBNotifyList(xmit.TransactID, xmit.TransmitStatus, _ConnStr);
        if (notifyXsactList.Count > 0)
        {
          foreach (Transact item in notifyXsactList)
          {
            this.CreateNotification(item);
          }
        }
      }
    }

    /// <summary>
    /// Re-drives transmissions for a message or a single transaction. Only Send creates "SEND"
    /// transmissions, and every other type creates "RE-SEND". For messages, one re-render of the
    /// whole message follows when any transaction needs it, while RetryNotify re-renders each such
    /// transaction instead. For a single transaction the re-render target is the ID itself for
    /// notify retries and the message ID otherwise.
    /// </summary>
    internal void ContinueTransmission(long id, bool isMsg, MsgTypes msgType, bool inclCompl)
    {
      try
      {
        string xmitCrType = msgType == MsgTypes.Send ? "SEND" : "RE-SEND";

        if (isMsg || msgType == MsgTypes.RetryNotify)
        {
          // Retry, Resend and Send map to their own evoke types. Any other type uses the notify
          // retry by message when isMsg is set, and the notify retry by transaction otherwise.
          EvokeType eType = msgType == MsgTypes.Retry ? EvokeType.Retry : (msgType == MsgTypes.Resend ? EvokeType.Resend : (msgType == MsgTypes.Send ? EvokeType.Normal : (isMsg ? EvokeType.RetryNotifyByMsg : EvokeType.RetryNotifyByXsact)));
          List<Transact> actionIBList = MsgHelper.GetXsactListByEvoke(id, eType, _ConnStr);
          if (actionIBList.Count > 0)
          {
            bool rerender = false;
            foreach (Transact item in actionIBList)
            {
              if (ContinueTransmission(item, id, msgType, inclCompl, xmitCrType))
              {
                rerender = true;
                
                if (msgType == MsgTypes.RetryNotify) //Retry Notify
                {
                  RerenderJob(item.TransactID);
                }
              }
            }
            if (rerender && msgType != MsgTypes.RetryNotify)
            {
              RerenderJob(id);
            }
          }
        }
        else
        {
          Transact xsact = MsgHelper.GetXsactByID(id, _ConnStr);
          if (ContinueTransmission(xsact, id, msgType, inclCompl, xmitCrType))
          {
            //Retry or Retry Xsact Notify
            RerenderJob((msgType == MsgTypes.RetryNotify || msgType == MsgTypes.RetryXsactNotify) ? id : xsact.MessageID);
          }
        }
        
      }
      catch (GARTEVIOException fe)
      {
        throw fe;
      }
      catch (System.Exception e)
      {
        throw e;
      }
    }

    /// <summary>
    /// Returns true only for status 16, which needs a re-render and gets no transmission. A missing
    /// transaction sends a failure notice for the given ID. Completed status 0 is skipped unless
    /// inclCompl is set, and 15 and 29 are always skipped. Status 20 is checked again against the
    /// current permissions and status 28 against the blocklist, and a check that still fails sends
    /// a failure notice. Otherwise templates are assigned and a transmission is created, and a zero
    /// ID sends a failure notice too.
    /// </summary>
    private bool ContinueTransmission(Transact xsact, long xsactID, MsgTypes msgType, bool inclCompl, string xmitCrType)
    {
      bool rerender = false;
      try
      {
        if (xsact == null)
        {
          CreateSenderNotification(xsactID, true);
          return rerender;
        }
        if (!inclCompl && xsact.Status == 0)
        {
          //skip all complete transmission
          return rerender;
        }

        //ignore all transmission completed or cancelled by user
        if (xsact.Status == 15 || xsact.Status == 29)
        {
          return rerender;
        }

        if (xsact.Status == 16)
        {
          rerender = true;
        }
        else
        {
          if (xsact.Status == 20)
          {
            //sender (send/resend)
            SendPermission perm = new SendPermission(this._UserID, msgType == MsgTypes.Send ? SendType.Normal : SendType.Resend, _ConnStr);
            if (!perm.On)
            {
              //send sender notification and stop processing
              CreateSenderNotification(xsact.TransactID, true);
              return rerender;
            }
            else
            {
              //service restricted
              switch (xsact.AddressTypeID)
              {
                case (int)AddressType.email:
                  if (!perm.Email) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
                  break;
                case (int)AddressType.fax:
                  if (!perm.Fax) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
                  break;
                case (int)AddressType.http:
                  if (!perm.Http) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
                  break;
                case (int)AddressType.ftp:
                  if (!perm.Ftp) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
                  break;
                case (int)AddressType.file:
                  if (!perm.File) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
                  break;
                case (int)AddressType.printer:
                  if (!perm.Printer) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
                  break;
                case (int)AddressType.faxraw:
                  if (!perm.RawFax) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
                  break;
              }
            }
          }
          else if (xsact.Status == 28)
          {
            // Status 28 fails again with a notice while the number is still blocklisted. It
            // proceeds only once it is no longer listed.
            if (MsgHelper.IsBlackListed(this._UserID, xsact.FaxCleansedAddr, _ConnStr, (int)MsgType.Outbound)) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
          }

          this.AssignDeliveryTemplates(xsact);
          if (this.CreateOBTransmission(xsact, xmitCrType, 1, true) == 0) { CreateSenderNotification(xsact.TransactID, true); return rerender; }
        }
      }
      catch (System.Exception ex)
      {
        LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OBResult, ErrorLevel.High);
        throw ex;
      }
      return rerender;
    }

    private void RerenderJob(long sourceID)
    {
      ProviderBL.CreateRenderProvider(_UserID, _IPAddress, _Culture, _ConnStr).ReRenderJob(sourceID);
    }

    /// <summary>
    /// Reads the components of the transaction's template for its address type and stores them
    /// merged against that transaction.
    /// </summary>
    private void AssignDeliveryTemplates(Transact xsact)
    {
      List<RawComponent> compList = Retrieval.GetRawComponentList(xsact.TemplateID, xsact.AddressTypeID, _ConnStr);
      this.CreateTemplateComponents(xsact, ref compList);
    }

    /// <summary>
    /// A user of type 2 is notified through each of its group entries, and any other user directly.
    /// </summary>
    public void SendAFNotify(long notifyUserID, long msgID, bool assign)
    {
      User user = Retrieval.GetUserByID(notifyUserID, _ConnStr);
      if (user.UserType == 2)
      {
        foreach (UserGroupEntry entry in user.GroupEntryList)
        {
          SendAFNotifyHelper(entry.UserID, msgID, assign);
        }
      }
      else
      {
        SendAFNotifyHelper(notifyUserID, msgID, assign);
      }
    }

    /// <summary>
    /// Writes an assign ("A") or forward ("F") shadow. Its TransactID carries the NotifyAssign or
    /// NotifyForward action ID rather than a real transaction. Each notify entry then found for the
    /// message and that action ID gets a notification.
    /// </summary>
    private void SendAFNotifyHelper(long notifyUserID, long msgID, bool assign)
    {
      NameValueCollection info = new NameValueCollection();
      info.Add("NotifyType", assign ? "A" : "F");
      Transact xsact = new Transact
      {
        MessageID = msgID,
        NotifyUserID = notifyUserID,
        TransactID = assign ? (long)ActionTrailSetting.ActionIDList.NotifyAssign : (long)ActionTrailSetting.ActionIDList.NotifyForward,
        AdditionalInfo = info,
        NotifyByUserID = _UserID
      };

      ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _Culture, _ConnStr).CreateIBShadow(xsact);
      foreach (Transact notifyXsact in MsgHelper.GetAFNotifyList(msgID, xsact.TransactID, _ConnStr))
      {
        this.CreateNotification(notifyXsact);
      }
    }
    #endregion

    #region Q JOB
    public DataTable Schedule()
    {
      return ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _ConnStr).Schedule();
    }

    /// <summary>
    /// The email queue is read through a provider created for user ID 2001, while the other queue
    /// getters use 0.
    /// </summary>
    public QJob GetEmailQueue()
    {
      return ProviderBL.CreateMsgProvider(2001, _IPAddress, _ConnStr).GetMsgQueue((int)AddressType.email);
    }

    public QJob GetHttpQueue() //Get SMS Http Queue
    {
      return ProviderBL.CreateMsgProvider(0, _IPAddress, _ConnStr).GetMsgQueue((int)AddressType.http);
    }

    public QJob GetFtpQueue()
    {
      return ProviderBL.CreateMsgProvider(0, _IPAddress, _ConnStr).GetMsgQueue((int)AddressType.ftp);
    }

    public QJob GetFileQueue()
    {
      return ProviderBL.CreateMsgProvider(0, _IPAddress, _ConnStr).GetMsgQueue((int)AddressType.file);
    }

    public QJob GetPrintQueue()
    {
      return ProviderBL.CreateMsgProvider(0, _IPAddress, _ConnStr).GetMsgQueue((int)AddressType.printer);
    }

    public QJob GetInternalQueue()
    {
      return ProviderBL.CreateMsgProvider(0, _IPAddress, _ConnStr).GetMsgQueue((int)AddressType.internaluser);
    }
    #endregion
    #region OCR
    /// <summary>
    /// Matches DoMsgOCR's signature so that it can be started with BeginInvoke and finished in
    /// OCRCallback.
    /// </summary>
    public delegate NameValueCollection MsgOCR(long domainID, long documentID, int storageID, string finalTifPath, byte[] tifFile);

    /// <summary>
    /// Reads DOMAIN.OCR.ALLOW as an integer, where 0 means off and any other number on; a
    /// non-numeric value throws. When on, DoMsgOCR is started asynchronously with OCRCallback as
    /// completion, and the method returns true at once without waiting.
    /// </summary>
    public bool DelegateOCRMsg(long domainID, long docID, int storageID, string finalPath, byte[] fileBytes)
    {
      bool retVal = false;
      bool allow = Convert.ToBoolean(int.Parse(Retrieval.GetConfigValue(domainID, "DOMAIN.OCR.ALLOW", _ConnStr)));
      if (allow)
      {
        retVal = true;
        MsgOCR msgOCR = new MsgOCR(this.DoMsgOCR);
        msgOCR.BeginInvoke(domainID, docID, storageID, finalPath, fileBytes, new AsyncCallback(this.OCRCallback), null);
      }
      return retVal;
    }

    /// <summary>
    /// Only after ReceiveMessage does the OCR result feed inbound routing. OCR started from
    /// UpdateWFRendering runs with _IsOutbound still true, so its result is not routed here.
    /// </summary>
    private void OCRCallback(IAsyncResult result)
    {
      if (!_IsOutbound)
      {
        NameValueCollection ocrResult = ((MsgOCR)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
        this.DoInboundRoute(ocrResult);
      }
    }

    /// <summary>
    /// OCR language defaults to "eng". The engine path is the app server path plus "Common\", with
    /// a backslash added if missing: "D:\App" gives "D:\App\Common\". Keys of the result are page
    /// numbers and values their text, and each page is stored separately. A failing page is logged
    /// and skipped. Any other failure is logged and the collection held so far is returned, which
    /// is empty when OCR itself failed.
    /// </summary>
    private NameValueCollection DoOCR(long documentID, byte[] inputFile, string ocrLang)
    {
      NameValueCollection retVal = new NameValueCollection();

      try
      {
        IMessageBL msgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _Culture, _ConnStr);

        DocumentFactory.OCR factory = new DocumentFactory.OCR();
        factory.language = string.IsNullOrWhiteSpace(ocrLang) ? "eng" : ocrLang;
        Network.IO.AppServer appServer = new BRIRONIX.Network.IO.AppServer();
        factory.ServerPath = string.Format("{0}{1}Common\\", appServer.ServerPath, (appServer.ServerPath.Trim().EndsWith("\\") ? "" : "\\"));

        retVal = factory.doOCR(inputFile);

        if (retVal.Count > 0)
        {
          for (int i = 0; i < retVal.Count; i++)
          {
            // A non-numeric key throws to the outer catch, which stops storing the remaining
            // pages.
            int pageNo = Convert.ToInt32(retVal.GetKey(i).Trim());
            string content = retVal.Get(i).Trim();

            try
            {
              msgBL.CreateMsgContent(documentID, pageNo, content);
            }
            catch (System.Exception e)
            {
              LoggerManager.LogError(_ConnStr, e, ErrorGroup.OCR, ErrorLevel.Unknown);
            }
          }
        }
      }
      catch (System.Exception ex)
      {
        LoggerManager.LogError(_ConnStr, ex, ErrorGroup.OCR, ErrorLevel.Critical);
      }
      return retVal;
    }

    /// <summary>
    /// Uses the bytes when given, as ReceiveMessage does. Otherwise it loads the file from the
    /// given store and path, as after rendering. Without an image it logs and returns an empty
    /// collection, so inbound routing then runs without OCR text.
    /// </summary>
    private NameValueCollection DoMsgOCR(long domainID, long documentID, int storageID, string finalTifPath, byte[] tifFile)
    {
      NameValueCollection retVal = new NameValueCollection();

      //file from bytes or path pointer to erm
      byte[] file = tifFile;

      if (file == null)
      {
        DocStore inputStore = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDocStoreByID(storageID);
        Storage inputStorage = new Storage(inputStore, finalTifPath, true);

        FileMetaInfo fileInfo = DocHelper.GetFileInfo(inputStorage.ExtendedFilePath);
        if (fileInfo != null)
        {
          file = fileInfo.FileBytes;
        }
      }

      if (file == null)
      {
        LoggerManager.LogError(_ConnStr, new System.Exception("No image found!"), ErrorGroup.OCR, ErrorLevel.High);
      }
      else
      {
        retVal = this.DoOCR(documentID, file, Retrieval.GetConfigValue(domainID, "DOMAIN.OCR.LANGUAGE", _ConnStr));
      }
      return retVal;
    }
    #endregion
  }
}
