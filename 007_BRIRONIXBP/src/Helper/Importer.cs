/*
 * Builds an import table from already-parsed source rows and moves uploaded import files from temp
 * storage into a user's document store. ReadImportData reads a default header line, maps each
 * target column to a source column name or position, and can override those mappings with a custom
 * header before copying every source row. SaveImportToTemp and SaveCSVImportToTemp write the
 * upload to a uniquely named temp file and return its path. SaveImportFile takes that path later
 * and moves the file, plus a same-named .ini file for CSV, into an Import folder.
 */
namespace BRIRONIX.BP.Helper
{
    #region //Igonore Warnings

    #pragma warning disable 1591, 1573, 0219, 1587
    //1591 - Ignore “Missing XML Comment” Warning
    //1587 - Ignore “XML Comment is not placed Warning”

    #endregion

    using System;
    using System.Data;
    using System.IO;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Net.Sockets;

    using BRIRONIX.Entity.Cfg;
    using BRIRONIX.DL.DC;
    using BRIRONIX.Entity.Uti;
    using BRIRONIX.Entity.Doc;
    using BRIRONIX.BL.Doc;
    using BRIRONIX.BL.Cfg;
    using BRIRONIX.Img;
    using BRIRONIX.Log;
    using BRIRONIX.Network.IO;
    using BRIRONIX.EA.LDAP;
    using BRIRONIX.Secure;
    using BRIRONIX.EA.ExtSource;

    internal static class Importer
    {
        /// <summary>
        /// Mappings sit in nvc as lowercased target column to source. For example, default headers
        /// "Name,Email" from a headerless CSV give name=0 and email=1, so each row's dr[0] fills
        /// column Name. Key lookups on the table ignore case, so lowercased keys still match the
        /// original column names.
        /// </summary>
        public static DataTable ReadImportData(ImportInfo importInfo, DataTable dataSource)
        {
            DataTable dt = new DataTable();

            // Any import type other than User is treated as Contact, giving the setting key
            // DefaultHeaderUserImport or DefaultHeaderContactImport.
            string defHeaderKey = string.Format("DefaultHeader{0}Import", importInfo.ImportType == ImportTypes.User ? "User" : "Contact");
            string defFilePath = string.Empty;

            AppServer app = new AppServer();

            if (ConfigurationManager.AppSettings[defHeaderKey] != null)
            {
                defFilePath = ConfigurationManager.AppSettings[defHeaderKey].Trim();
            }

            // A missing or blank setting falls back to the header file for the same import type
            // under Common/ControlFile.
            if (string.IsNullOrWhiteSpace(defFilePath))
            {
                defFilePath = importInfo.ImportType == ImportTypes.User
                    ? app.MapPath("Common/ControlFile/DefaultImportUserHeader.txt", true)
                    : app.MapPath("Common/ControlFile/DefaultImportContactHeader.txt", true);
            }

            string[] defHeaders = ReadHeadersIntoList(defFilePath);

            // customHeaders stays null when the default header is used, and it is only read inside
            // the !UseDefaultHeader branch below.
            string[] customHeaders = importInfo.UseDefaultHeader 
                ? null 
                : ReadHeadersIntoList(importInfo.CustomHeader);

            //Add Import Status column
            dt.Columns.Add("Imported", typeof(bool));

            //Add Error Info
            dt.Columns.Add("ErrorInfo");

            NameValueCollection nvc = new NameValueCollection();

            //Add default headers
            for (int idx = 0; idx < defHeaders.Length; idx++)
            {
                // Without a header row, a CSV column can only be found by position, so the index
                // is stored instead of a name.
                if (importInfo.FileType == (int)ImportFileType.CSV && !importInfo.HasHeader)
                {
                    nvc.Add(defHeaders[idx].Trim().ToLower(), idx.ToString());
                }
                else
                {
                    nvc.Add(defHeaders[idx].Trim().ToLower(), defHeaders[idx].Trim().ToLower());
                }

                // The column keeps the header's original casing, trimmed. A header repeated in the
                // default file, even with different case, makes Columns.Add throw.
                DataColumn dc = new DataColumn()
                {
                    AllowDBNull = true,
                    ColumnName = defHeaders[idx].Trim()
                };

                dt.Columns.Add(dc);
            }

            //Add Prefer communication address
            dt.Columns.Add("PreferAddress");

            //Add route string column
            if (importInfo.ImportType == ImportTypes.User)
            {
                dt.Columns.Add("RouteString");
            }

            //If not use default headers, then use custom
            if (!importInfo.UseDefaultHeader)
            {
                // Every default mapping is blanked first, so any default column the custom header
                // leaves out is written as an empty string for each row.
                foreach (var key in nvc.AllKeys)
                {
                    nvc[key] = string.Empty;
                }

                // Entries are either "target=source" or a bare name meaning the source column has
                // the same name. For example, "email=Mail Address,name" from a CSV with headers
                // maps email to "Mail Address" and name to "name".
                for (int idx = 0; idx < customHeaders.Length; idx++)
                {
                    if (customHeaders[idx].Contains("="))
                    {
                        // With more than one '=', kv[1] holds only the text between the first and
                        // second '='.
                        string[] kv = customHeaders[idx].Trim().Split('=');

                        // In headerless CSV mode the position of the entry in the custom header
                        // line is used, and any source name is ignored. A target key that is not a
                        // default header adds a new mapping, which the row loop skips because no
                        // table column matches it.
                        nvc[kv[0].Trim().ToLower()] = importInfo.FileType == (int)ImportFileType.CSV && !importInfo.HasHeader ? idx.ToString() : kv[1].Trim();
                    }
                    else
                    {
                        nvc[customHeaders[idx].Trim().ToLower()] =
                            importInfo.FileType == (int)ImportFileType.CSV && !importInfo.HasHeader
                                ? idx.ToString()
                                : customHeaders[idx].Trim().ToLower();
                    }
                }
            }

            //Filled data
            foreach (DataRow dr in dataSource.Rows)
            {
                DataRow r = dt.NewRow();

                // Walks the mappings by index: GetKey gives the target column and nvc[idx] gives
                // its source name or position.
                for (int idx = 0; idx < nvc.Count; idx++)
                {
                    if (!dt.Columns.Contains(nvc.GetKey(idx).Trim()))
                    {
                        continue;
                    }

                    // A blank mapping comes from a default column that the custom header left out.
                    if (string.IsNullOrWhiteSpace(nvc[idx].Trim()))
                    {
                        r[nvc.GetKey(idx).Trim()] = string.Empty;
                    }
                    else
                    {
                        try
                        {
                            // CSV files with a header, and FileType 2, look up the source by
                            // column name. Every other case parses the stored value as a column
                            // index.
                            r[nvc.GetKey(idx).Trim()] =
                                (importInfo.FileType == (int)ImportFileType.CSV && importInfo.HasHeader)
                                    || importInfo.FileType == 2
                                        ? dr[nvc[idx].Trim()].ToString()
                                        : dr[int.Parse(nvc[idx].Trim())].ToString();
                        }
                        catch (Exception)
                        {
                            // A missing source column, an out-of-range index or a non-numeric
                            // index only empties this one cell, so the row is still imported.
                            r[nvc.GetKey(idx).Trim()] = string.Empty;
                        }
                    }
                }

                // Imported, ErrorInfo, PreferAddress and RouteString are not filled here and stay
                // DBNull.
                dt.Rows.Add(r);
            }

            return dt;
        }

        /// <summary>
        /// Throws if the file cannot be written. The returned path is the one SaveImportFile later
        /// expects as tempPath.
        /// </summary>
        public static string SaveImportToTemp(ImportInfo importInfo)
        {
            AppServer app = new AppServer();

            // The name combines a timestamp with a unique suffix so each upload gets its own
            // temp file name.
            string tempPath = app.MapTempPath(
                string.Format("{0}_{1}.{2}",
                    DateTime.UtcNow.ToString("yyyyMMddHHmmss"),
                    Guid.NewGuid().ToString("N"),
                    importInfo.FileType == (int)ImportFileType.CSV ? "csv" : "mdb")
            );

            FileManager fileManager = new FileManager();

            if (!fileManager.DropFile(tempPath, importInfo.ImportFileBytes))
            {
                throw new Exception("Error dropping import file!");
            }

            return tempPath;
        }

        /// <summary>
        /// Same as SaveImportToTemp, but always writes a .csv from raw bytes without an ImportInfo.
        /// </summary>
        public static string SaveCSVImportToTemp(byte[] bytes)
        {
            AppServer app = new AppServer();

            string tempPath = app.MapTempPath(
                string.Format("{0}_{1}.csv",
                    DateTime.UtcNow.ToString("yyyyMMddHHmmss"),
                    Guid.NewGuid().ToString("N")));

            FileManager fileManager = new FileManager();

            if (!fileManager.DropFile(tempPath, bytes))
            {
                throw new Exception("Error dropping import file!");
            }

            return tempPath;
        }

        /// <summary>
        /// For User imports the store is looked up by DomainID, and for others by UserID. The casts
        /// throw if importInfo is not the matching subtype.
        /// </summary>
        public static void SaveImportFile(ImportInfo importInfo, string tempPath, DbConnectionString connStr)
        {
            DocStore store = UserHelper.GetUserDocStore(
                importInfo.ImportType == ImportTypes.User
                    ? ((ImportUser)importInfo).DomainID
                    : ((ImportContact)importInfo).UserID,
                 StorageType.DOCUMENTS, connStr);

            // A backslash is added only when FolderPath lacks one. For example, "D:\Docs" with a
            // User import gives "D:\Docs\Import\User".
            string destFolder = string.Format("{0}{1}Import\\{2}",
                store.FolderPath,
                store.FolderPath.Trim().EndsWith("\\") ? string.Empty : "\\",
                importInfo.ImportType.ToString());

            // Moves run under the store's own login, not the process account.
            FileManager fileManager = new FileManager(store.LoginName, store.LoginPwd);

            string destFilePath = string.Format("{0}\\{1}",
                destFolder.Trim(),
                Path.GetFileName(tempPath));

            fileManager.MoveFile(tempPath, destFilePath);

            if (importInfo.FileType == (int)ImportFileType.CSV)
            {
                // Expects a .ini with the same base name beside the temp CSV. For example, "x.csv"
                // pairs with "x.ini" in both folders.
                string destIni = Path.ChangeExtension(destFilePath, ".ini");

                string tempIni = Path.ChangeExtension(tempPath, ".ini");

                fileManager.MoveFile(tempIni, destIni);
            }
        }

        /// <summary>
        /// Only the first line is read. It is split on commas or semicolons with empty entries
        /// dropped, and empty input makes ReadLine return null, so Split throws.
        /// </summary>
        private static string[] ReadHeadersIntoList(byte[] bytesArray)
        {
            string[] res = null;

            using (StreamReader sr = new StreamReader(new MemoryStream(bytesArray)))
            {
                res = sr
                    .ReadLine()
                    .Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            }

            return res;
        }

        /// <summary>
        /// Same parsing as the byte overload, but reads the header line from a file path.
        /// </summary>
        private static string[] ReadHeadersIntoList(string path)
        {
            string[] res = null;

            using (StreamReader sr = new StreamReader(path))
            {
                res = sr
                    .ReadLine()
                    .Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            }

            return res;
        }
    }
}
