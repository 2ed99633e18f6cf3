/*
 * Wraps the stored-procedure calls that create, update and remove blacklist entries, subscriber
 * links and the list records (BLp) that both of those point to through BLpID. Every method follows
 * the same shape. It builds a DataParameterCollection of inputs plus output slots, runs it through
 * DbUtil.ExecuteSP on the inherited _ConnStr, and reads the procedure's result code into the
 * inherited _ResultID field. A failure is logged with a group and level picked per method and then
 * rethrown. The finally block writes an action trail keyed by the record id only when _ResultID is
 * positive.
 */
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Log;
using System;
using System.Data;

namespace BRIRONIX.BL.Cfg
{
    public class BlackListBL : BaseBL, IBlackListBL
    {
        /// <summary>
        /// Everything is handed to BaseBL; the methods below read _ConnStr, _UserID and _IPAddr
        /// from there rather than from fields declared in this class.
        /// </summary>
        public BlackListBL(long userID, string ipAddr, DbConnectionString connStr) : base(userID, ipAddr, connStr) { }

        #region GroupBlackList Entry

        /// <summary>
        /// Inserts a dial string into the list given by obj.BLpID. On success the new id is written
        /// back into obj.BLeID and returned; otherwise 0 is returned and obj keeps its old BLeID.
        /// </summary>
        public long CreateEntry(BlackListEntry obj)
        {
            // Starting at 0 means a create that yields no id still returns 0, and the action trail
            // then records "0".
            long id = 0;

            try
            {
                // The parameter size caps DialString at 25 characters; BLeID and ResultID are
                // empty output slots that the procedure fills.
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_BLE_cr.pBLpID, obj.BLpID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLE_cr.pDialString, obj.DialString, DbType.String, 25),
                    new InputDataParameter(SP_fxsp_BLE_cr.pIsActive, obj.IsActive, DbType.Boolean),
                    new OutputDataParameter(SP_fxsp_BLE_cr.pBLeID, null, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_BLE_cr.pResultID, null, DbType.Int32)
                };

                DbUtil.ExecuteSP(SP_fxsp_BLE_cr.SP_Name, param, _ConnStr);

                // The result code is read before the id, so if the id conversion throws, the
                // finally block still sees a positive _ResultID and writes a trail with id 0.
                _ResultID = Convert.ToInt32(param[SP_fxsp_BLE_cr.pResultID].Value);

                // A DBNull output turns into an empty string through ToString, so id stays 0 here
                // instead of reaching Convert.ToInt64, which would throw on DBNull.
                if (!string.IsNullOrWhiteSpace(param[SP_fxsp_BLE_cr.pBLeID].Value.ToString()))
                {
                    id = Convert.ToInt64(param[SP_fxsp_BLE_cr.pBLeID].Value);
                }

                // Only a positive id is copied back, so a create that yields 0 never overwrites an
                // id the caller already holds in obj.
                if (id > 0)
                {
                    obj.BLeID = id;
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.System, ErrorLevel.Warning);

                throw ex;
            }
            finally
            {
                // Only a positive result code produces an audit row; the record id goes in as
                // text, for example "0" when no id came back.
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, id.ToString(), _IPAddr);
                }
            }

            return id;
        }

        /// <summary>
        /// Overwrites the dial string and active flag of the entry named by obj.BLeID. BLpID is not
        /// sent, so an entry cannot be moved to another list here.
        /// </summary>
        public void UpdateEntry(BlackListEntry obj)
        {
            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_BLE_upd.pBLeID, obj.BLeID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLE_upd.pDialString, obj.DialString, DbType.String, 25),
                    new InputDataParameter(SP_fxsp_BLE_upd.pIsActive, obj.IsActive, DbType.Boolean),
                    new OutputDataParameter(SP_fxsp_BLE_upd.pResultID, null, DbType.Int32)
                };

                DbUtil.ExecuteSP(SP_fxsp_BLE_upd.SP_Name, param, _ConnStr);

                _ResultID = Convert.ToInt32(param[SP_fxsp_BLE_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.System, ErrorLevel.Information);

                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The update procedure returns no id, so the trail uses the id the caller
                    // supplied.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.BLeID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Removes one entry by id. The procedure receives a fixed approval constant along with the
        /// id, and failures are logged at Serious level, above create and update.
        /// </summary>
        public void DeleteEntry(long bleID)
        {
            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_BLE_rmv.pBLeID, bleID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLE_rmv.pApproveSign, "gartevio07BLErmv3752", DbType.String, 25),
                    new OutputDataParameter(SP_fxsp_BLE_rmv.pResultID, null, DbType.Int32)
                };

                DbUtil.ExecuteSP(SP_fxsp_BLE_rmv.SP_Name, param, _ConnStr);

                _ResultID = Convert.ToInt32(param[SP_fxsp_BLE_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.System, ErrorLevel.Serious);

                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, bleID.ToString(), _IPAddr);
                }
            }
        }

        #endregion
        #region GroupBlackList Sub

        /// <summary>
        /// Links a subscriber to a list, with type and term ids sent as two-character strings.
        /// Unlike CreateEntry, the returned id is only returned and is not copied into obj.
        /// </summary>
        public long CreateBLSubs(BlackListSub obj)
        {
            long id = 0;

            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_BLS_cr.pBLpID, obj.BLpID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLS_cr.pSubscriberID, obj.SubscriberID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLS_cr.pSubscriberTypeID, obj.SubscriberTypeID, DbType.String, 2),
                    new InputDataParameter(SP_fxsp_BLS_cr.pSubscriberTermID, obj.SubscriberTermID, DbType.String, 2),
                    new InputDataParameter(SP_fxsp_BLS_cr.pIsActive, obj.IsActive, DbType.Boolean),
                    new OutputDataParameter(SP_fxsp_BLS_cr.pBLsID, null, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_BLS_cr.pResultID, null, DbType.Int32)
                };

                DbUtil.ExecuteSP(SP_fxsp_BLS_cr.SP_Name, param, _ConnStr);

                _ResultID = Convert.ToInt32(param[SP_fxsp_BLS_cr.pResultID].Value);

                if (!string.IsNullOrWhiteSpace(param[SP_fxsp_BLS_cr.pBLsID].Value.ToString()))
                {
                    id = Convert.ToInt64(param[SP_fxsp_BLS_cr.pBLsID].Value);
                }
            }
            catch (System.Exception ex)
            {
                // Subscriber-side operations log under ErrorGroup.Subscriber rather than System.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Subscriber, ErrorLevel.Notice);

                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, id.ToString(), _IPAddr);
                }
            }

            return id;
        }

        /// <summary>
        /// Removes one subscriber link by id, sending its own fixed approval constant; failures are
        /// logged at Debug level.
        /// </summary>
        public void DeleteBLSubs(long blsID)
        {
            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_BLS_rmv.pBLsID, blsID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLS_rmv.pApproveSign, "gartevio07BLSrmv5318", DbType.String, 25),
                    new OutputDataParameter(SP_fxsp_BLS_rmv.pResultID, null, DbType.Int32)
                };

                DbUtil.ExecuteSP(SP_fxsp_BLS_rmv.SP_Name, param, _ConnStr);

                _ResultID = Convert.ToInt32(param[SP_fxsp_BLS_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Subscriber, ErrorLevel.Debug);

                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, blsID.ToString(), _IPAddr);
                }
            }
        }

        #endregion
        #region GroupBlackList Pub

        /// <summary>
        /// Creates a list owned by CreatorID, with name and description each capped at 100
        /// characters and a message type id. The returned BLpID is the key that CreateEntry and
        /// CreateBLSubs take.
        /// </summary>
        public long CreateBLPub(BlackListPub obj)
        {
            long id = 0;

            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_BLP_cr.pCreatorID, obj.CreatorID, DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLP_cr.pName, obj.Name, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_BLP_cr.pDesc, obj.Description, DbType.String, 100),
                    new InputDataParameter(SP_fxsp_BLP_cr.pIsActive, obj.IsActive, DbType.Boolean),
                    new InputDataParameter(SP_fxsp_BLP_cr.pMsgTypeID, obj.MsgTypeID, DbType.Int32),
                    new OutputDataParameter(SP_fxsp_BLP_cr.pBLpID, null, DbType.Int64),
                    new OutputDataParameter(SP_fxsp_BLP_cr.pResultID, null, DbType.Int64)
                };

                DbUtil.ExecuteSP(SP_fxsp_BLP_cr.SP_Name, param, _ConnStr);

                // The result slot is declared Int64 here but is read through Convert.ToInt32 into
                // the same int field the other methods use.
                _ResultID = Convert.ToInt32(param[SP_fxsp_BLP_cr.pResultID].Value);

                if (!string.IsNullOrWhiteSpace(param[SP_fxsp_BLP_cr.pBLpID].Value.ToString()))
                {
                    id = Convert.ToInt64(param[SP_fxsp_BLP_cr.pBLpID].Value);
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Subscriber, ErrorLevel.Warning);

                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, id.ToString(), _IPAddr);
                }
            }

            return id;
        }

        /// <summary>
        /// Rewrites the name, description, active flag and message type of list obj.BLpID;
        /// CreatorID is not sent, so the owner stays as created.
        /// </summary>
        public void UpdateBLPub(BlackListPub obj)
        {
            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_BLP_upd.pBLpID,         obj.BLpID,           DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLP_upd.pName,          obj.Name,            DbType.String,  100),
                    new InputDataParameter(SP_fxsp_BLP_upd.pDesc,          obj.Description,     DbType.String,  100),
                    new InputDataParameter(SP_fxsp_BLP_upd.pIsActive,      obj.IsActive,        DbType.Boolean),
                    new InputDataParameter(SP_fxsp_BLP_upd.pMsgTypeID,     obj.MsgTypeID,       DbType.Int32),
                    new OutputDataParameter(SP_fxsp_BLP_upd.pResultID, null, DbType.Int64)
                };

                DbUtil.ExecuteSP(SP_fxsp_BLP_upd.SP_Name, param, _ConnStr);

                _ResultID = Convert.ToInt32(param[SP_fxsp_BLP_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Subscriber, ErrorLevel.Information);

                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.BLpID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Removes a list by id with its own fixed approval constant, logging failures at Serious
        /// level like DeleteEntry.
        /// </summary>
        public void DeleteBLPub(long blpID)
        {
            try
            {
                var param = new DataParameterCollection
                {
                    new InputDataParameter(SP_fxsp_BLP_rmv.pBLpID,           blpID,           DbType.Int64),
                    new InputDataParameter(SP_fxsp_BLP_rmv.pApproveSign,    "gartevio07BLPrmv8026", DbType.String, 25),
                    new OutputDataParameter(SP_fxsp_BLP_rmv.pResultID,         null,            DbType.Int64)
                };

                DbUtil.ExecuteSP(SP_fxsp_BLP_rmv.SP_Name, param, _ConnStr);

                _ResultID = Convert.ToInt32(param[SP_fxsp_BLP_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.Subscriber, ErrorLevel.Serious);

                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, blpID.ToString(), _IPAddr);
                }
            }
        }
        
        #endregion
    }
}
