using System;

using BRIRONIX.Entity.Log;

namespace BRIRONIX.BL.IF.Log {
    /// <summary>
    /// This interface contains all methods suporting log manipulations.
    /// </summary>
    public interface ILogBL {
        #region Action
        /// <summary>
        /// Update mandatory field of given action log. 
        /// </summary>
        /// <param name="logID">Log ID.</param>
        /// <param name="extraComment">Extra comment to add.</param>
        void UpdateAction(long logID, string extraComment);

        /// <summary>
        /// Delete single action.
        /// </summary>
        /// <param name="logID">Log ID.</param>
        void DeleteAction(long logID);

        /// <summary>
        /// Delete all actions.
        /// </summary>
        void DeleteAllAction();
        #endregion

        #region Error
        /// <summary>
        /// Delete single error
        /// </summary>
        /// <param name="logID">Log ID.</param>
        void DeleteError(long logID);

        /// <summary>
        /// Delete all errors.
        /// </summary>
        void DeleteAllError();
        #endregion
    }
}
