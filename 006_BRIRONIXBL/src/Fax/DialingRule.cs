/*
 * Manages custom dialing rules for fax domains and agents by wrapping one stored procedure per
 * operation: create, set active status, delete, move to a sequence position, and swap. Each
 * operation method fills a DataParameterCollection with inputs and, where the procedure reports
 * one, an Int32 result-code output. It runs the procedure through DbUtil.ExecuteSP on the
 * inherited connection string and then reads the outputs back from the same collection. The result
 * code goes into the inherited _ResultID field, and each finally block checks that field to decide
 * whether to write an action-trail entry. Because the field lives on the instance, a method that
 * does not assign it sees the value left by an earlier call. Failures are logged under the
 * FAXRuleDialing error group and rethrown.
 */
using System;
using System.Data;
using Dapper;
using BRIRONIX.BL.IF.Fax;
using BRIRONIX.Entity.Fax;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Log;

namespace BRIRONIX.BL.Fax
{
    /// <summary>
    /// Hands the acting user ID, IP address and connection string to BaseBL. The methods below read
    /// the inherited _ConnStr, _UserID, _IPAddr and _ResultID fields rather than keeping their own
    /// state.
    /// </summary>
    public class DialingRule : BaseBL, IDialingRule
    {
        /// <summary>
        /// Constructor of Fax Device Custom Rule Module
        /// </summary>
        /// <param name="userID">operation user id</param>
        /// <param name="ipAddr">opeartion user IP address</param>
        public DialingRule(Int64 userID, string ipAddr, BRIRONIX.DL.DC.DbConnectionString connStr) : base(userID, ipAddr, connStr)
        {
        }

        #region Domain Routing Rule
        /// <summary>
        /// Create domain custom rule
        /// </summary>
        /// <param name="obj">input object</param>
        /// <returns>custom ID (valid value)/ error code (negative value)</returns>
        public int CreateDomain(DomainCustomRule obj)
        {
            try
            {
                // A new collection is built per call, so parameter values never carry over between
                // operations; only _ResultID is shared across calls.
                DataParameterCollection dp = new DataParameterCollection();
                // The domain ID is passed as Int64, while every rule ID and agent ID in this class
                // is Int32.
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_cr.pDomainID, obj.DomainID, DbType.Int64));
                // The dial string, replacement and suffix are each declared as strings sized at 25
                // characters.
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_cr.pDialString, obj.DialString, DbType.String, 25));
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_cr.pReplaceWith, obj.ReplaceWith, DbType.String, 25));
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_cr.pAppendWith, obj.AppendWith, DbType.String, 25));
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_cr.pIsActive, obj.IsActive, DbType.Boolean));
                // Both outputs start as null and are read back from this same collection after
                // ExecuteSP returns, so the collection must not be rebuilt before reading them.
                dp.Add(new OutputDataParameter(SP_fxsp_Domain_CustR_cr.pCustomID, null, DbType.Int32));
                dp.Add(new OutputDataParameter(SP_fxsp_Domain_CustR_cr.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Domain_CustR_cr.SP_Name, dp, _ConnStr);

                // Stored in the shared field so the finally block can decide whether to audit the
                // creation.
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Domain_CustR_cr.pResultID].Value);
                // A DBNull output converts to an empty string, so when the procedure supplies no
                // custom ID this check fails and obj.CustomID keeps the value the caller passed
                // in.
                if (!string.IsNullOrWhiteSpace(dp[SP_fxsp_Domain_CustR_cr.pCustomID].Value.ToString()))
                {
                    // The new rule's ID is written back onto the caller's object, which is also
                    // what the method returns.
                    obj.CustomID = Convert.ToInt32(dp[SP_fxsp_Domain_CustR_cr.pCustomID].Value);
                }
            }
            catch (Exception ex)
            {
                // Logged at the default level for this group. The exception is then rethrown, and
                // the finally block still runs before it reaches the caller.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing);
                throw ex;
            }
            finally
            {
                // Runs on both success and failure. A positive result code writes an audit entry
                // with the rule ID as text; for example, result 7 with CustomID 42 logs "42" with
                // the current user and IP address.
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        obj.CustomID.ToString(), _IPAddr);
                }
            }

            // Returns the ID from the output parameter when one was set, otherwise the ID that was
            // already on obj.
            return obj.CustomID;
        }


        /// <summary>
        /// update domain custom rule
        /// </summary>
        /// <param name="customID">domain custom rule id for updation</param>
        /// <param name="isActive">active status</param>
        public void UpdateDomain(int customID, bool isActive)
        {
            try
            {
                // Unlike the other operations, this call declares no ResultID output and never
                // assigns _ResultID. The finally check below therefore acts on whatever value an
                // earlier call on this instance left.
                DataParameterCollection dp = new DataParameterCollection();
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_upd.pCustomID, customID, DbType.Int32));
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_upd.pIsActive, isActive, DbType.Boolean));
                // Only the rule ID and its new active flag are sent; the rule's dial, replace and
                // append strings are left as stored.
                DbUtil.ExecuteSP(SP_fxsp_Domain_CustR_upd.SP_Name, dp, _ConnStr);
            }
            catch (Exception ex)
            {
                // Status changes, moves and swaps log their failures at Info level, while
                // deletions use Warning.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing, ErrorLevel.Info);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        customID.ToString(), _IPAddr);
                }
            }

        }

        /// <summary>
        /// Delete domain custom rule
        /// </summary>
        /// <param name="customID">domain custom for Delete</param>
        public void DeleteDomain(int customID)
        {
            try
            {
                DataParameterCollection dp = new DataParameterCollection();
                // Deletion needs only the rule ID; the result code is read back below so the
                // finally block can audit it.
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_rmv.pCustomID, customID, DbType.Int32));               
                dp.Add(new OutputDataParameter(SP_fxsp_Domain_CustR_rmv.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Domain_CustR_rmv.SP_Name, dp, _ConnStr);
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Domain_CustR_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Delete failures are logged at Warning level, higher than the Info level used by
                // update, move and swap.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing, ErrorLevel.Warning);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        customID.ToString(), _IPAddr);
                }
            }

        }

        /// <summary>
        /// Move domain custom rule
        /// </summary>
        /// <param name="customID">identify domain custom rule to be moved</param>
        /// <param name="moveCmd">Move Command</param>
        public void SwapDomain(int customID, int moveCmd)
        {
            try
            {
                DataParameterCollection dp = new DataParameterCollection();
                // The swap procedure takes one rule ID and a move command; moveCmd is passed
                // through unchecked, and its values are interpreted only by the procedure.
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_swap.pCustomID1, customID, DbType.Int32));
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_swap.pMoveCmd, moveCmd, DbType.Int32));
                dp.Add(new OutputDataParameter(SP_fxsp_Domain_CustR_swap.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Domain_CustR_swap.SP_Name, dp, _ConnStr);
                // Read back before the finally block, so the audit decision reflects this swap
                // rather than an earlier call.
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Domain_CustR_swap.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing, ErrorLevel.Info);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        customID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Move domain custom rule
        /// </summary>
        /// <param name="customID">identify domain custom rule to be moved</param>
        /// <param name="inputSeq">destination sequence NO</param>
        public void MoveDomain(int customID, int inputSeq)
        {
            try
            {
                DataParameterCollection dp = new DataParameterCollection();
                // Unlike SwapDomain, the destination is given directly as a sequence number in
                // inputSeq.
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_Move.pCustomID, customID, DbType.Int32));
                dp.Add(new InputDataParameter(SP_fxsp_Domain_CustR_Move.pInputSeq, inputSeq, DbType.Int32));
                dp.Add(new OutputDataParameter(SP_fxsp_Domain_CustR_Move.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Domain_CustR_Move.SP_Name, dp, _ConnStr);
                // A positive result here leads to an audit entry recording the moved rule's ID.
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Domain_CustR_Move.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing, ErrorLevel.Info);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        customID.ToString(), _IPAddr);
                }
            }
        }

        #endregion Domain Routing Rule

        #region Agent Routing Rule
        /// <summary>
        /// create agent custom routing rule
        /// </summary>
        /// <param name="obj">input agent custom object</param>
        public void CreateAgent(AgentCustomRule obj)
        {
            try
            {
                DataParameterCollection dp = new DataParameterCollection();
                // The agent ID is Int32 here, unlike the Int64 domain ID used in CreateDomain.
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_cr.pAgentID, obj.AgentID, DbType.Int32));
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_cr.pDialString, obj.DialString, DbType.String, 25));
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_cr.pReplaceWith, obj.ReplaceWith, DbType.String, 25));
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_cr.pIsActive, obj.IsActive, DbType.Boolean));
                // The parameter list matches the domain variant's text fields, each sized at 25
                // characters, but has no custom-ID output.
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_cr.pAppendWith, obj.AppendWith, DbType.String, 25));
                // Only a result code comes back; the new rule's ID is not read, so obj is left
                // unchanged and the method returns nothing.
                dp.Add(new OutputDataParameter(SP_fxsp_Agent_Channel_Cust_cr.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Agent_Channel_Cust_cr.SP_Name, dp, _ConnStr);
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Agent_Channel_Cust_cr.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Create failures log at the default level, like CreateDomain.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The audit entry records the agent ID rather than a rule ID, since no rule ID
                    // is returned by this creation.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        obj.AgentID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// update agent custom routing rule
        /// </summary>
        /// <param name="customID">custom ID of agent</param>
        /// <param name="isActive">active status</param>
        public void UpdateAgent(int customID, Boolean isActive)
        {
            try
            {
                DataParameterCollection dp = new DataParameterCollection();
                // Mirrors UpdateDomain but declares a ResultID output, so this call does set
                // _ResultID before its audit check.
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_upd.pCustomID, customID, DbType.Int32));
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_upd.pIsActive, isActive, DbType.Boolean));
                dp.Add(new OutputDataParameter(SP_fxsp_Agent_Channel_Cust_upd.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Agent_Channel_Cust_upd.SP_Name, dp, _ConnStr);
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Agent_Channel_Cust_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing, ErrorLevel.Info);
                throw ex;
            }
            finally
            {
                // Audits the status change with the rule ID only when the procedure reported a
                // positive result.
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        customID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// delete agent custom routing rule
        /// </summary>
        /// <param name="customID">custom ID of agent</param>
        public void DeleteAgent(int customID)
        {
            try
            {
                DataParameterCollection dp = new DataParameterCollection();
                // Same flow as DeleteDomain against the agent procedure: the rule ID goes in and a
                // result code comes out for the audit check.
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_del.pCustomID, customID, DbType.Int32));
                dp.Add(new OutputDataParameter(SP_fxsp_Agent_Channel_Cust_del.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Agent_Channel_Cust_del.SP_Name, dp, _ConnStr);
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Agent_Channel_Cust_del.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Matches DeleteDomain in logging delete failures at Warning level.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing, ErrorLevel.Warning);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        customID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Move agent custom rule
        /// </summary>
        /// <param name="customID">identify agent custom rule to be moved</param>
        /// <param name="inputSeq">destination sequence NO</param>
        public void MoveAgent(int customID, int inputSeq)
        {
            try
            {
                DataParameterCollection dp = new DataParameterCollection();
                // Same flow as MoveDomain for agent rules, with the destination given as a
                // sequence number.
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_Move.pCustomID, customID, DbType.Int32));
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_Move.pInputSeq, inputSeq, DbType.Int32));
                dp.Add(new OutputDataParameter(SP_fxsp_Agent_Channel_Cust_Move.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Agent_Channel_Cust_Move.SP_Name, dp, _ConnStr);
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Agent_Channel_Cust_Move.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing, ErrorLevel.Info);
                throw ex;
            }
            finally
            {
                // Audits the move with the rule ID when the result code is positive.
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        customID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Move agent custom rule
        /// </summary>
        /// <param name="customID">identify agent custom rule to be moved</param>
        /// <param name="moveCmd">Move Command</param>
        public void SwapAgent(int customID, int moveCmd)
        {
            try
            {
                DataParameterCollection dp = new DataParameterCollection();
                // Same flow as SwapDomain for agent rules: one rule ID and a move command, with
                // the command's meaning left to the procedure.
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_Swap.pCustomID1, customID, DbType.Int32));
                dp.Add(new InputDataParameter(SP_fxsp_Agent_Channel_Cust_Swap.pMoveCmd, moveCmd, DbType.Int32));
                dp.Add(new OutputDataParameter(SP_fxsp_Agent_Channel_Cust_Swap.pResultID, null, DbType.Int32));
                DbUtil.ExecuteSP(SP_fxsp_Agent_Channel_Cust_Swap.SP_Name, dp, _ConnStr);
                _ResultID = Convert.ToInt32(dp[SP_fxsp_Agent_Channel_Cust_Swap.pResultID].Value);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.FAXRuleDialing, ErrorLevel.Info);
                throw ex;
            }
            finally
            {
                // Also runs when the procedure call throws, in which case _ResultID may still hold
                // the value from an earlier call.
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty,
                        customID.ToString(), _IPAddr);
                }
            }
        }
        #endregion Agent Routing Rule

    }
}
