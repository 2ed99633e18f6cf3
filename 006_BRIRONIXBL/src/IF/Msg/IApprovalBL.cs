using BRIRONIX.Entity.Msg;

namespace BRIRONIX.BL.IF.Msg {
    /// <summary>
    /// This interface defines all functions to support outbound approval component.
    /// </summary>
    public interface IApprovalBL {
        /// <summary>
        /// Create an approval request for given msgID.
        /// </summary>
        /// <param name="obj">Approval object.</param>
        void Create(Approval obj);

        /// <summary>
        /// Reply to an approval request.
        /// </summary>
        /// <param name="obj">Approval object.</param>
        /// <returns>msgID</returns>
        long Reply(Approval obj);

        /// <summary>
        /// To finish the approval process, if result is approved, queue it.
        /// </summary>
        /// <param name="msgID">Message ID.</param>
        /// <returns>last approver msgID</returns>
        long Update(long msgID);
    }
}
