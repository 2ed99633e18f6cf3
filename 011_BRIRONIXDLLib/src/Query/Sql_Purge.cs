namespace BRIRONIX.DL.Lib.Query
{
    /// <summary>
    /// Static holder of the purge profile query text.
    /// </summary>
    public static class Sql_Purge
    {
        // --------------------------------------------------------------------------------------
        #region Purge Profiles

        #region 'Get' queries

        /// <summary>
        /// Course Location: PurgeFrm.PAS
        /// <para>Gets the specifc purge profile for the current log user's domain (xParam).
        /// <para>Query Values: 'xParam' = Domain ID </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_PurgeProfile
        {
            get
            {
                // xLastPurgeDate is selected twice, so the result has two columns with that name
                // and readers by name get one of them.
                return @"SELECT xPurgeID
                ,xDomainID
                ,xPurgeType
                ,xPurgeTime
                ,xPurgeDay
                ,xLastPurgeDate
                ,xIsActive 
								,xPurgeDownloadOption
								,xLastPurgeDate
          FROM dbo.fxtb_Purge_Profiles WITH (NOLOCK) 
          WHERE xDomainID = @xParam;";
            }
        }

        #endregion

        #endregion
        // --------------------------------------------------------------------------------------
    }
}
