/*
 * Loads document and message content as byte arrays. Each method first resolves what it needs
 * through the given connection string, either the document record and its store or the user's page
 * encoding and print settings. It then reads one stored file through a FileManager opened with the
 * store's login, or passes page assembly to RetrieveDeliverPages. No state is kept between calls.
 * Failures from lookups, file reads or page assembly reach the caller as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using log4net;
using BRIRONIX.Entity.Msg;
using BRIRONIX.Entity.Doc;
using BRIRONIX.Entity.Cfg;
using BRIRONIX.Entity.Log;
using BRIRONIX.Entity.Job;
using BRIRONIX.BL.IF.Msg;
using BRIRONIX.BL.IF.Data;
using BRIRONIX.BL;
using BRIRONIX.BP.Object;
using BRIRONIX.DL.DC;
using BRIRONIX.Network.IO;
using BRIRONIX.Log;
using BRIRONIX.BL.UT.Doc;
using BRIRONIX.Network;
using BRIRONIX.Secure;
using System.Net.Mail;
using System.Drawing.Imaging;
using BRIRONIX.BP.Render;

namespace BRIRONIX.BP.Helper
{
    static class MsgBytes
    {
#region "Public Methods"
        /// <summary>
        /// Reads one document's stored file at its upload path. The document row gives the storage
        /// ID and path, the store row gives the login used by FileManager, and Storage builds the
        /// path. The file is read through FilePath, while GetRenderedDoc uses FilePathWithDocStore.
        /// </summary>
        public static byte[] GetDocImage(long documentID, DbConnectionString connStr)
        {
            byte[] fileInBytes = null;

            try
            {
                Document document = ProviderBL.CreateDocRetrProvider(connStr).GetDocByID(documentID);
                DocStore ds = Retrieval.GetDocStore(document.StorageID, connStr);
                Storage storage = new Storage(ds, document.UploadPath, false);

                using (FileManager fileManager = new FileManager(ds.LoginName, ds.LoginPwd))
                {
                    FileMetaInfo fileMetaInfo = new FileMetaInfo();
                    // GetFileInfo reports failure through its return value and the Error text, not
                    // by throwing, so a false result is turned into an exception that carries that
                    // text.
                    if (!fileManager.GetFileInfo(storage.FilePath, out fileMetaInfo))
                        throw new System.Exception(fileManager.Error);

                    fileInBytes = fileMetaInfo.FileBytes;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return fileInBytes;
        }

        /// <summary>
        /// Reads the rendered TIFF stored beside the upload. The upload path keeps its folder and
        /// name and only its extension becomes .tif, so folder/scan.pdf is read as folder/scan.tif.
        /// </summary>
        public static byte[] GetRenderedDoc(long documentID, DbConnectionString connStr)
        {
            byte[] fileInBytes = null;

            try
            {
                Document document = ProviderBL.CreateDocRetrProvider(connStr).GetDocByID(documentID);
                DocStore ds = Retrieval.GetDocStore(document.StorageID, connStr);
                var tifFile = Path.ChangeExtension(document.UploadPath, ".tif");
                Storage storage = new Storage(ds, tifFile, false);

                using (FileManager fileManager = new FileManager(ds.LoginName, ds.LoginPwd))
                {
                    FileMetaInfo fileMetaInfo = new FileMetaInfo();
                    // This path includes the document store, unlike the FilePath read in
                    // GetDocImage.
                    if (!fileManager.GetFileInfo(storage.FilePathWithDocStore, out fileMetaInfo))
                        throw new System.Exception(fileManager.Error);

                    fileInBytes = fileMetaInfo.FileBytes;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return fileInBytes;
        }
        #region MBO
        /// <summary>
        /// Builds one file from several messages. The page encoding is looked up once for the user
        /// and shared by all of them. Each ID in msgList gets its own PrintInfo, looked up with
        /// isMsg set to true and added in list order, before everything is handed to
        /// ReturnPagesInBytes.
        /// </summary>
        public static byte[] GetMultiMsgFileInBytes(long userID, List<long> msgList, DownloadFileType fileType, bool skipBroken, DbConnectionString connStr)
        {
            byte[] fileInBytes = null;
            int skippedPages = 0;
            try
            {
                EncoderValue pageOutput = UserHelper.GetRenderOutputType(userID, connStr);

                List<PrintInfo> printInfo = new List<PrintInfo>();

                foreach (long exportID in msgList)
                {
                    printInfo.Add(UserHelper.GetPrintInfo(userID, exportID, true, connStr));
                }

                fileInBytes = RetrieveDeliverPages.ReturnPagesInBytes(msgList, fileType, skipBroken, pageOutput, printInfo, out skippedPages, connStr);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return fileInBytes;
        }
        #endregion
        /// <summary>
        /// With no user (userID of zero or less), pages use CCITT Group 3 compression and, when
        /// printing, an empty default PrintInfo. With a user, both the encoding and the print
        /// settings come from that user's settings.
        /// </summary>
        public static byte[] GetMsgFileInBytes(long id, long userID, bool isMsg, DownloadFileType fileType, List<int> deselectPages, bool skipBroken, bool isPrint, DbConnectionString connStr)
        {
            byte[] fileInBytes = null;
            int skippedPages = 0;
            try
            {
                EncoderValue pageOutput = EncoderValue.CompressionCCITT3;
                if (userID > 0)
                {
                    pageOutput = UserHelper.GetRenderOutputType(userID, connStr);
                }

                // isPrint chooses between the ReturnPagesInBytes overloads: one applies the print
                // settings and the other leaves them out.
                if (isPrint)
                {
                    PrintInfo printInfo = new PrintInfo();
                    if (userID > 0)
                    {
                        printInfo = UserHelper.GetPrintInfo(userID, id, isMsg, connStr);
                    }

                    fileInBytes = RetrieveDeliverPages.ReturnPagesInBytes(id, isMsg, fileType, deselectPages, skipBroken, pageOutput, printInfo, out skippedPages, connStr);
                }
                else
                {
                    fileInBytes = RetrieveDeliverPages.ReturnPagesInBytes(id, isMsg, fileType, deselectPages, skipBroken, pageOutput, out skippedPages, connStr);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return fileInBytes;
        }

        /// <summary>
        /// Same choice of encoding and print settings as the overload above. The count that
        /// ReturnPagesInBytes writes is passed back through pagesCount, which is set to 0 before
        /// any lookup runs.
        /// </summary>
        public static byte[] GetMsgFileInBytes(long id, long userID, bool isMsg, DownloadFileType fileType, List<int> deselectPages, bool skipBroken, bool isPrint, out int pagesCount, DbConnectionString connStr)
        {
            byte[] fileInBytes = null;
            pagesCount = 0;
            try
            {
                EncoderValue pageOutput = EncoderValue.CompressionCCITT3;
                if (userID > 0)
                {
                    pageOutput = UserHelper.GetRenderOutputType(userID, connStr);
                }

                if (isPrint)
                {
                    PrintInfo printInfo = new PrintInfo();
                    if (userID > 0)
                    {
                        printInfo = UserHelper.GetPrintInfo(userID, id, isMsg, connStr);
                    }
                    fileInBytes = RetrieveDeliverPages.ReturnPagesInBytes(id, isMsg, fileType, deselectPages, skipBroken, pageOutput, printInfo, out pagesCount, connStr);
                }
                else
                {
                    fileInBytes = RetrieveDeliverPages.ReturnPagesInBytes(id, isMsg, fileType, deselectPages, skipBroken, pageOutput, out pagesCount, connStr);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return fileInBytes;
        }

        /// <summary>
        /// Stamps border texts instead of applying print settings. Every call renders through the
        /// border-text overload with a 10-point Arial font and passes back the page count. The
        /// encoding defaults to CCITT Group 3 unless a user ID above zero supplies one.
        /// </summary>
        public static byte[] GetMsgFileInBytes(long id, long userID, bool isMsg, DownloadFileType fileType, List<int> deselectPages, bool skipBroken, NameValueCollection borderTexts, out int pagesCount, DbConnectionString connStr)
        {
            byte[] fileInBytes = null;
            pagesCount = 0;
            try
            {
                EncoderValue pageOutput = EncoderValue.CompressionCCITT3;
                if (userID > 0)
                {
                    pageOutput = UserHelper.GetRenderOutputType(userID, connStr);
                }

                // A new Font object is created on every call and handed straight to the renderer.
                fileInBytes = RetrieveDeliverPages.ReturnPagesInBytes(id, isMsg, fileType, deselectPages, skipBroken, pageOutput, borderTexts, new System.Drawing.Font("Arial", 10), out pagesCount, connStr);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

            return fileInBytes;
        }
#endregion
    }
}
