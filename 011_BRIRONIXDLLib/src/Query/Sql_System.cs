namespace BRIRONIX.DL.Lib.Query
{
    /// <summary>
    /// Static holder of system serial, licensing and version query texts.
    /// </summary>
    public static class Sql_System
    {
        #region Sensitive Settings

        #region 'Get' queries

        /// <summary>
        /// Gets a list of system serials.
        /// <para>Query Values: N/A </para> 
        /// </summary>
        public static string Sql_Get_System_Serial
        {
            get
            {
                return @"SELECT xSerialType
                ,xSerialName 
                ,xInstallDate
                ,xSerialCode 
                FROM dbo.fxtb_System_Ser WITH (NOLOCK);";
            }
        }

        /// <summary>
        /// Gets a list of module status.  Mostly used for licensing.
        /// <para>Query Values: N/A </para> 
        /// </summary>
        public static string Sql_Get_ModuleStatus_List
        {
            get
            {
                // Rows of type LIC.PORT are left out of the module status list.
                return @"SELECT xLicType,xLicStatus,xLicCode 
              FROM dbo.fxtb_System_Lic WITH (NOLOCK) 
              WHERE xLicType NOT IN ('LIC.PORT');";
            }
        }

        /// <summary>
        /// Gets the current database version.
        /// <para>Query Values: N/A </para> 
        /// </summary>
        public static string Sql_Get_DbVersion
        {
            get
            {
                // Only the row with this exact version name is read; if none exists the result is
                // empty.
                return @"select xversionno from dbo.fxtb_system_ver where xversionname = N'FXCEV5_db_PATCH';";
            }
        }

        #endregion

        #endregion
    }
}
