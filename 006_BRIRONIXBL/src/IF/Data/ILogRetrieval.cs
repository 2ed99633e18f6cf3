/*
 * Reads action and error log entries singly by id, with next and previous lookups for stepping
 * between entries, or as paged, sorted grids whose total row count returns through the out
 * parameter count.
 */
using BRIRONIX.DL.Lib;
using BRIRONIX.Entity;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Log;
using System.Data;
using Dapper;
using System.Globalization;

namespace BRIRONIX.BL.IF.Data
{
    public interface ILogRetrieval
    {
        ActionLog GetActionByID(long logID);
        ActionLog GetNextAction(long logID);
        ActionLog GetPrevAction(long logID);
        /// <summary>
        /// Dates arrive as strings with a CultureInfo passed alongside, and filters cover action
        /// group, title, primary and secondary user, an int error flag and a domain. The error grid
        /// below takes none of these filters.
        /// </summary>
        DataTable GetActionGrid(int pageNum, int pageSize, string orderByField, string orderByType,
            string startDate, string endDate, string actionGrp, string actionTitle,
            string searchPriUser, string searchSecUser, int isError,
            out int count, CultureInfo ci, long domainID);

        ErrorLog GetErrorByID(long logID);
        ErrorLog GetNextError(long logID);
        ErrorLog GetPrevError(long logID);
        DataTable GetErrorGrid(int pageNum, int pageSize, string orderByField, string orderByType, out int count);
    }
}
