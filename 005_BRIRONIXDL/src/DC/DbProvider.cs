/*
 * Builds ADO.NET objects for one of four database providers (SQL Server, Oracle, OLE DB or ODBC),
 * chosen by a DataProvider value, and returns them through the provider-neutral System.Data
 * interfaces. Callers get a connection, command, data adapter or transaction from the factory
 * methods. PushParameters then copies a DataParameterCollection into the command's
 * provider-specific parameter collection before execution, and PopParameters copies output values
 * back afterwards. Both parameter methods cast the command to the concrete command class of the
 * given provider, so they must receive the same DataProvider value that built the command.
 * PushParameters uses the private ConvertFromDbType table to turn each DbType into the provider's
 * own type enum. No state is kept between calls, because every member is static.
 */
using System;
using System.Data.SqlClient;


namespace BRIRONIX.DL.DC
{
    /// <summary>
    /// Static-only factory and parameter helper. Each public method branches on the same four
    /// DataProvider cases, so adding a provider means adding a case to every switch in the class,
    /// including both levels of ConvertFromDbType.
    /// </summary>
    internal sealed class DbProvider
    {
        /// <summary>
        /// The private constructor stops anyone from creating an instance, since the class holds no
        /// instance members and is used only through its static methods.
        /// </summary>
        private DbProvider(){}

        /// <summary>
        /// Returns a new, unopened connection with no connection string, so the caller must set
        /// ConnectionString before calling Open.
        /// </summary>
        public static System.Data.IDbConnection GetConnection(BRIRONIX.DL.IF.DataProvider providerType)
        {
            // Stays null when providerType matches none of the four cases below, so callers must
            // check for null before using the result.
            System.Data.IDbConnection ret = null;

            // Each case builds the concrete provider class, and the caller sees it only through
            // IDbConnection.
            switch (providerType)
            {
                case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                    ret = new System.Data.SqlClient.SqlConnection();
                    break;
                case BRIRONIX.DL.IF.DataProvider.ORACLE:
                    ret = new System.Data.OracleClient.OracleConnection();
                    break;
                case BRIRONIX.DL.IF.DataProvider.OLEDB:
                    ret = new System.Data.OleDb.OleDbConnection();
                    break;
                case BRIRONIX.DL.IF.DataProvider.ODBC:
                    ret = new System.Data.Odbc.OdbcConnection();
                    break;
            }

            // The result is null for any DataProvider value not handled above, and no exception is
            // raised for it.
            return ret;
        }

        /// <summary>
        /// Same provider choice as the overload above, but the connection string goes straight to
        /// the provider's constructor. The connection is still returned closed.
        /// </summary>
        public static System.Data.IDbConnection GetConnection(BRIRONIX.DL.IF.DataProvider providerType, string connectionString)
        {
            System.Data.IDbConnection ret = null;

            switch (providerType)
            {
                case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                    // The string is not checked here. A malformed connection string is rejected by
                    // the provider class, either in this constructor or when the connection is
                    // opened.
                    ret = new System.Data.SqlClient.SqlConnection(connectionString);
                    break;
                case BRIRONIX.DL.IF.DataProvider.ORACLE:
                    ret = new System.Data.OracleClient.OracleConnection(connectionString);
                    break;
                case BRIRONIX.DL.IF.DataProvider.OLEDB:
                    ret = new System.Data.OleDb.OleDbConnection(connectionString);
                    break;
                case BRIRONIX.DL.IF.DataProvider.ODBC:
                    ret = new System.Data.Odbc.OdbcConnection(connectionString);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Returns a bare command with no connection, text, transaction or parameters.
        /// PushParameters and PopParameters later cast it back to the concrete class chosen here,
        /// so the same providerType has to be used for all three calls.
        /// </summary>
        public static System.Data.IDbCommand GetCommand(BRIRONIX.DL.IF.DataProvider providerType)
        {
            System.Data.IDbCommand ret = null;

            switch (providerType)
            {
                case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                    ret = new System.Data.SqlClient.SqlCommand();
                    break;
                case BRIRONIX.DL.IF.DataProvider.ORACLE:
                    ret = new System.Data.OracleClient.OracleCommand();
                    break;
                case BRIRONIX.DL.IF.DataProvider.OLEDB:
                    ret = new System.Data.OleDb.OleDbCommand();
                    break;
                case BRIRONIX.DL.IF.DataProvider.ODBC:
                    ret = new System.Data.Odbc.OdbcCommand();
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Starts a transaction with the connection's default isolation level. ADO.NET requires the
        /// connection to be open before BeginTransaction is called. The returned transaction still
        /// has to be assigned to each command that should take part in it.
        /// </summary>
        public static System.Data.IDbTransaction GetTransaction(System.Data.IDbConnection connection)
        {
            // A null connection throws here, because the method makes no check before the call.
            return connection.BeginTransaction();
        }

        /// <summary>
        /// Returns an adapter with none of its Select, Insert, Update or Delete commands set. The
        /// caller attaches commands, typically ones built by GetCommand for the same provider.
        /// </summary>
        public static System.Data.IDbDataAdapter GetDataAdapter(BRIRONIX.DL.IF.DataProvider providerType)
        {
            System.Data.IDbDataAdapter ret = null;

            switch (providerType)
            {
                case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                    ret = new System.Data.SqlClient.SqlDataAdapter();
                    break;
                case BRIRONIX.DL.IF.DataProvider.ORACLE:
                    ret = new System.Data.OracleClient.OracleDataAdapter();
                    break;
                case BRIRONIX.DL.IF.DataProvider.OLEDB:
                    ret = new System.Data.OleDb.OleDbDataAdapter();
                    break;
                case BRIRONIX.DL.IF.DataProvider.ODBC:
                    ret = new System.Data.Odbc.OdbcDataAdapter();
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Copies values back from an executed command into the caller's DataParameter objects. It
        /// must run after the command has executed, and after PushParameters has added parameters
        /// to cmd with the same names. Input-only parameters are left untouched.
        /// </summary>
        public static void PopParameters(BRIRONIX.DL.IF.DataProvider providerType, System.Data.IDbCommand cmd, DataParameterCollection dataParams)
        {
            // Walks the caller's collection, not the command's, so any parameter added to cmd by
            // other code is ignored.
            foreach(DataParameter param in dataParams)
            {
                // Output, InputOutput and ReturnValue parameters all pass this test. For example,
                // a parameter with Direction = Output gets the value the database wrote into it,
                // and one with Direction = Input keeps the value it was pushed with.
                if(param.Direction != System.Data.ParameterDirection.Input)
                {
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            // The parameter is looked up by name in the command's collection. If
                            // PushParameters used a different name, or the parameter was never
                            // added, the indexer throws instead of returning null.
                            param.Value = ((System.Data.SqlClient.SqlCommand)cmd).Parameters[param.Name].Value;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            param.Value = ((System.Data.OracleClient.OracleCommand)cmd).Parameters[param.Name].Value;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            param.Value = ((System.Data.OleDb.OleDbCommand)cmd).Parameters[param.Name].Value;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            param.Value = ((System.Data.Odbc.OdbcCommand)cmd).Parameters[param.Name].Value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends one provider parameter to cmd for each DataParameter, copying its name, value,
        /// direction, size (only when positive) and, through ConvertFromDbType, its
        /// provider-specific type. The command's existing parameters are not cleared first. An
        /// unrecognised providerType falls through the switch and adds nothing.
        /// </summary>
        public static void PushParameters(BRIRONIX.DL.IF.DataProvider providerType, System.Data.IDbCommand cmd, DataParameterCollection dataParams)
        {
            switch (providerType)
            {
                case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                    // Declared once outside the loop and reassigned on each pass. Each iteration
                    // sets up the newest parameter added to the collection.
                    System.Data.SqlClient.SqlParameter sqlParam = null;

                    foreach (DataParameter param in dataParams)
                    {
                        // AddWithValue infers a type from param.Value. That inferred type stays in
                        // effect unless the SqlDbType assignment below replaces it.
                        sqlParam = ((System.Data.SqlClient.SqlCommand)cmd).Parameters.AddWithValue(param.Name, param.Value);
                        sqlParam.Direction = param.Direction;
                        // A Size of zero or less keeps the size the provider infers from the
                        // value, so callers set Size only for fixed or maximum lengths such as 50
                        // for a VarChar(50) output.
                        if (param.Size > 0)
                        {
                            sqlParam.Size = param.Size;
                        }

                        // The object returned by ConvertFromDbType is unboxed to SqlDbType. When
                        // the mapping has no SQL Server entry, the type inferred from the value
                        // is kept.
                        Object sqlType = DbProvider.ConvertFromDbType(param.DBType, BRIRONIX.DL.IF.DataProvider.SQLSERVER);
                        // Worked case: a parameter with DBType UInt32 has no SQL Server entry in
                        // ConvertFromDbType, so sqlType is null and the parameter keeps the type
                        // AddWithValue inferred from its value.
                        if (sqlType != null)
                        {
                            sqlParam.SqlDbType = (System.Data.SqlDbType)sqlType;
                        }
                    }

                    break;
                case BRIRONIX.DL.IF.DataProvider.ORACLE:
                    // OracleClient's collection has no AddWithValue here; Parameters.Add(name,
                    // value) is used instead and plays the same role of creating and attaching the
                    // parameter.
                    System.Data.OracleClient.OracleParameter   oraParam = null;

                    foreach(DataParameter param in dataParams)
                    {
                        oraParam = ((System.Data.OracleClient.OracleCommand)cmd).Parameters.Add(param.Name, param.Value);
                        oraParam.Direction = param.Direction;
                        if (param.Size > 0)
                        {
                            oraParam.Size = param.Size;
                        }
                        // This unboxing needs a non-null result, so param.DBType must be a type
                        // that ConvertFromDbType maps for Oracle. Every DbType that method lists
                        // has an Oracle entry, while DateTime2 and Xml, which it does not list,
                        // return null.
                        oraParam.OracleType = (System.Data.OracleClient.OracleType)DbProvider.ConvertFromDbType(param.DBType, BRIRONIX.DL.IF.DataProvider.ORACLE);
                    }

                    break;
                case BRIRONIX.DL.IF.DataProvider.OLEDB:
                    System.Data.OleDb.OleDbParameter oleParam = null;

                    foreach (DataParameter param in dataParams)
                    {
                        // As in the SQL Server branch, the OLE DB type is first inferred from
                        // param.Value and then replaced by the mapped OleDbType.
                        oleParam = ((System.Data.OleDb.OleDbCommand)cmd).Parameters.AddWithValue(param.Name, param.Value);
                        oleParam.Direction = param.Direction;
                        if (param.Size > 0)
                        {
                            oleParam.Size = param.Size;
                        }
                        // The unboxing needs a non-null mapping. For OLE DB, DateTimeOffset has an
                        // empty case, and DateTime2 and Xml are not listed at all, so these return
                        // null. Every other listed DbType has an OLE DB entry.
                        oleParam.OleDbType = (System.Data.OleDb.OleDbType)DbProvider.ConvertFromDbType(param.DBType, BRIRONIX.DL.IF.DataProvider.OLEDB);
                    }

                    break;
                case BRIRONIX.DL.IF.DataProvider.ODBC:
                    System.Data.Odbc.OdbcParameter odbcParam = null;

                    foreach (DataParameter param in dataParams)
                    {
                        // OdbcCommand binds parameters by position rather than by name, so the
                        // order of dataParams has to match the order of the placeholders in the
                        // command text. The name is still needed for the lookup in PopParameters.
                        odbcParam = ((System.Data.Odbc.OdbcCommand)cmd).Parameters.AddWithValue(param.Name, param.Value);
                        odbcParam.Direction = param.Direction;
                        if (param.Size > 0)
                        {
                            odbcParam.Size = param.Size;
                        }
                        // The result is unboxed to OdbcType. When no ODBC entry exists for
                        // param.DBType, the type inferred from the value is kept.
                        Object odbcType = DbProvider.ConvertFromDbType(param.DBType, BRIRONIX.DL.IF.DataProvider.ODBC);
                        // Worked case: DBType Currency, DateTimeOffset, Object, SByte or
                        // VarNumeric has an empty ODBC case, so odbcType is null and the type
                        // inferred by AddWithValue is used.
                        if (odbcType != null)
                        {
                            odbcParam.OdbcType = (System.Data.Odbc.OdbcType)odbcType;
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Generic DbType to {DBProvider}Type converter
        /// </summary>
        private static Object ConvertFromDbType(System.Data.DbType dbtype, BRIRONIX.DL.IF.DataProvider providerType)
        {
            // The result is boxed as object because each provider has its own enum type. Callers
            // unbox it to SqlDbType, OracleType, OleDbType or OdbcType according to the
            // providerType they passed.
            Object ret = null;

            // The outer switch picks the DbType and the inner switch picks the provider. Any pair
            // without an assignment, including DbTypes missing from this switch such as DateTime2
            // and Xml, leaves ret null.
            switch (dbtype)
            {
                // Ansi strings map to the providers' non-Unicode variable-length types, while
                // DbType.String further down maps to the Unicode ones (NVarChar or VarWChar).
                case System.Data.DbType.AnsiString:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.VarChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.VarChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.VarChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.VarChar;
                            break;
                    }
                    break;
                case System.Data.DbType.AnsiStringFixedLength:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Char;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Char;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Char;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Char;
                            break;
                    }
                    break;
                case System.Data.DbType.Binary:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.VarBinary;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            // Binary maps to OracleType.Raw, a variable-length binary type like
                            // the ones the other providers get.
                            ret = System.Data.OracleClient.OracleType.Raw;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.VarBinary;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Binary;
                            break;
                    }
                    break;
                // Boolean becomes a bit type on SQL Server and ODBC, and a native Boolean on OLE
                // DB.
                case System.Data.DbType.Boolean:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Bit;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            // Oracle gets Byte for Boolean, the same entry as DbType.Byte, so true
                            // and false travel as small numeric values.
                            ret = System.Data.OracleClient.OracleType.Byte;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Boolean;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Bit;
                            break;
                    }
                    break;
                case System.Data.DbType.Byte:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.TinyInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Byte;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.UnsignedTinyInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.TinyInt;
                            break;
                    }
                    break;
                // Currency maps to the generic Number type on Oracle, and to dedicated money types
                // on SQL Server and OLE DB.
                case System.Data.DbType.Currency:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Money;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Number;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Currency;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            // The ODBC case sets nothing, so a Currency parameter under ODBC keeps
                            // the type inferred from its value.
                            break;
                    }
                    break;
                // Date, DateTime, DateTimeOffset and Time all map to OracleType.DateTime for
                // Oracle, while the other providers get separate date-only, time-only and combined
                // types.
                case System.Data.DbType.Date:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Date;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.DateTime;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.DBDate;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Date;
                            break;
                    }
                    break;
                case System.Data.DbType.DateTime:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.DateTime;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.DateTime;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.DBTimeStamp;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.DateTime;
                            break;
                    }
                    break;
                // Only SQL Server and Oracle get a type for DateTimeOffset. The empty OLE DB and
                // ODBC cases return null.
                case System.Data.DbType.DateTimeOffset:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.DateTimeOffset;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.DateTime;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            break;
                    }
                    break;
                case System.Data.DbType.Decimal:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Decimal;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Number;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Decimal;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Numeric;
                            break;
                    }
                    break;
                case System.Data.DbType.Double:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Float;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Double;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Double;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Double;
                            break;
                    }
                    break;
                // A Guid maps to Raw on Oracle, the same binary type used for DbType.Binary, and
                // to a native unique-identifier type on the other three providers.
                case System.Data.DbType.Guid:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.UniqueIdentifier;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Raw;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Guid;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.UniqueIdentifier;
                            break;
                    }
                    break;
                case System.Data.DbType.Int16:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.SmallInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Int16;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.SmallInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.SmallInt;
                            break;
                    }
                    break;
                case System.Data.DbType.Int32:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Int;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Int32;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Integer;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Int;
                            break;
                    }
                    break;
                // Oracle receives Int64 as the generic Number type, the same as Currency, Decimal,
                // UInt64 and VarNumeric.
                case System.Data.DbType.Int64:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.BigInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Number;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.BigInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.BigInt;
                            break;
                    }
                    break;
                // Object maps to a variant type on SQL Server and OLE DB, to Blob on Oracle, and
                // to nothing on ODBC.
                case System.Data.DbType.Object:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Variant;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Blob;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Variant;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            break;
                    }
                    break;
                // SByte has entries only for Oracle and OLE DB; SQL Server and ODBC return null
                // here.
                case System.Data.DbType.SByte:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.SByte;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.TinyInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            break;
                    }
                    break;
                case System.Data.DbType.Single:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Real;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Float;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.Single;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Real;
                            break;
                    }
                    break;
                case System.Data.DbType.String:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.NVarChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.NVarChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.VarWChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.NVarChar;
                            break;
                    }
                    break;
                case System.Data.DbType.StringFixedLength:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.NChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.NChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.WChar;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.NChar;
                            break;
                    }
                    break;
                case System.Data.DbType.Time:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            ret = System.Data.SqlDbType.Time;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.DateTime;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.DBTime;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Time;
                            break;
                    }
                    break;
                // ODBC gets the next wider signed type. UInt16 ranges over 0 to 65535, which fits
                // in the 32-bit Int, just as UInt32 below fits in BigInt.
                case System.Data.DbType.UInt16:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.UInt16;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.UnsignedSmallInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Int;
                            break;
                    }
                    break;
                // SQL Server has no entry for any of the unsigned 16, 32 or 64-bit types, so those
                // parameters keep their inferred SqlDbType.
                case System.Data.DbType.UInt32:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.UInt32;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.UnsignedInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.BigInt;
                            break;
                    }
                    break;
                // UInt64 goes to Number on Oracle and Numeric on ODBC, the same types those
                // providers use for Decimal, because no wider signed integer is mapped for them.
                case System.Data.DbType.UInt64:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Number;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.UnsignedBigInt;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            ret = System.Data.Odbc.OdbcType.Numeric;
                            break;
                    }
                    break;
                // VarNumeric is mapped only for Oracle and OLE DB; SQL Server and ODBC return
                // null.
                case System.Data.DbType.VarNumeric:
                    switch (providerType)
                    {
                        case BRIRONIX.DL.IF.DataProvider.SQLSERVER:
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ORACLE:
                            ret = System.Data.OracleClient.OracleType.Number;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.OLEDB:
                            ret = System.Data.OleDb.OleDbType.VarNumeric;
                            break;
                        case BRIRONIX.DL.IF.DataProvider.ODBC:
                            break;
                    }
                    break;
            }

            // Returns either a boxed provider enum value or null. PushParameters decides per
            // provider whether null is skipped or unboxed.
            return ret;
        }
    }
}
