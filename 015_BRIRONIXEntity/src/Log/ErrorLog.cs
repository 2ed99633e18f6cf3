/*
 * Holds one error log row as get/set properties over private fields, each bound through DbField:
 * message, detail, group, level, source file and stack trace, with an ID and a creation time.
 */
using System;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Log
{
    /// <summary>
    /// One error log entry as written by the logger.
    /// </summary>
    public class ErrorLog
    {
        private long _LogID;
        /// <summary>
        /// CrDate reads as DateTime.MinValue until set.
        /// </summary>
        private DateTime _CrDate;
        private string _ErrMsg = string.Empty;
        private string _ErrDetail = string.Empty;
        private string _ErrGroup = string.Empty;
        /// <summary>
        /// ErrLevel is free text, not an enum or number, so no set of allowed levels is enforced
        /// here.
        /// </summary>
        private string _ErrLevel = string.Empty;
        private string _SourceFile = string.Empty;
        private string _StackTrace = string.Empty;

        public ErrorLog()
        {
        }

        /// <summary>
        /// LogID binds to "xRecUID" rather than a field named after itself, so a search for xLogID
        /// will not find this binding.
        /// </summary>
        [DbField("xRecUID")]
        public long LogID
        {
            get { return _LogID; }
            set { _LogID = value; }
        }

        [DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xErrMsg")]
        public string ErrMsg
        {
            get { return _ErrMsg; }
            set { _ErrMsg = value; }
        }

        [DbField("xErrDetail")]
        public string ErrDetail
        {
            get { return _ErrDetail; }
            set { _ErrDetail = value; }
        }

        [DbField("xErrGroup")]
        public string ErrGroup
        {
            get { return _ErrGroup; }
            set { _ErrGroup = value; }
        }

        [DbField("xErrLevel")]
        public string ErrLevel
        {
            get { return _ErrLevel; }
            set { _ErrLevel = value; }
        }

        [DbField("xSourceFile")]
        public string SourceFile
        {
            get { return _SourceFile; }
            set { _SourceFile = value; }
        }

        [DbField("xStackTrace")]
        public string StackTrace
        {
            get { return _StackTrace; }
            set { _StackTrace = value; }
        }
    }
}
