namespace BRIRONIX.DL.Lib.Query
{
    /// <summary>
    /// Static holder of printer profile query texts; visibility IDs 1 to 4 are compared as bare
    /// numbers in the joins below, so any change to their meaning must be matched in every query
    /// here.
    /// </summary>
    public static class Sql_Printer
    {
        // --------------------------------------------------------------------------------------
        #region Printer Profiles

        #region 'Get' queries

        /// <summary>
        /// Course Location: PrintProfilesA.dfm.cs
        /// <para>Gets a list of all custom printers with the visibility of each printer.
        /// <para>Query Values: N/A </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_PrinterList
        {
            get
            {
                // The network user password is returned decrypted, and xIsActive is replaced by a
                // YES or NO label in this list.
                return @"SELECT p.xPrinterID,p.xDomainID,p.xPrinterLabel,dbo.fxfn_Domain_DomainName_get(p.xDomainID) AS N'xDomainName' 
	                    ,CASE WHEN p.xIsActive = 1 THEN N'YES' ELSE N'NO' END xIsActive,dbo.fxfn_Visibility_TypeName_get(p.xVisibilityID) AS xVisibilityLabel
							,xVisibilityID,p.xServerName,p.xPrinterName,p.xPageSize,p.xFontName 
	                    ,p.xFontSize,p.xFontWeight,p.xHorizontalMargin,p.xVerticalMargin 
	                    ,p.xPrintDuplex,p.xNetDomainName,p.xNetUserName, p.xCrDate, p.xDesc 
	                    ,dbo.fxfn_Decrypt(p.xNetUserPwd) AS N'xNetUserPwd',p.xAllowBannerPage,p.xBannerPageValue 
                        FROM dbo.fxtb_Printers p WITH (NOLOCK)ORDER BY p.xCrDate;";
            }
        }

        /// <summary>
        /// Course Location: PrintProfilesA.dfm.cs
        /// <para>Gets a specific printer based on it's ID (xPrinterID).
        /// <para>Query Values: 'xParam' = Printer ID </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_Printer_ByID
        {
            get
            {
                // Unlike the list query, xIsActive stays the raw flag here, so edit forms can bind
                // it directly.
                return @"SELECT p.xPrinterID,p.xDomainID,p.xPrinterLabel,dbo.fxfn_Domain_DomainName_get(p.xDomainID) AS N'xDomainName' 
	                    ,p.xIsActive,p.xVisibilityID,p.xServerName,p.xPrinterName,p.xPageSize,p.xFontName 
	                    ,p.xFontSize,p.xFontWeight,p.xHorizontalMargin,p.xVerticalMargin 
	                    ,p.xPrintDuplex,p.xNetDomainName,p.xNetUserName, p.xCrDate, p.xDesc 
	                    ,dbo.fxfn_Decrypt(p.xNetUserPwd) AS N'xNetUserPwd',p.xAllowBannerPage,p.xBannerPageValue 
                        FROM dbo.fxtb_Printers p WITH (NOLOCK)WHERE p.xPrinterID = @xParam;";
            }
        }

        /// <summary>
        /// Course Location: SendF.dfm.cs
        /// <para>Gets a list of printer's names and printer's IDs that the user has visibility over in the case of sending.
        /// <para>Query Values: 'xParam' = User ID </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_PrinterList_ByUser
        {
            get
            {
                // xPrinterID is returned as label, a bar and then the numeric ID, for example
                // Front Desk|12, so callers must split on the last bar. Own-domain printers
                // qualify unless visibility is 4, parent-domain printers only with visibility 2,
                // and visibility 3 rows match any user through the OR in WHERE. GROUP BY removes
                // the duplicates the two joins produce.
                return @"SELECT p.xPrinterLabel xPrinterLabel,p.xPrinterLabel + '|' + CONVERT(nvarchar(100),p.xPrinterID) xPrinterID 
                    FROM dbo.fxtb_Users u WITH (NOLOCK) 
	                    LEFT JOIN dbo.fxtb_Domains_Joints dj WITH (NOLOCK) ON (u.xDomainID = dj.xJntChildDomainID) 
	                    LEFT JOIN dbo.fxtb_Printers p WITH (NOLOCK) ON ((u.xDomainID = p.xDomainID AND p.xVisibilityID <> 4) 
		                    OR (dj.xJntParentDomainID = p.xDomainID AND dj.xJntParentDomainID <> u.xDomainID AND p.xVisibilityID = 2)) 
                    WHERE u.xUserID = @xParam   
		                    OR p.xVisibilityID = 3
                    GROUP BY p.xDomainID,xPrinterLabel,p.xPrinterID 
                    ORDER BY p.xPrinterLabel;";
            }
        }

        /// <summary>
        /// Course Location: SendF.dfm.cs
        /// <para>Gets the ID of a printer with the given name that is visible to the given domain.
        /// <para>Query Values: 'xParam1' = Printer Name, 'xParam' = Domain ID </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_Printer_ByLabelAndDomain
        {
            get
            {
                // Labels are not unique across domains, so TOP 1 with ascending ID picks the
                // lowest matching ID; no row means no visible printer has that label.
                return @"SELECT TOP 1 p.xPrinterID 
										FROM dbo.fxtb_Printers p WITH (NOLOCK) 
										WHERE p.xPrinterLabel = @xParam1 
										AND ((p.xVisibilityID = 3) 
										OR (p.xVisibilityID = 2 AND p.xDomainID IN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WHERE xJntChildDomainID = @xParam)) 
										OR (p.xVisibilityID = 1 AND p.xDomainID = @xParam))
										ORDER BY p.xPrinterID ASC;";
                
            }
        }
        
        #endregion

        #endregion
        // --------------------------------------------------------------------------------------
    }
}
