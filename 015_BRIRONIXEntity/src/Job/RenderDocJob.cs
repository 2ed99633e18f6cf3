
namespace BRIRONIX.Entity.Job
{
    /// <summary>
    /// A queued render job: the XML job file of a message (or notification) and what to render
    /// it to. Picking a job from the queue fills it from the procedure's output parameters.
    /// </summary>
    public class RenderDocJob : WFRenderJob
    {
        private int _SourceTypeID;
        private long _UserID;
        private string _XmlJobFilePath = string.Empty;
        private string _OutputFileType = string.Empty;
        private string _OutputReso = string.Empty;
        private string _PageType = string.Empty;
        private bool _SkipBlank;

        public RenderDocJob()
        {
        }

        public int SourceTypeID
        {
            get { return _SourceTypeID; }
            set { _SourceTypeID = value; }
        }

        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        /// <summary>
        /// Path of the XML job file within StorageID.
        /// </summary>
        public string XmlJobFilePath
        {
            get { return _XmlJobFilePath; }
            set { _XmlJobFilePath = value; }
        }

        public string OutputFileType
        {
            get { return _OutputFileType; }
            set { _OutputFileType = value; }
        }

        public string OutputReso
        {
            get { return _OutputReso; }
            set { _OutputReso = value; }
        }

        public string PageType
        {
            get { return _PageType; }
            set { _PageType = value; }
        }

        public bool SkipBlank
        {
            get { return _SkipBlank; }
            set { _SkipBlank = value; }
        }
    }
}
