/*
 * Drives purge-related stored procedures: maintaining purge profiles per domain, running a purge
 * by signature code or for one message, and calling the action-trail and error-log purge
 * procedures. Every method builds a DataParameterCollection and runs the procedure through DbUtil
 * with the connection string held by BaseBL. It then copies the result ID output into the shared
 * base._ResultID. Failures are logged under the PURGE group and rethrown, and each finally block
 * writes an action trail only when the result ID is positive. ExePurge also returns the
 * procedure's table, and the last two methods return the procedure's continue output.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Cfg;

using BRIRONIX.Log;

namespace BRIRONIX.BL.Cfg
{
    /// <summary>
    /// Holds no state of its own beyond BaseBL; parameter names come from nested SP_fxsp_Purge_*
    /// classes, fully qualified at each use because this file has no static using.
    /// </summary>
    public class PurgeBL : BaseBL, IF.Cfg.IPurgeBL
    {
        #region Constructor
        /// <summary>
        /// All three values go straight to BaseBL, from which the methods read _UserID, _IPAddr and
        /// _ConnStr.
        /// </summary>
        public PurgeBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {
        }
        #endregion

        #region implements

        /// <summary>
        /// Creates a purge profile for a domain; the outcome is left in base._ResultID rather than
        /// returned.
        /// </summary>
        public void CreateProfile(PurgeProfile obj)
        {
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pDomainID, obj.DomainID, DbType.Int64));
                // Purge type and time are strings of up to 10 characters while the day is an
                // integer, so their formats are interpreted by the procedure.
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeType, obj.PurgeType, DbType.String, 10));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeTime, obj.PurgeTime, DbType.String, 10));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeDay, obj.PurgeDay, DbType.Int32));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pIsActive, obj.IsActive, DbType.Boolean));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeDownloadOption, obj.PurgeDownloadOption, DbType.Int32));

                // Output only; it is read back after ExecuteSP returns, and a null value converts
                // to 0, which suppresses the trail.
                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(DL.Lib.SP.SP_fxsp_Purge_Profile.SP_Create, dpc, this._ConnStr);

                base._ResultID = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_Profile.pResultID].Value);

                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PURGE, ErrorLevel.CREATE);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    // The trail reference is the domain ID, as the profile's purge ID is not among
                    // the inputs here.
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, obj.DomainID.ToString(), this._IPAddr);
                }
            }
        }

        /// <summary>
        /// Updates an existing profile selected by PurgeID; unlike CreateProfile and
        /// UpdateProfileInclChild, no domain ID is sent.
        /// </summary>
        public void UpdateProfile(PurgeProfile obj)
        {
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeID, obj.PurgeID, DbType.Int32));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeType, obj.PurgeType, DbType.String, 10));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeTime, obj.PurgeTime, DbType.String, 10));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeDay, obj.PurgeDay, DbType.Int32));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pIsActive, obj.IsActive, DbType.Boolean));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeDownloadOption, obj.PurgeDownloadOption, DbType.Int32));

                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(DL.Lib.SP.SP_fxsp_Purge_Profile.SP_Update, dpc, this._ConnStr);

                base._ResultID = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_Profile.pResultID].Value);

                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PURGE, ErrorLevel.UPDATE);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, obj.PurgeID.ToString(), this._IPAddr);
                }
            }
        }

        /// <summary>
        /// Sends the same fields as UpdateProfile plus the domain ID to the separate
        /// SP_Update_InclChild procedure, and what it changes beyond the profile row is decided
        /// there. Errors are logged with the same UPDATE level as UpdateProfile, so the error log
        /// alone does not tell the two apart.
        /// </summary>
        public void UpdateProfileInclChild(PurgeProfile obj)
        {
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeID, obj.PurgeID, DbType.Int32));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pDomainID, obj.DomainID, DbType.Int64));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeType, obj.PurgeType, DbType.String, 10));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeTime, obj.PurgeTime, DbType.String, 10));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeDay, obj.PurgeDay, DbType.Int32));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pIsActive, obj.IsActive, DbType.Boolean));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pPurgeDownloadOption, obj.PurgeDownloadOption, DbType.Int32));

                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_Profile.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(DL.Lib.SP.SP_fxsp_Purge_Profile.SP_Update_InclChild, dpc, this._ConnStr);

                base._ResultID = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_Profile.pResultID].Value);

                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PURGE, ErrorLevel.UPDATE);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, obj.PurgeID.ToString(), this._IPAddr);
                }
            }
        }

        /// <summary>
        /// Runs the purge identified by a signature code and returns the table the procedure
        /// produces; isDebug is only forwarded, and its effect lives in the procedure.
        /// </summary>
        public DataTable ExePurge(string sigCode, bool isDebug)
        {
            // Starts as an empty table and is replaced by the procedure's result; on failure the
            // exception propagates, so the empty table is never returned from that path.
            DataTable dt = new DataTable();
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe.pSigCode, sigCode, DbType.String, 50));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe.pIsDebug, isDebug, DbType.Boolean));
                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe.pResultID, null, DbType.Int32));

                dt = DbUtil.ExeSPReturnDt(DL.Lib.SP.SP_fxsp_Purge_exe.SP_Name, dpc, this._ConnStr);

                // The result ID is read only after ExeSPReturnDt has produced the table.
                base._ResultID = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_exe.pResultID].Value);

                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PURGE, ErrorLevel.RUN);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    // The trail carries an empty reference value, as this call is keyed by
                    // signature code and has no record ID.
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, string.Empty, this._IPAddr);
                }
            }
            return dt;
        }

        /// <summary>
        /// Purges one user message. The userID argument goes only to the procedure, while the
        /// action trail is still attributed to base._UserID from the constructor, so the two may
        /// differ.
        /// </summary>
        public void ExePurgeByMsg(long userID, long userMsgID, long msgID, bool delPermanent,bool isDebug)
        {
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.pUserID, userID, DbType.Int64));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.pUserMsgID, userMsgID, DbType.Int64));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.pMessageID, msgID, DbType.Int64));
                // Unlike ExePurge, the signature code is a fixed literal here rather than a
                // caller-supplied value.
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.pSigCode, "YOUR_PURGE_SIGNATURE_CODE", DbType.String, 50));
                // delPermanent is passed as pForDelPermanent, and the procedure decides how it
                // changes the purge.
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.pForDelPermanent, delPermanent, DbType.Boolean));
                dpc.Add(new InputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.pIsDebug, isDebug, DbType.Boolean));
                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.pResultID, null, DbType.Int32));

                DbUtil.ExecuteSP(DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.SP_Name, dpc, this._ConnStr);

                base._ResultID = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_exe_byMsg.pResultID].Value);

                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PURGE, ErrorLevel.RUN);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    // The trail reference is the user message ID, not the message ID.
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, userMsgID.ToString(), this._IPAddr);
                }
            }
        }

        /// <summary>
        /// Takes no inputs: the procedure returns a result ID and a continue value through two
        /// outputs, and the continue value becomes this method's return.
        /// </summary>
        public int PurgeActionTrail()
        {
            // The initial 0 is overwritten by the converted output; if the procedure throws, the
            // exception leaves the method and this value is never returned.
            int continueFlag = 0;
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_ActionTrails.pResultID, null, DbType.Int32));
                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_ActionTrails.pContinue, null, DbType.Int32));
                DbUtil.ExecuteSP(DL.Lib.SP.SP_fxsp_Purge_ActionTrails.SP_Name, dpc, this._ConnStr);
                base._ResultID = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_ActionTrails.pResultID].Value);
                // Read after the result ID; Convert.ToInt32 maps a null output to 0.
                continueFlag = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_ActionTrails.pContinue].Value);
                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PURGE, ErrorLevel.RUN);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, string.Empty, this._IPAddr);
                }
            }
            return continueFlag;
        }

        /// <summary>
        /// Has the same shape as PurgeActionTrail but calls the error-log purge procedure; failures
        /// are logged with the same PURGE group and RUN level.
        /// </summary>
        public int PurgeErrLogs()
        {
            int continueFlag = 0;
            try
            {
                #region exe sp

                DataParameterCollection dpc = new DataParameterCollection();
                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_ErrorLogs.pResultID, null, DbType.Int32));
                dpc.Add(new OutputDataParameter(DL.Lib.SP.SP_fxsp_Purge_ErrorLogs.pContinue, null, DbType.Int32));
                DbUtil.ExecuteSP(DL.Lib.SP.SP_fxsp_Purge_ErrorLogs.SP_Name, dpc, this._ConnStr);
                base._ResultID = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_ErrorLogs.pResultID].Value);
                continueFlag = Convert.ToInt32(dpc[DL.Lib.SP.SP_fxsp_Purge_ErrorLogs.pContinue].Value);
                #endregion
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.PURGE, ErrorLevel.RUN);
                throw ex;
            }
            finally
            {
                if (base._ResultID > 0)
                {
                    // As in the other purge runs, the trail has an empty reference value.
                    LoggerManager.LogActionTrail(this._ConnStr, base._ResultID, base._UserID, string.Empty, string.Empty, this._IPAddr);
                }
            }
            return continueFlag;
        }

        #endregion
    }
}
