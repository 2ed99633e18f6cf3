namespace BRIRONIX.DL.Lib.Query
{
    /// <summary>
    /// Static holder of tracking code and dictionary query texts.
    /// </summary>
    public static class Sql_Track
    {
        #region Track Dictionaries and Codes Profiles

        #region 'Get' queries

        /// <summary>
        /// Course Location: TrackCodesA.PAS and TrackDataA.PAS
        /// <para>Gets a list of track codes numbered by their seq number and ordered by their id.
        /// <para>Query Values: 'xParam' = xDomainID</para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TrackCfgList_ByDomain
        {
            get
            {
                // The returned xTrackSeq is a renumbering 1, 2, 3 by stored sequence, not the
                // stored value, while rows are ordered by ID; stored sequences 5, 10, 20 come back
                // as 1, 2, 3.
                return @"SELECT ROW_NUMBER() OVER (ORDER BY a.xTrackSeq ASC) AS xTrackSeq, 
										a.xTrackCfgID, a.xCrDate, 
										a.xEditDate, a.xDisplayLabel, a.xDataFormat, a.xValueMinLen, 
										a.xValueMaxLen, a.xMinLenSet, a.xMaxLenSet, 
										a.xIsRequired, a.xIsActive, a.xSetDictID, b.xDictName, a.xDomainID, a.xCustomFormat 
										FROM dbo.fxtb_Msg_Track_Cfg a WITH(NOLOCK)
												LEFT JOIN dbo.fxtb_Msg_Track_Dictionaries b WITH(NOLOCK) ON (a.xSetDictID = b.xDictID)
										WHERE a.xDomainID = @xParam 
										ORDER BY a.xTrackCfgID;";
            }
        }

        /// <summary>
        /// Course Location: TrackCodesA.PAS
        /// <para>Gets a track code by its unique ID.
        /// <para>Query Values: 'xParam' = xTrackCfgID</para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TrackCfg_ByID
        {
            get
            {
                return @"SELECT xTrackCfgID, xDomainID, xCrDate, xCustomFormat, 
                        xEditDate, xDisplayLabel, xDataFormat, xValueMinLen, 
                        xValueMaxLen, xMinLenSet, xMaxLenSet, xIsRequired, 
                        xIsActive, xSetDictID FROM dbo.fxtb_Msg_Track_Cfg WITH(NOLOCK)
                        WHERE xTrackCfgID = @xParam;";
            }
        }

        /// <summary>
        /// Course Location: TrackDataA.PAS
        /// <para>Gets a list of active track codes ordered by their seq number.
        /// <para>Query Values: 'xParam' = xUserID</para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TrackCfgList_ByUser
        {
            get
            {
                // The parameter is a user ID turned into a domain ID by dbo.fxfn_DomainID_get.
                // xSetDictID becomes -1 when the linked dictionary has no values, which includes a
                // NULL link since that count is zero, so the ISNULL fallback to 0 is never
                // reached.
                return @"SELECT xTrackCfgID,xDisplayLabel,
										CASE WHEN 
											(SELECT COUNT (*) from fxtb_Msg_Track_Dict_Values WITH (NOLOCK) WHERE xDictID = xSetDictID) = 0 
										THEN -1 ELSE ISNULL(xSetDictID, '0') END AS xSetDictID, 
									xIsRequired, xCustomFormat, xDataFormat, xValueMinLen, xValueMaxLen, xMinLenSet, xMaxLenSet 
									FROM dbo.fxtb_Msg_Track_Cfg WITH (NOLOCK) 
									WHERE xDomainID = dbo.fxfn_DomainID_get(@xParam) 
									AND xIsActive = 1 
									ORDER BY xTrackSeq;";
            }
        }
        /// <summary>
        /// Gets a list of Track Dictionaries that are active and based on the current user's domain and sub domains.
        /// <para>Default parameters: '@xParam' = Domain ID</para>
        /// </summary>
        public static string Sql_Get_ActiveTrackDictList_ByDomainAndSub
        {
            get
            {
                // First branch: active dictionaries of each domain plus visibility 3 ones from
                // other domains; second: active dictionaries with visibility 2 or 3 from parent
                // domains, skipping self joins. Rows without a dictionary have a NULL name and are
                // filtered out; UNION removes duplicates.
                return @"SELECT a.xDictName,a.xDictID FROM 
                    (
	                    SELECT td.xDictName + N' (' + dbo.fxfn_Domain_DomainName_get(td.xDomainID) + N')' xDictName, td.xDictID, d.xDomainID
	                    FROM dbo.fxtb_Msg_Track_Dictionaries td WITH (NOLOCK) 
		                    RIGHT JOIN dbo.fxtb_Domains d WITH (NOLOCK) ON (((td.xDomainID = d.xDomainID) OR (td.xDomainID <> d.xDomainID AND td.xVisibilityID IN (3))) AND td.xIsActive = 1)
	                    UNION
	                    SELECT td.xDictName + N' (' + dbo.fxfn_Domain_DomainName_get(td.xDomainID) + N')' xDictName, td.xDictID, d.xDomainID 
	                    FROM dbo.fxtb_Domains d WITH (NOLOCK)  
		                    LEFT JOIN dbo.fxtb_Domains_Joints dj WITH (NOLOCK) ON (dj.xJntChildDomainID = d.xDomainID AND dj.xJntParentDomainID <> dj.xJntChildDomainID)	
		                    LEFT JOIN dbo.fxtb_Msg_Track_Dictionaries td WITH (NOLOCK) ON (td.xDomainID = dj.xJntParentDomainID AND td.xIsActive = 1 AND td.xVisibilityID IN (2,3)) 
                    ) a 
                    WHERE a.xDomainID = @xParam AND xDictName IS NOT NULL 
                    ORDER BY a.xDictName;";

            }
        }

        /// <summary>
        /// Course Location: TrackDictA.PAS
        /// <para>Gets a list of track dictionaries ordered by their id.
        /// <para>Query Values: 'xParam' = xDomainID</para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TrackDictList_ByDomain
        {
            get
            {
                // No NOLOCK hint here, unlike the other reads, so this query waits on locks held
                // by writers.
                return @"SELECT xDictID, xDictName, xCrDate, xDomainID, xUserID, dbo.fxfn_Visibility_TypeName_get(xVisibilityID) AS xVisibilityName, xVisibilityID, 
                      xIsActive, dbo.fxfn_Domain_DomainName_get(xDomainID) AS 'xDomainName'
                 FROM fxtb_Msg_Track_Dictionaries WHERE xDomainID = @xParam ORDER BY xDictID;";
            }
        }

        /// <summary>
        /// Course Location: TrackDictA.PAS
        /// <para>Gets a track dictionary by its unique ID.
        /// <para>Query Values: 'xParam' = xTrackDictID</para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TrackDict_ByID
        {
            get
            {
                return @"SELECT a.xDictID, a.xDictName, a.xDomainID, a.xUserID, 
                                a.xVisibilityID, a.xIsActive 
                        FROM dbo.fxtb_Msg_Track_Dictionaries a WITH(NOLOCK)
                        WHERE a.xDictID = @xParam;";
            }
        }

        /// <summary>
        /// Course Location: TrackDictA.PAS
        /// <para>Gets a list of track dictionary values by the track dictionary's unique ID.
        /// <para>Query Values: 'xParam' = xDictID</para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TrackDictValueList_ByTrackDict
        {
            get
            {
                return @"SELECT a.xEntryName, a.xDictValueID, a.xDictID, a.xEntryTypeID,
                                a.xEntryValue, a.xEntryAutoNumber, a.xIncrementBy
                        FROM dbo.fxtb_Msg_Track_Dict_Values a WITH (NOLOCK)
                        WHERE a.xDictID = @xParam ORDER BY a.xDictValueID;";
            }
        }

        /// <summary>
        /// Course Location: TrackDictA.PAS
        /// <para>Gets a track dictionary value by it's unique ID.
        /// <para>Query Values: 'xParam' = xDictValueID</para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TrackDictValue_ByID
        {
            get
            {
                return @"SELECT a.xDictValueID, a.xDictID, a.xEntryName, a.xEntryTypeID,
                                a.xEntryValue, a.xEntryAutoNumber, a.xIncrementBy
                        FROM dbo.fxtb_Msg_Track_Dict_Values a WITH (NOLOCK)
                        WHERE a.xDictValueID = @xParam;";
            }
        }
        #endregion

        #endregion
    }
}
