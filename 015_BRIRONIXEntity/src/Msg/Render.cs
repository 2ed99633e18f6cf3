/*
 * Holds one rendering result: the job and source it came from, output file name, extension, size,
 * page count, full path and storage number, plus a status code and error text. Each property is
 * tagged with a DbField name and stores and returns its field unchanged.
 */
using System;
using System.Web;
using BRIRONIX.DL.DC;

namespace BRIRONIX.Entity.Msg
{
    public class Render
    {
        private long _RenderingID;
        private long _RenderJobID;
        private DateTime _CrDate;
        private long _SourceID;
        /// <summary>
        /// SourceID and SourceTypeID together name the source; the type is a plain int with no enum
        /// tied to it here.
        /// </summary>
        private int _SourceTypeID;
        private string _OpFileName = string.Empty;
        private string _OpFileExt = string.Empty;
        /// <summary>
        /// Output size is an int, so the largest value it can hold is 2,147,483,647 bytes; a larger
        /// size cannot be stored here without the caller narrowing it.
        /// </summary>
        private int _OpSizeBytes;
        private int _PageCount;
        private string _FullPath = string.Empty;
        private int _StorageID;
        /// <summary>
        /// Status is a plain int starting at 0, and ErrorInfo starts as an empty string, so a fresh
        /// Render reports status 0 with no error text.
        /// </summary>
        private int _RenderStatus;
        private string _ErrorInfo = string.Empty;

        #region Properties
        [DbField("xRenderingID")]
        public long RenderingID
        {
            get { return _RenderingID; }
            set { _RenderingID = value; }
        }

        [DbField("xRenderJobID")]
        public long RenderJobID
        {
            get { return _RenderJobID; }
            set { _RenderJobID = value; }
        }

        [DbField("xCrDate")]
        public DateTime CrDate
        {
            get { return _CrDate; }
            set { _CrDate = value; }
        }

        [DbField("xSourceID")]
        public long SourceID
        {
            get { return _SourceID; }
            set { _SourceID = value; }
        }

        [DbField("xSourceTypeID")]
        public int SourceTypeID
        {
            get { return _SourceTypeID; }
            set { _SourceTypeID = value; }
        }

        [DbField("xOpFileName")]
        public string OpFileName
        {
            get { return _OpFileName; }
            set { _OpFileName = value; }
        }

        [DbField("xOpFileExt")]
        public string OpFileExt
        {
            get { return _OpFileExt; }
            set { _OpFileExt = value; }
        }

        [DbField("xOpSizeBytes")]
        public int OpSizeBytes
        {
            get { return _OpSizeBytes; }
            set { _OpSizeBytes = value; }
        }

        [DbField("xPageCount")]
        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }

        [DbField("xFullPath")]
        public string FullPath
        {
            get { return _FullPath; }
            set { _FullPath = value; }
        }

        [DbField("xStorageID")]
        public int StorageID
        {
            get { return _StorageID; }
            set { _StorageID = value; }
        }

        [DbField("xRenderStatus")]
        public int RenderStatus
        {
            get { return _RenderStatus; }
            set { _RenderStatus = value; }
        }

        [DbField("xErrorInfo")]
        public string ErrorInfo
        {
            get { return _ErrorInfo; }
            set { _ErrorInfo = value; }
        }
        #endregion 
    }
}
