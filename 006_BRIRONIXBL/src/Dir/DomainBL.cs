/*
 * Runs the stored procedures that create, update, delete and move departments in a parent-child
 * tree. Each method fills a DataParameterCollection, runs one procedure through DbUtil.ExecuteSP
 * and stores the returned result code in the inherited _ResultID field. A failure is logged under
 * the Domain error group and rethrown. A finally block writes an action-trail entry for any
 * positive result, always with an empty fourth argument and with the department ID as the target.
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
    /// 部門管理 <para />
    /// Business Logic
    /// </summary>
    public class DomainBL : BaseBL, IDomainBL
    {
        /// <summary>
        /// Hands the acting user, the client IP address and the connection string to BaseBL for use
        /// as _UserID, _IPAddr and _ConnStr.
        /// </summary>
        public DomainBL(long userID, string ipAddr, DbConnectionString connStr) : base(userID, ipAddr, connStr) { }

        /// <summary>
        /// 新增部門
        /// </summary>
        /// <param name="obj">部門資料</param>
        /// <returns>DomainID</returns>
        public long Create(Domain obj)
        {
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // ParentDomainID places the new department under an existing one in the tree.
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_cr.pParentDomainID, obj.ParentDomainID, System.Data.DbType.Int64));
                // DomainName and Description are each sent with a size of 100, and SyncObjectID
                // with a size of 255.
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_cr.pDomainName, obj.DomainName, System.Data.DbType.String, 100));
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_cr.pDomainDesc, obj.Description, System.Data.DbType.String, 100));
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_cr.pSyncObjectID, obj.SyncObjectID, System.Data.DbType.String, 255));

                // Unlike the result output, this output is given an explicit Int64 type so it can
                // carry the new department ID.
                dpc.Add(new OutputDataParameter(SP_fxsp_Domain_cr.pDomainID, null, System.Data.DbType.Int64));
                dpc.Add(new OutputDataParameter(SP_fxsp_Domain_cr.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Domain_cr.SP_Name, dpc, _ConnStr);

                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Domain_cr.pResultID].Value);
                // Blank output text, such as a database null, leaves obj.DomainID as the caller
                // set it.
                if (!String.IsNullOrWhiteSpace(dpc[SP_fxsp_Domain_cr.pDomainID].Value.ToString()))
                {
                    // Writes the new ID back into the caller's object, which the trail entry and
                    // the return value then use.
                    obj.DomainID = Convert.ToInt64(dpc[SP_fxsp_Domain_cr.pDomainID].Value);
                }
            }
            catch (Exception ex)
            {
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Domain, Log.ErrorLevel.RunTimeError);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, obj.DomainID.ToString(), _IPAddr);
                }
            }

            // Returns obj.DomainID, which is the caller's original value when the procedure
            // returned no ID.
            return obj.DomainID;
        }

        /// <summary>
        /// 修改部門
        /// </summary>
        /// <param name="obj">部門資料</param>
        public void Update(Domain obj)
        {
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // The update sends only the ID, name, description and IsActive; the parent and
                // sync ID cannot be changed through this call.
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_upd.pDomainID, obj.DomainID, System.Data.DbType.Int64));
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_upd.pDomainName, obj.DomainName, System.Data.DbType.String, 100));
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_upd.pDomainDesc, obj.Description, System.Data.DbType.String, 100));
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_upd.pIsActive, obj.IsActive, System.Data.DbType.Boolean));

                dpc.Add(new OutputDataParameter(SP_fxsp_Domain_upd.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Domain_upd.SP_Name, dpc, _ConnStr);

                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Domain_upd.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Update failures are logged as DataError, and Move uses the same level.
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Domain, Log.ErrorLevel.DataError);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, obj.DomainID.ToString(), _IPAddr);
                }
            }

        }

        /// <summary>
        /// 刪除部門
        /// </summary>
        /// <param name="domainID">DomainID</param>
        public void Delete(long domainID)
        {
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // Deletes by ID alone; the procedure decides how child departments are handled.
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_rmv.pDomainID, domainID, System.Data.DbType.Int64));

                dpc.Add(new OutputDataParameter(SP_fxsp_Domain_rmv.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Domain_rmv.SP_Name, dpc, _ConnStr);

                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Domain_rmv.pResultID].Value);
            }
            catch (Exception ex)
            {
                // Delete failures are logged as AppError before being rethrown.
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Domain, Log.ErrorLevel.AppError);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, domainID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// 移動部門
        /// </summary>
        /// <param name="domainID">DomainID</param>
        /// <param name="newParentID">MovetoDomainID</param>
        public void Move(long domainID, long newParentID)
        {
            try
            {
                DataParameterCollection dpc = new DataParameterCollection();

                // domainID is the department being moved, and the next parameter is its new
                // parent.
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_mov.pDomainID, domainID, System.Data.DbType.Int64));
                dpc.Add(new InputDataParameter(SP_fxsp_Domain_mov.pMoveToDomainID, newParentID, System.Data.DbType.Int64));

                dpc.Add(new OutputDataParameter(SP_fxsp_Domain_mov.pResultID));

                DbUtil.ExecuteSP(SP_fxsp_Domain_mov.SP_Name, dpc, _ConnStr);

                // Converts the returned result code; a positive code leads to the trail entry
                // below.
                _ResultID = Convert.ToInt32(dpc[SP_fxsp_Domain_mov.pResultID].Value);
            }
            catch (Exception ex)
            {
                Log.LoggerManager.LogError(_ConnStr, ex, Log.ErrorGroup.Domain, Log.ErrorLevel.DataError);
                throw ex;
            }
            finally
            {
                // The trail records only the moved department's ID, not the new parent ID.
                if (_ResultID > 0)
                {
                    // Log Action Trail
                    Log.LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, String.Empty, domainID.ToString(), _IPAddr);
                }
            }
        }


    }
}
