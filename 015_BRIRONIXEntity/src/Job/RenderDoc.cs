using System;

namespace BRIRONIX.Entity.Job
{
    /// <summary>
    /// One input file of a render job, in the order given by Seq. Path is encrypted with the message ID.
    /// </summary>
    [Serializable]
    public class RenderDoc
    {
        private int _Seq;
        private string _Path = string.Empty;
        private string _Properties = string.Empty;
        private string _AdditionalProperties = string.Empty;

        public int Seq
        {
            get { return _Seq; }
            set { _Seq = value; }
        }

        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        public string Properties
        {
            get { return _Properties; }
            set { _Properties = value; }
        }

        public string AdditionalProperties
        {
            get { return _AdditionalProperties; }
            set { _AdditionalProperties = value; }
        }
    }
}
