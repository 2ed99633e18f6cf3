/*
 * Stores, edits and removes document records through three stored procedures. Each method fills a
 * DataParameterCollection, runs its procedure via DbUtil.ExecuteSP, and copies the Int32 output
 * result code into _ResultID. Any exception is logged under the UploadDocument error group and
 * rethrown, and finally writes an action-trail entry when the result code is positive. Create
 * sends a document ID chosen by the caller together with owner, folder, type, file and storage
 * details. Update sends only the editable fields, and Delete needs only the ID. Trail entries for
 * create and update also carry the owner's ID when the owner differs from the acting user.
 */
using System;
using BRIRONIX.BL.IF.Doc;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.DL.DC;
using BRIRONIX.Log;
using BRIRONIX.Entity.Doc;

namespace BRIRONIX.BL.Doc
{
    public class DocumentBL : BaseBL, IDocumentBL
    {

        public DocumentBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr)
        {

        }

        public void Create(Document obj)
        {
            try
            {

                DataParameterCollection parm = new DataParameterCollection();

                // DocumentID is an input, not an output, so the caller must set it before calling;
                // no new ID comes back from the procedure.
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pDocumentID, obj.DocumentID, System.Data.DbType.Int64));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pUserID, obj.UserID, System.Data.DbType.Int64));
                // Folder, type, visibility, size and storage values are bound as Int32, while the
                // document and user IDs are bound as Int64.
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pDocFolderID, obj.FolderID, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pDocTypeID, obj.DocTypeID, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pDocName, obj.DocName, System.Data.DbType.String, 150));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pDocFileExt, obj.DocFileExt, System.Data.DbType.String, 10));
                // The upload path may be up to 1000 characters, against 150 for the name and 10
                // for the extension.
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pUploadPath, obj.UploadPath, System.Data.DbType.String, 1000));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pIsMerge, obj.IsMerge, System.Data.DbType.Boolean));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pDesc, obj.Desc, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pVisibilityID, obj.VisibilityID, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pSizeBytes, obj.SizeBytes, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pStorageID, obj.StorageID, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_cr.pIsDomainDoc, obj.IsDomainDoc, System.Data.DbType.Boolean));
                parm.Add(new OutputDataParameter(SP_fxsp_Doc_cr.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Doc_cr.SP_Name, parm, _ConnStr);
                // A positive result code is what lets finally write the trail entry.
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Doc_cr.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.UploadDocument, BRIRONIX.Log.ErrorLevel.Low);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The fourth argument is empty when the acting user owns the document, and
                    // otherwise holds the owner's ID as text. For example, acting user 7 creating
                    // a document for owner 12 gives "12", while acting user 12 gives an empty
                    // string.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, ((_UserID == obj.UserID) ? string.Empty : obj.UserID.ToString()), obj.DocumentID.ToString(), _IPAddr);
                }
            }
        }


        public void Update(Document obj)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                // Only name, folder, visibility, description and size are sent. Type, extension,
                // upload path, merge flag, storage and domain flag cannot be changed through this
                // method.
                parm.Add(new InputDataParameter(SP_fxsp_Doc_upd.pDocumentID, obj.DocumentID, System.Data.DbType.Int64));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_upd.pDocName, obj.DocName, System.Data.DbType.String, 150));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_upd.pDocFolderID, obj.FolderID, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_upd.pVisibilityID, obj.VisibilityID, System.Data.DbType.Int32));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_upd.pDesc, obj.Desc, System.Data.DbType.String, 100));
                parm.Add(new InputDataParameter(SP_fxsp_Doc_upd.pSizeBytes, obj.SizeBytes, System.Data.DbType.Int32));
                parm.Add(new OutputDataParameter(SP_fxsp_Doc_upd.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Doc_upd.SP_Name, parm, _ConnStr);
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Doc_upd.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.UploadDocument, BRIRONIX.Log.ErrorLevel.Normal);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The owner rule is the same as in Create; obj.UserID is not sent to the
                    // procedure and is read only here.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, ((_UserID == obj.UserID) ? string.Empty : obj.UserID.ToString()), obj.DocumentID.ToString(), _IPAddr);
                }
            }
        }

        /// <summary>
        /// Only the ID is known here, so the trail entry has no owner to record and its fourth
        /// argument is always empty.
        /// </summary>
        public void Delete(long documentID)
        {
            try
            {
                DataParameterCollection parm = new DataParameterCollection();

                parm.Add(new InputDataParameter(SP_fxsp_Doc_rmv.pDocumentID, documentID, System.Data.DbType.Int64));
                parm.Add(new OutputDataParameter(SP_fxsp_Doc_rmv.pResultID, null, System.Data.DbType.Int32));

                DbUtil.ExecuteSP(SP_fxsp_Doc_rmv.SP_Name, parm, _ConnStr);
                _ResultID = Convert.ToInt32(parm[SP_fxsp_Doc_rmv.pResultID].Value);
            }
            catch (System.Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, BRIRONIX.Log.ErrorGroup.UploadDocument, BRIRONIX.Log.ErrorLevel.High);
                throw ex;
            }
            finally
            {
                if (_ResultID > 0)
                {
                    // The trail entry names the document ID that was passed in.
                    LoggerManager.LogActionTrail(_ConnStr, _ResultID, _UserID, string.Empty, documentID.ToString(), _IPAddr);
                }
            }
        }
    }
}
