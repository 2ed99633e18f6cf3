/*
 * Runs stored procedures that edit the action-trail and error logs. UpdateAction sets an extra
 * comment on one action entry. The four public delete methods go through two private helpers:
 * clear type 1 with a specific ID, or clear type 2 with ID 0 for a full clear. Each helper reads
 * the procedure's result ID into the inherited _ResultID field, and its finally block writes an
 * action-trail entry when that value is positive. Every failure is logged through LoggerManager
 * and then rethrown.
 */
using System;
using System.Data;

using BRIRONIX.DL.DC;
using BRIRONIX.BL.IF.Log;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Log;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity;

namespace BRIRONIX.BL.Log
{
    public class LogBL : BaseBL, ILogBL
    {
        public LogBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr) { }

        #region Interface implementation
        public void UpdateAction(long logID, string extraComment)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_upd.pLogID, logID, DbType.Int64));
                // Both parameters are inputs only and nothing is read back, so success means only
                // that ExecuteSP did not throw.
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_upd.pExtraComment, extraComment, DbType.String, 255));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_ActionTrailLog_upd.SP_Name, lParameterCollection, _ConnStr);
            }
            catch (Exception ex)
            {
                // Logged at High severity here, while the delete helpers log at Medium.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupBizLogic, ErrorLevel.High);
                throw ex;
            }
        }

        public void DeleteAction(long logID)
        {
            DeleteAction(logID, 1);
        }

        public void DeleteAllAction()
        {
            // Clear type 2 with log ID 0 targets every action entry, and the 0 also makes the
            // trail entry's target text empty.
            DeleteAction(0, 2);
        }

        public void DeleteError(long logID)
        {
            DeleteError(logID, 1);
        }

        public void DeleteAllError()
        {
            DeleteError(0, 2);
        }
        #endregion

        #region Private
        private void DeleteAction(long logID, int clearType)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_rmv.pClearType, clearType, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_rmv.pLogID, logID, DbType.Int64));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_ActionTrailLog_rmv.pResultID, null, DbType.Int32));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_ActionTrailLog_rmv.SP_Name, lParameterCollection, _ConnStr);
                // The result ID is kept in the _ResultID field rather than a local, so the finally
                // block below can read it.
                _ResultID = Convert.ToInt32(lParameterCollection[SP_fxsp_ActionTrailLog_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupBizLogic, ErrorLevel.Medium);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The target text is the log ID as a string, or empty for a full clear;
                    // DeleteAction(42) records "42" and DeleteAllAction records an empty string.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, logID == 0 ? string.Empty : logID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Mirrors the action-trail helper, but calls the error-log procedure and passes the ID as
        /// its record parameter.
        /// </summary>
        private void DeleteError(long logID, int clearType)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_ErrLog_rmv.pClearType, clearType, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_ErrLog_rmv.pRecUID, logID, DbType.Int64));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_ErrLog_rmv.pResultID, null, DbType.Int32));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_ErrLog_rmv.SP_Name, lParameterCollection, _ConnStr);
                _ResultID = Convert.ToInt32(lParameterCollection[SP_fxsp_ErrLog_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupBizLogic, ErrorLevel.Medium);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, logID == 0 ? string.Empty : logID.ToString(), _IPAddr);
                }
            }
        }
        #endregion
    }
}
