/*
 * Carries out user actions on messages, transactions (xsacts) and transmissions (xmits) for one
 * session: folder moves, deletes, forwarding, assigning, cancelling, pausing, resuming, retries,
 * resends, approval replies, queue and schedule resets, file retrieval and printing. Each instance
 * holds the acting user, an optional delegator, the IP address, the culture and the connection
 * string. Methods build business-layer providers from these on each call rather than keeping them.
 * In a delegated session, owner lookups and most business calls use the delegator's ID, and after
 * an action most methods write an extra action-trail entry through CreateDelgHistory. Cancel
 * actions return strings of the form server||port||id||efdr, which the caller uses to end
 * sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Fax;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Log;
using BRIRONIX.Entity.Dir;
using BRIRONIX.DL.DC;
using log4net;
using BRIRONIX.BL;
using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BP.IF.Msg;
using BRIRONIX.BL.UT.Xport;
using BRIRONIX.BL.UT.Merge;
using BRIRONIX.BL.UT.Enums;
using BRIRONIX.Entity;
using System.IO;

namespace BRIRONIX.BP.Helper
{
    /// <summary>
    /// Keeps no provider objects between calls, so one instance can run any sequence of the public
    /// methods; only the identity and connection fields below are shared.
    /// </summary>
    internal class MsgAction
    {
        /// <summary>
        /// Stays 0 when the short constructor is used, so CreateDelgHistory then writes "0" as the
        /// delegator.
        /// </summary>
        private long _DelegatorID = 0;
        private long _UserID = 0;
        /// <summary>
        /// Controls which ID the business calls act for: the delegator when true, otherwise
        /// _UserID. It also decides whether each action writes a delegation history entry.
        /// </summary>
        private bool _IsDelegated = false;
        private string _IPAddress = string.Empty;
        string _Culture = string.Empty;
        /// <summary>
        /// Loaded once in the constructor and passed to every MsgManager built here. It holds the
        /// delegator's record when the session is delegated, otherwise the user's.
        /// </summary>
        private User _User = null;
        private DbConnectionString _ConnStr = null;

        public MsgAction(long userID, long delegatorID, bool isDelegated, string ipAddr,
            string culture, DbConnectionString connStr)
        {
            // _UserID is always the signed-in user, even when delegated; it is still the user
            // passed to the providers and to the action trail.
            this._UserID = userID; this._DelegatorID = delegatorID; this._IsDelegated = isDelegated;
            this._IPAddress = ipAddr; this._Culture = culture;
            // The user lookup uses the constructor argument connStr, so it does not depend on
            // _ConnStr being assigned first.
            this._User = BRIRONIX.BP.Retrieval.GetUserByID(this._IsDelegated ?
                delegatorID : userID, connStr);
            this._ConnStr = connStr;
        }

        /// <summary>
        /// Builds a non-delegated session: _DelegatorID stays 0 and _IsDelegated stays false, so
        /// every call acts for userID.
        /// </summary>
        public MsgAction(long userID, string ipAddr, string culture,
            DbConnectionString connStr)
        {
            this._UserID = userID;
            this._IPAddress = ipAddr; this._Culture = culture;
            this._User = BRIRONIX.BP.Retrieval.GetUserByID(userID, connStr);
            this._ConnStr = connStr;
        }

        #region msg action

        // use this when you need to do a manual routing, an action may has effect
        // on more than one address or transmission
        public List<string> ExeActionMsgList(ActionType actionType, List<Owner> msgList,
            List<long> userList)
        {
            // Gathers cancel strings across all messages; it stays empty for every action other
            // than Cancel.
            List<string> cancelList = new List<string>();

            foreach (Owner msg in msgList)
            {
                // Each message is handled on its own through ExeActionMsg, so an exception on one
                // message stops the loop and the caller gets no list for the messages already
                // done.
                List<string> oneCancelList = ExeActionMsg(actionType, msg, userList);
                if (actionType == ActionType.Cancel)
                {
                    // list of canceled address, serverip||port||msgid||efdr
                    cancelList.AddRange(oneCancelList);
                }
                // The Sent owner update runs after every action in the list, whatever the action
                // type.
                UpdateMsgOwner(msg.MessageID, true, (int)ViewType.Sent);
            }

            // For Cancel with two messages that each have one live address, the list holds two
            // entries, in message order.
            return cancelList;
        }

        public void MoveMsgList(List<Owner> msgList, int folderID)
        {
	        // CreateMsgProvider is called with the user ID and culture, and MoveMessage receives
	        // the acting ID separately.
	        IMessageBL msgBL = ProviderBL.CreateMsgProvider(this._UserID, this._IPAddress,
                this._Culture, this._ConnStr);
            BRIRONIX.BL.IF.Data.IMsgRetrieval provider = ProviderBL.CreateMsgRetrProvider(
                this._ConnStr);
            // A folder ID of 0 stands for the system folder; any other ID is treated as a user
            // folder.
            string folderType = "USR"; // move to system or user folder
            if (folderID == 0)
                folderType = "SYS";

            // Keeps the requested target, because the spam check below can change folderID and
            // folderType for one message.
            int reqFolderID = folderID; string reqFolderType = folderType;
            foreach (Owner msg in msgList)
            {
                // Restores the requested target on each pass. Without this reset, a spam redirect
                // for one message would also send every later message to the spam folder.
                folderID = reqFolderID; folderType = reqFolderType;
                // if it's to move spam to inbox, check if the caller is blacklisted
                if (folderID == 0 && provider.GetMessageInfoByID(msg.MessageID).MessageTypeID == 2)
                {
                    // should check the remote party from the 1st xsact
                    Transact xsact = provider.GetXsactByID(provider.Get1stXsactIDByMsg(msg.MessageID));
                    // Blacklisting is checked against the inbound list of the signed-in user, even
                    // in a delegated session, using the canonical address of the message's first
                    // xsact.
                    if (MsgHelper.IsBlackListed(this._UserID, xsact.CanonicalAddr, this._ConnStr, (int)MsgType.Inbound))
                    {
                        folderID = 1012; // move to spam folder instead
                        folderType = "USR";
                    }
                }

                // Moves the message for the delegator when delegated, so it lands in the
                // delegator's folder.
                msgBL.MoveMessage(msg.MessageID, folderID, folderType,
                    this._IsDelegated ? this._DelegatorID : this._UserID, msg.UserMsgID);

                if (this._IsDelegated)
                {
                    // Writes history code 7001 only when the final folder is 1007. If the spam
                    // check redirected the message to 1012, the 7018 branch is taken instead.
                    if (folderID == 1007) // inbox - move message in
                        CreateDelgHistory(msg.MessageID, 7001);
                    else
                        CreateDelgHistory(msg.MessageID, 7018);
                }

            }
        }

        /// <summary>
        /// Single-message form of MoveMsgList with the same spam redirect and delegation history.
        /// It is built separately here rather than by calling MoveMsgList with one item.
        /// </summary>
        public void MoveMsg(Owner msg, int folderID)
        {
            IMessageBL msgBL = ProviderBL.CreateMsgProvider(this._UserID, this._IPAddress,
                this._Culture, this._ConnStr);
            BRIRONIX.BL.IF.Data.IMsgRetrieval provider = ProviderBL.CreateMsgRetrProvider(
                this._ConnStr);
            // As in MoveMsgList, folder 0 means the system folder; any other ID means a user
            // folder.
            string folderType = "USR"; // move to system or user folder
            if (folderID == 0)
                folderType = "SYS";

            // if it's to move spam to inbox, check if the caller is blacklisted
            if (folderID == 0 && provider.GetMessageInfoByID(msg.MessageID).MessageTypeID == 2)
            {
                // should check the remote party from the 1st xsact
                Transact xsact = provider.GetXsactByID(provider.Get1stXsactIDByMsg(msg.MessageID));
                if (MsgHelper.IsBlackListed(this._UserID, xsact.CanonicalAddr, this._ConnStr, (int)MsgType.Inbound))
                {
                    folderID = 1012; // move to spam folder instead
                    folderType = "USR";
                }
            }

            // folderID here already reflects any spam redirect, so the delegation history below
            // records where the message actually went.
            msgBL.MoveMessage(msg.MessageID, folderID, folderType,
                this._IsDelegated ? this._DelegatorID : this._UserID, msg.UserMsgID);

            if (this._IsDelegated)
            {
                if (folderID == 1007) // inbox - move message in
                    CreateDelgHistory(msg.MessageID, 7001);
                else
                    CreateDelgHistory(msg.MessageID, 7018);
            }
        }

        // single method to handle the xsact actions
        public List<string> ExeActionMsg(ActionType actionType, Owner msg, List<long> userList)
        {
            // Filled only by the Cancel case; every other action returns an empty list.
            List<string> cancelList = new List<string>();
            try
            {
                IMessageBL msgBL = ProviderBL.CreateMsgProvider(this._UserID, this._IPAddress,
                    this._Culture, this._ConnStr);
                // Action-trail code written for delegated sessions after the switch. An action
                // with no case below leaves it at 0, and 0 is still logged when delegated.
                int delegatorLogCtrlNum = 0;
                // Business calls record the delegator as the acting owner when delegated; the
                // user's owner record ID is passed as the log reference.
                long logUserID = this._IsDelegated ? this._DelegatorID : this._UserID;
                long logRefID = msg.UserMsgID;

                switch (actionType)
                {
                    case ActionType.DeletePermanent:
                    case ActionType.DeleteFromTrash:
                        // Both delete actions share this case. DeletePermanent purges, while
                        // DeleteFromTrash runs as a plain message action with no target user; both
                        // log code 7009.
                        if (actionType == ActionType.DeletePermanent)
                        {
                            // The purge provider is built only for permanent deletes.
                            var purge = ProviderBL.CreatePurgeProvider(this._UserID, this._IPAddress,
                                this._Culture, this._ConnStr);
                            // purge the message if no more users own the message
                            purge.ExePurgeByMsg(this._IsDelegated ? this._DelegatorID : this._UserID,
                                    msg.UserMsgID, msg.MessageID, true, false);
                            delegatorLogCtrlNum = 7009;
                        }
                        else // move the to system trash folder
                        {
                            // Passes 0 as the target user, because this action has no recipient.
                            msgBL.ExeMsgAction((int)ActionType.DeleteFromTrash, msg.MessageID, logUserID,
                                0, logRefID);
                            delegatorLogCtrlNum = 7009;
                        }
                        break;

                    case ActionType.ForwardToUser:
                        // For each target ID, a plain user gets one forward; any other user type
                        // is treated as a group and gets one forward per member entry, using the
                        // member's ID.
                        foreach (long userID in userList)
                        {
                            User user = BRIRONIX.BP.Retrieval.GetUserByID(userID, this._ConnStr);
                            if (user.UserType == (int)UserGroupType.USER)
                            {
                                msgBL.ExeMsgAction((int)ActionType.ForwardToUser, msg.MessageID, logUserID,
                                    userID, logRefID);
                            }
                            else
                            {
                                foreach (UserGroupEntry entry in user.GroupEntryList)
                                {
                                    msgBL.ExeMsgAction((int)ActionType.ForwardToUser, msg.MessageID, logUserID,
                                        entry.UserID, logRefID);
                                }
                            }
                        }

                        // Marks the message as sent for the acting owner. ExeActionMsgList runs
                        // the same Sent update again for each message after this returns.
                        UpdateMsgOwner(msg.MessageID, true, (int)ViewType.Sent);
                        delegatorLogCtrlNum = 7002;
                        break;

                    case ActionType.Cancel:
                        // The business call returns one row per address still being sent, each
                        // with the server IP, port and xEFDR columns used to build the kill
                        // string.
                        DataTable addrList = msgBL.ExeCancelMsgAction(msg.MessageID, logUserID, logRefID);
                        if (addrList.Rows.Count > 0)
                        {
                            foreach (DataRow row in addrList.Rows)
                            // will kill the session in 1st tier
                            {
                                cancelList.Add(string.Format("{0}||{1}||{2}||{3}", row["xServerIP"].ToString().Trim(),
                                    row["xPortNo"].ToString().Trim(), msg.MessageID.ToString(), row["xEFDR"].ToString()));
                            }
                        }
                        delegatorLogCtrlNum = 7011;
                        break;

                    case ActionType.Pause:
                        msgBL.ExeMsgAction((int)ActionType.Pause, msg.MessageID, logUserID,
                            0, logRefID);
                        delegatorLogCtrlNum = 7012;
                        break;

                    case ActionType.Resume:
                        // The resume result is a '|'-separated string with the approval request ID
                        // first and the new status second. It must contain a '|', or reading
                        // results[1] throws IndexOutOfRangeException.
                        string[] results = msgBL.ExeMsgAction((int)ActionType.Resume, msg.MessageID, logUserID,
                            0, logRefID).Split(new char[] { '|' });
                        // A blank status becomes 0. For "45|<status>", results[0] is "45" and
                        // results[1] is the status.
                        int updatedStatus = string.IsNullOrWhiteSpace(results[1]) ? 0 : Convert.ToInt32(results[1].Trim());

                        // Any other resulting status needs no follow-up here; the business layer
                        // has already changed it.
                        if (updatedStatus == (int)MessageStatus.APPROVALREQUIRED)
                        {
                            long approvalReqID = string.IsNullOrWhiteSpace(results[0]) ? 0 :
                                Convert.ToInt64(results[0].Trim());
                            // With an approval request ID above 0, an ad hoc approval-request
                            // email goes out for it. Otherwise the message continues transmission
                            // as a send.
                            if (approvalReqID > 0)
                            {
                                IXporter exporter = new BRIRONIX.BP.Msg.Xporter(this._ConnStr);
                                exporter.SendAdhocEmail(approvalReqID, this._UserID, AdhocType.APPROVALREQUEST,
                                    msg.MessageID, true);
                            }
                            else
                            {
                                MsgManager msgMan = new MsgManager(this._UserID, this._User, this._Culture,
                                    this._IPAddress, this._ConnStr);
                                msgMan.ContinueTransmission(msg.MessageID, true, MsgTypes.Send, false);
                            }
                        }
                        delegatorLogCtrlNum = 7014;
                        break;

                    case ActionType.Assign:
                        // Assignment reuses the same user-or-group fan-out as ForwardToUser,
                        // through AssignMsg.
                        AssignMsg(msgBL, msg, userList);
                        delegatorLogCtrlNum = 7008;
                        break;

                    case ActionType.RetryFailed:
                        // Retry, resend and retry-notify each build a MsgManager and continue the
                        // message (isMsg true). Only Resend passes true as the last argument.
                        MsgManager retryFailedMan = new MsgManager(this._UserID, this._User, this._Culture,
                                this._IPAddress, this._ConnStr);
                        retryFailedMan.ContinueTransmission(msg.MessageID, true, MsgTypes.Retry, false);
                        delegatorLogCtrlNum = 7007;
                        break;

                    case ActionType.Resend:
                        MsgManager resendMan = new MsgManager(this._UserID, this._User, this._Culture,
                                    this._IPAddress, this._ConnStr);
                        resendMan.ContinueTransmission(msg.MessageID, true, MsgTypes.Resend, true);
                        delegatorLogCtrlNum = 7006;
                        break;

                    case ActionType.RetryNotify:
                        MsgManager retryNotifyMan = new MsgManager(this._UserID, this._User, this._Culture,
                                this._IPAddress, this._ConnStr);
                        retryNotifyMan.ContinueTransmission(msg.MessageID, true, MsgTypes.RetryNotify, false);
                        delegatorLogCtrlNum = 7017;
                        break;
                }
                // Runs only when no exception was thrown, so a failed action leaves no delegation
                // history entry.
                if (this._IsDelegated)
                    CreateDelgHistory(msg.MessageID, delegatorLogCtrlNum);
            }
            catch (GARTEVIOException ex)
            { throw ex; }
            catch (Exception ex)
            { throw ex; }

            return cancelList;
        }

        /// <summary>
        /// Builds one combined file for several messages. The file is fetched for the delegator
        /// when delegated, and a null result counts as an error.
        /// </summary>
        public byte[] PrintLocalMsgList(List<long> msgList, DownloadFileType fileType, List<int> deselectPages, bool skipBrokenPage)
        {
            byte[] imgBytes = null;
            bool isError = false;
            try
            {
                imgBytes = MsgBytes.GetMultiMsgFileInBytes(this._IsDelegated ? this._DelegatorID : this._UserID, msgList, fileType,
                    skipBrokenPage, this._ConnStr);
                if (imgBytes == null)
                    isError = true;
            }
            catch (Exception ex)
            {
                // log fatal error
                isError = true;
                // The exception is logged and swallowed, so the method then returns null but still
                // writes the trail entries below.
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.EXCEPTION,
                    ErrorLevel.SEVERE);
            }

            BRIRONIX.BL.IF.Data.IMsgRetrieval provider = ProviderBL.CreateMsgRetrProvider(_ConnStr);
            foreach (long msgID in msgList)
            {
                // The trail references each message through its first xsact (sequence 1), not the
                // message ID.
                long xsactID = provider.GetXsactIDByMsgAndSeq(msgID, 1);
                // Chooses the failed or success code by isError, then TIF or PDF by file type; any
                // type other than TIF is logged with the PDF codes.
                LoggerManager.LogActionTrail(this._ConnStr, isError ? (fileType == DownloadFileType.TIF ?
                    (int)LogCtrlNum.DELIVERMSGTIFFAILED : (int)LogCtrlNum.DELIVERMSGPDFFAILED) :
                    (fileType == DownloadFileType.TIF ? (int)LogCtrlNum.DELIVERMSGTIF :
                    (int)LogCtrlNum.DELIVERMSGPDF),
                    this._UserID, this._IsDelegated ? this._DelegatorID.ToString() : this._UserID.ToString(),
                    xsactID.ToString(), this._IPAddress);

                // The Print owner update and the delegation entry run for every message, whether or
                // not the file was produced.
                UpdateMsgOwner(msgID, true, (int)ViewType.Print);

                if (this._IsDelegated)
                    CreateDelgHistory(msgID, 7004);
            }

            // Null when fetching failed, either by exception or because the fetch returned null.
            return imgBytes;
        }

        /// <summary>
        /// Single-xsact form of PrintLocalMsgList: same error handling and logging, but the file is
        /// fetched with isMsg false and isPrint true.
        /// </summary>
        public byte[] PrintLocalXsact(long xsactID, DownloadFileType fileType, List<int> deselectPages,
            bool skipBrokenPage)
        {
            byte[] imgBytes = null;
            bool isError = false;
            try
            {
                long userID = this._IsDelegated ? this._DelegatorID : this._UserID;
                imgBytes = MsgBytes.GetMsgFileInBytes(xsactID, userID, false,
                    fileType, deselectPages, skipBrokenPage, true, this._ConnStr);
                if (imgBytes == null)
                    isError = true;
            }
            catch (Exception ex)
            {
                // log fatal error
                isError = true;
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.EXCEPTION,
                    ErrorLevel.SEVERE);
            }

            LoggerManager.LogActionTrail(this._ConnStr, isError ? (fileType == DownloadFileType.TIF ?
                (int)LogCtrlNum.DELIVERMSGTIFFAILED : (int)LogCtrlNum.DELIVERMSGPDFFAILED) :
                (fileType == DownloadFileType.TIF ? (int)LogCtrlNum.DELIVERMSGTIF :
                (int)LogCtrlNum.DELIVERMSGPDF),
                this._UserID, this._IsDelegated ? this._DelegatorID.ToString() : this._UserID.ToString(),
                xsactID.ToString(), this._IPAddress);

            // Passes false so UpdateMsgOwner resolves the xsact's message before marking it
            // printed.
            UpdateMsgOwner(xsactID, false, (int)ViewType.Print);

            if (this._IsDelegated)
                CreateDelgHistory(xsactID, 7004);

            return imgBytes;
        }

        /// <summary>
        /// View form: isPrint is false.
        /// </summary>
        public byte[] GetMsgFile(long id, bool isMsg, DownloadFileType fileType,
            List<int> deselectPages, bool skipBrokenPage)
        {
            return GetMsgFile(id, isMsg, fileType, deselectPages, skipBrokenPage, false);
        }

        /// <summary>
        /// Fetches a view copy of a message or an xsact for the acting owner, logs a view trail
        /// entry and returns the bytes, or null on failure.
        /// </summary>
        public byte[] GetMsgFile(long id, bool isMsg, DownloadFileType fileType,
            List<int> deselectPages, bool skipBrokenPage, bool isPrint)
        {
            byte[] imgBytes = null;
            bool isError = false;
            try
            {
                imgBytes = MsgBytes.GetMsgFileInBytes(id,
                    this._IsDelegated ? this._DelegatorID : this._UserID,
                    isMsg, fileType, deselectPages, skipBrokenPage, isPrint, this._ConnStr);
                // A null result is thrown and caught just below, so "not found" is logged as a
                // severe error the same way as any other failure.
                if (imgBytes == null)
                    throw new Exception("File not found!");
            }
            catch (Exception ex)
            {
                // log fatal error
                isError = true;
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.EXCEPTION,
                    ErrorLevel.SEVERE);
            }
            string logRefID = id.ToString();
            // For a message, the trail refers to its first xsact, matching the print methods. For
            // an xsact, the ID itself is used.
            if (isMsg)
            {
                BRIRONIX.BL.IF.Data.IMsgRetrieval provider = ProviderBL.CreateMsgRetrProvider(_ConnStr);
                logRefID = provider.GetXsactIDByMsgAndSeq(id, 1).ToString();
            }

            LoggerManager.LogActionTrail(this._ConnStr, isError ?
                (fileType == DownloadFileType.TIF ? (int)LogCtrlNum.VIEWMSGTIFFAILED : (int)LogCtrlNum.VIEWMSGPDFFAILED) :
                (fileType == DownloadFileType.TIF ? (int)LogCtrlNum.VIEWMSGTIF : (int)LogCtrlNum.VIEWMSGPDF),
                this._UserID, this._IsDelegated ? this._DelegatorID.ToString() : this._UserID.ToString(),
                logRefID, this._IPAddress);

            if (this._IsDelegated)
            {
                // Logged with the given ID whether it is a message or an xsact ID.
                CreateDelgHistory(id, 7013);
            }

            return imgBytes;
        }

        /// <summary>
        /// Fans out an Assign action: a plain user gets one entry; a group gets one per member
        /// entry. A group with no entries, or a member list of 0, adds nothing.
        /// </summary>
        private void AssignMsg(IMessageBL msgBL, Owner msg, List<long> userList)
        {
            foreach (long userID in userList)
            {
                User user = BRIRONIX.BP.Retrieval.GetUserByID(userID, this._ConnStr);
                if (user.UserType == (int)UserGroupType.USER)
                {
                    msgBL.ExeMsgAction((int)ActionType.Assign, msg.MessageID, this._IsDelegated ?
                        this._DelegatorID : this._UserID, userID, msg.UserMsgID);
                }
                else if (user.GroupEntryList.Count > 0)
                {
                    // forward to a group, need to add an entry for each user in this group
                    foreach (UserGroupEntry entry in user.GroupEntryList)
                    {
                        msgBL.ExeMsgAction((int)ActionType.Assign, msg.MessageID, this._IsDelegated ?
                            this._DelegatorID : this._UserID, entry.UserID, msg.UserMsgID);
                    }
                }
            }
        }

        #endregion

        #region approval

        /// <summary>
        /// Records one approver's answer and, on approval, resumes sending. The request is changed
        /// only while its status is 10; otherwise it is returned as loaded.
        /// </summary>
        public Approval ReplyApprovalMsg(long appReqID, bool approved, string reply)
        {
            IApprovalBL appMan = ProviderBL.CreateApprovalProvider(this._UserID, this._IPAddress,
                this._Culture, this._ConnStr);

            Approval req = MsgHelper.GetApprovalByReqID(appReqID, this._ConnStr);
            // An unknown request ID throws instead of returning null.
            if (req == null)
                throw new Exception("Approval required ID does not exist!");
            // not to update status if it's already updated, 
            // eg. 1st approver said no, 2nd approver said yes but the status is already no
            if (req.Status == 10) // approval required
            {
                req.Status = approved ? 11 : 12; // approved : approval canceled
                req.Reply = reply;
                // The reply call returns the message ID, which is stored on the request and used
                // below to resume sending and to log.
                req.MessageID = appMan.Reply(req);

                // A rejection only records status 12 and the reply. The message is not resumed.
                if (approved) // move to the outbox, continue transmit
                {
                    MsgManager msgMan = new MsgManager(this._UserID, this._User,
                        this._Culture, this._IPAddress, this._ConnStr);
                    msgMan.ContinueTransmission(req.MessageID, true, MsgTypes.Send, false);
                }

                if (this._IsDelegated)
                    CreateDelgHistory(req.MessageID, 7010);
            }

            return req;
        }

        #endregion

        #region xsact action

        // single method to handle all the xsact actions
        public List<string> ExeActionXsact(ActionType actionType, long xsactID)
        {
            // Filled only by the Cancel case.
            List<string> cancelList = new List<string>();
            try
            {
                IMessageBL xsactBL = ProviderBL.CreateMsgProvider(this._UserID, this._IPAddress,
                    this._Culture, this._ConnStr);
                int delegatorLogCtrlNum = 0;

                // Loaded before the switch because the Cancel strings and the delegation history
                // both need the message ID, not the xsact ID.
                Message msg = ProviderBL.CreateMsgRetrProvider(this._ConnStr)
                    .GetMessageByXsact(xsactID);
                // One MsgManager serves every continuation case below, with isMsg false so each
                // acts on the xsact.
                MsgManager msgMan = new MsgManager(this._UserID, this._User, this._Culture,
                    this._IPAddress, this._ConnStr);

                switch (actionType)
                {
                    case ActionType.Pause:
                        xsactBL.ExeXsactAction((int)ActionType.Pause, xsactID);
                        delegatorLogCtrlNum = 7012;
                        break;

                    case ActionType.Resume:
                        // cancelled/failed/just failed -> pending active
                        int newStatus = (int)xsactBL.ExeXsactAction((int)ActionType.Resume, xsactID);

                        // Transmission continues only when the new status is APPROVALREQUIRED; any
                        // other status is left as the business call set it.
                        if (newStatus == (int)MessageStatus.APPROVALREQUIRED)
                        {
                            msgMan.ContinueTransmission(xsactID, false, MsgTypes.Send, false);
                        }
                        delegatorLogCtrlNum = 7014;
                        break;

                    case ActionType.Cancel:
                        // For Cancel the same call returns a DataTable of live addresses, each
                        // turned into a kill string keyed by the message ID.
                        DataTable addrList = (DataTable)xsactBL.ExeXsactAction((int)ActionType.Cancel, xsactID);
                        if (addrList.Rows.Count > 0)
                        {
                            foreach (DataRow row in addrList.Rows)
                            // will kill the session in 1st tier
                            {
                                cancelList.Add(string.Format("{0}||{1}||{2}||{3}", row["xServerIP"].ToString().Trim(),
                                    row["xPortNo"].ToString().Trim(), msg.MessageID.ToString(), row["xEFDR"].ToString()));
                            }
                        }
                        delegatorLogCtrlNum = 7011;
                        break;

                    case ActionType.RetryFailed:
                    case ActionType.RetryFailedNotify:
                        // Both retry actions share this case: RetryFailed continues as Retry with
                        // code 7007; RetryFailedNotify continues as RetryNotify with code 7017.
                        msgMan.ContinueTransmission(xsactID, false, actionType == ActionType.RetryFailed ? 
                            MsgTypes.Retry : MsgTypes.RetryNotify, false);
                        delegatorLogCtrlNum = actionType == ActionType.RetryFailed ? 7007 : 7017;
                        break;

                    case ActionType.Resend:
                        // As in ExeActionMsg, only Resend passes true as the last argument.
                        msgMan.ContinueTransmission(xsactID, false, MsgTypes.Resend, true);
                        delegatorLogCtrlNum = 7006;
                        break;

                    case ActionType.RetryNotify:
                        msgMan.ContinueTransmission(xsactID, false, MsgTypes.RetryNotify, false);
                        delegatorLogCtrlNum = 7017;
                        break;

                    // Purge, MarkDestroy and DeletePermanent do nothing here and leave the history
                    // code at 0, which is still logged when delegated.
                    case ActionType.Purge: // not applicable here
                        break;

                    case ActionType.MarkDestroy: // not applicable here
                        break;

                    case ActionType.DeletePermanent:
                        break;
                }

                if (this._IsDelegated)
                    CreateDelgHistory(msg.MessageID, delegatorLogCtrlNum);
            }
            catch (Exception ex)
            { throw ex; }

            return cancelList;
        }

        #endregion

        #region new actions for active grid

        /// <summary>
        /// Marks each owner record read or unread and logs delegation history per message.
        /// </summary>
        public void MarkMsgList(List<Owner> msgList, bool asRead)
        {
	        // This overload of CreateMsgProvider takes no culture.
	        IMessageBL msgBL = ProviderBL.CreateMsgProvider(this._UserID, 
                this._IPAddress, this._ConnStr);

            foreach (Owner msg in msgList)
            {
                // Overwrites UserID on the caller's Owner objects with the signed-in user, even in
                // a delegated session.
                msg.UserID = this._UserID;
                if (asRead) // mark as read
                    msgBL.MarkRead(msg);
                else // mark as unread
                    msgBL.MarkUnread(msg);

                if (this._IsDelegated)
                {
                    CreateDelgHistory(msg.MessageID, 7015);
                }
            }
        }
        
        /// <summary>
        /// Records a view type (such as Sent or Print) on the acting owner's record for a message.
        /// With isMsgID false, id is an xsact and its message is looked up first.
        /// </summary>
        public void UpdateMsgOwner(long id, bool isMsgID, int updateType)
        {
            IMsgRetrieval provider = ProviderBL.CreateMsgRetrProvider(_ConnStr);

            long msgID = isMsgID ? id : provider.GetMessageByXsact(id).MessageID;
            Owner msg = provider.GetOwnerByMsgAndUser(msgID, 
                this._IsDelegated ? this._DelegatorID : this._UserID, false);
            // If the acting owner has no record for the message, nothing is updated and no error
            // is raised.
            if (msg != null)
            {
                IMessageBL msgBL = ProviderBL.CreateMsgProvider(this._UserID, 
                    this._IPAddress, this._Culture, this._ConnStr);
                msgBL.UpdateOwner(msg, updateType);
            }
        }

        #endregion

        #region status action

        // list out the ones that are actioned successfully for listview actions
        public List<string> ExeActionXsactList(ActionType actionType, List<long> xsactList,
            int addrTypeID)
        {
            // Collects kill strings for cancelled xsacts; other actions add nothing.
            List<string> cancelList = new List<string>();
            try
            {
                IMessageBL msgBL = ProviderBL.CreateMsgProvider(this._UserID, 
                    this._IPAddress, this._Culture, this._ConnStr);

                foreach (long xsactID in xsactList)
                {
                    // The action runs for every xsact before the switch, so actions with no case
                    // below still execute. The switch only handles the result.
                    object result = msgBL.ExeXsactAction((int)actionType, xsactID);
                    switch (actionType)
                    {
                        case ActionType.Cancel:
                            // Unlike ExeActionXsact, the third field of each kill string here is
                            // the xsact ID, not the message ID.
                            DataTable addrList = (DataTable)result;
                            if (addrList.Rows.Count > 0)
                            {
                                foreach (DataRow row in addrList.Rows)
                                // will kill the session in 1st tier
                                {
                                    cancelList.Add(string.Format("{0}||{1}||{2}||{3}", row["xServerIP"].ToString().Trim(),
                                        row["xPortNo"].ToString().Trim(), xsactID.ToString(), row["xEFDR"].ToString()));
                                }
                            }
                            break;
                        case ActionType.Resume:
                            // For Resume the result is cast to int; only APPROVALREQUIRED leads to
                            // continued transmission.
                            int newStatus = (int)result;
                            if (newStatus == (int)MessageStatus.APPROVALREQUIRED)
                            {
                                MsgManager msgMan = new MsgManager(this._UserID, this._User, this._Culture,
                                    this._IPAddress, this._ConnStr);
                                msgMan.ContinueTransmission(xsactID, false, MsgTypes.Send, false);
                            }
                            break;
                        case ActionType.Purge:
                            break;
                    }
                }
            }
            catch (GARTEVIOException ex)
            { throw ex; }
            catch (Exception ex)
            { throw ex; }

            return cancelList;
        }

        /// <summary>
        /// Resets queued (isQueue) or scheduled transmissions by ID, normally or forcibly. Fax
        /// transmissions are routed again first.
        /// </summary>
        public void ResetXmitList(bool isQueue, List<long> xmitList,
            int addrTypeID, bool isForce)
        {
            try
            {
                IMessageBL msgBL = ProviderBL.CreateMsgProvider(this._UserID,
                    this._IPAddress, this._Culture, this._ConnStr);
                BRIRONIX.BL.IF.Data.IMsgRetrieval provider = ProviderBL.CreateMsgRetrProvider(_ConnStr);

                foreach (long xmitID in xmitList)
                {
                    // Only fax transmissions go through outbound routing; other address types
                    // reset by type alone.
                    if (addrTypeID == (int)AddressType.fax)
                    {
                        // Defaults used when routing finds no route: empty strings and -1 are
                        // passed for the dial string, server, board, agent and port.
                        string faxNum = string.Empty; string serverIP = string.Empty;
                        int agentID = -1; string boardID = string.Empty;
                        int portID = -1;

                        Transmit xmit = provider.GetXmitByIDAndAddrType(xmitID, addrTypeID);
                        Transact xsact = provider.GetXsactByID(xmit.TransactID);
                        Router router = new Router(this._UserID, this._Culture, this._ConnStr);
                        // The xsact is passed by ref, so routing can change it; the dial string is
                        // read from it afterwards.
                        OBRoute oneRoute = router.DoOBRouting(ref xsact, msgBL, xmitID);
                        if (oneRoute != null)
                        {
                            faxNum = xsact.FaxDialString;
                            serverIP = oneRoute.ServerIP; agentID = oneRoute.AgentID;
                            boardID = oneRoute.BoardID; portID = oneRoute.PortID;
                        }
                        if (isQueue)
                        {
                            msgBL.ResetQueue(xmitID, isForce ? (int)ResetType.ForceReset : 
                                (int)ResetType.NormalReset, faxNum, agentID, 
                                serverIP, boardID, portID);
                        }
                        else
                        {
                            msgBL.ResetSchedule(xmitID, isForce ? (int)ResetType.ForceReset : 
                                (int)ResetType.NormalReset, faxNum, agentID, serverIP, boardID, portID);
                        }
                    }
                    else
                    {
                        // Non-fax resets use the overloads that take the address type instead of
                        // route details.
                        if (isQueue)
                        {
                            msgBL.ResetQueue(xmitID, isForce ? (int)ResetType.ForceReset : 
                                (int)ResetType.NormalReset, addrTypeID);
                        }
                        else
                        {
                            msgBL.ResetSchedule(xmitID, isForce ? (int)ResetType.ForceReset : 
                                (int)ResetType.NormalReset, addrTypeID);
                        }
                    }
                }
            }
            catch (GARTEVIOException ex)
            { throw ex; }
            catch (Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Same shape as ResetXmitList but with the reschedule reset types, and with no routing for
        /// fax.
        /// </summary>
        public void RescheduleXmitList(bool isQueue, List<long> xmitList,
            int addrTypeID, bool isForce)
        {
            try
            {
                IMessageBL msgBL = ProviderBL.CreateMsgProvider(this._UserID,
                    this._IPAddress, this._Culture, this._ConnStr);

                foreach (long xmitID in xmitList)
                {
                    if (addrTypeID == (int)AddressType.fax)
                    {
                        if (isQueue)
                        {
                            // Fax reschedules pass empty strings and -1 for the dial string,
                            // agent, server, board and port.
                            msgBL.ResetQueue(xmitID, isForce ? (int)ResetType.ForceReschedule
                                : (int)ResetType.NormalReschedule, string.Empty, -1, string.Empty,
                                string.Empty, -1);
                        }
                        else
                        {
                            msgBL.ResetSchedule(xmitID, isForce ? (int)ResetType.ForceReschedule :
                                (int)ResetType.NormalReschedule, string.Empty, -1, string.Empty,
                                string.Empty, -1);
                        }
                    }
                    else
                    {
                        if (isQueue)
                        {
                            msgBL.ResetQueue(xmitID, isForce ? (int)ResetType.ForceReschedule :
                                (int)ResetType.NormalReschedule,
                                addrTypeID);
                        }
                        else
                        {
                            msgBL.ResetSchedule(xmitID, isForce ? (int)ResetType.ForceReschedule :
                                (int)ResetType.NormalReschedule,
                                addrTypeID);
                        }
                    }
                }
            }
            catch (GARTEVIOException ex)
            { throw ex; }
            catch (Exception ex)
            { throw ex; }
        }

        #endregion

        #region print

        /// <summary>
        /// id - the xsact or message to be printed
        /// isMsg - if it's message based rather than xsact based
        /// printWith - 1 print with banner, 2 print as is, 3 print banner only
        /// </summary>
        public int PrintMsgNetwork(long id, bool isMsg, Printer printer, int printWith)
        {
            // Always fetches a TIF with no deselected pages, skipping broken pages and marked as a
            // print.
            byte[] imgBytes = MsgBytes.GetMsgFileInBytes(id, this._IsDelegated ? 
                this._DelegatorID : this._UserID, isMsg, DownloadFileType.TIF, 
                new List<int>(), true, true, this._ConnStr);
            return PrintMsgNetwork(id, isMsg, printer, imgBytes, printWith);
        }

        /// <summary>
        /// isMsg - if it's message based rather than xsact based
        /// printWith - 1 print with banner, 2 print as is, 3 print banner only
        /// </summary>
        public int PrintMsgNetwork(long id, bool isMsg, Printer printer, byte[] imgBytes, int printWith)
        {
            // AS_IS mode never builds a banner. Other modes build one only if the printer allows
            // it and has banner text (see GetBannerText).
            string bannerText = printWith == (int)Printer.WithBanner.AS_IS ?
                string.Empty : GetBannerText(printer);
            int totalPages = 0, bannerPages = 0;
            log.DebugFormat("banner string: {0}, print with: {1}", bannerText, printWith);
            // The printer connection is disposed when this block ends, after the banner and image
            // jobs.
            using (Print print = new Print(printer.Name, printer.PageSize,
                printer.VerticalMargin, printer.HorizontalMargin,
                printer.ServerName, printer.NetworkDomain,
                printer.NetworkUserName, printer.NetworkUserPwd))
            {
                // With no banner text, WITH mode prints only the image, and BANNER_ONLY prints
                // nothing and returns 0.
                if (!string.IsNullOrWhiteSpace(bannerText))
                {
                    if (printWith == (int)Printer.WithBanner.WITH ||
                        printWith == (int)Printer.WithBanner.BANNER_ONLY)
                    {
                        // The printed page count of the banner is kept to add to the total.
                        bannerPages = print.PrintHtml(bannerText, "BannerPage.html");
                    }
                }

                // The image is printed in every mode except BANNER_ONLY, and
                // only when image bytes exist.
                if (imgBytes != null && printWith != (int)Printer.WithBanner.BANNER_ONLY)
                {
                    using (Stream tifStream = new MemoryStream(imgBytes))
                    {
                        log.DebugFormat("Printing: {0} to printer {1}", id, printer.Name);
                        totalPages = print.PrintStream(tifStream, string.Format("{0}.tif", id.ToString()));
                    }
                }
            }

            // Example: a one-page banner plus a three-page image returns 4. BANNER_ONLY with a
            // one-page banner returns 1.
            int numPagesPrinted = bannerPages + totalPages;
            if (this._IsDelegated)
            {
                long refID = id;
                // An xsact ID is swapped for its message ID for the history entry. If no message
                // is found, the xsact ID is logged as it is.
                if (!isMsg)
                {
                    Message msg = ProviderBL.CreateMsgRetrProvider(this._ConnStr)
                        .GetMessageByXsact(id);
                    if (msg != null) refID = msg.MessageID;
                }
                CreateDelgHistory(refID, 7004);
            }

            return numPagesPrinted;
        }

        /// <summary>
        /// Returns empty text unless the printer allows banners and has banner text. Otherwise it
        /// merges that text as plain text for the signed-in user.
        /// </summary>
        private string GetBannerText(Printer printer)
        {
            string bannerText = string.Empty;
            log.DebugFormat("get banner text for {0}, allow banner: {1}", printer.Name, printer.AllowBannerPage);
            // The time zone comes from the user's CULTURE.TIME.ZONE setting;
            // TimeZoneInfo.FindSystemTimeZoneById throws if that ID is not a known system zone.
            if (printer.AllowBannerPage && !string.IsNullOrWhiteSpace(printer.BannerPageValue))
            {
                // does not include preview image
                bannerText = Merger.MergeInputs(printer.BannerPageValue, this._UserID, FileMergeType.PLAINTEXT,
                    this._ConnStr, TimeZoneInfo.FindSystemTimeZoneById(
                    Retrieval.GetConfigValue(this._UserID, "CULTURE.TIME.ZONE", this._ConnStr)));
            }

            return bannerText;
        }

        #endregion

        /// <summary>
        /// Writes an action-trail entry with the given code as the control number, the signed-in
        /// user, the delegator ID as text and msgID as the reference. The callers here pass message
        /// IDs, or xsact and view IDs in the print and view methods.
        /// </summary>
        public void CreateDelgHistory(long msgID, int refID)
        {
            LoggerManager.LogActionTrail(this._ConnStr, refID,
                this._UserID, this._DelegatorID.ToString(), msgID.ToString(), this._IPAddress);
        }

        /// <summary>
        /// Static logger shared by all instances; used for banner and print debug output.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MsgAction));
    }
}
