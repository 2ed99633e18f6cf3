/*
 * Creates, updates and removes storage-location records through three stored procedures, and
 * writes an action-trail entry for each change that succeeds. Each method follows the same
 * sequence: it builds a DataParameterCollection of typed, length-limited inputs plus an Int32
 * output for the result code, runs the procedure with DbUtil.ExecuteSP on the inherited connection
 * string, and copies the result code into the inherited _ResultID field. In finally, a positive
 * code causes a trail entry to be written. Failures are logged under the DocStorage error group
 * and rethrown, with severity Low for create, Normal for update and High for delete.
 */
using System;
using BRIRONIX.BL.IF.Doc;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.DL.DC;
using BRIRONIX.Log;
using BRIRONIX.Entity.Doc;

namespace BRIRONIX.BL.Doc
{
    /// <summary>
    /// Every method reads _UserID, _IPAddr, _ConnStr and _ResultID from the base class, so
    /// _ResultID is shared by all calls made on one instance.
    /// </summary>
    public class DocStoreBL : BaseBL, IDocStoreBL
    {
        public DocStoreBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {

        }

        public void Create(DocStore obj)
        {
            try{
                DataParameterCollection parm = new DataParameterCollection();

                // The lengths set the declared size of each string: 50 for the name, 100 for the
                // label, description and login fields, and 255 for both path fields.
                parm.Add(new InputDataParameter(SP_fxsp_Storage_cr.pName, obj.Name, System.Data.DbType.String, 50));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_cr.pLabel, obj.Label, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_cr.pAddrRootPath, obj.AddrRootPath, System.Data.DbType.String, 255));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_cr.pAddrMaskPath, obj.AddrMaskPath, System.Data.DbType.String, 255));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_cr.pDesc, obj.Description, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_cr.pLoginName, obj.LoginName, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_cr.pLoginPwd, obj.LoginPwd, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_cr.pIsEncrypted, obj.IsEncrypted, System.Data.DbType.Boolean));
                // The output starts as null, and the procedure fills it with the result code that
                // is read back after execution.
                parm.Add(new OutputDataParameter(SP_fxsp_Storage_cr.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Storage_cr.SP_Name, parm, _ConnStr);
                // Finally tests this code; a value of 1 or more counts as success, and 0 or a
                // negative value writes no trail entry.
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Storage_cr.pResultID].Value);
            }
            catch (System.Exception ex){
                // The error is logged before it is rethrown, so the caller still receives the
                // exception.
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.DocStorage, BRIRONIX.Log.ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                // Finally runs even when ExecuteSP throws; in that case _ResultID was not
                // reassigned, so the test sees the value it held before this call.
                if (_ResultID > 0) {
                    // No record identifier is passed here because this procedure returns only a
                    // result code, not the new storage ID.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, string.Empty, _IPAddr);
                }
            }
        }

        public void Update(DocStore obj)
        {

            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                // StorageID, bound as Int64, selects the row to change; the other inputs and their
                // lengths match Create.
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pStorageID, obj.StorageID, System.Data.DbType.Int64));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pName, obj.Name, System.Data.DbType.String, 50));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pLabel, obj.Label, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pAddrRootPath, obj.AddrRootPath, System.Data.DbType.String, 255));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pAddrMaskPath, obj.AddrMaskPath, System.Data.DbType.String, 255));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pDesc, obj.Description, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pLoginName, obj.LoginName, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pLoginPwd, obj.LoginPwd, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Storage_upd.pIsEncrypted, obj.IsEncrypted, System.Data.DbType.Boolean));
                parm.Add(new OutputDataParameter(SP_fxsp_Storage_upd.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Storage_upd.SP_Name, parm, _ConnStr);
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Storage_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.DocStorage, BRIRONIX.Log.ErrorLevel.Normal);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // Unlike Create, this trail entry names the storage ID that was changed.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.StorageID.ToString(), _IPAddr);
                }
            }
        }

        public void Delete(int storageID)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                // The int argument is bound as Int64, the same type Update uses for StorageID.
                parm.Add(new InputDataParameter(SP_fxsp_Storage_rmv.pStorageID, storageID, System.Data.DbType.Int64));
                parm.Add(new OutputDataParameter(SP_fxsp_Storage_rmv.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Storage_rmv.SP_Name, parm, _ConnStr);
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Storage_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                // Removal failures are logged at High severity, compared with Normal for update
                // and Low for create.
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.DocStorage, BRIRONIX.Log.ErrorLevel.High);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail entry records the ID that was passed in, because the procedure
                    // returns no identifier.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, storageID.ToString(), _IPAddr);
                }
            }
        }
    }
}
