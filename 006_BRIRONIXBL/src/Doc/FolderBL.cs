/*
 * Manages two kinds of folders through stored procedures. One set (create, update, delete) sends a
 * domain flag and a visibility on create. The personal set (create, rename, delete) takes a parent
 * folder on create. Every method builds a DataParameterCollection, runs its procedure with
 * DbUtil.ExecuteSP and reads the Int32 output result code into _ResultID. Errors are logged and
 * rethrown under the FolderDocument group, and a positive result in finally writes an action-trail
 * entry naming the folder ID. Both create methods also read a new folder ID from a second output
 * parameter, write it into the Folder they were given and return it.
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
    /// Both create methods change the Folder passed to them by setting its FolderID, and _ResultID
    /// is shared by all calls on one instance.
    /// </summary>
    public class FolderBL : BaseBL, IFolderBL
    {

        public FolderBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {

        }


        #region PublishFolder
        /// <summary>
        /// Returns obj.FolderID after the call: the ID the procedure produced when one came back,
        /// otherwise whatever value the caller had set.
        /// </summary>
        public int CreateDocument(Folder obj)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_cr.pUserID, obj.UserID, System.Data.DbType.Int64));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_cr.pDocFolderName, obj.FolderName, System.Data.DbType.String, 150));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_cr.pIsDomainFolder, obj.IsDomainFolder, System.Data.DbType.Boolean));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_cr.pVisibilityID, obj.VisibilityID, System.Data.DbType.Int32));
                // This second output carries the new folder's ID, separate from the result code
                // below it.
                parm.Add(new OutputDataParameter(SP_fxsp_Doc_Folder_cr.pDocFolderID, null, System.Data.DbType.Int32));
                parm.Add(new OutputDataParameter(SP_fxsp_Doc_Folder_cr.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Doc_Folder_cr.SP_Name, parm, _ConnStr);

                // The result code is read before the folder ID, and both are read before finally
                // uses them.
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Doc_Folder_cr.pResultID].Value);

                // DBNull.Value.ToString() gives an empty string, so an output with no value skips
                // the assignment and obj.FolderID keeps its incoming value.
                if (!(String.IsNullOrWhiteSpace(parm[SP_fxsp_Doc_Folder_cr.pDocFolderID].Value.ToString()))) {
                    obj.FolderID = Convert.ToInt32(parm[SP_fxsp_Doc_Folder_cr.pDocFolderID].Value);
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.FolderDocument, BRIRONIX.Log.ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The assignment above runs inside try, before finally, so this trail entry
                    // records the new folder ID whenever one was returned.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.FolderID.ToString(), _IPAddr);
                }
            }
            // This return is reached only without an exception, because the catch always rethrows.
            return obj.FolderID;
        }

        public void UpdateDocument(Folder obj)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                // The folder is identified by FolderID and UserID is sent with it. The domain flag
                // is not sent, so it cannot be changed here.
                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_upd.pDocFolderID, obj.FolderID, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_upd.pUserID, obj.UserID, System.Data.DbType.Int64));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_upd.pDocFolderName, obj.FolderName, System.Data.DbType.String, 150));
                // VisibilityID goes into pVisibility here, whereas create binds the same field to
                // pVisibilityID.
                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_upd.pVisibility, obj.VisibilityID, System.Data.DbType.Int32));
                parm.Add(new OutputDataParameter(SP_fxsp_Doc_Folder_upd.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Doc_Folder_upd.SP_Name, parm, _ConnStr);
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Doc_Folder_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                // Changes are logged at Normal severity, between Low for creates and High for
                // deletes.
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.FolderDocument, BRIRONIX.Log.ErrorLevel.Normal);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.FolderID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Takes only the folder ID and sends no user ID, unlike DeletePersonal, which sends both.
        /// </summary>
        public void DeleteDocument(int folderID)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                // The folder ID is bound as Int32, the type used for folder IDs throughout this
                // class.
                parm.Add(new InputDataParameter(SP_fxsp_Doc_Folder_rmv.pDocFolderID, folderID, System.Data.DbType.Int32));
                parm.Add(new OutputDataParameter(SP_fxsp_Doc_Folder_rmv.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Doc_Folder_rmv.SP_Name, parm, _ConnStr);
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Doc_Folder_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.FolderDocument, BRIRONIX.Log.ErrorLevel.High);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail entry names the folder ID that was passed in, since the procedure
                    // returns only a result code.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, folderID.ToString(), _IPAddr);
                }
            }
        }
        #endregion

        #region PersonalFolder
        /// <summary>
        /// Uses the same write-back and return rule as CreateDocument, applied to the
        /// personal-folder procedure's outputs.
        /// </summary>
        public int CreatePersonal(Folder obj)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                parm.Add(new InputDataParameter(SP_fxsp_PFolder_cr.pUserID, obj.UserID, System.Data.DbType.Int64));
                // Personal folder names are declared with 100 characters, against 150 for the
                // folders above.
                parm.Add(new InputDataParameter(SP_fxsp_PFolder_cr.pNewFolderName, obj.FolderName, System.Data.DbType.String, 100));
                // ParentFolderID is sent unchanged; what a zero or missing parent means is left to
                // the procedure.
                parm.Add(new InputDataParameter(SP_fxsp_PFolder_cr.pNewParentFolderID, obj.ParentFolderID, System.Data.DbType.Int32));
                parm.Add(new OutputDataParameter(SP_fxsp_PFolder_cr.pNewFolderID, null, System.Data.DbType.Int32));
                parm.Add(new OutputDataParameter(SP_fxsp_PFolder_cr.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_PFolder_cr.SP_Name, parm, _ConnStr);

                _ResultID = Convert.ToInt32(parm[SP_fxsp_PFolder_cr.pResultID].Value);

                // An empty output leaves obj.FolderID as the caller set it, so the return value
                // and the trail entry both fall back to that value.
                if (!(String.IsNullOrWhiteSpace(parm[SP_fxsp_PFolder_cr.pNewFolderID].Value.ToString()))) {
                    obj.FolderID = Convert.ToInt32(parm[SP_fxsp_PFolder_cr.pNewFolderID].Value);
                }
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.FolderDocument, BRIRONIX.Log.ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.FolderID.ToString(), _IPAddr);
                }
            }
            return obj.FolderID;
        }

        /// <summary>
        /// Reads only UserID, FolderID and FolderName from obj, and sends the user ID together with
        /// the folder ID.
        /// </summary>
        public void RenamePersonal(Folder obj)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                parm.Add(new InputDataParameter(SP_fxsp_PFolder_rnm.pUserID, obj.UserID, System.Data.DbType.Int64));
                parm.Add(new InputDataParameter(SP_fxsp_PFolder_rnm.pFolderID, obj.FolderID, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_PFolder_rnm.pNewFolderName, obj.FolderName, System.Data.DbType.String, 100));
                parm.Add(new OutputDataParameter(SP_fxsp_PFolder_rnm.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_PFolder_rnm.SP_Name, parm, _ConnStr);

                // The result code decides whether finally writes a trail entry for the rename.
                _ResultID = Convert.ToInt32(parm[SP_fxsp_PFolder_rnm.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.FolderDocument, BRIRONIX.Log.ErrorLevel.Normal);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.FolderID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Reads only UserID and FolderID from obj; other Folder fields are ignored.
        /// </summary>
        public void DeletePersonal(Folder obj)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                parm.Add(new InputDataParameter(SP_fxsp_PFolder_rmv.pUserID, obj.UserID, System.Data.DbType.Int64));
                parm.Add(new InputDataParameter(SP_fxsp_PFolder_rmv.pFolderID, obj.FolderID, System.Data.DbType.Int32));
                parm.Add(new OutputDataParameter(SP_fxsp_PFolder_rmv.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_PFolder_rmv.SP_Name, parm, _ConnStr);
                _ResultID = Convert.ToInt32(parm[SP_fxsp_PFolder_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                // Personal-folder removal failures are logged at High severity, as with the other
                // deletes.
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.FolderDocument, BRIRONIX.Log.ErrorLevel.High);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail entry names the FolderID taken from obj, since no identifier comes
                    // back from the procedure.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, obj.FolderID.ToString(), _IPAddr);
                }
            }
        }
        #endregion
    }
}
