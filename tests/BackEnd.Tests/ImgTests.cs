/*
 * Builds three-frame TIFFs in memory with FaxTiff and tests two image paths: ImgSelection removing
 * and joining frames, and Converter turning each frame into its own PDF page. Frames are told
 * apart by their dark pixel counts, so the removal test can show which frame left and which
 * stayed. The PDF test writes to a random temp file, reopens it with PdfSharp in import mode and
 * counts image XObjects on each page, and deletes the file in a finally block.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BRIRONIX.Img.Img2PDF;
using BRIRONIX.Img.Util;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace BackEnd.Tests
{
    public class ImgTests
    {
        [Fact]
        public void RemovePageDropsTheListedFrameAndJoinAddsFramesUp()
        {
            // Each frame gets a different Bar argument, which the DarkPixels comparisons below
            // rely on to tell the frames apart.
            byte[] tiff = FaxTiff.Make(400, 300, 196, FaxTiff.Bar(50), FaxTiff.Bar(150), FaxTiff.Bar(300));
            Stream removed;
            using (var selection = new ImgSelection(new MemoryStream(tiff)))
            {
                Assert.Equal(3, selection.PageCount);
                // Index 1 is zero-based, so the middle frame goes: result frame 0 must match
                // original frame 0 and result frame 1 must match original frame 2.
                removed = selection.RemovePage(new List<int> { 1 }, EncoderValue.CompressionLZW);
            }

            // The cast works only because RemovePage returns a MemoryStream here; the stream is
            // still read after the selection is disposed.
            byte[] removedBytes = ((MemoryStream)removed).ToArray();
            Assert.Equal(2, ImgConvert.GetFrameCount(removedBytes));
            using (Image original = Image.FromStream(new MemoryStream(tiff)))
            using (Image result = Image.FromStream(new MemoryStream(removedBytes)))
            {
                Assert.Equal(FaxTiff.DarkPixels(original, 0), FaxTiff.DarkPixels(result, 0));
                Assert.Equal(FaxTiff.DarkPixels(original, 2), FaxTiff.DarkPixels(result, 1));
            }

            // The three-frame original plus the two-frame result gives 3 + 2 = 5 frames in the
            // joined stream.
            Stream joined = new ImgSelection().JoinTiffFrames(
                new List<Stream> { new MemoryStream(tiff), new MemoryStream(removedBytes) }, EncoderValue.CompressionLZW);
            Assert.Equal(5, ImgConvert.GetFrameCount(((MemoryStream)joined).ToArray()));
        }

        [Fact]
        public void FineFaxBecomesOnePdfPagePerFrame()
        {
            byte[] tiff = FaxTiff.Make(1728, 2200, 196, FaxTiff.Bar(100), FaxTiff.Bar(200), FaxTiff.Bar(300));
            // A random name under the temp folder keeps runs apart; the finally block deletes the
            // file even when an assert fails.
            string pdfPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            try
            {
                var converter = new Converter();
                converter.ConverTiffToPDF(new MemoryStream(tiff), pdfPath);

                // Converter reports failure through IsError and Error, and Error becomes the
                // assert's message.
                Assert.False(converter.IsError, converter.Error);
                using (PdfDocument pdf = PdfReader.Open(pdfPath, PdfDocumentOpenMode.Import))
                {
                    Assert.Equal(3, pdf.PageCount);
                    foreach (PdfPage page in pdf.Pages)
                    {
                        // One image per page shows each frame was placed on its own page.
                        Assert.Equal(1, ImageCount(page));
                    }
                }
            }
            finally
            {
                File.Delete(pdfPath);
            }
        }

        /// <summary>
        /// Images the page's resources hold.
        /// </summary>
        internal static int ImageCount(PdfPage page)
        {
            int count = 0;
            PdfDictionary xObjects = page.Resources.Elements.GetDictionary("/XObject");
            foreach (PdfItem item in xObjects.Elements.Values)
            {
                // Each entry is taken to be an indirect reference, and its Value is the XObject
                // dictionary it points to.
                var image = (PdfDictionary)((PdfSharp.Pdf.Advanced.PdfReference)item).Value;
                // Only /Subtype /Image is counted, so form XObjects on the page are left out.
                if (image.Elements.GetName("/Subtype") == "/Image")
                {
                    count++;
                }
            }
            return count;
        }
    }
}
