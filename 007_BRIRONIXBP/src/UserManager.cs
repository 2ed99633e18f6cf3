using System.Collections.Generic;
using System.Data;
using System.IO;
using BRIRONIX.BL;
using BRIRONIX.BL.IF.Dir;
using BRIRONIX.BL.IF.Doc;
using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.UT.Doc;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BP.Helper;
using BRIRONIX.BP.IF.Dir;
using BRIRONIX.BP.IF.Msg;
using BRIRONIX.BP.Msg;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Dir;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Uti;
using BRIRONIX.Log;
using BRIRONIX.Network.IO;

namespace BRIRONIX.BP
{
    /// <summary>
    /// Apart from the delegation profile ID, the state used here (_User, _UserID, _DelegatorID,
    /// _IsDelegated, _IPAddress, _Culture, _ConnStr) is inherited from DirManager and read on each
    /// call. Changing DelegatorID or DelgProfileID therefore affects every later call on the same
    /// instance, including messages sent, actions taken and tracking records written.
    /// </summary>
    public class UserManager : DirManager, IUserManager
    {
        #region Private declare
        /// <summary>
        /// Passed unchanged to each MsgManager send and broadcast. It stays 0, the int default,
        /// unless the DelgProfileID setter is used.
        /// </summary>
        private int _DelgProfileID;
        #endregion

        #region Constructor logic

        /// <summary>
        /// Non-delegated construction. The base constructor runs first and loads _User, so the
        /// active check below can read it. An inactive user gets a UserIsNotActive exception and no
        /// instance is returned.
        /// </summary>
        public UserManager(long userID, string ipAddr)
            : base(userID, ipAddr)
        {
            if (!_User.IsUserActive)
                throw new GARTEVIOException((int)CommonErrors.UserIsNotActive, "User is inactive!");
        }

        /// <summary>
        /// Delegated construction. After the active check it stores the delegator and sets
        /// _IsDelegated to true whatever delegatorID is, so even a 0 passed here marks the instance
        /// as delegated. The DelegatorID setter behaves differently.
        /// </summary>
        public UserManager(long userID, string ipAddr, long delegatorID)
            : base(userID, ipAddr)
        {
            if (!_User.IsUserActive)
                throw new GARTEVIOException((int)CommonErrors.UserIsNotActive, "User is inactive!");

            _DelegatorID = delegatorID;
            _IsDelegated = true;
        }

        /// <summary>
        /// Same as the delegated constructor, but connStr is handed to the base constructor. Later
        /// provider, MsgAction, logger and stored-procedure calls read _ConnStr, so they use that
        /// database.
        /// </summary>
        public UserManager(long userID, string ipAddr, long delegatorID, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {
            if (!_User.IsUserActive)
                throw new GARTEVIOException((int)CommonErrors.UserIsNotActive, "User is inactive!");

            _DelegatorID = delegatorID;
            _IsDelegated = true;
        }

        #endregion

        #region Public logic

        /// <summary>
        /// Write-only. _IsDelegated becomes true only for a value above 0. A value of 0 or less
        /// stores the ID but leaves _IsDelegated as it was. Example: setting 42 makes the instance
        /// delegated; setting 0 afterwards stores 0 while _IsDelegated stays true.
        /// </summary>
        public long DelegatorID
        {
            set
            {
                _DelegatorID = value;
                if (_DelegatorID > 0)
                    _IsDelegated = true;
            }
        }

        /// <summary>
        /// Write-only. The value reaches MsgManager through each send and broadcast method below.
        /// </summary>
        public int DelgProfileID
        {
            set { _DelgProfileID = value; }
        }

        /// <summary>
        /// Send message from web portal
        /// </summary>
        /// <param name="msg">OBMessage</param>
        /// <param name="docList">OBDocument List</param>
        /// <param name="recpList">OBRecipient List</param>
        /// <param name="trackList">TrackRec List</param>
        /// <param name="sendType">SendType</param>
        /// <returns>OBMsgCreated</returns>
        public OBMsgCreated SendWebMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList
                                            , List<TrackRec> trackList, SendType sendType)
        {
            // A new MsgManager is built per send, with the user's culture, IP address and
            // connection string.
            MsgManager mManager = new MsgManager(_UserID, _User, _Culture, _IPAddress, _ConnStr);
            // Switches off default notification on the caller's own message object, so the caller
            // sees the change after the call.
            msg.UseDefaultNotify = false;
            // The send type comes from the caller. The source is Web and render bypass is off.
            return mManager.SendMessage(_IsDelegated, _DelegatorID, msg, docList, recpList, trackList
                , sendType, SendFromType.Web, false, _DelgProfileID);
        }

        /// <summary>
        /// Send message from gateway/utility
        /// </summary>
        /// <param name="msg">OBMessage</param>
        /// <param name="docList">OBDocument List</param>
        /// <param name="recpList">OBRecipient List</param>
        /// <param name="trackList">TrackRec List</param>
        /// <returns>OBMsgCreated</returns>
        public OBMsgCreated SendGatewayMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList
                                                , List<TrackRec> trackList)
        {
            // A blank or whitespace-only sender company name is replaced with the current user's
            // contact company name, so gateway callers may leave it out. Any non-blank value is
            // kept. The caller's message object is modified.
            if (string.IsNullOrWhiteSpace(msg.SenderCompName))
                msg.SenderCompName = _User.UserContact.CompName;

            // The send type is fixed to Normal and the source to Gateway, with render bypass off.
            MsgManager mManager = new MsgManager(_UserID, _User, _Culture, _IPAddress, _ConnStr);
            return mManager.SendMessage(_IsDelegated, _DelegatorID, msg, docList, recpList, trackList
                , SendType.Normal, SendFromType.Gateway, false, _DelgProfileID);
        }

        /// <summary>
        /// Send message from SDK
        /// </summary>
        /// <param name="msg">OBMessage</param>
        /// <param name="docList">OBDocument List</param>
        /// <param name="recpList">OBRecipient List</param>
        /// <param name="trackList">TrackRec List</param>
        /// <returns>OBMsgCreated</returns>
        public OBMsgCreated SendSDKMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList
                                            , List<TrackRec> trackList, bool byPassRender)
        {
            // Checks the active flag again at send time, so this path throws UserIsNotActive if
            // _User reports inactive now. The other send paths rely only on the constructor check.
            if (!_User.IsUserActive)
                throw new GARTEVIOException((int)CommonErrors.UserIsNotActive, "User is inactive!");

            MsgManager mManager = new MsgManager(_UserID, _User, _Culture, _IPAddress, _ConnStr);
            // This is the only send path where the caller controls byPassRender. It is passed
            // straight to MsgManager.
            return mManager.SendMessage(_IsDelegated, _DelegatorID, msg, docList, recpList, trackList
                , SendType.Normal, SendFromType.SDK, byPassRender, _DelgProfileID);
        }

        /// <summary>
        /// Send message from print driver
        /// </summary>
        /// <param name="msg">OBMessage</param>
        /// <param name="docList">OBDocument List</param>
        /// <param name="recpList">OBRecipient List</param>
        /// <param name="trackList">TrackRec List</param>
        /// <returns>OBMsgCreated</returns>
        public OBMsgCreated SendPDMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList
                                            , List<TrackRec> trackList)
        {
            // The manager is created before the documents are prepared, so a failure while loading
            // a staged file below throws before any send begins.
            MsgManager mManager = new MsgManager(_UserID, _User, _Culture, _IPAddress, _ConnStr);
            msg.UseDefaultNotify = false;
            // Print-driver sends have default notification switched off and priority forced to
            // Low, whatever the caller set on msg.
            msg.Priority = (int)FlagPriority.Low;

            //Decrypt file path
            foreach (OBDocument doc in docList)
            {
                // Loads bytes only for image documents that arrive without bytes. Their
                // AttachSourcePath is expected to hold a path encrypted by
                // DocHelper.EncryptExtFilePath, which is what UploadPDDoc returns. Other documents
                // are passed through untouched.
                if (doc.FileBytes == null && doc.DocType == DocTypes.ImageFile)
                {
                    // Turns the encrypted value back into the temp file path that UploadPDDoc
                    // wrote.
                    string exFileName = DocHelper.DecryptExtFilePath(doc.AttachSourcePath);
                    // Reads the image from disk. Its bytes and file name replace those on the
                    // document before the send.
                    ImageMetaInfo imgInfo = DocHelper.GetImageInfo(exFileName);
                    doc.FileBytes = imgInfo.FileBytes;
                    // The staged file is deleted before SendMessage runs. If the send then fails,
                    // the same encrypted path can no longer be loaded by a second call.
                    DocHelper.DeleteFile(exFileName);
                    doc.FileName = imgInfo.FileName;
                }
            }

            // The source is PrintDriver and the send type is Normal, with render bypass off.
            return mManager.SendMessage(_IsDelegated, _DelegatorID, msg, docList, recpList, trackList
                , SendType.Normal, SendFromType.PrintDriver, false, _DelgProfileID);
        }

        /// <summary>
        /// Broadcast message to user's contacts
        /// </summary>
        /// <param name="msg">OBMessage</param>
        /// <param name="docList">OBDocument List</param>
        /// <param name="recpList">OBRecipient List</param>
        /// <param name="trackList">TrackRec List</param>
        /// <param name="sendAsOne">Bool</param>
        public void BroadcastMessage(OBMessage msg, List<OBDocument> docList, List<OBRecipient> recpList
                                        , List<TrackRec> trackList, bool sendAsOne)
        {
            // The broadcast is handed whole to MsgManager with the delegation state and profile
            // ID. sendAsOne is passed through and nothing is returned to the caller.
            MsgManager mManager = new MsgManager(_UserID, _User, _Culture, _IPAddress, _ConnStr);
            mManager.BroadcastMessage(_IsDelegated, _DelegatorID, msg, docList, recpList, trackList, sendAsOne, _DelgProfileID);
        }

        /// <summary>
        /// Send acknowledgement message
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="note"></param>
        /// <param name="recipients"></param>
        /// <param name="documents"></param>
        /// <param name="priority"></param>
        /// <param name="scheduleDate"></param>
        /// <param name="isOnHold"></param>
        /// <param name="msgID">message ID of acknowledgeable message</param>
        /// <param name="userMsgID">user's message ID of acknowledgeable message</param>
        public void SendAcknowledgement(string subject, string note, List<OBRecipient> recipients, List<OBDocument> documents, int priority
            , string scheduleDate, bool isOnHold, long msgID, long userMsgID)
        {
            // Builds the acknowledgement message from the current user's name and contact company
            // name, plus the caller's subject, note, on-hold flag and priority.
            OBMessage msg = new OBMessage(_User.Name, _User.UserContact.CompName, subject, note, false, false, isOnHold, string.Empty, priority, string.Empty, string.Empty, true);
            // Unlike the other send paths, this MsgManager is constructed without the user's
            // culture.
            MsgManager mManager = new MsgManager(_UserID, _User, _IPAddress, _ConnStr);

            // Sent as a Normal web send with an empty tracking list and render bypass off. The
            // returned MessageID is needed for the reply link below.
            OBMsgCreated result = mManager.SendMessage(_IsDelegated, _DelegatorID, msg, documents, recipients, new List<TrackRec>(), SendType.Normal, SendFromType.Web, false, _DelgProfileID);
            // The link is created only after the send returns. If the send throws, no link is
            // written. If the link fails, the acknowledgement has already been sent and the caller
            // still receives an exception.
            CreateReplyMessage(userMsgID, msgID, result.MessageID);
        }

        //Create reply message
        private void CreateReplyMessage(long fromUserMsgID, long fromMsgID, long toMsgID)
        {
            // Records that message toMsgID replies to fromMsgID and fromUserMsgID, using a stored
            // procedure with three Int64 parameters. The only catch is for System.Exception, so
            // any failure, including a GARTEVIOException raised by DbUtil, leaves as a CustError
            // wrapper.
            DataParameterCollection dpc = new DataParameterCollection();
            try
            {
                dpc.Add(new InputDataParameter("@xFromUserMsgID", fromUserMsgID, DbType.Int64));
                dpc.Add(new InputDataParameter("@xFromMessageID", fromMsgID, DbType.Int64));
                dpc.Add(new InputDataParameter("@xToMessageID", toMsgID, DbType.Int64));

                DbUtil.ExecuteSP("fxsp_Rendatra_Message_Reply_cr", dpc, _ConnStr);
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)CommonErrors.CustError, "CustElmeliaError", ex);
            }
        }

        /// <summary>
        /// Move list of messages/transactions to other folder
        /// </summary>
        /// <param name="msgList">List of Owners</param>
        /// <param name="folderID">Folder ID</param>
        public void MoveMsgListToFolder(List<Owner> msgList, int folderID)
        {
            // This is the pattern for the message actions below. A GARTEVIOException is logged and
            // rethrown as it is; any other exception is wrapped with an operation-specific error
            // code.
            try
            {
                // Each call builds a MsgAction that carries the acting user, delegator and
                // delegation flag, so the move is attributed the same way as the other actions.
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                action.MoveMsgList(msgList, folderID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                // Unlike most actions, non-GARTEVIO failures here are wrapped without being
                // logged. Callers such as MoveMsgListToTrash log the wrapper themselves.
                throw new GARTEVIOException((int)MessageErrors.MoveMsgFolder, "Failed to move list of messages to other folder!", ex);
            }
        }

        /// <summary>
        /// Move list of messages to trash
        /// </summary>
        /// <param name="msgList">List of Owners</param>
        public void MoveMsgListToTrash(List<Owner> msgList)
        {
            try
            {
                // The inner method has already logged a GARTEVIOException, so the catch below logs
                // the same error a second time.
                MoveMsgListToFolder(msgList, (int)MsgFolders.Trash);
            }
            catch (GARTEVIOException gartevioEx)
            {
                // Example: a database error inside MoveMsgList becomes MoveMsgFolder in the inner
                // method. It leaves here as MoveMsgTrash, built on the wrapper's ExceptionObj, so
                // the original error is kept and the intermediate wrapper is dropped. A
                // GARTEVIOException with any other code, for example one raised inside
                // MoveMsgList, is rethrown unchanged.
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);

                // Change the code to be more meaningful
                if (gartevioEx.ErrorCode == (int)MessageErrors.MoveMsgFolder)
                    throw new GARTEVIOException((int)MessageErrors.MoveMsgTrash, "Failed to move list of messages to trash!", gartevioEx.ExceptionObj);
                else
                    throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.MoveMsgTrash, "Failed to move list of messages to trash!", ex);
            }
        }

        /// <summary>
        /// Print list of messages to local
        /// </summary>
        /// <param name="msgList">List of message IDs</param>
        /// <param name="fileType">Download File Type</param>
        /// <returns>File bytes</returns>
        public byte[] PrintMsgListLocal(List<long> msgList, DownloadFileType fileType, bool skipBrokenPage)
        {
            try
            {
                // Printing a list passes an empty deselection list, so no pages are left out. The
                // returned bytes are the file in the requested download format.
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                return action.PrintLocalMsgList(msgList, fileType, new List<int>(), skipBrokenPage);
            }
            catch (GARTEVIOException gartevioEx)
            {
                // GARTEVIO failures from local printing are logged as Serious. Other exceptions
                // are wrapped without logging.
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Serious);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)MessageErrors.PrintMsgListLocal, "Failed to print list of messages locally!", ex);
            }
        }

        /// <summary>
        /// Print list of messages to network printer
        /// </summary>
        /// <param name="msgList">List of message IDs</param>
        /// <param name="printerID">Printer ID</param>
        /// <param name="pageSize">Page Size</param>
        /// <param name="printBanner">Banner Page</param>
        public int PrintMsgListNetwork(List<long> msgList, int printerID, string pageSize, bool printBanner)
        {
            // result is never reassigned, so a call that completes returns 0.
            int result = 0;
            try
            {
                // The printer is looked up and validated before anything is queued. An unknown
                // printerID throws InvalidPrinterID and no message is printed.
                Printer printer = GetNetworkPrinter(printerID, pageSize, printBanner);
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);

                // Binding MsgAction.PrintMsgNetwork to the delegate lets BeginInvoke run each
                // print on a thread-pool thread. The loop returns without waiting for any print to
                // finish.
                DoPrintMsgNetwork workerMethod = action.PrintMsgNetwork;
                // Each message is queued for printing and then marked with the Print view type.
                // The print flag is the sum of the Logo and Barcode flags when a banner is
                // requested, otherwise Barcode alone. Errors thrown inside a background print do
                // not reach the catch blocks here. If UpdateMsgOwner throws for one message, the
                // messages before it are already queued.
                foreach (long msgID in msgList)
                {
                    // Asynchronous Printing
                    workerMethod.BeginInvoke(msgID, true, printer, printBanner ? (int)PrintWith.Logo + (int)PrintWith.Barcode : (int)PrintWith.Barcode, null, null);
                    // Generate transaction & update owner to print status, to keep track on those print messages (either active print, user retry via job history or stuck)
                    action.UpdateMsgOwner(msgID, true, (int)ViewType.Print);
                }
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Serious);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                // Non-GARTEVIO failures are logged at Error level before wrapping, while GARTEVIO
                // failures above are logged as Serious.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Error);
                throw new GARTEVIOException((int)MessageErrors.PrintMsgListNetwork, "Failed to print list of messages to network printer!", ex);
            }
            return result;
        }

        /// <summary>
        /// Approve list of messages
        /// </summary>
        /// <param name="approvalList">Approval List</param>
        public void ApproveMsgList(List<long> approvalList)
        {
            // Results are collected first so that notifications go out only after every reply has
            // succeeded. If one reply throws, the earlier replies stay applied but none of their
            // notifications are sent.
            List<Approval> appList = new List<Approval>();
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                foreach (long appReqID in approvalList)
                {
                    // Approvals made in bulk carry an empty reply text.
                    Approval app = action.ReplyApprovalMsg(appReqID, true, string.Empty);
                    appList.Add(app);
                }
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Serious);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.ApproveMsgList, "Failed to approve list of messages!", ex);
            }

            // ReplyApprovalMsg can yield null for a request, and those entries are skipped.
            // SendApprovalNotify logs and swallows its own errors, so one failed email does not
            // stop the rest.
            foreach (Approval app in appList)
            {
                if (app != null)
                    SendApprovalNotify(app, true);
            }
        }

        /// <summary>
        /// Disapprove list of messages
        /// </summary>
        /// <param name="approvalList">Approval List</param>
        public void DisapproveMsgList(List<long> approvalList)
        {
            // Same flow as ApproveMsgList, with approved = false. Here a GARTEVIOException is
            // logged as a Warning rather than Serious.
            List<Approval> appList = new List<Approval>();
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                foreach (long appReqID in approvalList)
                {
                    // The reply text is empty, as in the bulk approval.
                    Approval app = action.ReplyApprovalMsg(appReqID, false, string.Empty);
                    appList.Add(app);
                }
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.DisapproveMsgList, "Failed to disapprove list of messages!", ex);
            }

            // Notifications are sent only after every disapproval in the list has succeeded.
            foreach (Approval app in appList)
            {
                if (app != null)
                    SendApprovalNotify(app, false);
            }
        }

        /// <summary>
        /// Mark list of messages as read
        /// </summary>
        /// <param name="msgList">List of owners</param>
        public void MarkMsgListAsRead(List<Owner> msgList)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // The flag true marks the owners as read. MarkMsgListAsUnread passes false to the
                // same method.
                action.MarkMsgList(msgList, true);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.MarkMsgListAsRead, "Failed to mark list of messages as read!", ex);
            }
        }

        /// <summary>
        /// Mark list of messages as unread
        /// </summary>
        /// <param name="msgList">List of Owners</param>
        public void MarkMsgListAsUnread(List<Owner> msgList)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // The flag false marks the owners as unread.
                action.MarkMsgList(msgList, false);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.MarkMsgListAsUnread, "Failed to mark list of messages as unread!", ex);
            }
        }
        /// <summary>
        /// Move single message item to trash
        /// </summary>
        /// <param name="msg">Owner</param>
        public void MoveMsgToTrash(Owner msg)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // A single message goes through MoveMsg with the Trash folder ID. Failures are
                // reported with the MoveMsgFolder code and folder-move text, not the MoveMsgTrash
                // code used by MoveMsgListToTrash.
                action.MoveMsg(msg, (int)MsgFolders.Trash);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.MoveMsgFolder, "Failed to move list of messages to other folder!", ex);
            }
        }

        /// <summary>
        /// Delete single message item permanently
        /// </summary>
        /// <param name="msg">Owner</param>
        public void DeleteMsgPermanently(Owner msg)
        {
            try
            {
                // Reads a per-user configuration value. Only the exact string "0" blocks deletion;
                // any other value, including null or " 0", lets it proceed.
                string value = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetConfigValueByID(_UserID, "USER.MSG.DELETE.PERMANENT.ALLOW");
                // The NotAllowed exception is raised inside the try block, so the
                // GARTEVIOException catch logs it as Informational before rethrowing it.
                if (value == "0")
                    throw new GARTEVIOException((int)CommonErrors.NotAllowed, "User not allow to delete permanently!");

                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Permanent delete takes no target users, so an empty list is passed.
                action.ExeActionMsg(ActionType.DeletePermanent, msg, new List<long>());
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Informational);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Informational);
                throw new GARTEVIOException((int)MessageErrors.DeleteMsgPermanent, "Failed to delete message permanently!", ex);
            }
        }

        /// <summary>
        /// Delete single message item
        /// </summary>
        /// <param name="msg">Owner</param>
        public void DeleteMsg(Owner msg)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Uses the DeleteFromTrash action type. No configuration check is made, unlike
                // DeleteMsgPermanently.
                action.ExeActionMsg(ActionType.DeleteFromTrash, msg, new List<long>());
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Informational);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Informational);
                throw new GARTEVIOException((int)MessageErrors.DeleteMsg, "Failed to delete message!", ex);
            }
        }

        /// <summary>
        /// Forward single message item to list of internal users
        /// </summary>
        /// <param name="msg">Owner</param>
        /// <param name="userList">List of User IDs</param>
        public void ForwardMsgToUser(Owner msg, List<long> userList)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // The user list is passed to MsgAction as the forwarding targets.
                action.ExeActionMsg(ActionType.ForwardToUser, msg, userList);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.ForwardMsgToUser, "Failed to forward message to internal users!", ex);
            }

            //Send Ad-Hoc notification
            foreach (long uID in userList)
                SendAFNotify(uID, msg.MessageID, false);
        }

        /// <summary>
        /// Print message to local
        /// </summary>
        /// <param name="msgID">Message ID</param>
        /// <param name="fileType">Download File Type</param>
        /// <param name="deselectPages">pages deselected by user</param>
        /// <returns>File bytes</returns>
        public byte[] PrintMsgLocal(long msgID, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // The single ID is wrapped in a one-item list so the list printer can be reused,
                // and the caller's page deselection is passed through.
                return action.PrintLocalMsgList(new List<long>() { msgID }, fileType, deselectPages, skipBrokenPage);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Serious);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)MessageErrors.PrintMsgLocal, "Failed to print message locally!", ex);
            }
        }

        /// <summary>
        /// Save message
        /// </summary>
        /// <param name="msgID">Message ID</param>
        /// <param name="fileType">Download File Type</param>
        /// <param name="deselectPages">pages deselected by user</param>
        /// <returns>File bytes</returns>
        public byte[] SaveMsgFile(long msgID, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // The owner record is set to the Save view before the file is built. If
                // GetMsgBytes then fails, that update stays in place.
                action.UpdateMsgOwner(msgID, true, (int)ViewType.Save);
                // isMsg is true because the ID is a message ID, and isPrint is false.
                return GetMsgBytes(msgID, true, fileType, deselectPages, skipBrokenPage, false);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Serious);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)MessageErrors.SaveMsgFile, "Failed to save message!", ex);
            }
        }

        /// <summary>
        /// Print message to network printer
        /// </summary>
        /// <param name="msgID">Message ID</param>
        /// <param name="printerID">Printer ID</param>
        /// <param name="pageSize">Printer Page Size</param>
        /// <param name="printBanner">Banner Page</param>
        /// <param name="deselectPages">pages deselected by user</param>
        public int PrintMsgNetwork(long msgID, int printerID, string pageSize, bool printBanner, List<int> deselectPages)
        {
            // Set by either catch block so that the finally block records PrintFailed rather than
            // PrintSucceed. Example: an unknown printerID throws in GetNetworkPrinter, isError
            // becomes true, PrintFailed is written, and then the exception continues to the
            // caller.
            bool isError = false;
            try
            {
                Printer printer = GetNetworkPrinter(printerID, pageSize, printBanner);
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);

                // As in PrintMsgListNetwork, the print runs on a thread-pool thread. Success here
                // means only that the print was queued and the owner updated, not that the printer
                // produced output.
                DoPrintMsgNetwork workerMethod = action.PrintMsgNetwork;
                // Asynchronous Printing
                workerMethod.BeginInvoke(msgID, true, printer, printBanner ? (int)PrintWith.Logo + (int)PrintWith.Barcode : (int)PrintWith.Barcode, null, null);
                // Generate transaction & update owner to print status, to keep track on those print messages (either active print, user retry via job history or stuck)
                action.UpdateMsgOwner(msgID, true, (int)ViewType.Print);

                // A call that does not throw returns 0.
                return 0;
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Serious);
                isError = true;
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Error);
                isError = true;
                throw new GARTEVIOException((int)MessageErrors.PrintMsgNetwork, "Failed to print message to network printer!", ex);
            }
            finally
            {
                // Runs on success and on failure. The trail entry needs a transaction ID, so one
                // is looked up from the message ID with sequence 1. If this lookup or the trail
                // write throws, that exception replaces any exception already on its way out,
                // following C# finally semantics.
                long xsactID = ProviderBL.CreateMsgRetrProvider(_ConnStr).GetXsactIDByMsgAndSeq(msgID, 1);
                // The delegator ID is logged as text only when it is above 0, otherwise an empty
                // string is logged.
                LoggerManager.LogActionTrail(_ConnStr, isError ? (int)EventCode.PrintFailed : (int)EventCode.PrintSucceed
                    , _UserID, _DelegatorID > 0 ? _DelegatorID.ToString() : string.Empty, xsactID.ToString(), _IPAddress);
            }
        }

        /// <summary>
        /// Cancel message/transaction
        /// </summary>
        /// <param name="msg">Owner</param>
        /// <returns>List of tracking records</returns>
        public List<string> CancelMsg(Owner msg)
        {
            // Starts empty and is replaced by the strings that ExeActionMsg returns for the Cancel
            // action. On failure the method throws instead of returning.
            List<string> returnValue = new List<string>();
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                returnValue = action.ExeActionMsg(ActionType.Cancel, msg, new List<long>());
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.CancelMsg, "Failed to cancel message!", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Pause single message item
        /// </summary>
        /// <param name="msg">Owner</param>
        public void PauseMsg(Owner msg)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Pause, like most single-message actions, passes an empty target-user list.
                action.ExeActionMsg(ActionType.Pause, msg, new List<long>());
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                // Unlike the other actions, non-GARTEVIO failures here are wrapped without being
                // logged.
                throw new GARTEVIOException((int)MessageErrors.PauseMsg, "Failed to pause message!", ex);
            }
        }

        /// <summary>
        /// Resume single message item
        /// </summary>
        /// <param name="msg">Owner</param>
        public void ResumeMsg(Owner msg)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Resume uses the same call with ActionType.Resume.
                action.ExeActionMsg(ActionType.Resume, msg, new List<long>());
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.ResumeMsg, "Failed to resume message!", ex);
            }
        }

        /// <summary>
        /// Retry failed send for single message item
        /// </summary>
        /// <param name="msg">Owner</param>
        public void RetryFailedMsg(Owner msg)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Re-sends a message whose delivery failed, through the RetryFailed action type.
                action.ExeActionMsg(ActionType.RetryFailed, msg, new List<long>());
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.RetryMsgFailedSend, "Failed to retry message!", ex);
            }
        }

        /// <summary>
        /// Assign single message item to list of internal users
        /// </summary>
        /// <param name="msg">Owner</param>
        /// <param name="userList">List of User IDs</param>
        public void AssignMsg(Owner msg, List<long> userList)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // The user list is passed as the assignees.
                action.ExeActionMsg(ActionType.Assign, msg, userList);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.AssignMsg, "Failed to assign message!", ex);
            }

            // Reached only after the assignment succeeded. One notification is sent per assigned
            // user, with the flag true, where ForwardMsgToUser passes false.
            foreach (long userID in userList)
                SendAFNotify(userID, msg.MessageID, true);
        }

        /// <summary>
        /// Approve an approval request message
        /// </summary>
        /// <param name="appReqID">Approval Request ID</param>
        /// <param name="reply">Reply</param>
        public void ApproveMsg(long appReqID, string reply)
        {
            // Stays null if the reply throws, but the catch blocks rethrow, so the null check
            // below only guards a null returned by ReplyApprovalMsg.
            Approval app = null;
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Single approvals carry the caller's reply text, unlike the bulk approval, which
                // sends an empty string.
                app = action.ReplyApprovalMsg(appReqID, true, reply);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.ApproveMsg, "Failed to approve message!", ex);
            }

            // The notification is sent outside the try block, after the approval is stored. Its
            // own errors are logged by SendApprovalNotify and do not reach the caller.
            if (app != null)
                SendApprovalNotify(app, true);
        }

        /// <summary>
        /// Disapprove an approval request message
        /// </summary>
        /// <param name="appReqID">Approval Request ID</param>
        /// <param name="reply">Reply</param>
        public void DisapproveMsg(long appReqID, string reply)
        {
            Approval app = null;
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Same flow as ApproveMsg, with approved set to false.
                app = action.ReplyApprovalMsg(appReqID, false, reply);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.DisapproveMsg, "Failed to disapprove message!", ex);
            }

            if (app != null)
                SendApprovalNotify(app, false);
        }

        /// <summary>
        /// Save message tracking records
        /// </summary>
        /// <param name="msgID">Message ID</param>
        /// <param name="trackList">List of TrackRec</param>
        public void SaveMsgTrackRec(long msgID, List<TrackRec> trackList)
        {
            //Save Message Tracking
            foreach (TrackRec trackRec in trackList)
            {
                // A TrackRecID of 0 means a new record, and any other value updates an existing
                // one. Example: ID 0 calls CreateTrackRec and, on failure, logs Fatal and uses
                // SaveMsgTrackRec; ID 15 calls UpdateTrackRec and logs Warning with
                // UpdateMsgTrackRec.
                bool createTrackRec = (trackRec.TrackRecID == 0) ? true : false;
                try
                {
                    // A new provider is created for each record.
                    IMessageBL msgBL = ProviderBL.CreateMsgProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                    // Under delegation the record is attributed to the delegator rather than the
                    // acting user. Both the user ID and the message ID are written onto the
                    // caller's objects.
                    trackRec.UserID = _IsDelegated ? _DelegatorID : _UserID;
                    trackRec.MessageID = msgID;
                    if (createTrackRec)
                    {
                        msgBL.CreateTrackRec(trackRec);
                    }
                    else
                    {
                        msgBL.UpdateTrackRec(trackRec);
                    }
                }
                catch (GARTEVIOException gartevioEx)
                {
                    LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.MessageTrack, createTrackRec ? ErrorLevel.Fatal : ErrorLevel.Warning);
                    // Rethrowing inside the loop stops at the first failing record. Records
                    // already saved stay saved, and delegation history is not written.
                    throw gartevioEx;
                }
                catch (System.Exception ex)
                {
                    LoggerManager.LogError(_ConnStr, ex, ErrorGroup.MessageTrack, createTrackRec ? ErrorLevel.Fatal : ErrorLevel.Warning);
                    throw new GARTEVIOException((createTrackRec) ? (int)MessageErrors.SaveMsgTrackRec : (int)MessageErrors.UpdateMsgTrackRec,
                        createTrackRec ? "Failed to create message's track record!" : "Failed to update message's track record!", ex);
                }
            }

            // Save Delegation History
            if (_IsDelegated)
            {
                // Written once after all track records, and only for delegated instances, even
                // when trackList is empty. This call is outside any try block, so its exceptions
                // reach the caller unwrapped and unlogged.
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                action.CreateDelgHistory(msgID, (int)MessageActions.Track);
            }
        }

        /// <summary>
        /// Mark single message item as read
        /// </summary>
        /// <param name="msg">Owner</param>
        public void MarkMsgAsRead(Owner msg)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Wraps the single owner in a list to reuse the bulk mark method.
                action.MarkMsgList(new List<Owner>() { msg }, true);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.MarkMsgAsRead, "Failed to mark message as read!", ex);
            }
        }

        /// <summary>
        /// Mark single message item as unread
        /// </summary>
        /// <param name="msg">Owner</param>
        public void MarkMsgAsUnread(Owner msg)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Same as MarkMsgAsRead, with the flag false.
                action.MarkMsgList(new List<Owner>() { msg }, false);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.MarkMsgAsUnread, "Failed to mark message as unread!", ex);
            }
        }

        /// <summary>
        /// Retry notification for a failed message
        /// </summary>
        /// <param name="msg"></param>
        public void RetryMsgFailedNotify(Owner msg)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Retries the notification for a message through the RetryNotify action type.
                action.ExeActionMsg(ActionType.RetryNotify, msg, new List<long>());
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Message, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Message, ErrorLevel.Warning);
                throw new GARTEVIOException((int)MessageErrors.RetryMsgFailedNotify, "Failed to retry message that has failed notification!", ex);
            }
        }

        /// <summary>
        /// Print transaction to local
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        /// <param name="fileType">Download File Type</param>
        /// <param name="deselectPages">pages deselected by user</param>
        /// <returns>File bytes</returns>
        public byte[] PrintXsactLocal(long xsactID, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Transaction printing logs GARTEVIO failures in the Document group at Error
                // level. Other failures are wrapped without logging.
                return action.PrintLocalXsact(xsactID, fileType, deselectPages, skipBrokenPage);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Document, ErrorLevel.Error);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)TransactionErrors.PrintXactLocal, "Failed to print transaction locally!", ex);
            }
        }

        /// <summary>
        /// Save transaction
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        /// <param name="fileType">Download File Type</param>
        /// <param name="deselectPages">pages deselected by user</param>
        /// <returns>File bytes</returns>
        public byte[] SaveXsactFile(long xsactID, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // isMsg is false because the ID is a transaction ID. The owner is marked with the
                // Save view before the file is built.
                action.UpdateMsgOwner(xsactID, false, (int)ViewType.Save);
                return GetMsgBytes(xsactID, false, fileType, deselectPages, skipBrokenPage, false);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Document, ErrorLevel.Error);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)TransactionErrors.SaveXsactFile, "Failed to save transaction file!", ex);
            }
        }

        /// <summary>
        /// Print transaction to network printer
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        /// <param name="printerID">Printer ID</param>
        /// <param name="pageSize">Printer Page Size</param>
        /// <param name="printBanner">Banner Page</param>
        /// <param name="deselectPages">pages deselected by user</param>
        public int PrintXsactNetwork(long xsactID, int printerID, string pageSize, bool printBanner, List<int> deselectPages)
        {
            bool isError = false;
            try
            {
                // The printer is validated before anything is queued, as in PrintMsgNetwork.
                Printer printer = GetNetworkPrinter(printerID, pageSize, printBanner);
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);

                // The same delegate type is used with isMsg false, so MsgAction treats the ID as a
                // transaction.
                DoPrintMsgNetwork workerMethod = action.PrintMsgNetwork;
                // Asynchronous Printing
                workerMethod.BeginInvoke(xsactID, false, printer, printBanner ? (int)PrintWith.Logo + (int)PrintWith.Barcode : (int)PrintWith.Barcode, null, null);
                // Generate transaction & update owner to print status, to keep track on those print messages (either active print, user retry via job history or stuck)
                action.UpdateMsgOwner(xsactID, false, (int)ViewType.Print);

                // A call that does not throw returns 0, meaning the print was queued and the owner
                // updated.
                return 0;
            }
            catch (GARTEVIOException gartevioEx)
            {
                // Transaction print failures are logged in the Transaction group at Warning level,
                // unlike the Serious and Error levels used for message printing.
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Transaction, ErrorLevel.Warning);
                isError = true;
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Transaction, ErrorLevel.Warning);
                isError = true;
                throw new GARTEVIOException((int)TransactionErrors.PrintXactNetwork, "Failed to print transaction to network printer!", ex);
            }
            finally
            {
                // The transaction ID is logged directly, so no lookup is needed here, unlike
                // PrintMsgNetwork.
                LoggerManager.LogActionTrail(_ConnStr, isError ? (int)EventCode.PrintFailed : (int)EventCode.PrintSucceed
                , _UserID, _DelegatorID > 0 ? _DelegatorID.ToString() : string.Empty, xsactID.ToString(), _IPAddress);
            }
        }

        /// <summary>
        /// Cancel transaction
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        /// <returns>List of tracking records</returns>
        public List<string> CancelXsact(long xsactID)
        {
            List<string> returnValue = new List<string>();
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Returns the strings produced by the Cancel action on the transaction.
                returnValue = action.ExeActionXsact(ActionType.Cancel, xsactID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Transaction, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Transaction, ErrorLevel.Warning);
                throw new GARTEVIOException((int)TransactionErrors.CancelXact, "Failed to cancel transaction!", ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Pause transaction
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        public void PauseXsact(long xsactID)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Transaction actions go through ExeActionXsact, which takes only the action type
                // and the transaction ID.
                action.ExeActionXsact(ActionType.Pause, xsactID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Transaction, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Transaction, ErrorLevel.Warning);
                throw new GARTEVIOException((int)TransactionErrors.PauseXact, "Failed to pause transaction!", ex);
            }
        }

        /// <summary>
        /// Resume transaction
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        public void ResumeXsact(long xsactID)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                action.ExeActionXsact(ActionType.Resume, xsactID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Transaction, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Transaction, ErrorLevel.Warning);
                throw new GARTEVIOException((int)TransactionErrors.ResumeXact, "Failed to resume transaction!", ex);
            }
        }

        /// <summary>
        /// Retry send failed transaction
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        public void RetryFailedXsact(long xsactID)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Retries a transaction whose send failed.
                action.ExeActionXsact(ActionType.RetryFailed, xsactID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Transaction, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Transaction, ErrorLevel.Warning);
                throw new GARTEVIOException((int)TransactionErrors.RetryXactFailedSend, "Failed to retry failed transaction!", ex);
            }
        }

        /// <summary>
        /// Retry all notification for a failed transaction
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        public void RetryXsactFailedNotify(long xsactID)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Uses the RetryNotify action type. RetryFailedNotify below uses
                // RetryFailedNotify. Both log in the TransactionTrack group.
                action.ExeActionXsact(ActionType.RetryNotify, xsactID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.TransactionTrack, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.TransactionTrack, ErrorLevel.Warning);
                throw new GARTEVIOException((int)TransactionErrors.RetryXactFailedNotify, "Failed to retry transaction that has failed notifications!", ex);
            }
        }

        /// <summary>
        /// Retry notification for failed notifications
        /// </summary>
        /// <param name="xsactID">Transaction ID</param>
        public void RetryFailedNotify(long xsactID)
        {
            try
            {
                MsgAction action = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
                // Uses the RetryFailedNotify action type on the transaction.
                action.ExeActionXsact(ActionType.RetryFailedNotify, xsactID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.TransactionTrack, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.TransactionTrack, ErrorLevel.Warning);
                throw new GARTEVIOException((int)TransactionErrors.RetryFailedNotify, "Failed to retry failed notification!", ex);
            }
        }
        #endregion

        #region Private methods
        //Get File Bytes
        private byte[] GetMsgBytes(long id, bool isMsg, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage, bool isPrint)
        {
            // Builds the requested file through MsgAction. Both callers pass isPrint false, with
            // isMsg telling message IDs apart from transaction IDs.
            MsgAction utility = new MsgAction(_UserID, _DelegatorID, _IsDelegated, _IPAddress, _Culture, _ConnStr);
            return utility.GetMsgFile(id, isMsg, fileType, deselectPages, skipBrokenPage, isPrint);
        }

        //Send Approval Notification
        private void SendApprovalNotify(Approval app, bool approved)
        {
            // Passes the approval's AssignToUserID and FromUserID, the approved or disapproved
            // ad-hoc type, and the message ID to Xporter. Every exception is logged as Critical
            // and swallowed, so a notification failure never fails or reverses an approval that is
            // already stored.
            try
            {
                Xporter xporter = new Xporter(_ConnStr);
                xporter.SendAdhocEmail(app.AssignToUserID, app.FromUserID, approved ? AdhocType.APPROVEDMESSAGE : AdhocType.DISAPPROVEDMESSAGE, app.MessageID, true);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Notification, ErrorLevel.Critical);
            }
        }

        //Get printer
        private Printer GetNetworkPrinter(int printerID, string pageSize, bool printBanner)
        {
            // A null result means the ID is unknown. It raises InvalidPrinterID, which the calling
            // print method logs and rethrows.
            Printer printer = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetPrinterByID(printerID);
            if (printer == null)
                throw new GARTEVIOException((int)MessageErrors.InvalidPrinterID, "Invalid printer ID!");

            // The page size is written onto the returned printer object, so it applies to this job
            // only through that object.
            printer.PageSize = pageSize;
            // A banner page can be switched off by the caller but never switched on. Example:
            // AllowBannerPage false with printBanner true stays false; true with printBanner false
            // becomes false; true with true stays true.
            if (printer.AllowBannerPage)//for logo printer
                printer.AllowBannerPage = printBanner;

            return printer;
        }
        #endregion

        #region Folder methods
        /// <summary>
        /// Create a new personal folder
        /// </summary>
        /// <param name="folderName">Folder Name</param>
        /// <param name="parentFolderID">Parent Folder's ID</param>
        /// <returns>Folder ID</returns>
        public int CreatePersonalFolder(string folderName, int parentFolderID)
        {
            int returnID = 0;
            try
            {
                // The folder is created for the current user under parentFolderID. The returned ID
                // comes from CreatePersonal, and the method returns 0 only if that call returns 0.
                IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                Folder folder = new Folder()
                {
                    UserID = _UserID,
                    FolderName = folderName,
                    ParentFolderID = parentFolderID
                };
                returnID = folderBL.CreatePersonal(folder);
            }
            catch (GARTEVIOException gartevioEx)
            {
                // Creation failures are logged as Fatal, renames as Warning and deletes as
                // Informational. Non-GARTEVIO errors in these folder methods are wrapped without
                // logging.
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Folder, ErrorLevel.Fatal);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)FolderErrors.CreatePersonal, "Failed to create new personal folder!", ex);
            }
            return returnID;
        }

        /// <summary>
        /// Rename the personal folder
        /// </summary>
        /// <param name="folderID">Folder ID</param>
        /// <param name="folderName">Folder's new name</param>
        public void RenamePersonalFolder(int folderID, string folderName)
        {
            try
            {
                IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // UserID is set from the current user, so the provider acts on this user's folder.
                Folder folder = new Folder()
                {
                    FolderID = folderID,
                    FolderName = folderName,
                    UserID = _UserID
                };
                folderBL.RenamePersonal(folder);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Folder, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)FolderErrors.RenamePersonal, "Failed to rename personal folder!", ex);
            }
        }

        /// <summary>
        /// Delete personal folder
        /// </summary>
        /// <param name="folderID">Folder ID</param>
        public void DeletePersonalFolder(int folderID)
        {
            try
            {
                IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Only the user and folder IDs are filled in for the delete.
                Folder folder = new Folder()
                {
                    UserID = _UserID,
                    FolderID = folderID,
                };
                folderBL.DeletePersonal(folder);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Folder, ErrorLevel.Informational);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)FolderErrors.DeletePersonal, "Failed to delete personal folder!", ex);
            }
        }
        #endregion

        #region Contact related methods
        // AddressBook
        /// <summary>
        /// Create a new User's Address Book
        /// </summary>
        /// <param name="addrBookName">AddressBook Name</param>
        /// <returns>AddressBook ID</returns>
        public int CreateAddrBook(string addrBookName)
        {
            int returnID = 0;
            try
            {
                // The address book belongs to the current user, and its new ID is returned.
                IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                AddrBook ab = new AddrBook()
                {
                    UserID = _UserID,
                    AddrBookName = addrBookName
                };
                returnID = abBL.CreateUserAddrBook(ab);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Contact, ErrorLevel.Fatal);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)ContactErrors.CreateAddrBook, "Failed to create new address book!", ex);
            }
            return returnID;
        }

        /// <summary>
        /// Rename address book
        /// </summary>
        /// <param name="addrBookID">AddressBook ID</param>
        /// <param name="addrBookName">AddressBook's new name</param>
        public void RenameAddrBook(int addrBookID, string addrBookName)
        {
            try
            {
                IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                AddrBook ab = new AddrBook()
                {
                    AddrBookID = addrBookID,
                    AddrBookName = addrBookName,
                    UserID = _UserID
                };
                abBL.UpdateUserAddrBook(ab);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Contact, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)ContactErrors.RenameAddrBook, "Failed to rename address book!", ex);
            }
        }

        /// <summary>
        /// Delete address book
        /// </summary>
        /// <param name="addrBookID">AddressBook ID</param>
        public void DeleteAddrBook(int addrBookID)
        {
            try
            {
                IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Only the ID is passed. Unlike the rename, no UserID is attached to the request.
                abBL.DeleteAddrBook(addrBookID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Contact, ErrorLevel.Informational);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)ContactErrors.DeleteAddrBook, "Failed to delete address book!", ex);
            }
        }

        //Domain Address Book
        /// <summary>
        /// Edit domain address book
        /// </summary>
        /// <param name="addrBook"></param>
        public void EditDomainAddrBook(AddrBook addrBook)
        {
            try
            {
                //Check User Rights
                string value = ProviderBL.CreateCfgRetrProvider(_ConnStr).GetConfigValueByID(_UserID, "USER.ADDRBOOK.EDIT");
                // Trim requires a non-null value. A null from configuration raises a
                // NullReferenceException, which the last catch wraps as UpdateDomainBook. Because
                // of the trim, " 0 " also blocks editing, unlike the check in
                // DeleteMsgPermanently.
                if (value.Trim().Equals("0"))
                    throw new GARTEVIOException((int)CommonErrors.NoRights, "User not allow to edit domain address book!");

                //Get Domain ID
                AddrBook ab = ProviderBL.CreateABRetrProvider(_ConnStr).GetDomainAddrBookByID(addrBook.AddrBookID);
                // The domain ID is taken from the stored book rather than from the caller, so any
                // DomainID on the incoming object is overwritten. If the lookup returns null, the
                // resulting exception is wrapped as UpdateDomainBook.
                addrBook.DomainID = ab.DomainID;

                //Update
                IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);

                //for ExchangeLDAP
                if (addrBook.ConnectionType > (int)BL.IF.AddressBookRef.ODBC)
                {
                    // generate new Exchange LDAP Connection String
                    ExchConnStrParser parser;
                    // EXCHANGE_2003 uses the ExchConnStrParser overload that also takes
                    // FBAEnabled. Every other type above ODBC uses the overload without it.
                    if (addrBook.ConnectionType == (int)BL.IF.AddressBookRef.EXCHANGE_2003)
                    {
                        parser = new ExchConnStrParser(addrBook.ServerAddress
                            , addrBook.FBAEnabled
                            , addrBook.LoginDomain
                            , addrBook.LoginUserID
                            , addrBook.LoginPassword
                            , addrBook.PublicAddressBook);
                    }
                    else
                    {
                        parser = new ExchConnStrParser(addrBook.ServerAddress
                            , addrBook.LoginDomain
                            , addrBook.LoginUserID
                            , addrBook.LoginPassword
                            , addrBook.PublicAddressBook);
                    }
                    // The generated string replaces whatever connection string the caller sent.
                    addrBook.ConnectionString = parser.ConnStr;
                }
                // The update runs only after the rights check, the domain lookup and any
                // connection-string generation have all succeeded.
                abBL.UpdateDomainAddrBook(addrBook);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Contact, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)DirectoryErrors.UpdateDomainBook, "Failed to update domain address book!", ex);
            }
        }

        // Contact
        /// <summary>
        /// Save contact
        /// </summary>
        /// <param name="contact">Contact</param>
        /// <param name="addressList">List of ContactAddress</param>
        /// <returns>Contact ID</returns>
        public override long SaveContact(Contact contact, List<ContactAddress> addressList)
        {
            // Ownership is forced to the current user before the base save, whatever UserID the
            // caller set.
            contact.UserID = _UserID;
            return base.SaveContact(contact, addressList);
        }

        /// <summary>
        /// Save generic contact
        /// </summary>
        /// <param name="contact">Contact</param>
        /// <param name="addressList">List of ContactAddress</param>
        /// <returns>Contact Address</returns>
        public override ContactAddress SaveGenericContact(Contact contact, List<ContactAddress> addressList)
        {
            // The generic contact is also saved under the current user's ID.
            contact.UserID = _UserID;
            return base.SaveGenericContact(contact, addressList);
        }

        /// <summary>
        /// Save contact group
        /// </summary>
        /// <param name="group">Contact Group</param>
        /// <param name="contactList">List of ContactAddress</param>
        /// <returns>Contact ID</returns>
        public override long SaveContactGrp(Contact group, List<ContactAddress> contactList)
        {
            // The contact group is saved under the current user's ID.
            group.UserID = _UserID;
            return base.SaveContactGrp(group, contactList);
        }

        /// <summary>
        /// Import contact
        /// </summary>
        /// <param name="importInfo">ImportContact entity</param>
        /// <returns>Data Table</returns>
        public override DataTable ImportContact(ImportContact importInfo)
        {
            // The import is stamped with the current user's ID before the base import runs.
            importInfo.UserID = _UserID;
            return base.ImportContact(importInfo);
        }
        #endregion

        #region Document related methods

        /// <summary>
        /// Create document folder
        /// </summary>
        /// <param name="folderName">Folder Name</param>
        /// <returns>Folder ID</returns>
        public int CreateDocFolder(string folderName)
        {
            int returnID = 0;
            try
            {
                // The document folder is created for the current user, and the new ID is returned.
                IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                Folder folder = new Folder()
                {
                    FolderName = folderName,
                    UserID = _UserID
                };
                returnID = folderBL.CreateDocument(folder);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Folder, ErrorLevel.Fatal);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)FolderErrors.CreateDocument, "Failed to create new document folder!", ex);
            }
            return returnID;
        }

        /// <summary>
        /// Rename the document folder
        /// </summary>
        /// <param name="folderID">Folder ID</param>
        /// <param name="folderName">Folder's new name</param>
        public void RenameDocFolder(int folderID, string folderName)
        {
            try
            {
                IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                Folder folder = new Folder()
                {
                    FolderID = folderID,
                    FolderName = folderName,
                    UserID = _UserID
                };
                // Document folder renames go through UpdateDocument with the current user's ID
                // attached.
                folderBL.UpdateDocument(folder);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Folder, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)FolderErrors.RenameDocument, "Failed to rename document folder!", ex);
            }
        }

        /// <summary>
        /// Delete document folder
        /// </summary>
        /// <param name="folderID">Folder ID</param>
        public void DeleteDocFolder(int folderID)
        {
            try
            {
                IFolderBL folderBL = ProviderBL.CreateFolderProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // Only the folder ID is passed to the provider.
                folderBL.DeleteDocument(folderID);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Folder, ErrorLevel.Informational);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)FolderErrors.DeleteDocument, "Failed to delete document folder!", ex);
            }
        }
        #endregion

        #region Other methods
        /// <summary>
        /// Save user profile
        /// </summary>
        /// <param name="userContact">Contact</param>
        /// <param name="addrList">List of ContactAddress</param>
        public void SaveUser(Contact userContact, List<ContactAddress> addrList)
        {
            try
            {
                //1. Validation
                bool preferedExists = false;
                // Validation passes if at least one address has the preferred address type, is
                // primary and is not removed. Example: preferred type 2 with the only type-2
                // address marked removed fails; adding a primary, non-removed type-2 address
                // passes.
                foreach (ContactAddress addr in addrList)
                {
                    if (addr.AddressTypeID == userContact.PreferAddressTypeID
                        && addr.IsPrimary && !addr.IsRemoved)
                    {
                        preferedExists = true;
                        break;
                    }
                }

                // An empty address list skips this check, so a profile can be saved with no
                // addresses at all.
                if (!preferedExists && addrList.Count > 0)
                {
                    string message = "Your prefered address is set to {0}. Please create/select a {0} to be primary.";
                    // The logged text fills {0} with the display name of the preferred address
                    // type from GetAddrTypeStr.
                    LoggerManager.LogError(_ConnStr, new System.Exception(string.Format(message, GetAddrTypeStr(userContact.PreferAddressTypeID)))
                        , ErrorGroup.User, ErrorLevel.Warning);
                    throw new GARTEVIOException((int)UserErrors.InconsistentPrefAddress, "Your prefered address is set to {0}. Please create/select a {0} to be primary.");
                }

                //2. Save contact's properties
                userContact.ContactID = _User.UserContact.ContactID;
                userContact.IsContactGrpViewOnly = _User.UserContact.IsContactGrpViewOnly;
                userContact.VisibilityID = _User.UserContact.VisibilityID;
                userContact.IsRRFOn = _User.UserContact.IsRRFOn;
                userContact.IsRRSOn = _User.UserContact.IsRRSOn;
                userContact.Desc = _User.UserContact.Desc;
                userContact.AddrBookID = _User.AddrBookID;

                IAddrBookBL abBL = ProviderBL.CreateAddrBookProvider(_UserID, _IPAddress, _Culture, _ConnStr);
                // The contact is updated before its addresses. If saving the addresses fails, the
                // contact changes are already stored.
                abBL.UpdateContact(userContact);

                //3. Save contact's address
                if (addrList.Count > 0)
                {
                    // The same provider instance saves the addresses under the user's own
                    // ContactID.
                    SaveContactAddress(addrList, userContact.ContactID, abBL, false);
                }
            }
            catch (GARTEVIOException gartevioEx)
            {
                // GARTEVIO errors, including the validation error above, are rethrown here without
                // logging.
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)UserErrors.UpdateMyProfile, "Failed to update user profile!", ex);
            }
        }

        /// <summary>
        /// Save new password
        /// </summary>
        /// <param name="currentPwd">Current Password</param>
        /// <param name="newPwd">New Password</param>
        public void SaveNewPassword(string currentPwd, string newPwd)
        {
            // The provider is created outside the try block, so a failure creating it reaches the
            // caller unwrapped.
            IUserBL userBL = ProviderBL.CreateUserProvider(_UserID, _IPAddress, _Culture, _ConnStr);
            try
            {
                userBL.UpdatePassword(_UserID, currentPwd, newPwd);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.User, ErrorLevel.Warning);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException((int)UserErrors.UpdateMyPassword, "Failed to update user password!", ex);
            }

            // The notification is sent only after the password update returned without throwing.
            IXporter xporter = new Xporter(_ConnStr);
            try
            {
                // The user is both sender and recipient, with message ID 0. Failures are logged as
                // Critical and swallowed, so the password change stands even if the email fails.
                xporter.SendAdhocEmail(_UserID, _UserID, AdhocType.PASSWORD, 0, false);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.User, ErrorLevel.Critical);
            }
        }

        /// <summary>
        /// Save delegation profile
        /// </summary>
        /// <param name="profile">DelgProfile entity</param>
        /// <returns>Profile ID</returns>
        public override int SaveDelgProfile(DelgProfile profile)
        {
            // The delegation profile is saved under the current user's ID, overriding the caller's
            // value.
            profile.UserID = _UserID;
            return base.SaveDelgProfile(profile);
        }
        #endregion

        #region Print Driver method
        public string UploadPDDoc(byte[] fileBytes, string fileName)
        {
            string extFileName = string.Empty;

            try
            {
                // A new document number names the temp file, so separate uploads do not overwrite
                // each other's file as long as the numbers differ.
                long fileNum = UserHelper.GetDocumentID(_ConnStr);
                DocStore store = ProviderBL.CreateDocRetrProvider(_ConnStr).GetDocStore(_UserID, "105.MESSAGE.ATTACHMENT", -1);

                // Storage starts with a ".tif" name, but its FilePath is replaced below with a
                // path that uses the caller's file extension.
                Storage storage = new Storage(store, string.Format("{0}.tif", fileNum.ToString()), true);
                // Adds a trailing backslash if the store path lacks one. Example: store path
                // D:\Store, number 123 and file page.pdf give D:\Store\Temp\123.pdf on the next
                // line.
                string filePath = store.FullPath.Trim().EndsWith("\\") ? store.FullPath.Trim() : string.Format(@"{0}\", store.FullPath.Trim());
                filePath = string.Format(@"{0}Temp\{1}{2}", filePath, fileNum, Path.GetExtension(fileName));
                storage.FilePath = filePath;
                // ExtendedFilePath is read after FilePath is set, so it reflects the Temp path
                // built above.
                extFileName = storage.ExtendedFilePath;

                // Writes the uploaded bytes to that file. SendPDMessage later reads the file and
                // deletes it.
                DocHelper.UploadDoc(extFileName, fileBytes);
            }
            catch (GARTEVIOException gartevioEx)
            {
                LoggerManager.LogError(_ConnStr, gartevioEx, ErrorGroup.Document, ErrorLevel.Emergency);
                throw gartevioEx;
            }
            catch (System.Exception ex)
            {
                // Logged at Emergency level. Unlike most methods here, a non-GARTEVIO exception is
                // rethrown as it is rather than wrapped.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Document, ErrorLevel.Emergency);
                throw ex;
            }

            // The caller receives the path in encrypted form. It is expected back as a document's
            // AttachSourcePath, where SendPDMessage decrypts it.
            return DocHelper.EncryptExtFilePath(extFileName);
        }
        #endregion

        /// <summary>
        /// Matches the signature of MsgAction.PrintMsgNetwork so that the print methods above can
        /// start it with BeginInvoke. The int result is not collected by those callers.
        /// </summary>
        public delegate int DoPrintMsgNetwork(long id, bool isMsg, Printer printer, int printWith);
    }
}
