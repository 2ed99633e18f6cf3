/*
 * Runs the stored procedures that manage delegation: assigning and removing a delegatee under a
 * delegator's profile, and creating, updating and deleting the permission profiles behind those
 * assignments. Each method fills a DataParameterCollection with input values and a result-ID
 * output, runs one procedure through DbUtil.ExecuteSP with the inherited connection string, and
 * reads the result back into the shared _ResultID field. If the call fails, the error is logged
 * under the Delegation group and rethrown. A finally block then writes an action-trail entry
 * whenever _ResultID is positive, recording the acting user, the client address and the affected
 * ID.
 */
using BRIRONIX.BL.IF.Dir;
using BRIRONIX.Entity.Dir;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using System;

namespace BRIRONIX.BL.Dir
{
    using Log = BRIRONIX.Log;

    /// <summary>
    /// 任務授權 <para />
    /// Business Logic
    /// </summary>
    public class DelegationBL : BaseBL, IDelegationBL
    {
        /// <summary>
        /// Hands the acting user's ID, the client IP address and the connection string to BaseBL;
        /// every method below reads them back as _UserID, _IPAddr and _ConnStr.
        /// </summary>
        public DelegationBL(long userID, string ipAddr, DbConnectionString connStr) : base(userID, ipAddr, connStr) { }

        /// <summary>
        /// 建立被授權人
        /// </summary>
        /// <param name="obj">被授權人資訊</param>
        public void AssignDelg(DelgAssign obj)
        {
            // Assigns a delegatee to a delegator under a profile; the procedure's result code
            // decides whether the action is recorded.
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // All three IDs are sent as Int64, and the order of the Add calls does not matter
                // because each value is bound by parameter name.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Assign_cr.pProfileID, obj.ProfileID, System.Data.DbType.Int64));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Assign_cr.pDelegator, obj.Delegator, System.Data.DbType.Int64));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Assign_cr.pDelegatee, obj.Delegatee, System.Data.DbType.Int64));

                // The procedure fills this output with its result code; a positive value is what
                // later triggers the action trail.
                dpc.Add(new OutputDataParameter(SP_fxsp_Delg_Assign_cr.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Delg_Assign_cr.SP_Name, dpc, _ConnStr);

                // Stores the code in the inherited _ResultID field so the finally block below can
                // read it.
                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Delg_Assign_cr.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Logs the failure as a RunTimeError under the Delegation group before it is
                // passed on.
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Delegation, Log.ErrorLevel.RunTimeError);
                // Rethrows so the caller still sees the failure after it has been logged.
                throw ex;
            }
            finally
            {
                // Runs whether or not the call succeeded. The fourth argument is empty when the
                // acting user is the delegator and otherwise holds the delegator's ID: with
                // _UserID 5 and Delegator 5 it is "", and with Delegator 7 it is "7".
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, _UserID == obj.Delegator ? String.Empty : obj.Delegator.ToString(), obj.ProfileID.ToString(), _IPAddr);
                }
            }

        }

        /// <summary>
        /// 刪除被授權人
        /// </summary>
        /// <param name="assignID">被授權人ID</param>
        public void UnassignDelg(long assignID)
        {
            // Removes one assignment, identified only by its own ID, so no delegator is known here
            // to compare against the acting user.
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // The assignment ID is the only input, so the procedure itself must find the
                // assignment.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Assign_rmv.pAssignID, assignID, System.Data.DbType.Int64));

                dpc.Add(new OutputDataParameter(SP_fxsp_Delg_Assign_rmv.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Delg_Assign_rmv.SP_Name, dpc, _ConnStr);

                // Takes the result code from the output parameter; only this code decides whether
                // an action-trail entry is written.
                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Delg_Assign_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Failures while removing are logged as AppError, unlike the RunTimeError level
                // that AssignDelg uses.
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Delegation, Log.ErrorLevel.AppError);
                throw ex;
            }
            finally
            {
                // The trail always gets an empty fourth argument here and records the removed
                // assignment ID as its target.
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, assignID.ToString(), _IPAddr);
                }
            }

        }

        /// <summary>
        /// 新增被授權設定檔
        /// </summary>
        /// <param name="obj">被授權設定檔</param>
        /// <returns>被授權設定檔ID</returns>
        public int CreateProfile(DelgProfile obj)
        {
            // Inserts a profile and returns its new ID, which is also written back into
            // obj.ProfileID.
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // obj.UserID is the profile owner; it is compared with the acting user when the
                // action trail is written.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pUserID, obj.UserID, System.Data.DbType.Int64));
                // Name is sent with a size of 100 and Desc, on the next line, with a size of 250;
                // UpdateProfile uses the same sizes.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pName, obj.Name, System.Data.DbType.String, 100));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pDesc, obj.Desc, System.Data.DbType.String, 250));

                // Each Allow flag below is sent as a Boolean, except AllowSend and
                // AllowPersonalFolder, which are sent as Int32.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pMoveToTrash, obj.AllowMoveToTrash, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pForwardToUser, obj.AllowForwardToUser, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pForwardToFax, obj.AllowForwardToFax, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pPrint, obj.AllowPrint, System.Data.DbType.Boolean));
                // AllowSend is passed as Int32, so the procedure receives a number here rather
                // than a true/false flag.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pSend, obj.AllowSend, System.Data.DbType.Int32));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pResendMsg, obj.AllowResendMessage, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pRetryFailed, obj.AllowRetryFailed, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pAssign, obj.AllowAssign, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pDelete, obj.AllowDelete, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pApproval, obj.AllowApproval, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pTracking, obj.AllowTracking, System.Data.DbType.Boolean));
                // AllowPersonalFolder is passed as Int32, like AllowSend.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pPersonalFolder, obj.AllowPersonalFolder, System.Data.DbType.Int32));

                // Receives the new profile's ID; it is read only after the procedure has run.
                dpc.Add(new OutputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pProfileID));
                dpc.Add(new OutputDataParameter(SP_fxsp_Delg_Profile_Cfg_cr.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Delg_Profile_Cfg_cr.SP_Name, dpc, _ConnStr);

                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Delg_Profile_Cfg_cr.pResultID].Value);
                // When the ID output's text is empty or blank, as a database null prints,
                // obj.ProfileID keeps the value the caller supplied.
                if (!String.IsNullOrWhiteSpace(dpc[SP_fxsp_Delg_Profile_Cfg_cr.pProfileID].Value.ToString()))                
                {
                    // Writes the new ID into the caller's object, so both the trail entry and the
                    // return value use it.
                    obj.ProfileID = Convert.ToInt32(dpc[SP_fxsp_Delg_Profile_Cfg_cr.pProfileID].Value);
                }
            }
            catch (Exception ex)
            {
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Delegation, Log.ErrorLevel.RunTimeError);
                throw ex;
            }
            finally
            {
                // The owner's ID is written only when someone other than the owner created the
                // profile, the same way AssignDelg treats the delegator.
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, _UserID == obj.UserID ? String.Empty : obj.UserID.ToString(), obj.ProfileID.ToString(), _IPAddr);
                }
            }

            // Returns obj.ProfileID, which is the caller's original value if the procedure
            // returned no ID.
            return obj.ProfileID;
        }

        /// <summary>
        /// 修改被授權設定檔
        /// </summary>
        /// <param name="obj">被授權設定檔</param>
        public void UpdateProfile(DelgProfile obj)
        {
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // ProfileID is sent as Int32 here, while AssignDelg sends a profile ID as Int64.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pProfileID, obj.ProfileID, System.Data.DbType.Int32));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pUserID, obj.UserID, System.Data.DbType.Int64));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pName, obj.Name, System.Data.DbType.String, 100));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pDesc, obj.Desc, System.Data.DbType.String, 250));

                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pMoveToTrash, obj.AllowMoveToTrash, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pForwardToUser, obj.AllowForwardToUser, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pForwardToFax, obj.AllowForwardToFax, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pPrint, obj.AllowPrint, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pSend, obj.AllowSend, System.Data.DbType.Int32));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pResendMsg, obj.AllowResendMessage, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pRetryFailed, obj.AllowRetryFailed, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pAssign, obj.AllowAssign, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pDelete, obj.AllowDelete, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pApproval, obj.AllowApproval, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pTracking, obj.AllowTracking, System.Data.DbType.Boolean));
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pPersonalFolder, obj.AllowPersonalFolder, System.Data.DbType.Int32));

                // Only a result code comes back; the profile's ID does not change on update.
                dpc.Add(new OutputDataParameter(SP_fxsp_Delg_Profile_Cfg_upd.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Delg_Profile_Cfg_upd.SP_Name, dpc, _ConnStr);

                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Delg_Profile_Cfg_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Update failures are logged as DataError.
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Delegation, Log.ErrorLevel.DataError);
                throw ex;
            }
            finally
            {
                // Uses the same owner comparison as CreateProfile, with the unchanged profile ID
                // as the target.
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, _UserID == obj.UserID ? String.Empty : obj.UserID.ToString(), obj.ProfileID.ToString(), _IPAddr);
                }
            }

        }    

        /// <summary>
        /// 刪除被授權設定檔
        /// </summary>
        /// <param name="profileID">被授權設定檔ID</param>
        public void DeleteProfile(int profileID)
        {
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // Deletes by ID alone, so the trail entry below cannot name the owner.
                dpc.Add(new InputDataParameter(SP_fxsp_Delg_Profile_Cfg_rmv.pProfileID, profileID, System.Data.DbType.Int32));

                dpc.Add(new OutputDataParameter(SP_fxsp_Delg_Profile_Cfg_rmv.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Delg_Profile_Cfg_rmv.SP_Name, dpc, _ConnStr);

                // Takes the result code from the output parameter; a positive code leads to the
                // trail entry in the finally block.
                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Delg_Profile_Cfg_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Delegation, Log.ErrorLevel.AppError);
                throw ex;
            }
            finally
            {
                // Records the deleted profile ID with an empty fourth argument, as UnassignDelg
                // does.
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, profileID.ToString(), _IPAddr);
                }
            }
        }  

    }
}
