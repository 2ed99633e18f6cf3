/*
 * Pairs SQL parameter names with insert, update and existence statements for the system license
 * table. The statements use the placeholder names that the pLic properties return, so a caller
 * names its parameters from those properties. Source ID together with license type is the key that
 * both the update and the existence check filter on.
 */
namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Sys_License
    {

        #region SQL Params
        /// <summary>
        /// Names include the @ prefix, ready to pass as parameter names.
        /// </summary>
        public static string pLicType
        {
            get
            {
                return "@xLicType";
            }
        }
        public static string pLicSourceID
        {
            get
            {
                return "@xLicSourceID";
            }
        }
        public static string pLicCode
        {
            get
            {
                return "@xLicCode";
            }
        }
        public static string pLicStatus
        {
            get
            {
                return "@xLicStatus";
            }
        }
        public static string pLicEvalInfo
        {
            get
            {
                return "@xLicEvalInfo";
            }
        }
        #endregion

        #region Insert queries
        public static string Insert_Sys_license
        {
            get
            {
                // xCrDate comes from the server clock, and all five parameters must be bound.
                return @"INSERT INTO dbo.fxtb_System_Lic (xCrDate,xLicType,xLicSourceID,xLicCode,xLicStatus,xLicEvalInfo) VALUES (GETDATE(),@xLicType,@xLicSourceID,@xLicCode,@xLicStatus,@xLicEvalInfo);";
            }
        }
        #endregion

        #region Update queries
        public static string Update_Sys_license
        {
            get
            {
                // Changes every row that matches source ID and type. Those two values only filter
                // and are never changed.
                return @"UPDATE dbo.fxtb_System_Lic WITH (ROWLOCK) 
									SET xLicStatus = @xLicStatus 
									,xLicEvalInfo = @xLicEvalInfo 
									,xLastUpdateDate = GETDATE() 
									,xLicCode = @xLicCode
									WHERE xLicSourceID = @xLicSourceID AND xLicType = @xLicType;";
            }
        }
        #endregion

        #region Select queries
        public static string Sql_Is_Exist
        {
            get
            {
                // COUNT without GROUP BY always yields one row, so the result is 0 rather than an
                // empty set when nothing matches.
                return @"SELECT CASE WHEN COUNT(xLicSourceID) > 0 THEN 1 ELSE 0 END xIsExist 
												FROM dbo.fxtb_System_Lic WITH (NOLOCK) 
												WHERE xLicSourceID = @xLicSourceID AND xLicType = @xLicType;";
            }
        }
        #endregion
    }
}
