/*
 * Reads and writes license records, each made of a type, a source ID, a code, a status and
 * evaluation info, using SQL statements run against the connection string given to the
 * constructor. Create and Update bind the same five parameters but run different statements.
 * IsExist binds only the type and source ID and reads back one flag. Each method logs any failure
 * at its own severity level and then rethrows it.
 */
using System;
using System.Data;
using BRIRONIX.BL.IF.Cfg;
using BRIRONIX.DL.DC;
using BRIRONIX.DL.Lib.Query;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Log;

namespace BRIRONIX.BL.Cfg
{
    public class SysLicenseBL : ISysLicenseBL
    {
        /// <summary>
        /// Used both to run the license statements and to write error log entries, so logging goes
        /// to the same database.
        /// </summary>
        private DbConnectionString _ConnStr;

        public SysLicenseBL(DbConnectionString connStr)
        {
            _ConnStr = connStr;
        }

        public void Create(SysLicense license)
        {
            try
            {
                // Type is capped at 50 characters. Code, status and evaluation info are each
                // capped at 500.
                DataParameterCollection @params = new DataParameterCollection();
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicType, license.Type, DbType.String, 50));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicSourceID, license.SourceID, DbType.Int32));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicCode, license.Code, DbType.String, 500));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicStatus, license.Status, DbType.String, 500));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicEvalInfo, license.EvalInfo, DbType.String, 500));

                // The insert is run through a reader even though it returns no rows, and the
                // reader is closed at once.
                using (DataConnector dc = DbUtil.ExecuteReader(Sql_Sys_License.Insert_Sys_license, @params, _ConnStr))
                {
                    dc.CloseReader();
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AlriZo_BL_Cfg, ErrorLevel.Error);
                throw ex;
            }
        }

        public void Update(SysLicense license)
        {
            try
            {
                // Binds the same values as Create. A failure here is logged as Critical rather
                // than Error.
                DataParameterCollection @params = new DataParameterCollection();
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicType, license.Type, DbType.String, 50));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicSourceID, license.SourceID, DbType.Int32));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicCode, license.Code, DbType.String, 500));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicStatus, license.Status, DbType.String, 500));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicEvalInfo, license.EvalInfo, DbType.String, 500));

                using (DataConnector dc = DbUtil.ExecuteReader(Sql_Sys_License.Update_Sys_license, @params, _ConnStr))
                {
                    dc.CloseReader();
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AlriZo_BL_Cfg, ErrorLevel.Critical);
                throw ex;
            }
        }

        public bool IsExist(int sourceID, string licType)
        {
            // Starts as true, so if the query returns no row the license is reported as existing.
            bool r = true;
            try
            {
                DataParameterCollection @params = new DataParameterCollection();
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicType, licType, DbType.String, 50));
                @params.Add(new InputDataParameter(Sql_Sys_License.pLicSourceID, sourceID, DbType.Int32));

                using (DataConnector dc = DbUtil.ExecuteReader(Sql_Sys_License.Sql_Is_Exist, @params, _ConnStr))
                {
                    if (dc.DataReader.Read())
                    {
                        // The column text is trimmed and parsed as an integer, and any nonzero
                        // value becomes true. For example, " 0 " gives false and "1" gives true.
                        // Text that is not an integer throws, and that exception is logged and
                        // rethrown.
                        r = Convert.ToBoolean(int.Parse(dc.DataReader["xIsExist"].ToString().Trim()));
                    }

                    dc.CloseReader();
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError(_ConnStr, ex, ErrorGroup.AlriZo_BL_Cfg, ErrorLevel.Exception);
                throw ex;
            }

            return r;
        }
    }
}
