using System.Linq;

using BRIRONIX.Entity.Job;
using BRIRONIX.Entity.Msg;

namespace BRIRONIX.BL.IF.Msg {
    /// <summary>
    /// This interface defines all functions to support render component.
    /// </summary>
    public interface IRenderBL {
        /// <summary>
        /// Create a new Render for outbound preprocesssing
        /// </summary>
        /// <param name="obj">Render object</param>
        void Create(Render obj);

        /// <summary>
        /// Create a new Render for inbound preprocesssing.
        /// </summary>
        /// <param name="obj">Render object.</param>
        void CreateIB(Render obj);

        /// <summary>
        /// Update render status.
        /// </summary>
        void Update(Render obj);

        /// <summary>
        /// Update the pagecount.
        /// </summary>
        void UpdatePageCount(long sourceID, int pageCount);

        /// <summary>
        ///  Create a job to render doc.
        /// </summary>
        void CreateJob(RenderDocJob obj);

        /// <summary>
        /// Pick a job from render process point of view.
        /// </summary>
        /// <param name="obj">Job object.</param>
        /// <returns>Set of status.</returns>
        RenderDocJob PickJob(RenderDocJob obj);

        /// <summary>
        /// Drop an active job.
        /// </summary>
        /// <param name="obj">Job object.</param>
        RenderDocJob DropJob(RenderDocJob obj);

        /// <summary>
        /// Create a new job to reprocess the job.
        /// </summary>
        /// <param name="sourceID">Render ID.</param>
        void ReRenderJob(long sourceID);

        /// <summary>
        /// Skips rendering and marks the job done with output that already exists: the TIFF path,
        /// its storage, the size in bytes, the page count and the document.
        /// </summary>
        void ByPassRenderJob(RenderDocJob obj, int sizeBytes, int pageCount, string finalTifPath, int tifStorageID, long docID);
    }
}
