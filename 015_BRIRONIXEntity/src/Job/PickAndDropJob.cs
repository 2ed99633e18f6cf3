/*
 * Carries one render job's settings between the queue and the renderer as a serializable plain
 * object: identifiers, render switches, three render enums and the XML job file path. Unlike the
 * Fax and Log entities it has no DbField attributes, so nothing in it names a stored field.
 */
using System;

namespace BRIRONIX.Entity.Job
{
    /// <summary>
    /// A render job handed to the renderer when it picks or drops one. XmlJobFilePath is encrypted with
    /// the message ID.
    /// </summary>
    [Serializable]
    public class PickAndDropJob
    {
        private string _RenderJobID = string.Empty;
        private long _MessageID;
        private long _UserID;
        private bool _RenderDoc;
        private bool _IsReRender;
        private bool _IsError;
        /// <summary>
        /// The three enum fields start at their types' zero value until set; no other default is
        /// given for them here.
        /// </summary>
        private RenderResolution _FaxReso;
        private RenderPaperSize _PageType;
        private RenderOutputType _RenderType;
        private bool _SkipBlank;
        /// <summary>
        /// Being [Serializable], the private fields themselves form the serialized state, so
        /// renaming or retyping any of them changes what a serialized job holds.
        /// </summary>
        private string _XmlJobFilePath = string.Empty;

        public string RenderJobID
        {
            get { return _RenderJobID; }
            set { _RenderJobID = value; }
        }

        public long MessageID
        {
            get { return _MessageID; }
            set { _MessageID = value; }
        }

        public long UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }

        public bool RenderDoc
        {
            get { return _RenderDoc; }
            set { _RenderDoc = value; }
        }

        public bool IsReRender
        {
            get { return _IsReRender; }
            set { _IsReRender = value; }
        }

        public bool IsError
        {
            get { return _IsError; }
            set { _IsError = value; }
        }

        public RenderResolution FaxReso
        {
            get { return _FaxReso; }
            set { _FaxReso = value; }
        }

        public RenderPaperSize PageType
        {
            get { return _PageType; }
            set { _PageType = value; }
        }

        public RenderOutputType RenderType
        {
            get { return _RenderType; }
            set { _RenderType = value; }
        }

        public bool SkipBlank
        {
            get { return _SkipBlank; }
            set { _SkipBlank = value; }
        }

        public string XmlJobFilePath
        {
            get { return _XmlJobFilePath; }
            set { _XmlJobFilePath = value; }
        }
    }
}
