using System;

namespace BRIRONIX.Entity.Job
{
    /// <summary>
    /// One recipient of a render job: the transaction ID and the name of the file rendered for it.
    /// </summary>
    [Serializable]
    public class RenderRecp
    {
        private string _ID = string.Empty;
        private string _OutputFileName = string.Empty;

        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string OutputFileName
        {
            get { return _OutputFileName; }
            set { _OutputFileName = value; }
        }

        public RenderRecp()
        {
        }

        public RenderRecp(string id, string outputFileName)
        {
            _ID = id;
            _OutputFileName = outputFileName;
        }
    }
}
