/*
 * Declares maintenance of inbound and outbound routing rules. Outbound routes also carry attempts
 * that can be created, updated, deleted and swapped.
 */
using BRIRONIX.Entity.Fax;

namespace BRIRONIX.BL.IF.Fax {
    /// <summary>
    /// This interface contains all function signatures for the operations of routing rule component.
    /// </summary>
    public interface IRouteRule {
        #region Inbound
        void CreateInbound(IBRoute obj);
        void UpdateInbound(IBRoute obj);
        void DeleteInbound(int routeID);
        /// <summary>
        /// Selects inbound routes by destination expression and destination type rather than by
        /// route ID.
        /// </summary>
        void UpdateInboundStatus(long destExpr, int destTypeID, bool isActive);
        #endregion //Inbound

        #region Outbound
        void CreateOutbound(OBRoute obj);
        void UpdateOutbound(OBRoute obj);
        void DeleteOutbound(int routeID);

        void CreateOutboundAttempt(OBRouteAttempt obj);
        void DeleteOutboundAttempt(int attemptID);
        void UpdateOutboundAttempt(OBRouteAttempt obj);
        /// <summary>
        /// The meaning of moveCmd values is not set by this interface.
        /// </summary>
        void SwapOutboundAttempt(int attemptID, int moveCmd);
        #endregion //Outbound
    }
}
