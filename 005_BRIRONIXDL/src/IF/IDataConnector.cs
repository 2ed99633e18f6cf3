using System.Data;
using BRIRONIX.DL.DC;

namespace BRIRONIX.DL.IF
{
    /// <summary>
    /// The ADO.NET provider family a DataConnector uses to build its connection.
    /// </summary>
    public enum DataProvider
    {
        SQLSERVER,
        ORACLE,
        OLEDB,
        ODBC
    }

    /// <summary>
    /// Interface that must be implemented by the DataConnector class
    /// </summary>
    public interface IDataConnector
    {
        /// <summary>
        /// Set/Get the config of the .NET Datarovider from
        /// the application configuration file
        /// </summary>
        DataProvider ProviderType {
            get;
            set;
        }

        string ConnectionString {
            get;
            set;
        }

        /// <summary>
        /// Null until OpenConnection has run at least once, which is why DbUtil checks it before
        /// reading State.
        /// </summary>
        IDbConnection Connection
        {
            get;
        }

        IDbTransaction Transaction
        {
            get;
        }
       

        /// <summary>
        /// The reader from the most recent ExecuteReader call. DbUtil closes it on cleanup in
        /// addition to the reader it was returned.
        /// </summary>
        IDataReader DataReader
        {
            get;
        }
        /// <summary>
        /// Write-only timeout for commands, in seconds per the ADO.NET convention.
        /// </summary>
        int CommandTimeout { set; }      
        /// <summary>
        /// Opens the Database Connection
        /// </summary>
        void OpenConnection();

        /// <summary>
        /// Begins Database transaction
        /// </summary>
        void BeginTransaction();

        /// <summary>
        /// Commits the database transaction
        /// </summary>
        void CommitTransaction();

        /// <summary>
        /// Executes a T-SQL Statement that performs select/search
        /// operations
        /// </summary>
        /// <param name="query">A valid SQL</param>
        /// <returns>IDataReader</returns>
        IDataReader ExecuteReader(CommandType cmdType, string cmdText);
        
        /// <summary>
        /// Executes a T-SQL Statement that performs select/search
        /// operations using a predefined method - the execution info
        /// set in DataSetting class
        /// </summary>
        /// <param name="query"></param>
        /// <returns>IDataReader</returns>
        IDataReader ExecuteReader(CommandType cmdType, string cmdText, DataParameterCollection dataParams);
        
        /// <summary>
        /// Execute a T-SQL Select query and returns a dataset
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        DataSet ExecuteDataSet(CommandType cmdType, string cmdText);

        DataSet ExecuteDataSet(CommandType cmdType, string cmdText, DataParameterCollection dataParams);

        object ExecuteScalar(CommandType cmdType, string cmdText);

        object ExecuteScalar(CommandType cmdType, string cmdText, DataParameterCollection dataParams);

        /// <summary>
        /// no return
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        int ExecuteNonQuery(CommandType cmdType, string cmdText);

        int ExecuteNonQuery(CommandType cmdType, string cmdText, DataParameterCollection dataParams);

        /// <summary>
        /// Close reader
        /// </summary>
        void CloseReader();

        
        /// <summary>
        /// Closes the Database connection
        /// </summary>
        void CloseConnection();
        /// <summary>
        /// Disposes object
        /// </summary>
        void Dispose();
    }
}
