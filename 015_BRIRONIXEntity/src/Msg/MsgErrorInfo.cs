/*
 * Holds the text that describes one result name: its description, result type and context, each a
 * plain string property tagged with a DbField name.
 */
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    /// <summary>
    /// What a fax agent result (by its name) means.
    /// </summary>
    public class MsgErrorInfo
    {
        /// <summary>
        /// All four strings start empty, so an unfilled instance returns "" rather than null from
        /// each property.
        /// </summary>
        private string _ResultName = string.Empty;
        private string _Desc = string.Empty;
        private string _ResultType = string.Empty;
        private string _ResultContext = string.Empty;

        public MsgErrorInfo()
        {
        }

        [DbField("xResultName")]
        public string ResultName
        {
            get { return _ResultName; }
            set { _ResultName = value; }
        }

        [DbField("xDesc")]
        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }

        [DbField("xResultType")]
        public string ResultType
        {
            get { return _ResultType; }
            set { _ResultType = value; }
        }

        [DbField("xResultContext")]
        public string ResultContext
        {
            get { return _ResultContext; }
            set { _ResultContext = value; }
        }
    }
}
