/*
 * Static data-access helpers built on DataConnector. Most calls follow one path: build a connector
 * from a DbConnectionString, falling back to DbConnectionString(true) when it is null; open the
 * connection; start a transaction; run one text command or stored procedure; commit; then close
 * and dispose. Results come back as a DataTable, DataSet, scalar, typed objects, ListDictionary or
 * NameValueCollection. ExeSPReturnDC and ExecuteReader instead return the still-open connector for
 * the caller to finish with. Most reader-based paths flatten text commands before running them.
 * Typed results go through GetItemFromReader, which maps columns to properties by DbFieldAttribute
 * or by a Mapper.
 */
using System;
using System.Data;
using System.Collections;
using System.Threading;
using System.Configuration;
using System.Collections.Specialized;
using BRIRONIX.DL.IF;


namespace BRIRONIX.DL.DC
{
    /// <summary>
    /// Every member is static and the only shared value is the password control constant, so calls
    /// do not depend on each other and each one opens its own connection.
    /// </summary>
    public class DbUtil
    {
        /// <summary>
        /// EncryptPassword and DecryptPassword both pass this same constant to the InfoSecure
        /// routines, so both work with one key; being internal, it is visible only inside this
        /// assembly.
        /// </summary>
        internal const string pwdControl = "PWD_CONTROL_KEY_PLACEHOLDER";

        /// <summary>
        /// Returns whatever InfoSecure produces for pwd under pwdControl; null or empty input gets
        /// no special handling here.
        /// </summary>
        public static string EncryptPassword(string pwd)
        {
            return BRIRONIX.Secure.InfoSecure.GARTEVIOEncrypt(pwd, pwdControl);
        }

        /// <summary>
        /// Internal, so only code in this assembly can turn a stored value back into a plain
        /// password.
        /// </summary>
        internal static string DecryptPassword(string pwd)
        {
            return BRIRONIX.Secure.InfoSecure.GARTEVIODecrypt(pwd, pwdControl);
        }
        
        /// <summary>
        /// Runs a stored procedure for its side effects inside a transaction and retries on any
        /// exception. Failures one and two sleep 500 ms and loop; the third raises exception_Count
        /// to 3, which is greater than 2, and is rethrown. That gives at most three attempts and
        /// 1.5 s of sleeping in all.
        /// </summary>
        public static void ExecuteSP(string spName, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            short exception_Count = 0;
            // A null connStr falls back to DbConnectionString(true); only the local parameter is
            // reassigned, so the caller's variable is not changed.
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }

            // The connection string is trimmed before use, while provider and timeout come from
            // the same DbConnectionString.
            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
            {
                //the use of while loop is on purpose hence to repeat execution when the SP encountered with exceptions
                while (true)
                {
                    try
                    {
                        // Opens only when the connector has no connection yet or it is Closed; any
                        // other state, such as Open, is left alone, so a pass never opens twice.
                        if (objConn.Connection == null)
                        {
                            objConn.OpenConnection();
                        }
                        else if (objConn.Connection.State == ConnectionState.Closed)
                        {
                            objConn.OpenConnection();
                        }

                        // A transaction is started only if none is active, and it is committed
                        // right after the procedure runs; no rollback is issued here when a step
                        // fails.
                        if (objConn.Transaction == null)
                        {
                            objConn.BeginTransaction();
                        }

                        // Runs spName as CommandType.StoredProcedure; the row count returned by
                        // ExecuteNonQuery is discarded.
                        objConn.ExecuteNonQuery(CommandType.StoredProcedure, spName, dataParamList);
                        objConn.CommitTransaction();
                        // The loop is left only after a successful commit, and the finally block
                        // still runs before the method returns.
                        return;
                    }
                    catch (Exception ex)
                    {
                        // The pause comes before the count check, so even the final, rethrown
                        // failure waits 500 ms.
                        Thread.Sleep(500);//you may adjust the milliseconds
                        exception_Count += 1;
                        // Counts 1 and 2 lead to a retry; count 3 rethrows.
                        if (exception_Count > 2)
                        {
                            throw ex;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    finally
                    {
                        // This finally belongs to the try inside the loop, so it runs after every
                        // pass (success, retry through continue, or rethrow), not just once at the
                        // end. The next pass then relies on the null and Closed checks at the top
                        // of the loop.
                        objConn.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Call a SP to retrieve data
        /// </summary>
        /// <param name="spName">Store Procedure Name</param>
        /// <param name="dataParamList">The parameters to be passed for the SP</param>
        /// <param name="connStr">Standard database connection string</param>
        /// <returns></returns>
        public static DataTable ExeSPReturnDt(string spName, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            // Stored-procedure form of RetrieveDt: the name is not flattened, and PopParameters is
            // called on dataParamList after the reader has closed.
            return RetrieveDt(spName, dataParamList, CommandType.StoredProcedure, connStr);
        }

        /// <summary>
        /// Delegates to ExecuteDataset with CommandType.StoredProcedure; the whole result comes
        /// back as a DataSet and the connection is closed before returning.
        /// </summary>
        public static DataSet ExeSPReturnDS(string spName, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            return ExecuteDataset(spName, dataParamList, CommandType.StoredProcedure, connStr);
        }

        /// <summary>
        /// Unlike the other helpers, this takes no connection argument and returns the live
        /// connector; the caller owns it and must close and dispose it.
        /// </summary>
        public static DataConnector ExeSPReturnDC(string spName, DataParameterCollection dataParamList)
        {
            // Only the connection string comes from DbConnectionString(true); provider and timeout
            // are read from DbConnectionSetting.Setting instead.
            DbConnectionString connStr = new DbConnectionString(true);
            DataConnector objConn = new DataConnector(DbConnectionSetting.Setting.Provider, connStr.ConnectionString.Trim(), DbConnectionSetting.Setting.CommandTimeout);
            try
            {
                if (objConn.Connection == null)
                {
                    objConn.OpenConnection();
                }
                else if (objConn.Connection.State == ConnectionState.Closed)
                {
                    objConn.OpenConnection();
                }

                // The transaction begun here is committed before returning, so the caller gets the
                // connector after the commit.
                if (objConn.Transaction == null)
                {
                    objConn.BeginTransaction();
                }

                // The reader returned by ExecuteReader is not kept in a local, so results stay
                // reachable only through the returned connector.
                objConn.ExecuteReader(CommandType.StoredProcedure, spName, dataParamList);
                objConn.PopParameters(dataParamList);
                objConn.CommitTransaction();

                // Returned open; nothing in this method closes or disposes it.
                return objConn;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Executes fnName with CommandType.StoredProcedure, not Text, and returns ExecuteScalar's
        /// single value as is, with no conversion here.
        /// </summary>
        public static object ExecuteFunction(string fnName, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            object returnObj = null;
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }

            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
            {
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    if (objConn.Transaction == null)
                    {
                        objConn.BeginTransaction();
                    }

                    returnObj = objConn.ExecuteScalar(CommandType.StoredProcedure, fnName, dataParamList);
                    objConn.CommitTransaction();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Cleanup runs only when a connection object exists: close it if Open, then
                    // dispose; if Connection is null, disposal is left to the using block.
                    if (objConn.Connection != null)
                    {
                        if (objConn.Connection.State == ConnectionState.Open)
                        {
                            objConn.CloseConnection();
                        }
                        objConn.Dispose();
                    }
                }
            }
            return returnObj;
        }

        /// <summary>
        /// Always uses DbConnectionString(true) and returns nothing. The text runs through
        /// ExecuteReader, whose reader is neither read nor kept, and then the transaction is
        /// committed.
        /// </summary>
        public static void ExecuteQueryOnly(string query, DataParameterCollection dataParamList)
        {
            DbConnectionString connStr = new DbConnectionString(true);
            try
            {
                // The using block disposes the connector on exit; the connection is not closed
                // explicitly first.
                using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    if (objConn.Transaction == null)
                    {
                        objConn.BeginTransaction();
                    }
                    // Flattening turns each CRLF into one space, deletes each tab outright, then
                    // trims the ends. For example, SELECT a CRLF FROM t TAB becomes SELECT a FROM
                    // t. But a TAB between a and b gives ab, and a lone LF is left unchanged.
                    query = query.Replace("\r\n", " ");
                    query = query.Replace("\t", "");
                    query = query.Trim();
                    objConn.ExecuteReader(CommandType.Text, query, dataParamList);

                    objConn.CommitTransaction();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Text-command wrapper over the private overload; it returns the live connector, which the
        /// caller must close and dispose.
        /// </summary>
        public static DataConnector ExecuteReader(string query, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            return ExecuteReader(query, dataParamList, CommandType.Text, connStr);
        }

        /// <summary>
        /// Same flow as ExeSPReturnDC, but it honours connStr (null falls back to
        /// DbConnectionString(true)) and flattens Text commands.
        /// </summary>
        private static DataConnector ExecuteReader(string cmdText, DataParameterCollection dataParamList, CommandType cmdType, DbConnectionString connStr)
        {
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }

            // Not wrapped in using, because the connector itself is the return value and must stay
            // undisposed.
            DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut);
            try
            {
                if (objConn.Connection == null)
                {
                    objConn.OpenConnection();
                }
                else if (objConn.Connection.State == ConnectionState.Closed)
                {
                    objConn.OpenConnection();
                }

                if (objConn.Transaction == null)
                {
                    objConn.BeginTransaction();
                }

                // Only Text commands are flattened; a stored-procedure name is passed exactly as
                // given.
                if (cmdType == CommandType.Text)
                {
                    cmdText = cmdText.Replace("\r\n", " ");
                    cmdText = cmdText.Replace("\t", "");
                    cmdText = cmdText.Trim();
                }

                objConn.ExecuteReader(cmdType, cmdText, dataParamList);
                // The commit happens before the caller reads anything from the returned connector.
                objConn.CommitTransaction();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return objConn;
        }

        /// <summary>
        /// Loads a text query into a DataSet; unlike the reader-based helpers, this path does not
        /// flatten the query text.
        /// </summary>
        public static DataSet ExecuteQuery(string query, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            return ExecuteDataset(query, dataParamList, CommandType.Text, connStr);
        }
      
        /// <summary>
        /// Shared by ExecuteQuery and ExeSPReturnDS: one transaction around ExecuteDataSet, then
        /// close and dispose. On failure the exception propagates and no partial DataSet is
        /// returned.
        /// </summary>
        private static DataSet ExecuteDataset(string query, DataParameterCollection dataParamList, CommandType cmdType, DbConnectionString connStr)
        {
            DataSet returnData = new DataSet();
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }
            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
            {
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    if (objConn.Transaction == null)
                    {
                        objConn.BeginTransaction();
                    }

                    // ExecuteDataSet receives cmdType directly, so text queries and
                    // stored-procedure names both pass through this line untouched.
                    returnData = objConn.ExecuteDataSet(cmdType, query, dataParamList);
                    objConn.CommitTransaction();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Close and Dispose are skipped when Connection is null; the using block still
                    // disposes the connector.
                    if (objConn.Connection != null)
                    {
                        if (objConn.Connection.State == ConnectionState.Open)
                        {
                            objConn.CloseConnection();
                        }
                        objConn.Dispose();
                    }
                }
            }
            return returnData;
        }

        /// <summary>
        /// Text query into a DataTable; the private overload applies flattening and handles the
        /// cleanup order.
        /// </summary>
        public static DataTable RetrieveDt(string query, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            return RetrieveDt(query, dataParamList, CommandType.Text, connStr);
        }
        /// <summary>
        /// Loads the first result set into a new DataTable with DataTable.Load; for stored
        /// procedures, PopParameters is then called on dataParamList.
        /// </summary>
        private static DataTable RetrieveDt(string cmdText, DataParameterCollection dataParamList, CommandType cmdType, DbConnectionString connStr)
        {
            DataTable dt = new DataTable();
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }

            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
            {
                // Declared outside the try so the finally block can still close it after a
                // failure.
                IDataReader objDataReader = null;
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    if (objConn.Transaction == null)
                    {
                        objConn.BeginTransaction();
                    }

                    if (cmdType == CommandType.Text)
                    {
                        cmdText = cmdText.Replace("\r\n", " ");
                        cmdText = cmdText.Replace("\t", "");
                        cmdText = cmdText.Trim();
                    }

                    objDataReader = objConn.ExecuteReader(cmdType, cmdText, dataParamList);

                    // DataTable.Load builds the columns from the reader's schema, because dt
                    // starts with none.
                    dt.Load(objDataReader);
                    // Closing before PopParameters matters: ADO.NET providers fill output and
                    // return parameters only after the reader is closed.
                    objDataReader.Close();


                    // Text commands skip PopParameters entirely.
                    if (cmdType == CommandType.StoredProcedure)
                    {
                        objConn.PopParameters(dataParamList);
                    }
                    objConn.CommitTransaction();

                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Cleanup order is the local reader, then the connector's own DataReader, then
                    // the connection, then the connector. The IsClosed checks let this run both
                    // after the normal close above and after a failure mid-read.
                    if (objDataReader != null)
                    {
                        if (!objDataReader.IsClosed)
                        {
                            objDataReader.Close();
                        }
                        objDataReader.Dispose();
                    }
                    // The connector's DataReader is checked separately because the connector keeps
                    // its own reader reference, which may be the same object as objDataReader.
                    if (objConn.DataReader != null)
                    {
                        if (!objConn.DataReader.IsClosed)
                        {
                            objConn.DataReader.Close();
                        }
                        objConn.DataReader.Dispose();
                    }
                    if (objConn.Connection != null &&
                        objConn.Connection.State == ConnectionState.Open) 
                    {
                        objConn.CloseConnection();
                    }
                    objConn.Dispose();
                }
            }
            return dt;
        }

        /// <summary>
        /// These text overloads and the BySP overloads below all funnel into the private
        /// RetrieveObjectListBySP. They differ only in CommandType, whether a Mapper is supplied,
        /// and mapAddInfo, which is false unless passed.
        /// </summary>
        public static System.Collections.Generic.List<T> RetrieveObjectList<T>(string query, DataParameterCollection dataParamList, bool mapAddInfo, DbConnectionString connStr) where T:class
        {
            return RetrieveObjectListBySP<T>(CommandType.Text, query, dataParamList, null, mapAddInfo, connStr);
        }

        public static System.Collections.Generic.List<T> RetrieveObjectList<T>(string query, DataParameterCollection dataParamList, DbConnectionString connStr) where T : class
        {
            return RetrieveObjectListBySP<T>(CommandType.Text, query, dataParamList, null, false, connStr);
        }

        /// <summary>
        /// Stored-procedure form; every BySP overload fixes mapAddInfo to false.
        /// </summary>
        public static System.Collections.Generic.List<T> RetrieveObjectListBySP<T>(string spName, DataParameterCollection dataParamList, DbConnectionString connStr) where T : class
        {
            return RetrieveObjectListBySP<T>(CommandType.StoredProcedure, spName, dataParamList, null, false, connStr);
        }

        public static System.Collections.Generic.List<T> RetrieveObjectList<T>(string query, DataParameterCollection dataParamList, Mapper mapping, bool mapAddInfo, DbConnectionString connStr) where T : class
        {
            return RetrieveObjectListBySP<T>(CommandType.Text, query, dataParamList, mapping, mapAddInfo, connStr);
        }

        public static System.Collections.Generic.List<T> RetrieveObjectList<T>(string query, DataParameterCollection dataParamList, Mapper mapping, DbConnectionString connStr) where T : class
        {
            return RetrieveObjectListBySP<T>(CommandType.Text, query, dataParamList, mapping, false, connStr);
        }

        public static System.Collections.Generic.List<T> RetrieveObjectListBySP<T>(string spName, DataParameterCollection dataParamList, Mapper mapping, DbConnectionString connStr) where T : class
        {
            return RetrieveObjectListBySP<T>(CommandType.StoredProcedure, spName, dataParamList, mapping, false, connStr);
        }

        /// <summary>
        /// Builds one T per row through GetItemFromReader, so an empty result gives an empty list,
        /// never null; this path makes no PopParameters call, even for stored procedures.
        /// </summary>
        private static System.Collections.Generic.List<T> RetrieveObjectListBySP<T>(CommandType cmdType, string cmdText, DataParameterCollection dataParamList, Mapper mapping, bool mapAddInfo, DbConnectionString connStr) where T : class
        {
            System.Collections.Generic.List<T> returnData = new System.Collections.Generic.List<T>();
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }

            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
            {
                IDataReader objDataReader = null;
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    if (objConn.Transaction == null)
                    {
                        objConn.BeginTransaction();
                    }

                    if (cmdType == CommandType.Text)
                    {
                        cmdText = cmdText.Replace("\r\n", " ");
                        cmdText = cmdText.Replace("\t", "");
                        cmdText = cmdText.Trim();
                    }

                    objDataReader = objConn.ExecuteReader(cmdType, cmdText, dataParamList);

                    // Each Read advances one row and items are appended in reader order, so the
                    // list keeps the query's row order.
                    while (objDataReader.Read())
                    {
                        // A null mapping makes DbFieldAttribute decide which column fills which
                        // property.
                        T item = DbUtil.GetItemFromReader<T>(objDataReader, mapping, mapAddInfo);
                        returnData.Add(item);
                    }
                    // Closed before the commit; the finally block covers the case where an
                    // exception skips this line.
                    objDataReader.Close();

                    objConn.CommitTransaction();
                    
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (objDataReader != null)
                    {
                        if (!objDataReader.IsClosed)
                        {
                            objDataReader.Close();
                        }
                        objDataReader.Dispose();
                    }
                    if (objConn.DataReader != null)
                    {
                        if (!objConn.DataReader.IsClosed)
                        {
                            objConn.DataReader.Close();
                        }
                        objConn.DataReader.Dispose();
                    }
                    if (objConn.Connection != null)
                    {
                        if (objConn.Connection.State == ConnectionState.Open)
                        {
                            objConn.CloseConnection();
                        }
                        objConn.Dispose();
                    }
                }
            }
            
            return returnData;
        }

        /// <summary>
        /// The single-object overloads funnel into the private RetrieveObject with mapAddInfo
        /// false, so none of them fills the additional-info collection.
        /// </summary>
        public static T RetrieveObject<T>(string query, DataParameterCollection dataParamList, DbConnectionString connStr) where T : class
        {
            return RetrieveObject<T>(CommandType.Text, query,  dataParamList, null, false, connStr);
        }

        public static T RetrieveObjectBySP<T>(string spName, DataParameterCollection dataParamList, DbConnectionString connStr) where T : class
        {
            return RetrieveObject<T>(CommandType.StoredProcedure, spName, dataParamList, null, false, connStr);
        }

        public static T RetrieveObject<T>(string query, DataParameterCollection dataParamList, Mapper mapping, DbConnectionString connStr) where T : class
        {
            return RetrieveObject<T>(CommandType.Text, query, dataParamList, mapping, false, connStr);
        }

        /// <summary>
        /// Maps only the first row: further rows are ignored, and a result with no rows returns
        /// null.
        /// </summary>
        private static T RetrieveObject<T>(CommandType cmdType, string cmdText, DataParameterCollection dataParamList, Mapper mapping, bool mapAddInfo, DbConnectionString connStr) where T : class
        {
            T returnData = null;
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }

            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
            {
                IDataReader objDataReader = null;
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    if (objConn.Transaction == null)
                    {
                        objConn.BeginTransaction();
                    }

                    if (cmdType ==  CommandType.Text)
                    {
                        cmdText = cmdText.Replace("\r\n", " ");
                        cmdText = cmdText.Replace("\t", "");
                        cmdText = cmdText.Trim();
                    }

                    objDataReader = objConn.ExecuteReader(cmdType, cmdText, dataParamList);

                    if (objDataReader.Read())
                    {
                        returnData = DbUtil.GetItemFromReader<T>(objDataReader, mapping, mapAddInfo);
                    }
                    else 
                    {
                        returnData = null;
                    }
                    objDataReader.Close();

                    objConn.CommitTransaction();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (objDataReader != null)
                    {
                        if (!objDataReader.IsClosed)
                        {
                            objDataReader.Close();
                        }
                        objDataReader.Dispose();
                    }
                    if (objConn.DataReader != null)
                    {
                        if (!objConn.DataReader.IsClosed)
                        {
                            objConn.DataReader.Close();
                        }
                        objConn.DataReader.Dispose();
                    }
                    if (objConn.Connection != null)
                    {
                        if (objConn.Connection.State == ConnectionState.Open)
                        {
                            objConn.CloseConnection();
                        }
                        objConn.Dispose();
                    }
                }
            }

            return returnData;
        }

        /// <summary>
        /// Creates T with Activator.CreateInstance&lt;T&gt;, so T needs a public parameterless
        /// constructor. It then fills properties in one of two ways: by DbFieldAttribute when
        /// mapping is null, or by the Mapper's property and field pairs otherwise. A column that is
        /// missing or holds DBNull leaves its property at the value the constructor gave it.
        /// </summary>
        private static T GetItemFromReader<T>(IDataReader reader, Mapper mapping, bool mapAddInfo) where T : class
        {
            Type classType = typeof(T);
            T item = Activator.CreateInstance<T>();

            if (mapping == null)
            {
                // GetProperties without flags returns only public instance and static properties,
                // and any property lacking DbFieldAttribute is ignored.
                System.Reflection.PropertyInfo[] properties = classType.GetProperties();
                for (int i = 0; i < properties.Length; i++)
                {
                    if (Attribute.IsDefined(properties[i], typeof(DbFieldAttribute)))
                    {
                        DbFieldAttribute aDbField = (DbFieldAttribute)Attribute.GetCustomAttribute(properties[i], typeof(DbFieldAttribute));
                        // The attribute name is trimmed and upper-cased before comparing, so
                        // AdditionalInfo with surrounding spaces qualifies. When mapAddInfo is
                        // false, the property falls through to the normal branch and is filled
                        // only if a column with that exact FieldName exists.
                        if (aDbField.FieldName.Trim().ToUpperInvariant().Equals("ADDITIONALINFO") & mapAddInfo)
                        {
                            // The collection is read from the new instance, so T's constructor
                            // must already have assigned a NameValueCollection; otherwise
                            // addInfoLst is null and the Add call below throws.
                            NameValueCollection addInfoLst = properties[i].GetValue(item, null) as NameValueCollection;
                            int fieldCount = reader.FieldCount;
                            // Every reader column not claimed by any DbFieldAttribute goes into
                            // the collection. For example, attributes ID, NAME and ADDITIONALINFO
                            // against columns ID, Name and REGION add only REGION, because
                            // matching ignores case.
                            for (int j = 0; j < fieldCount; j++)
                            {
                                bool fieldNotExistInClass = true;
                                string fieldName = reader.GetName(j).Trim();
                                for (int k = 0; k < properties.Length; k++)
                                {
                                    if (Attribute.IsDefined(properties[k], typeof(DbFieldAttribute)))
                                    {
                                        DbFieldAttribute tempDbField = (DbFieldAttribute)Attribute.GetCustomAttribute(properties[k], typeof(DbFieldAttribute));
                                        // The column name is trimmed and upper-cased but the
                                        // attribute name is only upper-cased, so an attribute name
                                        // with surrounding spaces never claims a column here.
                                        if (tempDbField.FieldName.ToUpperInvariant().Equals(fieldName.Trim().ToUpperInvariant()))
                                        {
                                            fieldNotExistInClass = false;
                                            break;
                                        }
                                    }
                                }
                                if (fieldNotExistInClass)
                                {
                                    // Values are stored as trimmed strings; a DBNull column
                                    // becomes an empty string, since DBNull.ToString returns one.
                                    addInfoLst.Add(fieldName, reader[fieldName].ToString().Trim());
                                }
                            }

                            // The collection is the same object that was read from the property,
                            // so this only reassigns it when at least one column was added.
                            if (addInfoLst.Count > 0)
                            {
                                properties[i].SetValue(item, addInfoLst, null);
                            }

                        }
                        else
                        {
                            try
                            {
                                // A DBNull value leaves the property at its constructed default.
                                if (Convert.IsDBNull(reader[aDbField.FieldName]))
                                {
                                    continue;//if the value read is DBNull then no action is needed
                                }
                            }
                            catch (IndexOutOfRangeException ex)
                            {
                                // Relies on the reader's name indexer throwing
                                // IndexOutOfRangeException for an unknown column; any other
                                // exception type from that lookup propagates to the caller.
                                continue;//this might cause problem because store proc has return less data points as compared to entity
                                         //the warning is best addressed at SP level
                            }

                            // An exact runtime-type match assigns the value directly, for example
                            // an Int32 column into an int property.
                            if (properties[i].PropertyType == reader[aDbField.FieldName].GetType())
                            {
                                properties[i].SetValue(item, reader[aDbField.FieldName], null);
                            }
                            else
                            {
                                try
                                {
                                    // Otherwise Convert.ChangeType is tried: an Int32 value 5 into
                                    // a long property becomes 5L, and a string 42 into an int
                                    // property becomes 42.
                                    properties[i].SetValue(item, Convert.ChangeType(reader[aDbField.FieldName], properties[i].PropertyType), null);
                                }
                                catch ( Exception cast_e)
                                {
                                    // If conversion throws, the raw value is assigned instead.
                                    // This is how an Int32 column fills an int? property:
                                    // ChangeType cannot target Nullable<int>, but reflection
                                    // accepts the boxed Int32. If the raw value fits neither way,
                                    // SetValue's exception propagates.
                                    properties[i].SetValue(item, reader[aDbField.FieldName], null);                                    
                                }
                            }
                            
                        }
                    }
                }
            }
            else
            {
                // Mapping mode: Mapper splits each MappingInfo entry into a property name and a
                // field name, and only mapped properties are touched.
                string[] mapInfo = mapping.MappingInfo;
                for (int i = 0; i < mapInfo.Length; i++)
                {
                    string propName = Mapper.GetPropertyName(mapInfo[i]);
                    string field = Mapper.GetField(mapInfo[i]);
                    // GetProperty returns null for a name T lacks as a public property. That null
                    // is dereferenced at property.PropertyType once a non-null value is read for
                    // the field, so every mapped property must exist on T.
                    System.Reflection.PropertyInfo property = classType.GetProperty(propName);
                    // An entry whose field is ADDITIONALINFO (trimmed, case-insensitive) fills the
                    // collection when mapAddInfo is set. Its own mapped property name is not used,
                    // because the target collection is found by DbFieldAttribute instead.
                    if (field.Trim().ToUpperInvariant().Equals("ADDITIONALINFO") & mapAddInfo)
                    {
                        System.Reflection.PropertyInfo[] properties = classType.GetProperties();
                        // Scans all public properties for those whose DbFieldAttribute is
                        // ADDITIONALINFO; each one found gets the unmapped columns added to its
                        // collection.
                        for (int j = 0; j < properties.Length; j++)
                        {
                            if (Attribute.IsDefined(properties[j], typeof(DbFieldAttribute)))
                            {
                                if (((DbFieldAttribute)Attribute.GetCustomAttribute((properties[j]), typeof(DbFieldAttribute))).FieldName.Trim().ToUpperInvariant().Equals("ADDITIONALINFO"))
                                {
                                    NameValueCollection addInfoLst = properties[j].GetValue(item, null) as NameValueCollection;
                                    int fieldCount = reader.FieldCount;
                                    for (int k = 0; k < fieldCount; k++)
                                    {
                                        bool fieldNotExistInMapping = true;
                                        // Unlike the attribute branch, the column name is not
                                        // trimmed before it becomes the collection key.
                                        string fieldName = reader.GetName(k);
                                        // A column counts as mapped when any entry's field equals
                                        // it ignoring case; for example, with entries for ID, NAME
                                        // and ADDITIONALINFO, a REGION column goes to the
                                        // collection.
                                        for (int l = 0; l < mapInfo.Length; l++)
                                        {
                                            if (Mapper.GetField(mapInfo[l]).ToUpperInvariant().Equals(fieldName.Trim().ToUpperInvariant()))
                                            {
                                                fieldNotExistInMapping = false;
                                                break;
                                            }
                                        }
                                        if (fieldNotExistInMapping)
                                        {
                                            addInfoLst.Add(fieldName, reader[fieldName].ToString().Trim());
                                        }
                                    }

                                    if (addInfoLst.Count > 0)
                                    {
                                        properties[j].SetValue(item, addInfoLst, null);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            // Same DBNull and missing-column rules as the attribute branch: the
                            // property keeps its constructed value.
                            if (Convert.IsDBNull(reader[field]))
                            {
                                continue;//if the value read is DBNull then no action is needed
                            }
                        }
                        catch (IndexOutOfRangeException ex)
                        {
                            continue;//this might cause problem because store proc has return less data points as compared to entity
                                     //the warning is best addressed at SP level
                        }
                        // Same assignment order as the attribute branch: exact type first, then
                        // Convert.ChangeType, then the raw value.
                        if (property.PropertyType == reader[field].GetType())
                        {
                            property.SetValue(item, reader[field], null);
                        }
                        else
                        {
                            try
                            {
                                property.SetValue(item, Convert.ChangeType(reader[field], property.PropertyType), null);
                            }
                            catch (Exception cast_e)
                            { 
                                property.SetValue(item, reader[field], null);
                                
                            }                            

                        }
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// The dictionary overloads funnel into the private RetrieveInDict; these two set
        /// readFirstOnly to false, so two-column results become key/value pairs.
        /// </summary>
        public static IDictionary RetrieveInDict(string query, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            bool readFirstOnly = false;
            return RetrieveInDict(CommandType.Text, query, dataParamList, readFirstOnly, connStr);
        }

        public static IDictionary RetrieveInDictBySP(string spName, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            bool readFirstOnly = false;
            return RetrieveInDict(CommandType.StoredProcedure, spName, dataParamList, readFirstOnly, connStr);
        }

        public static IDictionary RetrieveInDict(string query, DataParameterCollection dataParamList, bool readFirstOnly, DbConnectionString connStr)
        {
            return RetrieveInDict(CommandType.Text, query, dataParamList, readFirstOnly, connStr);
        }

        public static IDictionary RetrieveInDictBySP(string spName, DataParameterCollection dataParamList, bool readFirstOnly, DbConnectionString connStr)
        {
            return RetrieveInDict(CommandType.StoredProcedure, spName, dataParamList, readFirstOnly, connStr);
        }

        /// <summary>
        /// Reads every row into a ListDictionary, which keeps insertion order and looks keys up
        /// linearly. With readFirstOnly, column 0 is both key and value. Otherwise the key is
        /// column 1 when there are at least two columns, else column 0, and the value is always
        /// column 0.
        /// </summary>
        private static IDictionary RetrieveInDict(CommandType cmdType, string cmdText, DataParameterCollection dataParamList, bool readFirstOnly, DbConnectionString connStr)
        {
            IDictionary returnData = new ListDictionary();
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }

            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
            {
                IDataReader objDataReader = null;
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    if (objConn.Transaction == null)
                    {
                        objConn.BeginTransaction();
                    }

                    if (cmdType == CommandType.Text)
                    {
                        cmdText = cmdText.Replace("\r\n", " ");
                        cmdText = cmdText.Replace("\t", "");
                        cmdText = cmdText.Trim();
                    }

                    objDataReader = objConn.ExecuteReader(cmdType, cmdText, dataParamList);
                    // A repeated key makes ListDictionary.Add throw ArgumentException, which
                    // aborts the whole call after the rows already added.
                    while (objDataReader.Read()) 
                    {
                        if (readFirstOnly)
                        {
                            returnData.Add(objDataReader.GetValue(0), objDataReader.GetValue(0));
                        }
                        else
                        {
                            // Example: a row (10, Red) gives key Red and value 10, and a
                            // one-column row (10) gives key 10 and value 10; any columns after the
                            // second are ignored.
                            returnData.Add(objDataReader.FieldCount == 1 ? objDataReader.GetValue(0) : objDataReader.GetValue(1), objDataReader.GetValue(0));
                        }
                    }
                    objDataReader.Close();

                    objConn.CommitTransaction();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (objDataReader != null)
                    {
                        if (!objDataReader.IsClosed)
                        {
                            objDataReader.Close();
                        }
                        objDataReader.Dispose();
                    }
                    if (objConn.DataReader != null)
                    {
                        if (!objConn.DataReader.IsClosed)
                        {
                            objConn.DataReader.Close();
                        }
                        objConn.DataReader.Dispose();
                    }
                    if (objConn.Connection != null &&
                        objConn.Connection.State == ConnectionState.Open)
                    {
                        objConn.CloseConnection();
                    }
                    objConn.Dispose();
                }
            }
            return returnData;
        }

        /// <summary>
        /// The name/value overloads funnel into the private RetrieveInColl, differing only in
        /// CommandType.
        /// </summary>
        public static NameValueCollection RetrieveInColl(string query, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            return RetrieveInColl(CommandType.Text, query, dataParamList, connStr);
        }

        public static NameValueCollection RetrieveInCollBySP(string spName, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            return RetrieveInColl(CommandType.StoredProcedure, spName, dataParamList, connStr);
        }

        /// <summary>
        /// Collects the first row of each result set as column name mapped to a trimmed string
        /// value. Later rows within a set are skipped, and collection stops at the first result set
        /// with no rows or when no sets remain.
        /// </summary>
        private static NameValueCollection RetrieveInColl(CommandType cmdType, string cmdText, DataParameterCollection dataParamList, DbConnectionString connStr)
        {
            NameValueCollection returnData = new NameValueCollection();
            if (connStr == null)
            {
                connStr = new DbConnectionString(true);
            }

            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString.Trim(), connStr.CommandTimeOut))
            {
                IDataReader objDataReader = null;
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    if (objConn.Transaction == null)
                    {
                        objConn.BeginTransaction();
                    }

                    if (cmdType == CommandType.Text)
                    {
                        cmdText = cmdText.Replace("\r\n", " ");
                        cmdText = cmdText.Replace("\t", "");
                        cmdText = cmdText.Trim();
                    }

                    objDataReader = objConn.ExecuteReader(cmdType, cmdText, dataParamList);

                    // The first Read guards the loop, so an empty first result set yields an empty
                    // collection.
                    if (objDataReader.Read())
                    {
                        do
                        {
                            int fieldCount = objDataReader.FieldCount;
                            for (int i = 0; i < fieldCount; i++)
                            {
                                string fieldName = objDataReader.GetName(i).Trim();
                                // NameValueCollection.Add appends instead of replacing, so if two
                                // result sets both return a column A with values 1 and 3, Get(A)
                                // yields 1,3. Within one row, reader[fieldName] returns the first
                                // column with that name, so a repeated column name repeats the
                                // first value.
                                returnData.Add(fieldName, objDataReader[fieldName].ToString().Trim());
                            }
                        } while (objDataReader.NextResult() && objDataReader.Read());
                    }
                    objDataReader.Close();

                    objConn.CommitTransaction();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (objDataReader != null)
                    {
                        if (!objDataReader.IsClosed)
                        {
                            objDataReader.Close();
                        }
                        objDataReader.Dispose();
                    }
                    if (objConn.DataReader != null)
                    {
                        if (!objConn.DataReader.IsClosed)
                        {
                            objConn.DataReader.Close();
                        }
                        objConn.DataReader.Dispose();
                    }
                    if (objConn.Connection != null &&
                        objConn.Connection.State == ConnectionState.Open) 
                    {
                        objConn.CloseConnection();
                    }
                    objConn.Dispose();
                }
            }
            return returnData;
        }

        /// <summary>
        /// Success means returning normally. It opens with the two-argument DataConnector
        /// constructor, with no timeout passed, then closes; any connection failure propagates. No
        /// transaction is started, and connStr is used untrimmed.
        /// </summary>
        public static void TestConnection(DataProvider provider, string connStr)
        {
            using (DataConnector objConn = new DataConnector(provider, connStr))
            {
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Closes only if the open actually succeeded, while Dispose runs either way.
                    if (objConn.Connection != null && 
                        objConn.Connection.State == ConnectionState.Open) 
                    {
                        objConn.CloseConnection();
                    }
                    objConn.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads a text query into a copy of structure's schema and leaves structure itself
        /// unchanged; a null structure throws at Clone. No transaction is opened and queryExp is
        /// not flattened.
        /// </summary>
        public static DataTable ReadData(DataProvider provider, string connStr, string queryExp, DataParameterCollection dataParamList, DataTable structure)
        {
            // DataTable.Clone copies columns and constraints but no rows, so the result starts
            // empty.
            DataTable returnData = structure.Clone();
            using (DataConnector objConn = new DataConnector(provider, connStr))
            {
                IDataReader objDataReader = null;
                try
                {
                    if (objConn.Connection == null) 
                    {
                        objConn.OpenConnection();
                    }                        
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    objDataReader = objConn.ExecuteReader(CommandType.Text, queryExp, dataParamList);

                    // Loaded into an empty table with LoadOption.PreserveChanges, rows arrive with
                    // RowState Unchanged. If structure has a primary key, a later row with the
                    // same key updates the earlier one instead of being added.
                    returnData.Load(objDataReader, LoadOption.PreserveChanges);
                    objDataReader.Close();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (objDataReader != null)
                    {
                        if (!objDataReader.IsClosed)
                        {
                            objDataReader.Close();
                        }
                        objDataReader.Dispose();

                    }
                    if (objConn.DataReader != null)
                    {
                        if (!objConn.DataReader.IsClosed)
                        {
                            objConn.DataReader.Close();
                        }
                        objConn.DataReader.Dispose();
                    }
                    if (objConn.Connection != null &&
                        objConn.Connection.State == ConnectionState.Open) 
                    {
                        objConn.CloseConnection();
                    }
                    objConn.Dispose();
                }
            }
            return returnData;
        }

        /// <summary>
        /// Same open-then-close check, driven by a DbConnectionString. connStr is not defaulted
        /// here, so null throws; its ConnectionString is used untrimmed and CommandTimeOut is not
        /// passed.
        /// </summary>
        public static void TestConnection(DbConnectionString connStr)
        {
            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString))
            {
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (objConn.Connection != null && objConn.Connection.State == ConnectionState.Open)
                    {
                        objConn.CloseConnection();
                    }
                    objConn.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads a text query into a fresh DataTable with no transaction, no flattening and no
        /// fallback for a null connStr; the two-argument constructor means connStr.CommandTimeOut
        /// is not passed.
        /// </summary>
        public static DataTable ReadData(DbConnectionString connStr, string queryExp, DataParameterCollection dataParamList)
        {
            DataTable dt = new DataTable();
            using (DataConnector objConn = new DataConnector(connStr.ProviderType, connStr.ConnectionString))
            {
                IDataReader objDataReader = null;
                try
                {
                    if (objConn.Connection == null)
                    {
                        objConn.OpenConnection();
                    }
                    else if (objConn.Connection.State == ConnectionState.Closed)
                    {
                        objConn.OpenConnection();
                    }

                    objDataReader = objConn.ExecuteReader(CommandType.Text, queryExp, dataParamList);

                    // Columns come from the reader's schema, because dt starts with none.
                    dt.Load(objDataReader);
                    objDataReader.Close();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (objDataReader != null)
                    {
                        if (!objDataReader.IsClosed)
                        {
                            objDataReader.Close();
                        }
                        objDataReader.Dispose();
                    }
                    if (objConn.DataReader != null)
                    {
                        if (!objConn.DataReader.IsClosed)
                        {
                            objConn.DataReader.Close();
                        }
                        objConn.DataReader.Dispose();
                    }
                    if (objConn.Connection != null && objConn.Connection.State == ConnectionState.Open) 
                    {
                        objConn.CloseConnection();
                    }
                    objConn.Dispose();
                }
            }
            return dt;
        }

    }
}
