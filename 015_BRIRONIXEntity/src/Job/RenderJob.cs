/*
 * Gathers a message render job into one serializable object: a SID, the input files, an output
 * file, properties and the recipient list.
 */
using System;
using System.Collections.Generic;

namespace BRIRONIX.Entity.Job
{
    /// <summary>
    /// A message render job as it is written to the job XML file the renderer reads.
    /// </summary>
    [Serializable]
    public class RenderJob
    {
        private string _SID = string.Empty;
        /// <summary>
        /// Both lists are created with the instance, so a new job has empty, non-null InputFiles
        /// and Recipients; the setters can still replace them, including with null.
        /// </summary>
        private List<RenderDoc> _InputFiles = new List<RenderDoc>();
        private string _OutputFile = string.Empty;
        private string _Properties = string.Empty;
        private List<RenderRecp> _Recipients = new List<RenderRecp>();

        public string SID
        {
            get { return _SID; }
            set { _SID = value; }
        }

        public List<RenderDoc> InputFiles
        {
            get { return _InputFiles; }
            set { _InputFiles = value; }
        }

        public string OutputFile
        {
            get { return _OutputFile; }
            set { _OutputFile = value; }
        }

        public string Properties
        {
            get { return _Properties; }
            set { _Properties = value; }
        }

        public List<RenderRecp> Recipients
        {
            get { return _Recipients; }
            set { _Recipients = value; }
        }
    }
}
