using System;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using BRIRONIX.DL;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib;
using BRIRONIX.DL.Lib.SP;

namespace BRIRONIX.Log
{
    /// <summary>
    /// This is the static class to deal with log trail.
    /// </summary>
    public static class LoggerManager
    {            
        #region Logger Manager Methods
        /// <summary>
        /// Function to create Action Trail.
        /// </summary>
        /// <param name="connStr"></param>
        /// <param name="actionID"></param>
        /// <param name="userID"></param>
        /// <param name="secUserID"></param>
        /// <param name="sourceID"></param>
        /// <param name="ipAddr"></param>
        public static void LogActionTrail(DbConnectionString connStr, int actionID, long userID, string secUserID, string sourceID, string ipAddr)
        {
            string actionMessage = string.Empty;
            bool isError = false;

            try
            {
                // Action ID 888888 skips both the refusal check and the audit insert, so no trail
                // row is written and no exception can be raised for it.
                if (actionID == 888888)
                {
                    return;
                }
                log.DebugFormat("[LogActionTrail]Begin : ActionID={0}", actionID);             

                // The refusal check runs before the insert, but the insert still happens when the
                // action is refused; the exception is raised only after the trail row is stored,
                // so refused attempts are still recorded.
                Respond(actionID, connStr, out isError, out actionMessage);
                CreateActionLog(userID, secUserID, sourceID, actionID, ipAddr, connStr);
                log.DebugFormat("[LogActionTrail]Respond: {0}", isError);

                if (isError)
                {
                    // Raised inside the try so the GARTEVIOException handler below logs it once
                    // with its code and description before passing it on to the caller.
                    throw new GARTEVIOException(actionID, actionMessage, true);
                }
            }
            catch (GARTEVIOException _Ex)
            {
                log.Error($"[LogActionTrail]Action Trail Error. {_Ex.ErrorCode}: {_Ex.Description}", _Ex);
                // Rethrowing with "throw _Ex" resets the stack trace to this method; callers see
                // the trace starting here rather than where the exception was first thrown.
                throw _Ex;
            }
            catch (System.Exception Ex)
            {
                log.Error("[LogActionTrail]Error", Ex);
                throw Ex;
            }
            finally
            {
                log.Debug("[LogActionTrail]End");
            }
        }

        /// <summary>
        /// This is the function to log the System Exception.
        /// </summary>
        /// <param name="ex">The Exception instance</param>
        /// <param name="errGroup">The Module that created the System Exception.</param>
        public static void LogError(System.Exception ex, ErrorGroup errGroup, ErrorLevel errLevel)
        {
            try
            {
                // Writes to log4net before the database insert, so the error still reaches the
                // diagnostic log if the stored procedure call fails.
                log.Error("[LogError]", ex);

                CreateErrLog(
                    ex.Message,
                    ex.ToString(),
                    errGroup,                        
                    errLevel,
                    string.IsNullOrWhiteSpace(ex.Source)? string.Empty : ex.Source,
                    string.IsNullOrWhiteSpace(ex.StackTrace)? string.Empty : ex.StackTrace,
                    new DbConnectionString(true)
                );
            }
            catch (System.Exception exc)
            {
                // A failure while storing the error is logged with the database failure itself.
                log.Error("[LogError]Exception thrown. ", exc);
                throw exc;
            }
        }

        /// <summary>
        /// This is the function to log the GARTEVIOException.
        /// </summary>
        /// <param name="ex">The GARTEVIOException instance</param>
        /// <param name="errGroup">The Module that created the System Exception.</param>
        public static void LogError(GARTEVIOException ex, ErrorGroup errGroup, ErrorLevel errLevel)
        {
            try
            {
                // Only the inner exception is passed to log4net, so the GARTEVIOException's own
                // stack trace is not written here; it is stored in the database row below.
                log.Error(string.Format("[LogError] {0}", ex.Description), ex.InnerException);

                // Description is stored as the message for this type, in place of Message as used
                // for System.Exception.
                CreateErrLog(
                    ex.Description,
                    ex.ToString(),
                    errGroup,                        
                    errLevel,
                    string.IsNullOrWhiteSpace(ex.Source) ? string.Empty : ex.Source,
                    string.IsNullOrWhiteSpace(ex.StackTrace) ? string.Empty : ex.StackTrace,
                    new DbConnectionString(true)
                );
            }
            catch (System.Exception exc)
            {
                log.Error("[LogError]Exception thrown. ", exc);
                throw exc;
            }
        }

        /// <summary>
        /// This is the function to log the System Exception using DbConnectionString.
        /// </summary>
        /// <param name="ex">The Exception instance</param>
        /// <param name="errGroup">The Module that created the System Exception.</param>
        public static void LogError(DbConnectionString connStr, System.Exception ex, ErrorGroup errGroup, ErrorLevel errLevel)
        {
            try
            {
                log.Error("[LogError]", ex);

                CreateErrLog(
                    ex.Message,
                    ex.ToString(),
                    errGroup,                        
                    errLevel,
                    string.IsNullOrWhiteSpace(ex.Source) ? string.Empty : ex.Source,
                    string.IsNullOrWhiteSpace(ex.StackTrace) ? string.Empty : ex.StackTrace,
                    connStr
                );
            }
            catch (System.Exception exc)
            {
                log.Error("[LogError]Exception thrown. ", exc);
                throw exc;
            }
        }

        /// <summary>
        /// Logs an exception of the general group at level Error.
        /// </summary>
        public static void LogError(DbConnectionString connStr, System.Exception ex)
        {
            LogError(connStr, ex, ErrorGroup.GENERIC);
        }

        /// <summary>
        /// Logs an exception of the given group at level Error.
        /// </summary>
        public static void LogError(DbConnectionString connStr, System.Exception ex, ErrorGroup errGroup)
        {
            LogError(connStr, ex, errGroup, ErrorLevel.Error);
        }

        /// <summary>
        /// This is the function to log the GARTEVIOException using DbConnectionString.
        /// </summary>
        /// <param name="ex">The GARTEVIOException instance</param>
        /// <param name="errGroup">The Module that created the System Exception.</param>
        public static void LogError(DbConnectionString connStr, GARTEVIOException ex, ErrorGroup errGroup, ErrorLevel errLevel)
        {
            try
            {
                log.Error(string.Format("[LogError] {0}", ex.Description), ex.InnerException);

                CreateErrLog(
                    ex.Description,
                    ex.ToString(),
                    errGroup,                        
                    errLevel,
                    string.IsNullOrWhiteSpace(ex.Source) ? string.Empty : ex.Source,
                    string.IsNullOrWhiteSpace(ex.StackTrace) ? string.Empty : ex.StackTrace,
                    connStr
                );
            }
            catch (System.Exception exc)
            {
                log.Error(string.Format("[LogError]Exception thrown. {0}.", ex.Description), exc);
                throw exc;
            }
        }
        #endregion

        #region Sub Routines

        /// <summary>
        /// This subroutine will call the Insert Stored Procedure to insert the Action log.
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="secUserID"></param>
        /// <param name="sourceID"></param>
        /// <param name="actionID"></param>
        /// <param name="ipAddr"></param>
        /// <param name="connStr"></param>
        private static void CreateActionLog(
            long userID,
            string secUserID,
            string sourceID,
            int actionID,
            string ipAddr,
            DbConnectionString connStr)
        {
            try
            {
                DataParameterCollection _DPC = new DataParameterCollection();
                // The primary user is always bound; the secondary user and the source default to
                // DBNull and are replaced only when a non-blank string is supplied.
                _DPC.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_cr.pPriUserID, userID, DbType.Int64));
                _DPC.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_cr.pSecUserID, DBNull.Value, DbType.Int64));
                if (!string.IsNullOrWhiteSpace(secUserID))
                {
                    // The string is assigned to a parameter declared as Int64, so a non-numeric
                    // secUserID fails during conversion when the procedure executes.
                    _DPC[SP_fxsp_ActionTrailLog_cr.pSecUserID].Value = secUserID;
                }
                _DPC.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_cr.pActionSourceID, DBNull.Value, DbType.Int64));
                if (!string.IsNullOrWhiteSpace(sourceID))
                {
                    _DPC[SP_fxsp_ActionTrailLog_cr.pActionSourceID].Value = sourceID;
                }
                _DPC.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_cr.pActionID, actionID, DbType.Int32));
                // The IP address is declared with a size of 25 characters.
                _DPC.Add(new InputDataParameter(SP_fxsp_ActionTrailLog_cr.pActionIPAddr, ipAddr, DbType.String, 25));                

                DbUtil.ExecuteSP(SP_fxsp_ActionTrailLog_cr.SP_Name, _DPC, connStr);
            }
            catch(System.Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// This subroutine will check whether the action is to be responded to with an error.
        /// </summary>
        /// <param name="actionID"></param>
        /// <param name="connStr"></param>
        /// <param name="isError"></param>
        /// <param name="actionMsg"></param>
        private static void Respond(
            int actionID,
            DbConnectionString connStr,
            out bool isError,
            out string actionMsg)
        {
            try
            {
                DataParameterCollection _DPC = new DataParameterCollection();
                _DPC.Add(new InputDataParameter(SP_fxsp_ActionTrail_Respond.pActionID, actionID, DbType.Int32));
                // Output parameters start as null and are filled by the stored procedure; both
                // must be set by it for the conversions below to work.
                _DPC.Add(new OutputDataParameter(SP_fxsp_ActionTrail_Respond.pIsActionError, null, DbType.Boolean));
                _DPC.Add(new OutputDataParameter(SP_fxsp_ActionTrail_Respond.pReturnActionMsg, null, DbType.String, 255));

                DbUtil.ExecuteSP(SP_fxsp_ActionTrail_Respond.SP_Name, _DPC, connStr);

                // Convert.ToBoolean returns false for a null value but throws on DBNull, so the
                // procedure must always set this flag.
                isError = Convert.ToBoolean(_DPC[SP_fxsp_ActionTrail_Respond.pIsActionError].Value);
                // ToString on a null output value throws NullReferenceException; the procedure
                // must return a message, possibly empty, even when the action is not refused.
                actionMsg = _DPC[SP_fxsp_ActionTrail_Respond.pReturnActionMsg].Value.ToString();
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// This subroutine will call the error log stored procedure to create the Error Log
        /// </summary>
        /// <param name="errMsg">The Error Message</param>
        /// <param name="errDetails">The Exception Details (System.Exception.ToString())</param>
        /// <param name="errGroup">The Module that generate this Error</param>
        /// <param name="errLevel">The Subroutine or sub-module that generate this error.</param>
        private static void CreateErrLog(string errMsg,
            string errDetails, 
            ErrorGroup errGroup, 
            ErrorLevel errLevel,
            string sourceFile,
            string stackTrace,
            DbConnectionString connStr)
        {
            try
            {
                DataParameterCollection _DPC = new DataParameterCollection();

                // Parameter sizes bound each column: message 500, details 1000, group 50, level
                // 25, source file 255, stack trace 4000 characters.
                _DPC.Add(new InputDataParameter(SP_fxsp_ErrLog_cr.pErrMsg, errMsg, DbType.String, 500));
                _DPC.Add(new InputDataParameter(SP_fxsp_ErrLog_cr.pErrDetail, errDetails, DbType.String, 1000));
                // Enums are stored by name via ToString, so renaming a member changes the text
                // written to existing and future rows.
                _DPC.Add(new InputDataParameter(SP_fxsp_ErrLog_cr.pErrGroup, errGroup.ToString(), DbType.String, 50));
                _DPC.Add(new InputDataParameter(SP_fxsp_ErrLog_cr.pErrLevel, errLevel.ToString(), DbType.String, 25));
                _DPC.Add(new InputDataParameter(SP_fxsp_ErrLog_cr.pSourceFile, sourceFile, DbType.String, 255));
                _DPC.Add(new InputDataParameter(SP_fxsp_ErrLog_cr.pStackTrace, stackTrace, DbType.String, 4000));

                DbUtil.ExecuteSP(SP_fxsp_ErrLog_cr.SP_Name, _DPC, connStr);
            }
            catch (System.Exception exc)
            {
                throw exc;
            }
        }
        #endregion

        #region Data
        /// <summary>
        /// The logger is shared by every static method. The static _IsError and _ActionMessage
        /// fields are not used; LogActionTrail keeps its own isError and actionMessage locals.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(LoggerManager));
        private static bool _IsError = false;
        private static string _ActionMessage = string.Empty;
        #endregion
    }
}
