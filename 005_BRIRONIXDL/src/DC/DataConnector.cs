/*
 * Wraps one database connection that the caller drives step by step: OpenConnection, optionally
 * BeginTransaction, any number of Execute calls, CommitTransaction, then CloseConnection or
 * Dispose. The provider-specific connection, transaction, command and adapter all come from
 * DbProvider, keyed by the DataProvider value. Each Execute call builds a new command in
 * PrepareCommand on the current connection and transaction. The last command stays in _Command so
 * that output parameters can be copied back. The class has no rollback: a transaction that was
 * never committed is only disposed, in Dispose.
 */
using System;
using System.Data;
using BRIRONIX.DL.IF;


namespace BRIRONIX.DL.DC
{
    /// <summary>
    /// One connection, its transaction and its last command and reader, built through DbProvider
    /// for the configured DataProvider.
    /// </summary>
    public class DataConnector : IDataConnector, IDisposable
    {
        private DataProvider _ProviderType;
        private string _ConnectionString = string.Empty;
        /// <summary>
        /// In seconds; it is copied onto each command in PrepareCommand, and the two-argument
        /// constructor also passes 30.
        /// </summary>
        private int _CommandTimeout = 30;
        private IDbConnection _Connection = null;
        private IDbTransaction _Transaction = null;
        /// <summary>
        /// Replaced on every PrepareCommand; PopParameters reads from it, and only the last one is
        /// disposed in Dispose.
        /// </summary>
        private IDbCommand _Command = null;
        /// <summary>
        /// Set only by ExecuteReader, and closed by CloseReader or CloseConnection.
        /// </summary>
        private IDataReader _DataReader = null;

        public DataConnector(DataProvider providerType, string connectionString, int commandTimeout)
        {
            _ProviderType = providerType;
            _ConnectionString = connectionString;
            _CommandTimeout = commandTimeout;
        }

        public DataConnector(DataProvider providerType, string connectionString)
            : this(providerType, connectionString, 30)
        {
        }

        public DataProvider ProviderType { get { return _ProviderType; } set { _ProviderType = value; } }

        public string ConnectionString { get { return _ConnectionString; } set { _ConnectionString = value; } }

        public IDbConnection Connection { get { return _Connection; } }

        public IDbTransaction Transaction { get { return _Transaction; } }

        public IDataReader DataReader { get { return _DataReader; } }

        /// <summary>
        /// Write-only; it affects commands prepared after it is set, not a command already built.
        /// </summary>
        public int CommandTimeout { set { _CommandTimeout = value; } }

        public void OpenConnection()
        {
            // The connection object is created once and reused, so OpenConnection after
            // CloseConnection reopens the same object; after Dispose the field is null and a new
            // one is made.
            if (_Connection == null)
            {
                _Connection = DbProvider.GetConnection(_ProviderType, _ConnectionString);
            }
            // Open runs on every call, even when the connection is already open.
            _Connection.Open();
        }

        public void BeginTransaction()
        {
            // Needs an open connection: _Connection is passed as it is and is null if
            // OpenConnection never ran. A second call replaces the stored transaction without
            // committing the first.
            _Transaction = DbProvider.GetTransaction(_Connection);
        }

        public void CommitTransaction()
        {
            // With no transaction this does nothing. After Commit the field is cleared, so later
            // commands run outside any transaction and Dispose leaves it alone.
            if (_Transaction != null)
            {
                _Transaction.Commit();
                _Transaction = null;
            }
        }

        public IDataReader ExecuteReader(CommandType cmdType, string cmdText)
        {
            return ExecuteReader(cmdType, cmdText, null);
        }

        public IDataReader ExecuteReader(CommandType cmdType, string cmdText, DataParameterCollection dataParams)
        {
            // The reader is kept so that CloseReader and CloseConnection can close it later.
            _DataReader = PrepareCommand(cmdType, cmdText, dataParams).ExecuteReader();
            return _DataReader;
        }

        public DataSet ExecuteDataSet(CommandType cmdType, string cmdText)
        {
            return ExecuteDataSet(cmdType, cmdText, null);
        }

        public DataSet ExecuteDataSet(CommandType cmdType, string cmdText, DataParameterCollection dataParams)
        {
            // Output parameters are not copied back on this path, unlike ExecuteScalar and
            // ExecuteNonQuery.
            IDbDataAdapter adapter = DbProvider.GetDataAdapter(_ProviderType);
            adapter.SelectCommand = PrepareCommand(cmdType, cmdText, dataParams);
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            return ds;
        }

        public object ExecuteScalar(CommandType cmdType, string cmdText)
        {
            return ExecuteScalar(cmdType, cmdText, null);
        }

        public object ExecuteScalar(CommandType cmdType, string cmdText, DataParameterCollection dataParams)
        {
            object ret = PrepareCommand(cmdType, cmdText, dataParams).ExecuteScalar();
            // Callers of DbUtil.ExecuteFunction read the function's return value from dataParams.
            PopParameters(dataParams);
            return ret;
        }

        public int ExecuteNonQuery(CommandType cmdType, string cmdText)
        {
            return ExecuteNonQuery(cmdType, cmdText, null);
        }

        public int ExecuteNonQuery(CommandType cmdType, string cmdText, DataParameterCollection dataParams)
        {
            int ret = PrepareCommand(cmdType, cmdText, dataParams).ExecuteNonQuery();
            // Callers of DbUtil.ExecuteSP read output parameters (result and new IDs) from dataParams.
            PopParameters(dataParams);
            return ret;
        }

        /// <summary>
        /// Copies the output values of the last command back into dataParams.
        /// </summary>
        public void PopParameters(DataParameterCollection dataParams)
        {
            // Both checks make this do nothing before any command has run, or when no parameters
            // were passed, which the overloads without dataParams always do.
            if (_Command != null && dataParams != null)
            {
                DbProvider.PopParameters(_ProviderType, _Command, dataParams);
            }
        }

        public void CloseReader()
        {
            // IsClosed keeps a reader that is already closed from being closed again.
            if (_DataReader != null && !_DataReader.IsClosed)
            {
                _DataReader.Close();
            }
        }

        public void CloseConnection()
        {
            // The reader is closed before its connection.
            CloseReader();
            // The connection object is kept rather than disposed, so OpenConnection can open it
            // again.
            if (_Connection != null && _Connection.State != ConnectionState.Closed)
            {
                _Connection.Close();
            }
        }

        public void Dispose()
        {
            // Closes first, then disposes the transaction, command and connection, setting each to
            // null so that a second Dispose does nothing more.
            CloseConnection();
            // Only a transaction still uncommitted is left here, since CommitTransaction clears
            // the field.
            if (_Transaction != null)
            {
                _Transaction.Dispose();
                _Transaction = null;
            }
            if (_Command != null)
            {
                _Command.Dispose();
                _Command = null;
            }
            if (_Connection != null)
            {
                _Connection.Dispose();
                _Connection = null;
            }
        }

        /// <summary>
        /// A new command on the open connection and transaction, carrying dataParams.
        /// </summary>
        private IDbCommand PrepareCommand(CommandType cmdType, string cmdText, DataParameterCollection dataParams)
        {
            // Every call makes a new command that replaces _Command; the earlier one is not
            // disposed here.
            _Command = DbProvider.GetCommand(_ProviderType);
            _Command.Connection = _Connection;
            // _Transaction is null outside BeginTransaction and CommitTransaction, and the command
            // then runs without a transaction.
            _Command.Transaction = _Transaction;
            _Command.CommandType = cmdType;
            _Command.CommandText = cmdText;
            _Command.CommandTimeout = _CommandTimeout;
            if (dataParams != null)
            {
                // The same collection is later given to PopParameters with this command, and that
                // is how output values reach the caller.
                DbProvider.PushParameters(_ProviderType, _Command, dataParams);
            }
            return _Command;
        }
    }
}
