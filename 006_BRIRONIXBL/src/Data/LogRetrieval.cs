/*
 * Reads action-trail and error-log records for the business layer. A record can be fetched by its
 * long ID, fetched as the record a next or previous query picks relative to an ID, or listed as a
 * page of a grid with a total count. Each single-record method builds one Int64 parameter and
 * passes a query text from Sql_Log, together with the stored connection string, to
 * DbUtil.RetrieveObject. The grid methods delegate to Retrieval.GetGridTable under
 * ErrorGroup.Developer. Every caught exception is logged through LoggerManager with the same
 * connection string and then rethrown.
 */
namespace BRIRONIX.BL.Data
{
    using BRIRONIX.BL.IF.Data;
    using BRIRONIX.DL.DC;
    using BRIRONIX.DL.Lib.Query;
    using BRIRONIX.Entity.Log;
    using BRIRONIX.Log;
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Globalization;

    public class LogRetrieval : ILogRetrieval
    {
        /// <summary>
        /// Set once by the constructor and shared by every query and every error-logging call in
        /// this class.
        /// </summary>
        private DbConnectionString _ConnStr;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogRetrieval"/> class.
        /// </summary>
        /// <param name="connStr">The connection string.</param>
        public LogRetrieval(DbConnectionString connStr)
        {
            _ConnStr = connStr;
        }

        public ActionLog GetActionByID(long logID)
        {
            // Stays null unless RetrieveObject assigns a result, so the method returns null only
            // when RetrieveObject itself returns null.
            ActionLog log = null;

            try
            {
                //设置参数
                DataParameterCollection dcParams = new DataParameterCollection();
                // The ID always travels under Sql_Parameter.pParam, so each query text used here
                // must declare that same parameter name.
                dcParams.Add(new InputDataParameter(Sql_Parameter.pParam, logID, DbType.Int64));

                log = DbUtil.RetrieveObject<ActionLog>(Sql_Log.Sql_Get_ActionTrail_ByID, dcParams, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex);
                // Rethrowing after logging means callers still receive the failure; nothing is
                // swallowed here.
                throw ex;
            }

            return log;
        }

        /// <summary>
        /// Which record counts as "next" is decided entirely by the Sql_Get_NextActionTrail text;
        /// this method only supplies logID.
        /// </summary>
        public ActionLog GetNextAction(long logID)
        {
            ActionLog log = null;

            try
            {
                //设置参数
                DataParameterCollection dcParams = new DataParameterCollection();
                dcParams.Add(new InputDataParameter(Sql_Parameter.pParam, logID, DbType.Int64));

                log = DbUtil.RetrieveObject<ActionLog>(Sql_Log.Sql_Get_NextActionTrail, dcParams, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex);
                throw ex;
            }

            return log;
        }

        public ActionLog GetPrevAction(long logID)
        {
            ActionLog log = null;

            try
            {
                //设置参数
                DataParameterCollection dcParams = new DataParameterCollection();
                dcParams.Add(new InputDataParameter(Sql_Parameter.pParam, logID, DbType.Int64));

                log = DbUtil.RetrieveObject<ActionLog>(Sql_Log.Sql_Get_PrevActionTrail, dcParams, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex);
                throw ex;
            }

            return log;
        }

        /// <summary>
        /// The filters travel as strings keyed by names such as xStartDate. GetGridTable must
        /// recognise these keys, and the dates are passed through without any parsing here.
        /// </summary>
        public DataTable GetActionGrid(int pageNum, int pageSize, string orderByField, string orderByType, string startDate, string endDate, string actionGrp, string actionTitle, string searchPriUser, string searchSecUser, int isError, out int count, CultureInfo ci, long domainID)
        {
            DataTable gridTable = new DataTable();
            // An out parameter must be assigned before every exit, so count starts at zero before
            // the call that can throw.
            count = 0;
            try
            {
                NameValueCollection param = new NameValueCollection();
                param.Add("xStartDate", startDate);
                param.Add("xEndDate", endDate);
                param.Add("xActionGrp", actionGrp);
                param.Add("xActionTitle", actionTitle);
                param.Add("xSrchPriUser", searchPriUser);
                param.Add("xSrchSecUser", searchSecUser);
                // The numeric filters are turned into text with ToString, for example isError 1
                // becomes "1" and domainID 42 becomes "42".
                param.Add("xIsError", isError.ToString());
                param.Add("xDomainID", domainID.ToString());

                // GetGridTable fills count with the total row count and returns only the rows of
                // the page requested by pageNum and pageSize.
                gridTable = Retrieval.GetGridTable(GetGridType.Action, ErrorGroup.Developer, pageNum, pageSize, orderByField, orderByType, param, out count, ci, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex);
                throw ex;
            }

            return gridTable;
        }

        public ErrorLog GetErrorByID(long logID)
        {
            ErrorLog log = null;

            try
            {
                //设置参数
                DataParameterCollection dcParams = new DataParameterCollection();
                dcParams.Add(new InputDataParameter(Sql_Parameter.pParam, logID, DbType.Int64));

                log = DbUtil.RetrieveObject<ErrorLog>(Sql_Log.Sql_Get_ErrorLog_ByID, dcParams, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex);
                throw ex;
            }

            return log;
        }

        public ErrorLog GetNextError(long logID)
        {
            ErrorLog log = null;

            try
            {
                //设置参数
                DataParameterCollection dcParams = new DataParameterCollection();
                dcParams.Add(new InputDataParameter(Sql_Parameter.pParam, logID, DbType.Int64));

                log = DbUtil.RetrieveObject<ErrorLog>(Sql_Log.Sql_Get_NextErrorLog, dcParams, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex);
                throw ex;
            }

            return log;
        }

        public ErrorLog GetPrevError(long logID)
        {
            ErrorLog log = null;

            try
            {
                //设置参数
                DataParameterCollection dcParams = new DataParameterCollection();
                dcParams.Add(new InputDataParameter(Sql_Parameter.pParam, logID, DbType.Int64));

                log = DbUtil.RetrieveObject<ErrorLog>(Sql_Log.Sql_Get_PrevErrorLog, dcParams, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex);
                throw ex;
            }

            return log;
        }

        /// <summary>
        /// Unlike the action grid, this grid takes no filters and no culture.
        /// </summary>
        public DataTable GetErrorGrid(int pageNum, int pageSize, string orderByField, string orderByType, out int count)
        {
            DataTable gridTable = new DataTable();
            count = 0;
            try
            {
                // An empty NameValueCollection and a null culture are passed, so only paging and
                // ordering shape the ErrLog result.
                gridTable = Retrieval.GetGridTable(GetGridType.ErrLog, ErrorGroup.Developer, pageNum, pageSize, orderByField, orderByType, new NameValueCollection(), out count, null, _ConnStr);
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex);
                throw ex;
            }

            return gridTable;
        }
    }
}
