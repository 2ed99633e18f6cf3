/*
 * Fetches stored fax images for messages or transactions and returns them as TIFF or PDF bytes.
 * Every path reads the image through FileManager using the storage's credentials. It optionally
 * strips deselected or broken pages with ImgSelection, and counts the frames of the result into
 * pagesCount. The multi-message overload fetches each message as TIFF with its own PrintInfo
 * annotations, joins the frames and converts once at the end. The single-item overloads either go
 * straight to PDF or TIFF, or annotate border texts first. The encoder argument is cast to
 * EncoderValue wherever pages are removed or joined.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing.Imaging;
using BRIRONIX.BL.UT.Doc;
using BRIRONIX.BL.UT.Merge;
using BRIRONIX.Img.Util;
using BRIRONIX.Network.IO;
using BRIRONIX.Img.Img2PDF;
using BRIRONIX.BL.UT.Enums;
using BRIRONIX.BP.Object;
using System.Collections.Specialized;
using System.Drawing;
using BRIRONIX.DL.DC;

namespace BRIRONIX.BP.Render
{
    internal class RetrieveDeliverPages
    {
        /// <summary>
        /// printInfoList is read by position, so it needs at least as many entries as msgList;
        /// extra entries are ignored.
        /// </summary>
        public static byte[] ReturnPagesInBytes(List<long> msgList, DownloadFileType fileType, bool skipBroken, object encoder, List<PrintInfo> printInfoList, out int pagesCount, DbConnectionString connStr)
        {
            byte[] bytesInDoc = null;
            pagesCount = 0;
            List<Stream> input = new List<Stream>();

            int i = 0;
            foreach (long msgID in msgList)
            {
                // Each message is fetched as TIFF with no pages deselected, so frames can be
                // joined before any PDF conversion. Each message's count is added to pagesCount,
                // so it ends up holding the total of the joined document.
                int msgPages;
                byte[] result = RetrieveDeliverPages.ReturnPagesInBytes(msgID, true, DownloadFileType.TIF,
                    new List<int>(), skipBroken, encoder, printInfoList[i], out msgPages, connStr);
                pagesCount += msgPages;

                // A null result means no image was read. With skipBroken the message is left out
                // of the join; otherwise the whole call fails.
                if ((result == null) && (!skipBroken))
                {
                    throw new Exception("Image is broken!");
                }

                if (result != null)
                {
                    input.Add(new MemoryStream(result));
                }

                i++;
            }

            // The joined stream is treated as a MemoryStream when TIFF bytes are wanted;
            // ConvertIntoPdf also disposes it before the using block does.
            using (Stream joinedStream = (new ImgSelection()).JoinTiffFrames(input, (EncoderValue)encoder))
            {
                bytesInDoc = fileType == DownloadFileType.PDF ? ConvertIntoPdf(joinedStream) : (joinedStream as MemoryStream).ToArray();
            }

            // Input streams are released only after joining, since JoinTiffFrames reads them all.
            foreach (Stream stream in input)
            {
                stream.Close();
                stream.Dispose();
            }

            return bytesInDoc;
        }

        /// <summary>
        /// No annotation happens on this path; PDF requests also pass the TIF error check in
        /// ReturnPagesInPdf.
        /// </summary>
        public static byte[] ReturnPagesInBytes(long id, bool isMsg, DownloadFileType fileType, List<int> deselectPages, bool skipBroken, object encoder, out int pagesCount, DbConnectionString connStr)
        {
            byte[] bytesInDoc = null;
            pagesCount = 0;

            if (fileType == DownloadFileType.PDF)
            {
                bytesInDoc = ReturnPagesInPdf(id, isMsg, deselectPages, skipBroken, encoder, out pagesCount, connStr);
            }
            else
            {
                bytesInDoc = ReturnPagesInTiff(id, isMsg, deselectPages, skipBroken, encoder, out pagesCount, connStr);
            }

            return bytesInDoc;
        }

        public static byte[] ReturnPagesInBytes(long id, bool isMsg, DownloadFileType fileType, List<int> deselectPages, bool skipBroken, object encoder, PrintInfo printInfo, out int pagesCount, DbConnectionString connStr)
        {
            // The out parameter must be assigned before forwarding; the callee sets the real
            // count.
            pagesCount = 0;

            return ReturnPagesInBytes(id, isMsg, fileType, deselectPages, skipBroken, encoder, RetrieveDeliverPages.GetBorderTexts(printInfo), printInfo.PrintFont, out pagesCount, connStr);
        }

        public static byte[] ReturnPagesInBytes(long id, bool isMsg, DownloadFileType fileType, List<int> deselectPages, bool skipBroken, object encoder, NameValueCollection borderTexts, Font printFont, out int pagesCount, DbConnectionString connStr)
        {
            pagesCount = 0;

            // The image is always taken as TIFF first, since both annotation and ConvertIntoPdf
            // take the TIFF stream; this path does not consult Retrieval.IsTifError.
            byte[] bytesInImg = ReturnPagesInTiff(id, isMsg, deselectPages, skipBroken, encoder, out pagesCount, connStr);

            byte[] bytesInDoc = null;
            if (bytesInImg != null)
            {
                Stream stream = new MemoryStream(bytesInImg);
                // With no border texts the TIFF is used unchanged; otherwise AnnonatePrint returns
                // a new stream that takes its place.
                if (borderTexts.Count > 0)
                {
                    stream = AnnotatePrintOut.AnnonatePrint(stream, borderTexts, printFont);
                }

                // pagesCount comes from the TIFF step and is not recounted after annotation or
                // conversion.
                bytesInDoc = fileType == DownloadFileType.PDF ? ConvertIntoPdf(stream) : (stream as MemoryStream).ToArray();
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }

            return bytesInDoc;
        }

        /// <summary>
        /// Blank or whitespace-only texts are skipped. NameValueCollection.Add appends to an
        /// existing key, so two texts "A" and "B" both at Top-Right form one entry whose value
        /// reads "A,B".
        /// </summary>
        private static NameValueCollection GetBorderTexts(PrintInfo printInfo)
        {
            NameValueCollection borderTexts = new NameValueCollection();
            if (!string.IsNullOrWhiteSpace(printInfo.BorderText1))
            {
                borderTexts.Add(printInfo.LocationBorder1, printInfo.BorderText1);
            }

            if (!string.IsNullOrWhiteSpace(printInfo.BorderText2))
            {
                borderTexts.Add(printInfo.LocationBorder2, printInfo.BorderText2);
            }

            if (!string.IsNullOrWhiteSpace(printInfo.BorderText3))
            {
                borderTexts.Add(printInfo.LocationBorder3, printInfo.BorderText3);
            }

            if (!string.IsNullOrWhiteSpace(printInfo.BorderText4))
            {
                borderTexts.Add(printInfo.LocationBorder4, printInfo.BorderText4);
            }

            return borderTexts;
        }

        /// <summary>
        /// Returns null with pagesCount 0 when FileManager reports no image info. Throws when the
        /// storage record, its doc store or the image metadata is missing.
        /// </summary>
        private static byte[] ReturnPagesInTiff(long id, bool isMsg, List<int> deselectPages, bool skipBroken, object encoder, out int pagesCount, DbConnectionString connStr)
        {
            byte[] bytes = null;
            pagesCount = 0;
            Stream stream = null;

            try
            {
                Storage msgStore = Retrieval.GetMsgStorage(id, isMsg, connStr);
                if (msgStore == null)
                {
                    throw new Exception(string.Format("Storage not found for {0} ID [{1}]", isMsg ? "Message" : "Transaction", id.ToString()));
                }

                if (msgStore.DocStorage == null)
                {
                    throw new Exception(string.Format("Doc store not found for {0} ID [{1}]", isMsg ? "Message" : "Transaction", id.ToString()));
                }

                using (FileManager fileManager = new FileManager(msgStore.DocStorage.LoginName, msgStore.DocStorage.LoginPwd))
                {
                    ImageMetaInfo imgMeta = null;
                    if (fileManager.GetImageInfo(msgStore.FilePath, out imgMeta))
                    {
                        if (imgMeta == null)
                        {
                            throw new Exception(string.Format("Image not found! [{0}]!", id.ToString()));
                        }

                        stream = new MemoryStream(((FileMetaInfo)imgMeta).FileBytes);

                        // Page removal runs when broken pages may be skipped or pages are
                        // deselected; the inner using disposes the original stream once RemovePage
                        // has produced its replacement.
                        if (skipBroken || deselectPages.Count > 0)
                        {
                            using (Stream temp = stream)
                            {
                                using (ImgSelection img = new ImgSelection(temp))
                                {
                                    stream = img.RemovePage(deselectPages, (EncoderValue)encoder);
                                }
                            }
                        }

                        if (stream == null)
                        {
                            throw new Exception(string.Format("No stream! [{0}]!", id.ToString()));
                        }

                        bytes = (stream as MemoryStream).ToArray();
                        // The count is read from the final bytes, so removed pages are not
                        // counted.
                        pagesCount = ImgConvert.GetFrameCount(bytes);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }

            return bytes;
        }

        private static byte[] ReturnPagesInPdf(long id, bool isMsg, List<int> deselectPages, bool skipBroken, object encoder, out int pagesCount, DbConnectionString connStr)
        {
            byte[] bytes = null;
            pagesCount = 0;
            Stream stream = null;

            try
            {
                // A recorded TIF error stops the PDF path before any storage lookup.
                if (Retrieval.IsTifError(id, isMsg, connStr))
                {
                    throw new Exception("Tif error! Cannot proceed to PDF conversion.");
                }

                Storage msgStore = Retrieval.GetMsgStorage(id, isMsg,connStr);
                if (msgStore == null)
                {
                    throw new Exception(string.Format("Storage not found for {0} ID [{1}]", isMsg ? "Message" : "Transaction", id.ToString()));
                }

                if (msgStore.DocStorage == null)
                {
                    throw new Exception(string.Format("Doc store not found for {0} ID [{1}]", isMsg ? "Message" : "Transaction", id.ToString()));
                }

                using (FileManager fileManager = new FileManager(msgStore.DocStorage.LoginName, msgStore.DocStorage.LoginPwd))
                {
                    ImageMetaInfo imgMeta = null;
                    if (fileManager.GetImageInfo(msgStore.FilePath,out imgMeta))
                    {
                        if (imgMeta == null)
                        {
                            throw new Exception(string.Format("Image not found! [{0}]!", id.ToString()));
                        }

                        // The stored metadata count is replaced below by the count read after
                        // page removal.
                        pagesCount = imgMeta.PageCount;
                        stream = new MemoryStream(((FileMetaInfo)imgMeta).FileBytes);

                        if (skipBroken || deselectPages.Count > 0)
                        {
                            using (Stream temp = stream)
                            {
                                using (ImgSelection img = new ImgSelection(temp))
                                {
                                    stream = img.RemovePage(deselectPages, (EncoderValue)encoder);
                                }
                            }
                        }

                        if (stream == null)
                        {
                            throw new Exception(string.Format("No stream! [{0}]!", id.ToString()));
                        }

                        // Counted from the TIFF frames left after removal, then converted.
                        // ConvertIntoPdf disposes the stream, and the finally block disposes it
                        // again.
                        pagesCount = ImgConvert.GetFrameCount((stream as MemoryStream).ToArray());
                        bytes = ConvertIntoPdf(stream);

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }

            return bytes;
        }

        /// <summary>
        /// Returns null when the converter yields no stream, and disposes the input stream after
        /// conversion, so callers must not reuse it.
        /// </summary>
        private static byte[] ConvertIntoPdf(Stream stream)
        {
            byte[] byteArray = null;
            using (Stream pdfstream = new Converter().ConverTiffToPDF(stream))
            {
                if (pdfstream != null)
                {
                    // The PDF stream is treated as a MemoryStream to read its bytes.
                    byteArray = (pdfstream as MemoryStream).ToArray();
                }
            }

            stream.Dispose();


            return byteArray;
        }

    }
}
