/*
 * Reads external tabular data into a DataTable through one abstract contract: each subclass turns
 * its inputs into a connection description and a query, then hands both to DbUtil.ReadData, and
 * checks reachability through DbUtil.TestConnection. Access and CSV build their connection from
 * FilePath each time it is read. Odbc and OleDb take a ready-made connection string and a caller
 * query, and turn their filter values into string parameters. CSV must write a schema.ini beside
 * the file before it reads, and renames that file after a successful read. TestConnection reports
 * failure as false rather than throwing.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using Util = BRIRONIX.DL.DC.DbUtil;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.IF;
using BRIRONIX.Network.IO;

namespace BRIRONIX.EA.ES
{
    /// <summary>
    /// Base for every source; each subclass constructor fills _Query, and its ReadDataSource reads
    /// it.
    /// </summary>
    public abstract class ExtSource
    {
        #region Property

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        #endregion

        #region Field

        /// <summary>
        /// Access and CSV use this to locate the data; Odbc and OleDb leave it empty and use their
        /// own connection string.
        /// </summary>
        protected string _FilePath = string.Empty;
        protected string _Query = string.Empty;

        #endregion

        #region Constructor

        protected ExtSource() { }

        #endregion

        #region Public Method

        /// <summary>
        /// dtStructure describes the expected column layout; Odbc and OleDb pass it on to
        /// DbUtil.ReadData as the target layout for the result.
        /// </summary>
        public abstract DataTable ReadDataSource(DataTable dtStructure);
        /// <summary>
        /// Returns false instead of throwing when the target cannot be reached; Odbc and OleDb also
        /// keep the exception message in ErrorInfo.
        /// </summary>
        public abstract bool TestConnection();

        #endregion
    }

    /// <summary>
    /// Reads one whole table from the database file at FilePath, using the OLEDB provider and the
    /// ACCESS connection type.
    /// </summary>
    public class Access : ExtSource
    {
        #region Property
        //public file path:filename
        public DbConnectionString ConnectionString
        {
            // Built anew on every access from the current _FilePath, so changing FilePath after
            // construction redirects both reads and connection tests.
            get
            {
                DbConnectionString ret = new DbConnectionString(DataProvider.OLEDB, ConnectionType.ACCESS, _FilePath);
                return ret;
            }
        }

        #endregion

        #region Field

        private string _TableName = string.Empty;

        #endregion

        #region Constructor
        //file path: Provider=MSDASQL;Persist Security Info=False;Unicode=True;Data Source=h:\Northwind.mdb;Password=;UID=Admin
        public Access(string filePath, string tableName)
        {
            _FilePath = filePath;
            _TableName = tableName;
            // The table name is inserted as given, without brackets, so a name with spaces or
            // reserved words must arrive already delimited, e.g. "[Order Details]".
            _Query = string.Format("SELECT * FROM {0}", _TableName);
        }

        #endregion

        #region Public Method

        public override DataTable ReadDataSource(DataTable dtStructure)
        {
            DataTable ret = new DataTable();
            try
            {
                // No parameters are needed because the query has no placeholders; the table
                // ReadData returns replaces the empty one created above.
                ret = Util.ReadData(ConnectionString, _Query, new DataParameterCollection());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }

        public override bool TestConnection()
        {
            bool ret = true;
            try
            {
                // Any exception from DbUtil.TestConnection, of whatever type, becomes false, and
                // its message is discarded.
                Util.TestConnection(ConnectionString);
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        #endregion

        #region Private/Protected Method
        #endregion
    }

    /// <summary>
    /// Reads a delimited text file through the ODBC TEXT connection type; a schema.ini generated
    /// from the constructor arguments tells the reader how to parse the file.
    /// </summary>
    public class CSV : ExtSource
    {
        #region Property

        /// <summary>
        /// Written to schema.ini as ColNameHeader, which tells the reader whether the first line
        /// holds column names.
        /// </summary>
        protected bool _WithHeaders;

        public DbConnectionString ConnectionString
        {
            get
            {
                // The connection points at the folder that holds the file, not at the file itself;
                // _Query then names the file as the table.
                DbConnectionString conStr = new DbConnectionString(DataProvider.ODBC, ConnectionType.TEXT
                    , Path.GetDirectoryName(_FilePath))
                {
                    ExtendedProperties = string.Format("asc,csv,tab,txt")
                };
                return conStr;
            }
        }

        #endregion

        #region Field

        /// <summary>
        /// Holds either a full format value that already contains "Delimited" or just the
        /// delimiter; WriteSchema decides which.
        /// </summary>
        private string _Format = "Delimited";

        #endregion

        #region Constructor
        public CSV(string filePath, bool hasHeader, string format)
        {
            _FilePath = filePath;
            _Format = format;
            _WithHeaders = hasHeader;
            // Uses only the bracketed file name, so names with dots or spaces stay one identifier.
            // The value is fixed here, so a later FilePath change moves the folder but keeps this
            // table name.
            _Query = string.Format("SELECT * FROM [{0}]", Path.GetFileName(_FilePath));
        }

        #endregion

        #region Public Method

        public override DataTable ReadDataSource(DataTable dtStructure)
        {
            DataTable ret = new DataTable();
            try
            {
                // The schema has to exist in the folder before the read, because it defines how
                // the file is parsed.
                string schemaFile = WriteSchema();
                ret = DbUtil.ReadData(ConnectionString, _Query, new DataParameterCollection());
                // Example: for C:\in\data.csv the schema was written to C:\in\schema.ini and is
                // moved to C:\in\data.ini after the read. If ReadData throws, this move is skipped
                // and schema.ini stays in place.
                string iniFile = Path.ChangeExtension(_FilePath, ".ini");
                using (FileManager fileMgr = new FileManager())
                {
                    fileMgr.MoveFile(schemaFile, iniFile);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }

        public override bool TestConnection()
        {
            bool ret = true;
            try
            {
                // Tests the folder-level connection as ConnectionString builds it; no schema.ini
                // is written first.
                Util.TestConnection(ConnectionString);
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        #endregion

        #region Private/Protected Method

        /// <summary>
        /// Writes a schema.ini section for the file and returns its path; throws if
        /// FileManager.WriteFile reports failure.
        /// </summary>
        private string WriteSchema()
        {
            StringBuilder buf = new StringBuilder();

            // The section header has to match the table name used in _Query, which is the bare
            // file name.
            buf.AppendFormat("[{0}]", Path.GetFileName(_FilePath)); buf.AppendLine();
            // The test trims the value and ignores case. Example: format ";" gives
            // Format=Delimited(;), while "TabDelimited" or "Delimited(|)" is written unchanged.
            buf.AppendFormat("Format={0}", _Format.Trim().ToUpperInvariant().Contains("DELIMITED") ? _Format : string.Format("Delimited({0})", _Format)); buf.AppendLine();
            // bool.ToString() writes True or False.
            buf.AppendFormat("ColNameHeader={0}", _WithHeaders.ToString()); buf.AppendLine();
            buf.AppendLine("MaxScanRows=0");
            buf.Append("CharacterSet=ANSI");

            // Joined with a backslash, so the path assumes Windows-style folder separators.
            string schemaFile = string.Format("{0}\\schema.ini", Path.GetDirectoryName(_FilePath));
            using (FileManager fileMgr = new FileManager())
            {
                int fileSize = 0;
                // Only the success flag is checked; the byte count goes unused.
                if (!fileMgr.WriteFile(schemaFile, buf.ToString(), out fileSize))
                {
                    throw new Exception("Failed to write schema file!");
                }
            }
            return schemaFile;
        }

        #endregion
    }

    /// <summary>
    /// Runs a caller-supplied query over ODBC and turns the NameValueCollection filters into
    /// positional parameters.
    /// </summary>
    public class Odbc : ExtSource
    {
        #region Property

        public string ErrorInfo
        {
            get { return _ErrorInfo; }
        }
        #endregion

        #region Field

        private string _ConnectionString = string.Empty;
        /// <summary>
        /// Each key is the text to find in the query and each value is the parameter value; their
        /// order matters because ODBC binds ? parameters by position.
        /// </summary>
        private NameValueCollection _Filters = new NameValueCollection();
        /// <summary>
        /// Holds the message of the last failed TestConnection; a later success does not clear it.
        /// </summary>
        private string _ErrorInfo = string.Empty;

        #endregion

        #region Constructor
        //file path: Provider=MSDASQL;Persist Security Info=False;Data Source=Northwind;UID=Admin;Password=
        public Odbc(string connectionString, string query, NameValueCollection filters)
        {
            _ConnectionString = connectionString;
            _Query = query;
            _Filters = filters;
        }

        #endregion

        #region Public Method

        public override DataTable ReadDataSource(DataTable dtStructure)
        {
            // Clone copies the columns of dtStructure but no rows; the ReadData result replaces
            // this table.
            DataTable ret = dtStructure.Clone();
            try
            {
                DataParameterCollection pCol = new DataParameterCollection();
                if (_Filters.Count > 0)
                {
                    // Example: query "SELECT * FROM t WHERE a = :a AND b = :b" with filters (:a,
                    // x) then (:b, y) becomes "... a = ? AND b = ?" with @p1 = x and @p2 = y. Each
                    // value is sent as a string of size 255, and Get(i) joins several values
                    // stored under one key with commas.
                    for (int i = 0; i < _Filters.Count; i++)
                    {
                        string pName = string.Format("@p{0}", i + 1);
                        pCol.Add(new InputDataParameter(pName, _Filters.Get(i), DbType.String, 255));
                        // Replace changes the stored _Query itself, so the rewritten placeholder
                        // form stays in place for later calls on this instance.
                        _Query = _Query.Replace(_Filters.GetKey(i).Trim(), "?");
                    }
                }
                // dtStructure is passed along as the layout for the result.
                ret = DbUtil.ReadData(DataProvider.ODBC, _ConnectionString, _Query, pCol, dtStructure);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }

        public override bool TestConnection()
        {
            bool ret = true;
            try
            {
                // On failure the exception message goes to _ErrorInfo, for callers to read after a
                // false result.
                DbUtil.TestConnection(DataProvider.ODBC, _ConnectionString);
            }
            catch (Exception ex)
            {
                _ErrorInfo = ex.Message;
                ret = false;
            }
            return ret;
        }

        #endregion

        #region Private/Protected Method
        #endregion
    }

    /// <summary>
    /// Works like Odbc but over OLE DB; the filter keys serve directly as parameter names, and the
    /// query text is left unchanged.
    /// </summary>
    public class OleDb : ExtSource
    {
        #region Property

        public string ErrorInfo
        {
            get { return _ErrorInfo; }
        }
        #endregion

        #region Field

        private string _ConnectionString = string.Empty;
        private NameValueCollection _Filters = new NameValueCollection();
        private string _ErrorInfo = string.Empty;

        #endregion

        #region Constructor
        //file path: Provider=MSDASQL;Persist Security Info=False;Data Source=Northwind;UID=Admin;Password=
        public OleDb(string connectionString, string query, NameValueCollection filters)
        {
            _ConnectionString = connectionString;
            _Query = query;
            _Filters = filters;
        }

        #endregion

        #region Public Method

        public override DataTable ReadDataSource(DataTable dtStructure)
        {
            // Starts empty rather than as a clone of dtStructure; the ReadData result replaces it.
            DataTable ret = new DataTable();
            try
            {
                DataParameterCollection pCol = new DataParameterCollection();
                if (_Filters.Count > 0)
                {
                    for (int i = 0; i < _Filters.Count; i++)
                    {
                        // The key becomes the parameter name, e.g. filter (@id, 7) adds parameter
                        // @id with string value 7 of size 255; the query must already contain
                        // matching placeholders.
                        pCol.Add(new InputDataParameter(_Filters.GetKey(i), _Filters.Get(i), DbType.String, 255));
                    }
                }
                ret = DbUtil.ReadData(DataProvider.OLEDB, _ConnectionString, _Query, pCol, dtStructure);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ret;
        }

        public override bool TestConnection()
        {
            bool ret = true;
            try
            {
                DbUtil.TestConnection(DataProvider.OLEDB, _ConnectionString);
            }
            catch (Exception ex)
            {
                _ErrorInfo = ex.Message;
                ret = false;
            }
            return ret;
        }

        #endregion

        #region Private/Protected Method
        #endregion
    }
}
