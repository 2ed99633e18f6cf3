using System;

namespace BRIRONIX.DL.Lib.Query
{
    /// <summary>
    /// Static holder of document template query texts.
    /// </summary>
    public static class Sql_Template
    {
        // --------------------------------------------------------------------------------------
        #region Document Templates

        #region 'Get' queries

        /// <summary>
        /// Course Location: TemplateFrm.PAS
        /// <para>Gets a list of templates taken directly from the domain component. No composite building here.
        /// <para>Query Values: '@xParam' = xDomainID </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TemplateList_ByDomain
        {
            get
            {
                // Rows are filtered to the given domain, so xIsEditable is always 1 in this
                // result.
                return @"SELECT xTemplateID
                ,xTemplateName
                ,CASE WHEN xDomainID = @xParam THEN 1 ELSE 0 END AS 'xIsEditable'
                ,dbo.fxfn_Visibility_TypeName_get(xVisibilityID) AS 'xVisibilityLabel'
                ,dbo.fxfn_Domain_DomainName_get(xDomainID) AS 'xDomainName'
                ,xCrDate  
								,xVisibilityID
          FROM dbo.fxtb_Templates WITH (NOLOCK) 
          WHERE xDomainID = @xParam   
          ORDER BY xTemplateName;";
            }
        }
        /// <summary>
        /// Uses of this SP: SendF
        /// <para>Gets a list of template names ordered by their name. This will only return unique templateIDs.
        /// <para>Query Values: '@xParam' = xDomainID </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_TemplateNameList_ByDomain
        {
            get
            {
                // UNION both merges and removes duplicate rows from the own-domain, parent-domain
                // visibility 2 and other-domain visibility 3 branches. The name has the domain
                // name appended in brackets; when any part is NULL the concatenation is NULL, and
                // the outer filter drops those rows, including the empty rows the RIGHT JOIN
                // leaves.
                return @"SELECT u.xTemplateName,u.xTemplateID FROM (
                    SELECT t.xvisibilityid,t.xTemplateName + ' (' + dbo.fxfn_Domain_DomainName_get(t.xDomainID) + ')' xTemplateName, t.xTemplateID 
                    FROM dbo.fxtb_Templates t WITH (NOLOCK) 
                    WHERE t.xDomainID = @xParam AND t.xVisibilityID IN (1,2,3) 
                    UNION 
                    SELECT t.xvisibilityid,t.xTemplateName + ' (' + dbo.fxfn_Domain_DomainName_get(t.xDomainID) + ')' xTemplateName, t.xTemplateID 
                    FROM dbo.fxtb_Domains_Joints j WITH (NOLOCK) 
                        RIGHT JOIN dbo.fxtb_Templates t WITH (NOLOCK) ON (j.xJntParentDomainID = t.xDomainID AND t.xVisibilityID IN (2))
                    WHERE j.xJntChildDomainID = @xParam AND j.xLevel > 0 
                    UNION
                    SELECT t.xvisibilityID,t.xTemplateName + ' (' + dbo.fxfn_Domain_DomainName_get(t.xDomainID) + ')' xTemplateName, t.xTemplateID  
                    FROM dbo.fxtb_Templates t WITH (NOLOCK) 
                    WHERE t.xDomainID <> @xParam AND t.xVisibilityID IN (3)) u 
                WHERE u.xTemplateName IS NOT NULL 
                ORDER BY u.xTemplateName;";
            }
        }

        /// <summary>
        /// Uses of this SP: TemplateF
        /// <para>Gets a template taken directly from the domain component. No composite building here.
        /// <para>Query Values: '@xParam' = xTemplateID </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_Template_ByID
        {
            get
            {
                return @"SELECT xTemplateName 
            ,xTemplateDesc 
            ,xVisibilityID 
            ,xDomainID 
          FROM dbo.fxtb_Templates WITH (NOLOCK) 
          WHERE xTemplateID = @xParam;";
            }
        }

        /// <summary>
        /// Uses of this SP: TemplateF
        /// <para>Gets all components for a specific template based on it's ID.
        /// <para>Query Values: '@xParam' = xTemplateID </para>
        /// </para>
        /// </summary>
        public static string Sql_Get_ComponentList_ByTempl
        {
            get
            {
                return @"SELECT xTemplateComptID 
            ,xUsageRef 
            ,xData 
          FROM dbo.fxtb_Templates_Raw_Compts WITH (NOLOCK) 
          WHERE xTemplateID = @xParam;";
            }
        }
				/// <summary>
				/// Gets a list of raw components based on the user's domain ID and the given Address Type
				/// </summary>
				public static string Sql_Get_RawComponent_List
				{
					get
					{
						// Both parameters go to a table-valued function: xParam first, then
						// xParam1, and swapping them changes the result.
						return @"SELECT xTemplateID, xAddressTypeID, xComptSeq, xUsageRef, xFileExtension, xData 
																FROM dbo.fxfn_Template_Raw_Compts_get(@xParam, @xParam1)";
					}
				}
				
        #endregion

        #endregion
        // --------------------------------------------------------------------------------------
    }
}
