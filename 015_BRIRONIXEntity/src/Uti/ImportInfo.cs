namespace BRIRONIX.Entity.Uti {
    /// <summary>
    /// Settings shared by every import. ImportType is set by the ImportContact and ImportUser
    /// constructors. A bare ImportInfo keeps the enum's zero value.
    /// </summary>
    public class ImportInfo {
        /// <summary>
        /// Null until it is assigned. Nothing in this class checks it.
        /// </summary>
        private byte[] _ImportFileBytes;
        /// <summary>
        /// File Data to Import
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public byte[] ImportFileBytes {
            get { return _ImportFileBytes; }
            set { _ImportFileBytes = value; }
        }

        private bool _UseDefaultHeader = true;
        public bool UseDefaultHeader {
            get { return _UseDefaultHeader; }
            set { _UseDefaultHeader = value; }
        }

        /// <summary>
        /// Null by default, while UseDefaultHeader starts true.
        /// </summary>
        private byte[] _CustomHeader;
        /// <summary>
        /// The header data to imports
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public byte[] CustomHeader {
            get { return _CustomHeader; }
            set { _CustomHeader = value; }
        }

        /// <summary>
        /// Starts at 0, the unknown type in the list below, until a file type is set.
        /// </summary>
        private int _FileType;
        /// <summary>
        /// The type of file (0 - unknown, 1 - CSV sperated, 2- tab seperated, 3 - XML format
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public int FileType {
            get { return _FileType; }
            set { _FileType = value; }
        }

        private bool _HasHeader;
        /// <summary>
        /// Whether current import process contains header row
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public bool HasHeader {
            get { return _HasHeader; }
            set { _HasHeader = value; }
        }

        private string _DelimiterFormat = string.Empty;
        /// <summary>
        /// Format used by to exact column names from one row of import (by match) (i.e. (col1,colr2,col3))
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string DelimiterFormat {
            get { return _DelimiterFormat; }
            set { _DelimiterFormat = value; }
        }

        private string _TableName = string.Empty;
        /// <summary>
        /// name of the table to be used in transformation
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string TableName {
            get { return _TableName; }
            set { _TableName = value; }
        }


        /// <summary>
        /// Assigned only through the subclass constructors shown. Otherwise it is left to the
        /// caller.
        /// </summary>
        private ImportTypes _ImportType;

        public ImportTypes ImportType {
            get { return _ImportType; }
            set { _ImportType = value; }
        }

        /// <summary>
        /// Starts as "PDF".
        /// </summary>
        private string _AttachFormat = "PDF";
        /// <summary>
        /// the format in which the attachment is presented (could be PDF,EPS,PS).
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public string AttachFormat {
            get { return _AttachFormat; }
            set { _AttachFormat = value; }
        }


        private int _PreferAddrTypeID;

        public int PreferAddrTypeID {
            get { return _PreferAddrTypeID; }
            set { _PreferAddrTypeID = value; }
        }


    }
}
