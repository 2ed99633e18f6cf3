/*
 * Converts a TIFF stream to PDF, either into a file or into a returned stream. The file overload
 * draws each frame of a tall image onto its own PDFsharp page, with the paper size chosen by
 * GetPageSize from the frame's height in inches. Images under 1000 pixels tall go to PdfGenerator
 * instead, and the stream overload uses only PdfGenerator. Both overloads dispose or close the
 * caller's stream and record failures in Error and IsError instead of throwing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using BRIRONIX.Img.Util;

using PdfSharp.Drawing;
using PdfSharp.Pdf;

using BRIRONIX.DocumentFactory;

namespace BRIRONIX.Img.Img2PDF
{
    public class Converter
    {
        /// <summary>
        /// Set to true by either ConverTiffToPDF overload when it catches an exception; nothing in
        /// this class sets it back to false, so it stays true for later calls on the same instance.
        /// </summary>
        bool _IsError = false;
        public string Error
        {
            get
            {
                return _Error;
            }
        }

        public bool IsError
        {
            get
            {
                return _IsError;
            }
        }

        /// <summary>
        /// Message of the most recently caught exception; String.Empty until a conversion fails.
        /// </summary>
        string _Error = String.Empty;

        /// <summary>
        /// constructor
        /// </summary>
        public Converter()
        {
        }

        /// <summary>
        /// converting a tiff file to pdf, and save to a location
        /// </summary>
        /// <param name="stream">source tiff file</param>
        /// <param name="pdfPath">destination pdf file path</param>
        public void ConverTiffToPDF(Stream stream, string pdfPath)
        {
            // Set when the first frame is under 1000 pixels tall; the PdfGenerator call then runs
            // only after the PdfDocument and Image have been disposed.
            bool usePdfGenerator = false;

            try
            {
                using (PdfDocument pdf = new PdfDocument())
                {
                    using (Image srcImage = Image.FromStream(stream))
                    {
                        // Height is that of the frame active after loading, the first one: a
                        // 1728x800 page goes to PdfGenerator, a 2550x3300 scan is drawn here.
                        if (srcImage.Height < 1000)
                        {
                            usePdfGenerator = true;
                        }
                        else
                        {
                            FrameDimension frameDimension = new FrameDimension(srcImage.FrameDimensionsList[0]);
                            int pages = srcImage.GetFrameCount(frameDimension);
                            for (int i = 0; i < pages; i++)
                            {
                                // A frame that throws is skipped and the loop continues with the
                                // next frame.
                                try
                                {
                                    srcImage.SelectActiveFrame(frameDimension, i);

                                    PdfPage page = pdf.AddPage();

                                    // Each page is sized from the current frame's height and
                                    // vertical DPI, so frames of different lengths can get
                                    // different paper sizes.
                                    page.Size = GetPageSize(srcImage.VerticalResolution, srcImage.Height);
                                    page.Orientation = PdfSharp.PageOrientation.Portrait;

                                    XGraphics gfx = XGraphics.FromPdfPage(page);

                                    // ScaleImage hands back srcImage itself, which the outer using disposes.
                                    Image scaledImage = ImgConvert.ScaleImage(srcImage);
                                    using (MemoryStream imgStream = new MemoryStream())
                                    {
                                        scaledImage.Save(imgStream, ImageFormat.Png);
                                        using (XImage img = XImage.FromStream(imgStream))
                                        {
                                            // The image is stretched over the whole page, so its
                                            // shape follows the page size and not the frame.
                                            gfx.DrawImage(img, 0, 0, page.Width, page.Height);
                                        }
                                    }
                                    page.Close();
                                }
                                catch (Exception)
                                {
                                }

                            }

                            pdf.Save(pdfPath);
                        }
                    }
                }

                if (usePdfGenerator)
                {
                    PdfGenerator generator = new PdfGenerator();
                    generator.ConvertTif2Pdf(stream, pdfPath);
                }
            }
            catch (Exception ex1)
            {
                _IsError = true;
                _Error = ex1.Message;
            }
            finally
            {
                // Runs on success and failure alike, so callers must not use the stream after this
                // call.
                stream.Dispose();
            }
        }

        /// <summary>
        /// converting a tiff file to pdf and returns a stream
        /// </summary>
        /// <param name="stream">source tiff stream</param>
        /// <returns></returns>
        public Stream ConverTiffToPDF(Stream stream)
        {
            // Returned empty when PdfGenerator throws; only IsError tells a failed conversion
            // apart from a real result.
            MemoryStream memStream = new MemoryStream();

            try
            {
                PdfGenerator generator = new PdfGenerator();
                memStream = generator.ConvertTif2Pdf(stream);
            }
            catch (Exception ex1)
            {
                _IsError = true;
                _Error = ex1.Message;
            }
            finally
            {
                stream.Close();
            }

            return memStream;
        }

        /// <summary>
        /// get page size for a responsive size according for each page
        /// </summary>
        /// <param name="yDpi">y factor dpi</param>
        /// <param name="yLen">y factor total len</param>
        /// <returns>page size</returns>
        private PdfSharp.PageSize GetPageSize(float yDpi, int yLen)
        {
            // Letter is the fallback for any height outside the three ranges below.
            PdfSharp.PageSize pSize = PdfSharp.PageSize.Letter;

            // Inches = yLen / yDpi, rounded to two decimals with banker's rounding: 3300 px at 300
            // dpi is 11.00 (Letter), 3508 px at 300 dpi is 11.69 (A4), 4200 px at 300 dpi is 14.00
            // (Legal). A yDpi of 0 makes decimal.Divide throw.
            double sizeInInches = Convert.ToDouble(decimal.Round(decimal.Divide(Convert.ToDecimal(yLen), Convert.ToDecimal(yDpi)), 2, MidpointRounding.ToEven));

            // Because the value has two decimals, nothing falls between 11.30 and 11.31 or between
            // 12.84 and 12.85; heights under 10.5 or over 14.9 inches keep Letter.
            if (10.5 <= sizeInInches && sizeInInches <= 11.3)
                pSize = PdfSharp.PageSize.Letter; //Letter (216 x 279)
            else if (11.31 <= sizeInInches && sizeInInches <= 12.84)
                pSize = PdfSharp.PageSize.A4; //A4   (210 x 297)
            else if (12.85 <= sizeInInches && sizeInInches <= 14.9)
                pSize = PdfSharp.PageSize.Legal; //Legal (216 x 356)

            return pSize;
        }

        /// <summary>
        /// if the corrupted tiff can not generate pdf, read each frame of tiff, and save a new edited tiff stream
        /// </summary>
        /// <param name="streamTif"></param>
        /// <returns></returns>
        private Stream StripCorruptTiffFrame(Stream streamTif, out bool isError)
        {
            // isError becomes true only when Tiff.Open returns null, and every path returns null.
            isError = false;

            using (BitMiracle.LibTiff.Classic.Tiff streamClassicTif = BitMiracle.LibTiff.Classic.Tiff.Open("", "r"))
            {
                if (streamClassicTif == null)
                {
                    isError = true;
                    return null;
                }

                int dirCnt = streamClassicTif.NumberOfDirectories();
                for (int i = 0; i < dirCnt; i++)
                {
                    streamClassicTif.SetDirectory((short)i);

                    int w = streamClassicTif.GetField(BitMiracle.LibTiff.Classic.TiffTag.IMAGEWIDTH)[0].ToInt();
                    int h = streamClassicTif.GetField(BitMiracle.LibTiff.Classic.TiffTag.IMAGELENGTH)[0].ToInt();
                   

                    int[] raster = new int[h* w];

                    // Read the image into the memory buffer 
                    streamClassicTif.ReadRGBAImage(w, h, raster, true);
                }
            }

            return null;
        }

    }
}
