/*
 * Moves document files between storage locations, each operation opening a disposable FileManager
 * with credentials taken either from an extended path string parsed by ExtPathParser or from a
 * document store record fetched by storage ID. The helpers that take an extended path parse it
 * first and throw its ErrorInfo when it is invalid. They then throw the FileManager's Error text
 * when an operation returns false. The two MergeCoverPage overloads read a template from the
 * document store, run it through a DataParser as text or as bytes depending on its FileMergerType,
 * and write the result through a second FileManager bound to the output location. The class holds
 * no state beyond a logger and a constant key used by the path encryption pair.
 */
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL.UT.Enums;
using BRIRONIX.BL.UT.Parser;
using BRIRONIX.BP.Msg;
using BRIRONIX.DL.DC;
using BRIRONIX.Network.IO;
using BRIRONIX.Secure;
using System;
using System.IO;
using System.Text;

namespace BRIRONIX.BP
{
    internal class DocHelper
    {
        /// <summary>
        /// Shared by EncryptExtFilePath and DecryptExtFilePath, which both pass it to InfoSecure
        /// alongside the path.
        /// </summary>
        private const string ImageUtilKey = "<IMAGE_UTIL_KEY>";

        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(DocHelper));

        /// <summary>
        /// Upload File 
        /// </summary>
        public static void UploadDoc(string inputExtPath, byte[] fileBytes)
        {
            // Errors thrown inside this block are logged with their own tag, then logged again by
            // the catch as UploadDocErr before being rethrown to the caller.
            try
            {
                //From Extended Path
                var pathParser = new ExtPathParser(inputExtPath);
                // The extended path carries its own login name, domain and password, so the upload
                // authenticates with the account the path names rather than with a document store
                // record.
                if (pathParser.IsValid)
                {
                    using (var fileMger = new FileManager(pathParser.LoginName, pathParser.LoginDomain, pathParser.LoginPwd))
                    {
                        // DropFile reports failure through its false result and the manager's
                        // Error text, which becomes the exception message below.
                        var dropped = fileMger.DropFile(pathParser.FilePath, fileBytes);

                        if (!dropped)
                        {
                            // The placeholders index arguments by position, so {2} prints
                            // fileBytes.Length and {1} prints the error text, even though size
                            // appears first in the message.
                            log.ErrorFormat("[UploadDocDropFileErr] Path:{0} -size:{2}; Err:{1}", inputExtPath, fileMger.Error, fileBytes.Length);
                            throw new Exception(fileMger.Error);
                        }
                    }
                }
                else
                {
                    log.ErrorFormat("[UploadDocParserErr] Path:{0} -size:{2}; Err:{1}", inputExtPath, pathParser.ErrorInfo, fileBytes.Length);
                    throw new Exception(pathParser.ErrorInfo);
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("[UploadDocErr] Path:{0} -size:{2}; Err:{1}", inputExtPath, ex.ToString(), fileBytes.Length);
                throw ex;
            }
        }

        /// <summary>
        /// Uploads bytes into the document store identified by storageID and returns the full path
        /// written, which is Storage.FilePathWithDocStore after any IncludeFolder has been applied.
        /// </summary>
        public static string UploadDoc(int storageID, string fileName, byte[] fileBytes, string inclFolder, DbConnectionString connStr)
        {
            string fileFullPath = string.Empty;
            try
            {
                //Prepare all info necessary
                var docStore = Retrieval.GetDocStore(storageID, connStr);
                // The false flag matches ReadCoverPage, while the Document overload of
                // MergeCoverPage passes true to the same constructor.
                var doc = new BRIRONIX.BL.UT.Doc.Storage(docStore, fileName, false);
                // Blank or whitespace folder names are ignored, so IncludeFolder keeps whatever
                // the constructor set.
                if (!string.IsNullOrWhiteSpace(inclFolder))
                    doc.IncludeFolder = inclFolder;

                // The store account is opened with name and password only, unlike the
                // extended-path helpers, which also pass a domain.
                using (var fileMger = new FileManager(docStore.LoginName, docStore.LoginPwd))
                {
                    var dropped = fileMger.DropFile(doc.FilePathWithDocStore, fileBytes);

                    if (!dropped)
                    {
                        throw new Exception(fileMger.Error);
                    }
                }

                // Assigned only after a successful drop, so a returned path names a file that was
                // written; on failure the method throws instead of returning.
                fileFullPath = doc.FilePathWithDocStore;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return fileFullPath;
        }

        /// <summary>
        /// Deletes a file from a document store; unlike DeleteFile below, failures never reach the
        /// caller and are only recorded through LoggerManager.
        /// </summary>
        public static void RemoveDoc(int storageID, string path, DbConnectionString connStr)
        {
            try
            {
                var docStore = Retrieval.GetDocStore(storageID, connStr);

                using (var fileMger = new FileManager(docStore.LoginName, docStore.LoginPwd))
                {
                    // path is passed as given and is not combined with the store location here.
                    fileMger.DeleteFile(path);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the store lookup, is logged via connStr with
                // group UT and level Regular and then swallowed.
                BRIRONIX.Log.LoggerManager.LogError(connStr, ex, BRIRONIX.Log.ErrorGroup.UT, BRIRONIX.Log.ErrorLevel.Regular);
            }
        }

        /// <summary>
        /// Merge Replacable field into Attached file.
        /// Text: HTML, XML
        /// Binary: DOCX, PDF
        /// </summary>
        public static void MergeCoverPage(DataParser dataParser, BRIRONIX.Entity.Msg.MessageDoc doc, int index, long xsactID, DbConnectionString connStr)
        {
            log.DebugFormat("[MergeCoverPage]TransactID: {0} | {1} | {2}", xsactID, index, doc.InputPath);
            /*********************
             * Prepare File Path
             * **********************/
            var curStore = Retrieval.GetDocStore(doc.StorageID, connStr);
            // doc.InputPath describes the output location: its FilePath is used as the folder that
            // receives the merged file, while the template is read from doc.AttachSourcePath in
            // the store.
            var parser = new ExtPathParser(doc.InputPath);
            if (!parser.IsValid)
            {
                log.ErrorFormat("[MergeCoverPage]Parser invalid : {0}", parser.ErrorInfo);
                throw new Exception(parser.ErrorInfo);
            }

            // Two managers are needed because the template and the output use different
            // credentials: the store account for reading and the extended path's account for
            // writing.
            using (var storageMgr = new FileManager(curStore.LoginName, curStore.LoginPwd))
            using (var fileManager = new FileManager(parser.LoginName, parser.LoginDomain, parser.LoginPwd))
            {
                // When the extended path is flagged encrypted, .enc is appended to the extension;
                // for example, folder \\srv\out, transaction 5012, index 3 and FileExt ".pdf" give
                // \\srv\out\5012_3.pdf.enc.
                var outputPath = GetPath(parser.FilePath, xsactID, index, parser.IsEncrypted ? string.Format("{0}.enc", doc.FileExt) : doc.FileExt);
                // HTML and XML templates are handled as strings and written as UTF-8; DOCX and PDF
                // go through the byte overload of Parse; any other type only writes a debug line,
                // produces no file and raises no error.
                if (dataParser.FileMergerType == FileMergeType.HTML || dataParser.FileMergerType == FileMergeType.XML)
                {
                    string content = string.Empty;
                    //Text
                    if (storageMgr.ReadToEnd(doc.AttachSourcePath, out content))
                    {
                        var outContent = dataParser.Parse(content);
                        int cnt = 0;
                        if (!fileManager.WriteFile(outputPath, outContent, System.Text.Encoding.UTF8, out cnt))
                        {
                            log.ErrorFormat("[MergeCoverPage]Failed to write file : {0}", fileManager.Error);
                            throw new Exception(fileManager.Error);
                        }
                    }
                    else
                    {
                        log.ErrorFormat("[MergeCoverPage]Failed to read cp : {0}", storageMgr.Error);
                        throw new Exception(storageMgr.Error);
                    }
                }
                else if (dataParser.FileMergerType == FileMergeType.DOCX || dataParser.FileMergerType == FileMergeType.PDF)
                {
                    //Binary
                    FileMetaInfo info = new FileMetaInfo();
                    if (storageMgr.GetFileInfo(doc.AttachSourcePath, out info))
                    {
                        // The FileMetaInfo read from the store supplies the raw bytes that the
                        // binary Parse overload merges.
                        var outContent = dataParser.Parse(info.FileBytes);

                        if (!fileManager.DropFile(outputPath, outContent))
                        {
                            log.ErrorFormat("[MergeCoverPage]Parser invalid : {0}", fileManager.Error);
                            throw new Exception(fileManager.Error);
                        }
                    }
                    else
                    {
                        log.ErrorFormat("[MergeCoverPage]Parser invalid : {0}", storageMgr.Error);
                        throw new Exception(storageMgr.Error);
                    }
                }
                else
                {
                    log.Debug("[MergeCoverPage]File extension not supported!");
                }
            }
        }

        /// <summary>
        /// Builds folder, backslash, transactionID_index and ext, adding the backslash only when
        /// the folder lacks a trailing one; C:\out and C:\out\ with 77, 2 and ".xml" both give
        /// C:\out\77_2.xml, and ext is appended as is, so it must carry its own dot.
        /// </summary>
        private static string GetPath(string folderPath, long xsactID, int index, string ext)
        {
            string fileName = string.Format("{0}_{1}", xsactID.ToString(), index.ToString());
            return string.Format("{0}{1}{2}", string.Format("{0}{1}", folderPath, (folderPath.EndsWith("\\") ? string.Empty : "\\")), fileName, ext);
        }


        /// <summary>
        /// Merge Replacable field into Attached file.
        /// Text: HTML, XML
        /// Binary: DOCX, PDF
        /// </summary>
        public static void MergeCoverPage(DataParser dataParser, BRIRONIX.Entity.Doc.Document doc, string uploadPath, DbConnectionString connStr)
        {
            /*********************
             * Prepare File Path
             * **********************/
            var curStore = Retrieval.GetDocStore(doc.StorageID, connStr);
            // Here the template is doc.UploadPath resolved against the store with the flag true,
            // and the output is the full file path from uploadPath itself, not a folder with a
            // generated name as in the other overload.
            var inputPath = new BRIRONIX.BL.UT.Doc.Storage(curStore, doc.UploadPath, true);
            var outputPath = new ExtPathParser(uploadPath);
            if (!outputPath.IsValid)
            {
                throw new Exception(outputPath.ErrorInfo);
            }

            // The output manager is disposed before the store manager, in reverse order of
            // creation.
            using (var storageMgr = new FileManager(curStore.LoginName, curStore.LoginPwd))
            {
                using (var fileManager = new FileManager(outputPath.LoginName, outputPath.LoginDomain, outputPath.LoginPwd))
                {
                    if (dataParser.FileMergerType == FileMergeType.HTML || dataParser.FileMergerType == FileMergeType.XML)
                    {
                        string content = string.Empty;
                        //Text
                        if (storageMgr.ReadToEnd(inputPath.FilePath, out content))
                        {
                            var outContent = dataParser.Parse(content);
                            int cnt = 0;
                            if (!fileManager.WriteFile(outputPath.FilePath, outContent, Encoding.UTF8, out cnt))
                            {
                                log.ErrorFormat("[MergeCoverPage: HTML]Write file error: {0}", fileManager.Error);
                                throw new Exception(fileManager.Error);
                            }
                        }
                        else
                        {
                            log.ErrorFormat("[MergeCoverPage: HTML]Read file error: {0}", storageMgr.Error);
                            throw new Exception(storageMgr.Error);
                        }
                    }
                    else if (dataParser.FileMergerType == FileMergeType.DOCX || dataParser.FileMergerType == FileMergeType.PDF)
                    {
                        //Binary
                        FileMetaInfo info = new FileMetaInfo();
                        if (storageMgr.GetFileInfo(inputPath.FilePath, out info))
                        {
                            var outContent = dataParser.Parse(info.FileBytes);

                            if (!fileManager.DropFile(outputPath.FilePath, outContent))
                            {
                                log.ErrorFormat("[MergeCoverPage:DOCX/PDF]Drop file error : {0}", fileManager.Error);
                                throw new Exception(fileManager.Error);
                            }
                        }
                        else
                        {
                            log.ErrorFormat("[MergeCoverPage:DOCX/PDF]Read file error : {0}", storageMgr.Error);
                            throw new Exception(storageMgr.Error);
                        }
                    }
                    else
                    {
                        log.Debug("[MergeCoverPage]File extension not supported!");
                    }
                }
            }
        }

        /// <summary>
        /// Returns metadata, including FileBytes, for a file addressed by an extended path; an
        /// invalid path or a failed lookup throws rather than returning an empty FileMetaInfo.
        /// </summary>
        public static FileMetaInfo GetFileInfo(string inputExtPath)
        {
            var pathParser = new ExtPathParser(inputExtPath);
            var fileInfo = new FileMetaInfo();

            if (pathParser.IsValid)
            {
                using (var fileMger = new FileManager(pathParser.LoginName, pathParser.LoginDomain, pathParser.LoginPwd))
                {
                    if (!fileMger.GetFileInfo(pathParser.FilePath, out fileInfo))
                    {
                        throw new Exception(fileMger.Error);
                    }
                }
            }
            else
            {
                throw new Exception(pathParser.ErrorInfo);
            }
            return fileInfo;
        }

        /// <summary>
        /// Follows the same flow as GetFileInfo but asks the manager for image metadata; the debug
        /// lines bracket each step so the log shows how far a failing call got.
        /// </summary>
        public static BRIRONIX.Network.IO.ImageMetaInfo GetImageInfo(string inputExtPath)
        {
            log.Debug("[GetImageInfo]Begin");
            var pathParser = new ExtPathParser(inputExtPath);

            log.Debug("[GetImageInfo]Path Parsed");
            var imgInfo = new BRIRONIX.Network.IO.ImageMetaInfo();
            if (pathParser.IsValid)
            {
                using (var fileMger = new FileManager(pathParser.LoginName, pathParser.LoginDomain, pathParser.LoginPwd))
                {
                    if (!fileMger.GetImageInfo(pathParser.FilePath, out imgInfo))
                    {
                        throw new Exception(fileMger.Error);
                    }
                }
            }
            else
            {
                throw new Exception(pathParser.ErrorInfo);
            }
            log.Debug("[GetImageInfo]End");

            return imgInfo;
        }

        /// <summary>
        /// Deletes the file at an extended path and, unlike RemoveDoc, throws when the path is
        /// invalid or DeleteFile returns false.
        /// </summary>
        public static void DeleteFile(string inputExtPath)
        {
            var pathParser = new ExtPathParser(inputExtPath);

            if (pathParser.IsValid)
            {
                using (var fileMger = new FileManager(pathParser.LoginName, pathParser.LoginDomain, pathParser.LoginPwd))
                {
                    if (!fileMger.DeleteFile(pathParser.FilePath))
                    {
                        throw new Exception(fileMger.Error);
                    }
                }
            }
            else
            {
                throw new Exception(pathParser.ErrorInfo);
            }
        }

        #region Read Encoded Cover

        /// <summary>
        /// Read Html/Xml cover page content for mgmt.
        /// </summary>
        public static string ReadCoverPage(long documentID, DbConnectionString connStr)
        {
            // Returns the raw text of a stored cover page by looking up the document, then its
            // store, and reading UploadPath within that store.
            string pageContent = string.Empty;
            // A fresh retrieval provider is created from connStr on each call and serves both
            // lookups.
            IDocRetrieval bl = BRIRONIX.BL.ProviderBL.CreateDocRetrProvider(connStr);
            var doc = bl.GetDocByID(documentID);
            var docstore = bl.GetDocStoreByID(doc.StorageID);

            var store = new BRIRONIX.BL.UT.Doc.Storage(docstore, doc.UploadPath, false);

            // Read with the store account; a false result from ReadToEnd becomes an exception
            // carrying the manager's Error text.
            using (var fileMger = new FileManager(docstore.LoginName, docstore.LoginPwd))
            {
                if (!fileMger.ReadToEnd(store.FilePath, out pageContent))
                {
                    throw new Exception(fileMger.Error);
                }
            }

            return pageContent;
        }

        #endregion

        #region Image Decrypt/Encrypt
        public static string EncryptExtFilePath(string filePath)
        {
            // Passes the path and ImageUtilKey to InfoSecure.GARTEVIOEncrypt; DecryptExtFilePath
            // below uses the same key with GARTEVIODecrypt.
            return InfoSecure.GARTEVIOEncrypt(filePath, ImageUtilKey);
        }

        public static string DecryptExtFilePath(string extPath)
        {
            return InfoSecure.GARTEVIODecrypt(extPath, ImageUtilKey);
        }
        #endregion
    }
}
