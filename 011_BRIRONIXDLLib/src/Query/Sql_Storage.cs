/*
 * Supplies fixed SQL Server query texts for storage entries in dbo.fxtb_Storage, each built anew
 * by a static property getter. The list query turns three flags into N'Yes' or N'No' and leaves
 * out login data. The single-entry reads return the raw flags plus the login name and the password
 * column passed through dbo.fxfn_Decrypt.
 */
using System.Text;

namespace BRIRONIX.DL.Lib.Query
{
    public static class Sql_Storage
    {
        public static string Sql_Get_StorageList
        {
            get
            {
                StringBuilder sbQ = new StringBuilder();

                sbQ.Append("SELECT xStorageID\r\n");
                sbQ.Append("                          ,xCrDate \r\n");
                sbQ.Append("                          ,xName \r\n");
                sbQ.Append("                          ,xLabel \r\n");
                sbQ.Append("                          ,xAddrRootPath \r\n");
                sbQ.Append("                          ,xAddrMaskPath \r\n");
                sbQ.Append("                          ,xDesc \r\n");
                // Any value other than 1, NULL included, shows as N'No'. The aliases reuse the
                // column names, so the list returns text where Sql_Get_Storage_ByID returns the
                // stored values.
                sbQ.Append("                          ,CASE WHEN xIsEditable = 1 THEN N'Yes' ELSE N'No' END xIsEditable\r\n");
                sbQ.Append("                          ,CASE WHEN xIsSystem = 1 THEN N'Yes' Else N'No' END xIsSystem \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t\t,CASE WHEN xIsEncrypted = 1 THEN N'Yes' Else N'No' END xIsEncrypted \r\n");
                sbQ.Append("                  FROM dbo.fxtb_Storage WITH (NOLOCK) \r\n");
                sbQ.Append("                  ORDER BY xStorageID;");

                return sbQ.ToString();
            }
        }

        public static string Sql_Get_Storage_ByID
        {
            get
            {
                StringBuilder sbQ = new StringBuilder();

                sbQ.Append("SELECT xStorageID\r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xCrDate \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xName \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xLabel \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xAddrRootPath \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xAddrMaskPath \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xDesc \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xIsEditable \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t\t\t,xIsSystem \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t,xLoginName, xIsEncrypted\r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t,dbo.fxfn_Decrypt(xLoginPwd) AS xLoginPwd \r\n");
                // xMaskPath comes from dbo.fxfn_Storage_Mask_get with -1 as its second argument,
                // separate from the stored xAddrMaskPath column returned above.
                sbQ.Append("\t\t\t\t\t\t\t\t\t\t,dbo.fxfn_Storage_Mask_get(xStorageID,-1) AS xMaskPath \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\tFROM dbo.fxtb_Storage WITH (NOLOCK) \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\tWHERE xStorageID = @xParam;");

                return sbQ.ToString();
            }
        }

        public static string Sql_Get_Storage
        {
            get
            {
                StringBuilder sbQ = new StringBuilder();

                // The columns come from the table function dbo.fxfn_Storage_get rather than the
                // table itself, so @xParam, @xParam1 and @xParam2 must all be bound.
                sbQ.Append("SELECT xStorageID, xFullPath, xMaskPath, xLoginName, xIsEncrypted, dbo.fxfn_Decrypt(xLoginPwd) AS xLoginPwd \r\n");
                sbQ.Append("\t\t\t\t\t\t\t\t\tFROM dbo.fxfn_Storage_get(@xParam, @xParam1, @xParam2);");

                return sbQ.ToString();
            }
        }
    }
}
