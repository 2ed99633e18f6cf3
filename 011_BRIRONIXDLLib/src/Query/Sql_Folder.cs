/*
 * Provides fixed SQL Server query texts for personal folders in dbo.fxtb_PersonalFolder and
 * document folders in dbo.fxtb_Documents_Folders, each built fresh by a static property getter.
 * Some results rename columns to xName, xID, xParentID and xIsAdded, others to xFolderName and
 * xFolderID, so the lists share a column shape. Document folders are split on xIsDomainFolder.
 * Rows with 0 are matched on a user's xUserID, while rows with 1 have their xUserID compared with
 * domain IDs, including parents found through dbo.fxtb_Domains_Joints.
 */
using System.Text;

namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Folder
    {
       /// <summary>
       /// Returns every personal folder of the user with its parent ID. Each row adds a level from
       /// dbo.fxfn_Folder_LevelCount and the per-user config value for USER.P.FOLDER.LEVEL.ALLOW.
       /// Sorting by parent ID first puts sibling folders next to each other.
       /// </summary>
       public static string Sql_Get_PFolderList_ByUser             
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           // xIsAdded is the string 'false', not a bit value.
                           sbQ.Append("SELECT xFolderName AS xName,xFolderID AS xID,xParentFolderID AS xParentID, 'false' AS xIsAdded, xFolderName, \r\n");
                           sbQ.Append("                  dbo.fxfn_Folder_LevelCount(xUserID,xFolderID) AS xFolderCurrLevel, \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tdbo.fxfn_CfgValue_get(xUserID, N'USER.P.FOLDER.LEVEL.ALLOW') AS xAllowPFLevel \r\n");
                           sbQ.Append("                FROM dbo.fxtb_PersonalFolder WITH (NOLOCK) \r\n");
                           sbQ.Append("                WHERE xUserID = @xParam\r\n");
                           sbQ.Append("                ORDER BY xParentFolderID,xFolderName ASC;");
                    
                              return sbQ.ToString();
                         }
        }
        
        /// <summary>
        /// Matches on owner and exact folder name, and returns one row for each folder that matches
        /// both.
        /// </summary>
        public static string Sql_Get_PFolder_ByUser          
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xFolderID, xUserID, xFolderName, xFolderCrDate, xParentFolderID, xIsEditable  \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_PersonalFolder WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tWHERE xUserID = @xParam AND xFolderName = @xParam1;");
                    
                              return sbQ.ToString();
                         }
        }
        

        /// <summary>
        /// Every row gets the same constant string '9999' as xParentID, so the list is flat under
        /// that one parent value.
        /// </summary>
        public static string Sql_Get_DocFolderList_ByUser           
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocFolderName AS xName \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xDocFolderID AS xID\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,'9999' AS xParentID\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,'false' AS xIsAdded\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents_Folders WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tWHERE (xUserID = @xParam AND xIsDomainFolder = 0) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tORDER BY xDocFolderName;");
                    
                              return sbQ.ToString();
                         }
        }
        
        public static string Sql_Get_DmnDocFolderList_ByDmn       
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocFolderName AS xFolderName, xDocFolderID AS xFolderID, xVisibilityID, xCrDate    \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents_Folders WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tWHERE xUserID = @xParam AND xIsDomainFolder = 1 \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tORDER BY xDocFolderName DESC ,xDocFolderID ASC;");
                    
                              return sbQ.ToString();
                         }
        }
        

        /// <summary>
        /// Resolves the user's domain with dbo.fxfn_DomainID_get and keeps domain folders with
        /// xVisibilityID 3, or 1 owned by that domain, or 2 owned by a parent domain. Each name
        /// gets the owner's domain name in parentheses, and the second sort key orders folders that
        /// share a name.
        /// </summary>
        public static string Sql_Get_DmnDocFolderList_ByUser         
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocFolderName + N' ( ' + dbo.fxfn_Domain_DomainName_get(xUserID) + N' )' AS xFolderName\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t,xDocFolderID AS xFolderID, xVisibilityID   \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents_Folders WITH (NOLOCK) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\tWHERE xIsDomainFolder = 1 \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\tAND ((xVisibilityID = 3) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 1 AND xUserID = dbo.fxfn_DomainID_get(@xParam)) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\t\t\tOR (xVisibilityID = 2 AND xUserID IN (SELECT xJntParentDomainID FROM dbo.fxtb_Domains_Joints WITH (NOLOCK) WHERE xJntChildDomainID = dbo.fxfn_DomainID_get(@xParam)))) \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\tORDER BY xDocFolderName ASC, dbo.fxfn_Domain_DomainName_get(xuserID) ASC;");
                    
                              return sbQ.ToString();
                         }
        }
        

        /// <summary>
        /// Reads one document folder by ID and names the ID column FolderID, without the x prefix
        /// used elsewhere. Unlike the other texts here, it has no NOLOCK hint.
        /// </summary>
        public static string Sql_Get_DmnDocFolder          
        {
               get {
                           StringBuilder sbQ = new StringBuilder();
                             
                           sbQ.Append("SELECT xDocFolderID AS FolderID, xDocFolderName AS xFolderName, xVisibilityID, xCrDate AS xFolderCrDate,\r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\txUserID, xIsDomainFolder  \r\n");
                           sbQ.Append("\t\t\t\t\t\t\t\t\tFROM dbo.fxtb_Documents_Folders WHERE xDocFolderID = @xParam;");
                    
                              return sbQ.ToString();
                         }
        }
    } 
    
}
