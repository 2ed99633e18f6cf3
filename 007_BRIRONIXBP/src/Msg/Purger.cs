/*
 * Runs purge operations through the purge business provider for the IP address and connection
 * given at construction. PurgeItems turns the rows of purged items into pipe-joined strings, and
 * the other two methods purge error logs and action trails and return the provider's result as a
 * boolean. Each call creates its own provider with the same fixed first argument. Each call also
 * logs GARTEVIOException at Critical level before rethrowing, and wraps any other exception with
 * ErrorCodeRef.PurgeItems without logging it.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics.CodeAnalysis;

using BRIRONIX.BL;
using BRIRONIX.Log;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.DL.DC;
using BRIRONIX.Entity.Msg;
using BRIRONIX.BL.UT;
using BRIRONIX.BP.Helper;

namespace BRIRONIX.BP.Msg
{
    public class Purger : IF.Msg.IPurger
    {
        /// <summary>
        /// Set only by the constructor and passed unchanged to every provider and to logging.
        /// </summary>
        private DbConnectionString _ConnStr;
        private string _IPAddress = string.Empty;

        /// <summary>
        /// Constructor.
        /// </summary>
        public Purger(string ipAddr, DbConnectionString connStr)
        {
            _IPAddress = ipAddr;
            _ConnStr = connStr;
        }

        public ArrayList PurgeItems(string id, bool debug)
        {
            ArrayList deletedList = new ArrayList();

            try
            {
                BL.IF.Cfg.IPurgeBL purgeBL = ProviderBL.CreatePurgeProvider(2001L, _IPAddress, _ConnStr);
                // id and debug are passed straight to the provider, which both purges and returns
                // the affected rows.
                DataTable purgedTable = purgeBL.ExePurge(id, debug);

                foreach (DataRow row in purgedTable.Rows)
                {
                    // Each row becomes "xFilePath|xLoginName|xLoginPwd" with every field trimmed.
                    // An empty table gives an empty list.
                    string entry = string.Format("{0}|{1}|{2}", row["xFilePath"].ToString().Trim(), row["xLoginName"].ToString().Trim(), row["xLoginPwd"].ToString().Trim());
                    deletedList.Add(entry);
                }
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.Purge, ErrorLevel.Critical);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.PurgeItems, "Error during getting purge items!", ex);
            }

            return deletedList;
        }

        public bool PurgeErrorLogs()
        {
            bool isPurged = false;

            try
            {
                BL.IF.Cfg.IPurgeBL purgeBL = ProviderBL.CreatePurgeProvider(2001L, _IPAddress, _ConnStr);
                isPurged = Convert.ToBoolean(purgeBL.PurgeErrLogs());
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.Purge, ErrorLevel.Critical);
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw new GARTEVIOException(ErrorCodeRef.PurgeItems, "Error during getting purge items!", ex);
            }

            return isPurged;
        }

        public bool PurgeActionTrails()
        {
            bool isPurged = false;

            try
            {
                BL.IF.Cfg.IPurgeBL purgeBL = ProviderBL.CreatePurgeProvider(2001L, _IPAddress, _ConnStr);
                isPurged = Convert.ToBoolean(purgeBL.PurgeActionTrail());
            }
            catch (GARTEVIOException ex)
            {
                LoggerManager.LogError(this._ConnStr, ex, ErrorGroup.Purge, ErrorLevel.Critical);
                throw ex;
            }
            catch (System.Exception ex)
            {
                // Every purge method reuses the same error code and message.
                throw new GARTEVIOException(ErrorCodeRef.PurgeItems, "Error during getting purge items!", ex);
            }

            return isPurged;
        }
    }
}
