/*
 * Stores render results and render-job state through stored procedures, with one procedure per
 * method. Render rows are created, updated, or given a new page count from a Render entity or a
 * source ID. Render jobs are created, re-rendered, bypassed with a finished output, or picked and
 * dropped. PickJob and DropJob share one helper that sends the job ID, an operation code (1 pick,
 * 2 drop), status and error text, then copies the procedure's output parameters into a new
 * RenderDocJob. Each method logs failures through LoggerManager under a render or render-job group
 * with its own severity, then rethrows.
 */
using System;
using System.Data;

using BRIRONIX.DL.DC;
using BRIRONIX.BL.IF.Msg;
using BRIRONIX.DL.Lib.SP;
using BRIRONIX.Log;
using BRIRONIX.Entity.Job;

namespace BRIRONIX.BL.Msg
{
    public class RenderBL : BaseBL, IRenderBL
    {
        public RenderBL(long userID, string ipAddr, DbConnectionString connStr)
            : base(userID, ipAddr, connStr) { }

        #region IRenderBL 成员

        /// <summary>
        /// Inserts a render row from the entity; no output parameter is read, so the caller gets no
        /// new ID back.
        /// </summary>
        public void Create(Entity.Msg.Render obj)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_cr.pRenderJobID, obj.RenderJobID, System.Data.DbType.Int64));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_cr.pOpSizeBytes, obj.OpSizeBytes, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_cr.pPageCount, obj.PageCount, System.Data.DbType.Int32));
                // The entity's FullPath is what gets stored as the final TIF path, declared with
                // size 255.
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_cr.pFinalTifPath, obj.FullPath, System.Data.DbType.String, 255));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_cr.pStorageID, obj.StorageID, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_cr.pRenderStatus, obj.RenderStatus, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_cr.pErrorInfo, obj.ErrorInfo, System.Data.DbType.String, 255));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_cr.pSourceID, obj.SourceID, System.Data.DbType.Int64));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_WF_Render_cr.SP_Name, lParameterCollection, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupRender, ErrorLevel.Low);
                throw ex;
            }
        }

        /// <summary>
        /// A shorter form of Create that sends only source ID, size, page count, path and storage
        /// ID; render job ID, status and error text are not passed, and OpSizeBytes goes to the
        /// procedure's size parameter.
        /// </summary>
        public void CreateIB(Entity.Msg.Render obj)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();


                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_IB_cr.pSourceID, obj.SourceID, System.Data.DbType.Int64));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_IB_cr.pSizeBytes, obj.OpSizeBytes, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_IB_cr.pPageCount, obj.PageCount, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_IB_cr.pFinalTifPath, obj.FullPath, System.Data.DbType.String, 255));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_IB_cr.pStorageID, obj.StorageID, System.Data.DbType.Int32));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_WF_Render_IB_cr.SP_Name, lParameterCollection, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupRender, ErrorLevel.Low);
                throw ex;
            }
        }

        /// <summary>
        /// Updates a render row found by RenderingID with the same output fields Create sends,
        /// minus the render job and source IDs.
        /// </summary>
        public void Update(Entity.Msg.Render obj)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_upd.pRenderingID, obj.RenderingID, System.Data.DbType.Int64));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_upd.pOpSizeBytes, obj.OpSizeBytes, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_upd.pPageCount, obj.PageCount, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_upd.pFinalTifPath, obj.FullPath, System.Data.DbType.String, 255));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_upd.pStorageID, obj.StorageID, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_upd.pRenderStatus, obj.RenderStatus, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_upd.pErrorInfo, obj.ErrorInfo, System.Data.DbType.String, 255));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_WF_Render_upd.SP_Name, lParameterCollection, _ConnStr);
            }
            catch (Exception ex)
            {
                // Update failures rank High, above the Low used when creating.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupRender, ErrorLevel.High);
                throw ex;
            }
        }

        /// <summary>
        /// Changes only the page count, finding rows by source ID rather than by rendering ID.
        /// </summary>
        public void UpdatePageCount(long sourceID, int pageCount)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_PageCount_upd.pSourceID, sourceID, System.Data.DbType.Int64));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_PageCount_upd.pPageCount, pageCount, System.Data.DbType.Int32));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_WF_Render_PageCount_upd.SP_Name, lParameterCollection, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupRender, ErrorLevel.High);
                throw ex;
            }
        }

        /// <summary>
        /// Adds a render job for a source; the output file type is declared with size 20 here,
        /// while ByPassRenderJob declares 50 for the same value.
        /// </summary>
        public void CreateJob(RenderDocJob obj)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_cr.pSourceID, obj.SourceID, System.Data.DbType.Int64));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_cr.pSourceTypeID, obj.SourceTypeID, System.Data.DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_cr.pXmlJobFilePath, obj.XmlJobFilePath, System.Data.DbType.String, 255));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_cr.pOutputFileType, obj.OutputFileType, System.Data.DbType.String, 20));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_cr.pStorageID, obj.StorageID, System.Data.DbType.Int32));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_WF_Render_Job_cr.SP_Name, lParameterCollection, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupRenderJob, ErrorLevel.Low);
                throw ex;
            }
        }

        /// <summary>
        /// Operation code 1 tells the shared procedure to pick a job; the result is null when
        /// nothing was picked.
        /// </summary>
        public RenderDocJob PickJob(RenderDocJob obj)
        {
            return PickAndDropJob(obj, 1);
        }

        /// <summary>
        /// Operation code 2 drops the given job; unlike a pick, the returned job is filled from the
        /// outputs even when no picked ID comes back.
        /// </summary>
        public RenderDocJob DropJob(RenderDocJob obj)
        {
            return PickAndDropJob(obj, 2);
        }

        /// <summary>
        /// Sends only the source ID, so the database procedure alone decides which job state
        /// changes.
        /// </summary>
        public void ReRenderJob(long sourceID)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_ReRender.pSourceID, sourceID, System.Data.DbType.Int64));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_WF_Render_Job_ReRender.SP_Name, lParameterCollection, _ConnStr);
            }
            catch (Exception ex)
            {
                // Re-render failures are logged at High severity under the render-job group.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupRenderJob, ErrorLevel.High);
                throw ex;
            }
        }

        /// <summary>
        /// Records a job and its finished output in one procedure call. Job metadata comes from the
        /// RenderDocJob; output size, page count, TIF path, TIF storage and document ID come from
        /// the separate arguments.
        /// </summary>
        public void ByPassRenderJob(RenderDocJob obj, int sizeBytes, int pageCount, string finalTifPath, int tifStorageID, long docID)
        {
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pSourceID, obj.SourceID, DbType.Int64));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pSourceTypeID, obj.SourceTypeID, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pXmlJobFilePath, obj.XmlJobFilePath, DbType.String, 255));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pOutputFileType, obj.OutputFileType, DbType.String, 50));
                // Two storage IDs are sent: the job's StorageID as the XML storage, and
                // tifStorageID as the storage of the final TIF.
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pXmlStorageID, obj.StorageID, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pOpSizeBytes, sizeBytes, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pPageCount, pageCount, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pFinalTifPath, finalTifPath, DbType.String, 255));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pTifStorageID, tifStorageID, DbType.Int32));
                // The job's Status is passed as the render status, so it must already be set on
                // the argument.
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pRenderStatus, obj.Status, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pErrorInfo, obj.ErrorInfo, DbType.String, 255));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_byPass.pXsactDocID, docID, DbType.Int64));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_WF_Render_Job_byPass.SP_Name, lParameterCollection, _ConnStr);
            }
            catch (Exception ex)
            {
                // Logged as Critical, the highest severity in this class, the same level as the
                // pick/drop helper.
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupRenderJob, ErrorLevel.Critical);
                throw ex;
            }
        }

        #endregion

        #region PickRenderJob
        /// <param name="jobType">1:Pick,2:Drop</param>
        private RenderDocJob PickAndDropJob(RenderDocJob obj, int jobType)
        {
            // The returned job is a new object, not the argument; only the fields read back from
            // outputs below are set on it.
            RenderDocJob job = new RenderDocJob();
            try
            {
                DataParameterCollection lParameterCollection = new DataParameterCollection();

                // Of the argument, only JobID, Status and ErrorInfo reach the procedure, along
                // with the operation code.
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pRenderJobID, obj.JobID, DbType.Int64));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pRenderJobType, jobType, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pRenderStatus, obj.Status, DbType.Int32));
                lParameterCollection.Add(new InputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pErrorInfo, obj.ErrorInfo, DbType.String, 255));
                // Every output is registered with a null value, sized where it is a string, and
                // read back by name after execution.
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pPickedRenderJobID, null, DbType.Int64));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pXmlJobFilePath, null, DbType.String, 255));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pIsReRender, null, DbType.Boolean));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pMessageID, null, DbType.Int64));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pUserID, null, DbType.Int64));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pSourceTypeID, null, DbType.Int32));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pFaxReso, null, DbType.String, 20));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pRenderType, null, DbType.String, 20));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pRenderPageType, null, DbType.String, 20));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pStorageID, null, DbType.Int32));
                lParameterCollection.Add(new OutputDataParameter(SP_fxsp_WF_Render_Job_PickAndDrop.pSkipBlank, null, DbType.String, 255));

                //Execute SP
                DbUtil.ExecuteSP(SP_fxsp_WF_Render_Job_PickAndDrop.SP_Name, lParameterCollection, _ConnStr);

                // An output whose string form is blank leaves JobID at the new object's value
                // instead of failing in Convert.ToInt64.
                if (!string.IsNullOrWhiteSpace(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pPickedRenderJobID].Value.ToString().Trim()))
                {
                    job.JobID = Convert.ToInt64(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pPickedRenderJobID].Value);
                }

                // && binds tighter than ||, so this reads as (JobID > 0 and a pick) or a drop. A
                // pick returning ID 57 fills the job; a pick with no positive ID returns null; a
                // drop fills the job whatever ID comes back.
                if ((job.JobID > 0) && (jobType == 1) || (jobType == 2))
                {
                    // Text outputs are copied straight from their string form, with no blank
                    // check.
                    job.XmlJobFilePath = lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pXmlJobFilePath].Value.ToString();

                    // Numeric and boolean outputs are converted only when their text is non-blank,
                    // so an empty output keeps the new job's default instead of throwing.
                    if (!string.IsNullOrWhiteSpace(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pIsReRender].Value.ToString().Trim()))
                    {
                        job.IsReRender = Convert.ToBoolean(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pIsReRender].Value);
                    }

                    if (!string.IsNullOrWhiteSpace(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pMessageID].Value.ToString().Trim()))
                    {
                        // The procedure's message ID output is what fills the job's SourceID.
                        job.SourceID = Convert.ToInt64(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pMessageID].Value.ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pUserID].Value.ToString().Trim()))
                    {
                        job.UserID = Convert.ToInt64(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pUserID].Value.ToString());
                    }

                    if (!string.IsNullOrWhiteSpace(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pSourceTypeID].Value.ToString().Trim()))
                    {
                        job.SourceTypeID = Convert.ToInt32(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pSourceTypeID].Value.ToString());
                    }

                    // The fax resolution, render type and render page type outputs go into
                    // OutputReso, OutputFileType and PageType.
                    job.OutputReso = lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pFaxReso].Value.ToString();
                    job.OutputFileType = lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pRenderType].Value.ToString();
                    job.PageType = lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pRenderPageType].Value.ToString();

                    if (!string.IsNullOrWhiteSpace(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pStorageID].Value.ToString().Trim()))
                    {
                        job.StorageID = Convert.ToInt32(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pStorageID].Value.ToString());
                    }
                    if (!string.IsNullOrWhiteSpace(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pSkipBlank].Value.ToString()))
                    {
                        // SkipBlank arrives as text and is parsed as an integer before becoming a
                        // boolean: "1" gives true, "0" gives false, and non-numeric text throws.
                        job.SkipBlank = Convert.ToBoolean(Convert.ToInt32(lParameterCollection[SP_fxsp_WF_Render_Job_PickAndDrop.pSkipBlank].Value));
                    }
                }
                else
                {
                    // Reached only for a pick with no positive job ID, which tells PickJob's
                    // caller that nothing was picked.
                    job = null;
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.GroupRenderJob, ErrorLevel.Critical);
                throw ex;
            }

            // After a successful pick, or any drop, this is the filled new job; after an empty
            // pick it is null.
            return job;
        }
        #endregion
    }
}
