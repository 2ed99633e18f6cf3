/*
 * Holds fixed SQL Server query texts over dbo.fxtb_Documents and dbo.fxtb_Documents_Folders,
 * exposed as static string properties whose getters build the text anew on each read. Most of
 * these texts resolve the stored location by passing xStorageID and xUploadPath to
 * dbo.fxfn_Store_AddrPath_get and return the result as xUploadPath. Visibility is filtered on
 * literal xVisibilityID values, often widened through dbo.fxtb_Domains_Joints, where a child
 * domain ID selects its parent domain IDs. The caller binds @xParam, plus @xParam1 where it
 * appears; a name used several times takes one bound value in every place.
 */
using System.Text;

namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Document
    {

       public static string Sql_Get_TotalUploadSize_ByUser             
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT uu.xUserTotalSizeBytes,uu.xDomainTotalSizeBytes\r\n");
                           sbQ.Append("                  FROM (\r\n");
                           // The LEFT JOINs keep users that have no documents. When every joined
                           // size is NULL, SUM gives NULL and ISNULL turns it into 0.
                           sbQ.Append("                  SELECT u.xDomainID,u.xUserID,ISNULL(SUM(dc.xSizeBytes),0) AS xUserTotalSizeBytes,dm.xDomainTotalSizeBytes\r\n");
                           sbQ.Append("                  FROM dbo.fxtb_Users u WITH (NOLOCK) \r\n");
                           sbQ.Append("                    LEFT JOIN dbo.fxtb_Documents dc WITH (NOLOCK) ON (u.xUserID = dc.xUserID) \r\n");
                           // The derived table sums sizes per domain before the join, so the
                           // domain total is not multiplied by the user's own document rows.
                           // Grouping by dm.xDomainTotalSizeBytes carries that total through the
                           // outer GROUP BY unchanged.
                           sbQ.Append("                    LEFT JOIN ( SELECT d.xDomainID,ISNULL(SUM(dc.xSizeBytes),0) AS xDomainTotalSizeBytes \r\n");
                           sbQ.Append("                        FROM dbo.fxtb_Domains d WITH (NOLOCK) \r\n");
                           sbQ.Append("                              LEFT JOIN dbo.fxtb_Documents dc WITH (NOLOCK) ON (d.xDomainID = dc.xDomainID) \r\n");
                           sbQ.Append("                        GROUP BY d.xDomainID) dm ON (u.xDomainID = dm.xDomainID)\r\n");
                           sbQ.Append("                  GROUP BY u.xDomainID,u.xUserID,dm.xDomainTotalSizeBytes\r\n");
                           sbQ.Append("                  ) uu \r\n");
                           // A user ID with no row in dbo.fxtb_Users gives an empty result, not a
                           // row of zeros.
                           sbQ.Append("                  WHERE uu.xUserID = @xParam;");
                    
                              return sbQ.ToString();
                         }
        }
       
      
       /// <summary>
       /// Reads one document by xDocumentID. The columns match Sql_Get_Document_ByName, except that
       /// xDocumentID comes first here and near the end there, so code that reads by column
       /// position must tell the two apart.
       /// </summary>
       public static string Sql_Get_Document_ByID             
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocumentID, xDocFolderID, xDocTypeID, xDocName, dbo.fxfn_Store_AddrPath_get(xStorageID,xUploadPath) xUploadPath, xIsMerge, xDesc, \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\txVisibilityID, xDocFileExt, xSizeBytes, xUserID, xDomainID, xStorageID, xIsDomainDoc \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK) WHERE xDocumentID=@xParam;");
                    
                              return sbQ.ToString();
                         }
        }
         
        /// <summary>
        /// Matches on xDocName alone, so when several documents share a name each comes back as its
        /// own row.
        /// </summary>
        public static string Sql_Get_Document_ByName             
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocFolderID, xDocTypeID, xDocName, dbo.fxfn_Store_AddrPath_get(xStorageID,xUploadPath) xUploadPath, xIsMerge, xDesc, \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\txVisibilityID, xDocFileExt, xSizeBytes, xUserID, xDomainID, xStorageID, xDocumentID, xIsDomainDoc  \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK) WHERE xDocName=@xParam;");
                    
                              return sbQ.ToString();
                         }
        }
        

        /// <summary>
        /// Lists one folder's documents by name, adds type and visibility names from lookup
        /// functions, and leaves out rows whose xVisibilityID is 4.
        /// </summary>
        public static string Sql_Get_DocumentList_ByFolder             
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocName, xDocumentID, xDocTypeID, xVisibilityID, xDesc, \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\tdbo.fxfn_Store_AddrPath_get(xStorageID,xUploadPath) xUploadPath, \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\tdbo.fxfn_Doc_TypeName_get(xDocTypeID) AS xDocTypeName, xSizeBytes,\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\tdbo.fxfn_Visibility_TypeName_get(xVisibilityID) AS xVisibilityName, \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\txIsMerge, xIsDomainDoc \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK)\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tWHERE xDocFolderID = @xParam AND xVisibilityID <> 4 ORDER BY xDocName;");
                    
                              return sbQ.ToString();
                         }
        }
        

        public static string Sql_Get_SharedDocumentList       
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocName,xDocumentID,xVisibilityID,xDesc,dbo.fxfn_Store_AddrPath_get(xStorageID,xUploadPath) xUploadPath\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t,xDocTypeID,dbo.fxfn_Doc_TypeName_get(xDocTypeID) AS xDocTypeName,xSizeBytes\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t,dbo.fxfn_Visibility_TypeName_get(xVisibilityID) AS xVisibilityName\r\n");
                           // xIsMergeName is 'No' only when xIsMerge compares equal to 'False';
                           // any other value, NULL included, falls to the ELSE branch and gives
                           // 'Yes'.
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t,CASE WHEN xIsMerge = 'False' THEN 'No' ELSE 'Yes' END AS xIsMergeName, xIsMerge, xUserID \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\tWHERE xUserID <> @xParam AND ISNULL(xSizeBytes,0) > 0 AND xIsDomainDoc = 0 \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\tAND ((xVisibilityID = 2 AND xDomainID IN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) WHERE xJntChildDomainID = dbo.fxfn_DomainID_get(@xParam)))\r\n");
                           // The outer parentheses group the two visibility branches, so the user,
                           // size and xIsDomainDoc tests apply to both.
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 3));");
                    
                              return sbQ.ToString();
                         }
        }
        

        /// <summary>
        /// Same shape as Sql_Get_DocumentList_ByFolder, but limited to xDocTypeID 4 and with no
        /// ORDER BY. It adds xIsMergeLabel and xStorageID and drops xIsDomainDoc.
        /// </summary>
        public static string Sql_Get_ImageList_ByFolder             
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocName, xDocumentID, xDocTypeID, xVisibilityID, xDesc, dbo.fxfn_Store_AddrPath_get(xStorageID,xUploadPath) xUploadPath, \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tdbo.fxfn_Doc_TypeName_get(xDocTypeID) AS xDocTypeName, xSizeBytes,\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tdbo.fxfn_Visibility_TypeName_get(xVisibilityID) AS xVisibilityName, xIsMerge, \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tCASE WHEN xIsMerge = 'False' THEN 'No' ELSE 'Yes' END AS xIsMergeLabel, xStorageID\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK)\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\tWHERE xDocFolderID = @xParam AND xVisibilityID <> 4 AND xDocTypeID = 4;");
                    
                              return sbQ.ToString();
                         }
        }
        

        /// <summary>
        /// Unlike Sql_Get_SharedDocumentList, the xVisibilityID 2 branch here matches the user's
        /// own domain directly rather than parent domains through the joints table. Only xDocTypeID
        /// 4 rows are kept, sorted by name, with no positive-size test.
        /// </summary>
        public static string Sql_Get_SharedImageList         
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocName, xDocumentID, xVisibilityID, xDesc, dbo.fxfn_Store_AddrPath_get(xStorageID,xUploadPath) xUploadPath\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t,xDocTypeID,dbo.fxfn_Doc_TypeName_get(xDocTypeID) AS xDocTypeName, xSizeBytes\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t,dbo.fxfn_Visibility_TypeName_get(xVisibilityID) AS xVisibilityName\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t,CASE WHEN xIsMerge = 'False' THEN 'No' ELSE 'Yes' END AS xIsMergeLabel ,xIsMerge, xStorageID\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK) \r\n");
                           // @xParam serves both as the value compared with xUserID and as the
                           // argument to dbo.fxfn_DomainID_get, so one bound value fills both
                           // roles.
                           sbQ.Append("\t\t\t\t\t\t\t\tWHERE ((xDomainID = dbo.fxfn_DomainID_get(@xParam) AND xUserID <> @xParam AND xVisibilityID = 2) OR (xUserID <> @xParam AND xVisibilityID = 3))  \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\tAND xDocTypeID = 4 AND xIsDomainDoc = 0 ORDER BY xDocName;");
                    
                              return sbQ.ToString();
                         }
        }
        

        public static string Sql_Get_CoverPageList_ByDomain
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT a.xDocName, a.xDocumentID FROM (\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tSELECT xDocName,xDocumentID,xIsDomainDoc \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK) \r\n");
                           // First branch: documents with xIsDomainDoc = 0 and a positive size. It
                           // keeps xVisibilityID 3, or 1 within this domain, or 2 within a parent
                           // domain of it.
                           sbQ.Append("\t\t\t\t\t\t\t\t\tWHERE xDocTypeID = 2 AND xIsDomainDoc = 0 AND ISNULL(xSizeBytes,0) > 0 AND ((xVisibilityID = 3) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 1 AND xDomainID = @xParam) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 2 AND xDomainID \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t IN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) WHERE xJntChildDomainID = @xParam))) \r\n");
                           // UNION drops only exact duplicate rows. Because the second branch
                           // rewrites xDocName, one document reached by both branches can still
                           // appear twice.
                           sbQ.Append("\t\t\t\t\t\t\t\t\tUNION\r\n");
                           // Second branch: documents in folders with xIsDomainFolder = 1,
                           // filtered on the folder's visibility and xUserID rather than the
                           // document's. The folder's xUserID is compared with domain IDs and
                           // passed to dbo.fxfn_Domain_DomainName_get, so a document named X
                           // becomes 'X ( D )', where D is that function's result.
                           sbQ.Append("\t\t\t\t\t\t\t\t\tSELECT d.xDocName + N' ( ' + dbo.fxfn_Domain_DomainName_get(f.xUserID) + N' )' AS xDocName, d.xDocumentID, d.xIsDomainDoc   \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents_Folders f WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tJOIN dbo.fxtb_Documents d WITH (NOLOCK) ON (f.xDocFolderID = d.xDocFolderID)\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tWHERE d.xDocTypeID = 2 AND f.xIsDomainFolder = 1 AND ISNULL(d.xSizeBytes,0) > 0 AND ((f.xVisibilityID = 3) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tOR (f.xVisibilityID = 1 AND f.xUserID = @xParam) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tOR (f.xVisibilityID = 2 AND f.xUserID \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t IN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) WHERE xJntChildDomainID = @xParam)))\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t) a \r\n");
                           // xIsDomainDoc passes through the derived table only so the outer ORDER
                           // BY can sort on it; it is not in the returned columns.
                           sbQ.Append("\t\t\t\t\t\t\t\t\tORDER BY a.xIsDomainDoc,a.xDocName;");
                    
                              return sbQ.ToString();
                         }
        }
        

        public static string Sql_Get_CoverPageList_ByUser      
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT a.xDocName, a.xDocumentID FROM (\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tSELECT xDocName,xDocumentID,xIsDomainDoc \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tWHERE xDocTypeID = 2 AND xIsDomainDoc = 0 AND ISNULL(xSizeBytes,0) > 0 AND ((xVisibilityID = 3) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 1 AND xUserID = @xParam) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 2 AND xDomainID \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tIN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) WHERE xJntChildDomainID = dbo.fxfn_DomainID_get(@xParam)))) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tUNION\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tSELECT d.xDocName + N' ( ' + dbo.fxfn_Domain_DomainName_get(f.xUserID) + N' )' AS xDocName, d.xDocumentID, d.xIsDomainDoc   \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents_Folders f WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tJOIN dbo.fxtb_Documents d WITH (NOLOCK) ON (f.xDocFolderID = d.xDocFolderID)\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tWHERE d.xDocTypeID = 2 AND f.xIsDomainFolder = 1 AND ISNULL(d.xSizeBytes,0) > 0 AND ((f.xVisibilityID = 3) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tOR (f.xVisibilityID = 1 AND f.xUserID = dbo.fxfn_DomainID_get(@xParam)) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tOR (f.xVisibilityID = 2 AND f.xUserID \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tIN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) WHERE xJntChildDomainID = dbo.fxfn_DomainID_get(@xParam))))\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t) a \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tORDER BY a.xIsDomainDoc,a.xDocName;");
                    
                              return sbQ.ToString();
                         }
        }
        

        /// <summary>
        /// Lists every document of one user whose xDocTypeID is not 2. There is no visibility or
        /// size filter and no ordering.
        /// </summary>
        public static string Sql_Get_ServerDocList_ByUser    
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocName, xDocumentID FROM dbo.fxtb_Documents WITH (NOLOCK) WHERE xUserID = @xParam AND xDocTypeID <> 2;");
                    
                              return sbQ.ToString();
                         }
        }
        

        public static string Sql_Get_SDKDoc_ByNameUser       
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT a.* FROM (\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tSELECT * \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tWHERE xDocName = @xParam AND xIsDomainDoc = 0 AND ISNULL(xSizeBytes,0) > 0 AND ((xVisibilityID = 3) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 1 AND xUserID = @xParam1) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 2 AND xDomainID \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tIN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) WHERE xJntChildDomainID = dbo.fxfn_DomainID_get(@xParam1)))) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tUNION\r\n");
                           // d.* and the SELECT * above both expand to the dbo.fxtb_Documents
                           // columns, so the UNION branches line up. Names are left unchanged
                           // here, so a row found by both branches is identical in both and
                           // appears once.
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tSELECT d.*   \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents_Folders f WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tJOIN dbo.fxtb_Documents d WITH (NOLOCK) ON (f.xDocFolderID = d.xDocFolderID)\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tWHERE d.xDocName = @xParam AND f.xIsDomainFolder = 1 AND ISNULL(d.xSizeBytes,0) > 0 AND ((f.xVisibilityID = 3) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tOR (f.xVisibilityID = 1 AND f.xUserID = dbo.fxfn_DomainID_get(@xParam1)) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\tOR (f.xVisibilityID = 2 AND f.xUserID \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tIN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) WHERE xJntChildDomainID = dbo.fxfn_DomainID_get(@xParam1))))\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t) a \r\n");
                           // The outer ORDER BY works because a.* includes xIsDomainDoc and
                           // xDocName.
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\tORDER BY a.xIsDomainDoc,a.xDocName;");
                    
                              return sbQ.ToString();
                         }
        }
    }
}
