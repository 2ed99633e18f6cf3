using System.Data;
using System.Linq;

using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity;

namespace BRIRONIX.BL.IF.Msg {
    /// <summary>
    /// This interface contains all functions for operations of message component.
    /// </summary>
    public interface IMessageBL {
        #region Outbound
        /// <summary>
        /// Create a new message of MsgType = 'OB'.
        /// </summary>
        /// <param name="obj">Message object.</param>
        /// <returns>The updated message object.</returns>
        Message CreateOutbound(Message obj);//OBMessageCreate

        /// <summary>
        /// Create an attached component.
        /// </summary>
        /// <param name="obj">Component object.</param>
        void CreateComponent(Component obj);//CompCreate

        /// <summary>
        /// Create an individual transaction for outboundMsg.
        /// </summary>
        /// <param name="obj">Transact object.</param>
        /// <returns>Updated transaction object.</returns>
        Transact CreateOBXsact(Transact obj);//OBXsactCreate

        /// <summary>
        /// Create an reference wthen recipient is a distribution list.
        /// </summary>
        /// <param name="obj">Transmit object.</param>
        /// <returns>Inserted xmit_id.</returns>
        long CreateOBXmit(Transmit obj);//OBXmitCreate

        /// <summary>
        /// Update the final/actual dial string.
        /// </summary>
        /// <param name="obj">Transmit object.</param>
        /// <returns>Updated object.</returns>
        Transmit UpdateOBXmit(Transmit obj);

        /// <summary>
        /// Create a shadow xmit for all storers, editors and traffic manager, etc. from create message to delete message.
        /// It's a 1:n mapping between message and shadow.
        /// </summary>
        /// <param name="obj">Transact object.</param>
        void CreateOBShadow(Transact obj);//OBShadowCreate

        /// <summary>
        /// Update message priority.
        /// </summary>
        /// <param name="msgID">Message ID.</param>
        /// <param name="priority">Priority.</param>
        void ResetPriority(long msgID, int priority);
        #endregion

        #region Inbound
        /// <summary>
        /// Create a new message of MsgType = 'IB'.
        /// </summary>
        /// <param name="obj">Message object.</param>
        /// <returns>The updated message object.</returns>
        Message CreateInbound(Message obj);//IBMessageCreate

        /// <summary>
        /// Create an individual transaction for inboundMsg.
        /// </summary>
        /// <param name="obj">Transact object.</param>
        /// <returns>Inserted xsactid.</returns>
        long CreateIBXsact(Transact obj);//IBXsactCreate

        /// <summary>
        /// Create an individual xmit for inboundMsg.
        /// </summary>
        /// <param name="obj">Transmit object.</param>
        /// <returns>Inserted xmit_id.</returns>
        long CreateIBXmit(Transmit obj);//IBXmitCreate

        /// <summary>
        /// Create a shadow xmit for all storers, editors and traffic manager, etc. from create message to delete message.
        /// It's a 1:n mapping between message and shadow.
        /// </summary>
        /// <param name="obj">Transact object.</param>
        void CreateIBShadow(Transact obj);//IBShadowCreate
        #endregion

        #region Owner
        /// <summary>
        /// Create a message owner.
        /// </summary>
        /// <param name="obj">msgOwner object.</param>
        void CreateOwner(Owner obj);//OwnerCreate

        /// <summary>
        /// Only for group manager to remove user message from groups.
        /// </summary>
        /// <param name="userID">User ID.</param>
        /// <param name="msgID">Message ID.</param>
        void RemoveOwner(long userID, long msgID); // OwnerRemove
                
        /// <summary>
        /// Mark message as Read.
        /// </summary>
        /// <param name="obj">msgOwner object.</param>
        void MarkRead(Owner obj);//OwnerMarkRead

        /// <summary>
        /// Mark message as Unread.
        /// </summary>
        /// <param name="obj">msgOwner object.</param>
        void MarkUnread(Owner obj);//OwnerMarkUnread

        /// <summary>
        /// updateType chooses which owner field gets updated.
        /// </summary>
        void UpdateOwner(Owner owner, int updateType);
        #endregion

        #region Track
        /// <summary>
        /// Create a track record for delivery or read notification.
        /// </summary>
        /// <param name="obj">Track control object.</param>
        void CreateTrackRec(TrackRec obj);//TrackCreate

        /// <summary>
        /// Update track record for tracing purpose.
        /// </summary>
        /// <param name="obj">Track control object.</param>
        void UpdateTrackRec(TrackRec obj);//TrackUpdate
        #endregion

        #region Notify
        /// <summary>
        /// Create an notification.
        /// </summary>
        /// <param name="obj">Transact object.</param>
        /// <returns>The notify msg.</returns>
        Transact CreateNotify(Transact obj);

        /// <summary>
        /// Update a notification.
        /// </summary>
        /// <param name="obj">Transact object.</param>
        void UpdateNotify(Transact obj);
        #endregion

        #region MsgDoc
        /// <summary>
        /// Create an document reference.
        /// </summary>
        /// <param name="obj">obj</param>
        void CreateMsgDoc(MessageDoc obj);

        /// <summary>
        /// Saves a barcode record tied to a message document.
        /// </summary>
        void CreateBarCode(BarCode obj);
        #endregion

        #region Others
        /// <summary>
        /// Dial string update.
        /// </summary>
        /// <param name="obj">Transact object.</param>
        void UpdateDialString(Transact obj);

        /// <summary>
        /// Xmit status change.
        /// </summary>
        /// <param name="obj">Transmit object.</param>
        void UpdateXmitStatus(Transmit obj);

        /// <summary>
        /// Execute the message related abort actions.
        /// </summary>
        /// <param name="actionID">ActionID.</param>
        /// <param name="msgID">msgID.</param>
        /// <param name="executeBy">Exec By.</param>
        /// <param name="executeTo">Exec To.</param>
        /// <returns>Message string result.</returns>
        string ExeMsgAction(int actionID, long msgID, long executeBy, long executeTo, long userMsgID);
        // handle cancel, release, abort action.

        /// <summary>
        ///  Cancel message/document, void transaction, xmit delete and document cleanup.
        /// </summary>
        /// <param name="msgID">Msg ID.</param>
        /// <param name="executeBy">UserID.</param>
        /// <returns>Deleted docIDs</returns>
        DataTable ExeCancelMsgAction(long msgID, long executeBy, long userMsgID);// handle calcel action.

        /// <summary>
        /// Execute the xsact related abort actions.
        /// </summary>
        /// <param name="actionID">ActionID.</param>
        /// <param name="xsactID">XsactID.</param>
        /// <returns>Message string result.</returns>
        object ExeXsactAction(int actionID, long xsactID);

        /// <summary>
        /// moveType and userID decide how and for whom the message is moved into folderID.
        /// </summary>
        void MoveMessage(long msgID, int folderID, string moveType, long userID, long userMsgID);

        /// <summary>
        /// This overload places the xmit on a given dial string, agent, server, board and port; the
        /// one below only takes an address type.
        /// </summary>
        void ResetQueue(long xmitID, int resetType, string dialString, int agentID, string serverIP, string boardID, int portNo);
        void ResetQueue(long xmitID, int resetType, int addrTypeID);
        /// <summary>
        /// Has the same overloads as ResetQueue, but for the schedule.
        /// </summary>
        void ResetSchedule(long xmitID, int resetType, string dialString, int agentID, string serverIP, string boardID, int portNo);
        void ResetSchedule(long xmitID, int resetType, int addrTypeID);

        DataTable Schedule();
        /// <summary>
        /// Takes the next queued message job for the given address type.
        /// </summary>
        QJob GetMsgQueue(int addrTypeID);
        /// <summary>
        /// Takes the next fax job for the given agent and module.
        /// </summary>
        FJob GetFaxQueue(int agentID, string module);
        void MarkAsDownloaded(long msgID);

        /// <summary>
        /// Stores the content of one page of a document by page number.
        /// </summary>
        void CreateMsgContent(long docID, int pageNo, string content);
        void DeleteScheduleTable(long xmitID);
        #endregion
    }
}
