/*
 * Removes blank pages from a multi-page TIFF and writes the remaining pages to a new file.
 * RemoveBlankPages loads the input into memory, uses LibTiff only to read the compression tag,
 * then has GDI+ split the frames into separate JPEG-encoded images through SplitTif. Each page is
 * scored by IsBlank, which compares the spread of its pixel colour values from GetStdDev against a
 * fixed limit. ProcessBlankPageRemoval writes the kept pages only when the source uses one of the
 * two CCITT schemes; otherwise nothing is written and zero is returned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;
using log4net;
using Bitmap = System.Drawing.Bitmap;
using Image = System.Drawing.Image;

namespace BRIRONIX.DocumentFactory
{
    /// <summary>
    /// Kept static and top-level because it declares the IsBlank extension method.
    /// </summary>
    public static class TiffSkip
    {
        /// <summary>
        /// Shared log4net logger; RemoveBlankPages logs the input compression at debug level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(TiffSkip));

        /// <summary>
        /// Overload of removeBlankPages to accept fileNames instead of byte arrays
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="outputTempFile"></param>
        /// <returns></returns>
        public static int RemoveBlankPages(string fileName, string outputTempFile)
        {
            // Reads the whole file into memory and delegates to the byte-array overload.
            return RemoveBlankPages(GetBytesFromFile(fileName), outputTempFile);
        }

        /// <summary>
        /// Returns the number of pages written to outputTempFile. That is the count of non-blank
        /// pages for CCITT T6 or Fax3 input, and 0 for any other compression, in which case this
        /// method creates no file.
        /// </summary>
        public static int RemoveBlankPages(byte[] imageBinary, string outputTempFile)
        {
            List<Image> imgList = new List<Image>();
            FieldValue[] compressionFV = new FieldValue[1];
            MemoryStream imgStream = new MemoryStream();
            imgStream.Write(imageBinary, 0, imageBinary.Length);
            // Rewind so that the LibTiff reader starts reading at the first byte.
            imgStream.Position = 0;
            int pagesWritten = 0;

            using (Tiff image = Tiff.ClientOpen("in-memory", "r", imgStream, new TiffStream()))
            {
                image.GetConfiguredCodecs();

                // GetField returns the tag's values; element 0 holds the compression scheme, which
                // the switch below compares by name.
                compressionFV = image.GetField(TiffTag.COMPRESSION);
                log.DebugFormat("Compression: {0}", compressionFV[0].ToString());

                // LibTiff has moved the stream to read its directories; SplitTif starts at the top.
                imgStream.Position = 0;
                List<Image> splitPages = SplitTif(imgStream);
                var pageCount = 0;

                foreach (Image img in splitPages)
                {
                    bool isBlankPage = false;
                    // The page is copied into a new Bitmap so GetStdDev can lock its bits. The
                    // copy is disposed after scoring, while img itself stays in the list.
                    using (Bitmap bitmap = new Bitmap(img))
                    {
                        isBlankPage = bitmap.IsBlank();
                    }

                    if (!isBlankPage)
                        imgList.Add(img);

                    pageCount++;
                }

                // Both CCITT input schemes are written with the CCITT4 encoder. For any other
                // scheme the kept pages are not written and pagesWritten stays 0.
                switch (compressionFV[0].ToString())
                {
                    case "CCITT_T6":
                        pagesWritten = ProcessBlankPageRemoval(imgList, EncoderValue.CompressionCCITT4, outputTempFile);
                        break;
                    case "CCITTFAX3":
                        pagesWritten = ProcessBlankPageRemoval(imgList, EncoderValue.CompressionCCITT4, outputTempFile);
                        break;
                    default:
                        break;
                }
            }

            return pagesWritten;
        }

        /// <summary>
        /// Requires at least one image, since imgList[0] is read before the loop; an empty list
        /// throws ArgumentOutOfRangeException. Every page is copied and given the same 204 by 196
        /// resolution before it is added.
        /// </summary>
        private static int ProcessBlankPageRemoval(List<Image> imgList, EncoderValue compressType, String tempFileSavePath)
        {

            var imgListCount = imgList.Count;
            Bitmap prevImage = new Bitmap(imgList[0]);
            prevImage.SetResolution(204f, 196f);

            // The writer saves the first frame with MultiFrame and the next ones as pages; its
            // Dispose flushes and closes the file.
            using (TiffFrameWriter writer = new TiffFrameWriter(tempFileSavePath, compressType))
            {
                writer.AddFrame(prevImage);
                for (int i = 1; i < imgList.Count; i++)
                {
                    using (Bitmap thisImage = new Bitmap(imgList[i]))
                    {
                        thisImage.SetResolution(204f, 196f);
                        writer.AddFrame(thisImage);
                    }
                }
            }
            // The count is taken from the list before writing, not reported back by the writer.
            return imgListCount;

        }

        /// <summary>
        /// Example: an all-white page has every pixel value 16777215, so each deviation is 0 and
        /// stdDev is 0, making the page blank. In a 1,000,000-pixel page, about 100 black pixels
        /// each add a squared deviation near 2.8e14, giving roughly sqrt(2.8e16 / 1e6) ≈ 167,000,
        /// so the page is kept.
        /// </summary>
        private static bool IsBlank(this Bitmap bitmap)
        {
            double stdDev = GetStdDev(bitmap);
            double stdDevLimit = 100000;


            return stdDev < stdDevLimit;
        }
        /// <summary>
        /// Adds up, for each pixel, the squared distance of its packed RGB value from the mean of
        /// the pixels read so far. It returns the square root of that sum divided by the pixel
        /// count. Bytes are read as blue, green, red at the start of each pixel, so three bytes
        /// must exist per pixel.
        /// </summary>
        private static unsafe double GetStdDev(Bitmap bitmap)
        {
            double sum = 0, sum2 = 0;
            int numPixels = 0;
            double stdDev = 0;
            var srcData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            int stride = srcData.Stride;
            IntPtr scan0 = srcData.Scan0;
            // Padding at the end of each row (stride minus the bytes the pixels use), skipped
            // after every row.
            int nOffset = stride - bitmap.Width * (GetBitsPerPixel(bitmap) / 8);

            byte bytesPerPixel = (byte)(GetBitsPerPixel(bitmap) / 8);
            unsafe
            {
                byte* p = (byte*)(void*)scan0;
                for (int y = 0; y < bitmap.Height; ++y)
                {
                    for (int x = 0; x < bitmap.Width; ++x)
                    {
                        ++numPixels;
                        byte b = p[0];
                        byte g = p[1];
                        byte r = p[2];
                        // With alpha 0, ToArgb yields just the 24-bit RGB value, from 0 for black
                        // to 16777215 for white, with red in the highest byte.
                        int val = Color.FromArgb(0, r, g, b).ToArgb();
                        sum += val;
                        var mean = sum / numPixels;
                        sum2 += Math.Pow(val - (mean), 2);
                        stdDev = Math.Sqrt(sum2 / numPixels);
                        p += bytesPerPixel;
                    }
                    p += nOffset;
                }
                // The lock must be released before the bitmap is disposed by the caller.
                bitmap.UnlockBits(srcData);
                return stdDev;
            }
        }

        /// <summary>
        /// Any pixel format not listed keeps the initial value of 1.
        /// </summary>
        private static byte GetBitsPerPixel(Bitmap bitmap)
        {
            byte bits = 1;
            switch (bitmap.PixelFormat)
            {
                case PixelFormat.Format1bppIndexed:
                    bits = 1;
                    break;
                case PixelFormat.Format4bppIndexed:
                    bits = 4;
                    break;
                case PixelFormat.Format8bppIndexed:
                    bits = 8;
                    break;
                case PixelFormat.Format16bppRgb555:
                case PixelFormat.Format16bppRgb565:
                case PixelFormat.Format16bppArgb1555:
                case PixelFormat.Format16bppGrayScale:
                    bits = 16;
                    break;
                case PixelFormat.Format24bppRgb:
                    bits = 24;
                    break;
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Canonical:
                case PixelFormat.Format32bppArgb:
                    bits = 32;
                    break;
                case PixelFormat.Format48bppRgb:
                    bits = 48;
                    break;
                case PixelFormat.Format64bppPArgb:
                case PixelFormat.Format64bppArgb:
                    bits = 64;
                    break;
                default:
                    break;

            }
            return bits;
        }


        /// <summary>
        /// Returns one Image per frame. The frame count comes from the first frame dimension and is
        /// used for every dimension in FrameDimensionsList. Each frame is re-encoded as JPEG into
        /// its own MemoryStream, which stays open because a GDI+ Image loaded from a stream needs
        /// it for its lifetime.
        /// </summary>
        private static List<Image> SplitTif(Stream imgStream)
        {
            List<Image> singlePageImgList = new List<Image>();
            Image enteredImage = Image.FromStream(imgStream);
            FrameDimension newFrameDimension = new FrameDimension(enteredImage.FrameDimensionsList[0]);

            // total number of frames
            var totalframe = enteredImage.GetFrameCount(newFrameDimension);
            foreach (Guid dimensionId in enteredImage.FrameDimensionsList)
            {
                for (int frameIndex = 0; frameIndex < totalframe; frameIndex++)
                {
                    Image imgTempImg = null;
                    Stream ms = new MemoryStream();
                    FrameDimension frameDimension = new FrameDimension(dimensionId);
                    enteredImage.SelectActiveFrame(frameDimension, frameIndex);
                    enteredImage.Save(ms, ImageFormat.Jpeg);
                    ms.Flush();
                    imgTempImg = Image.FromStream(ms, true, true);
                    singlePageImgList.Add(imgTempImg);
                }
            }
            return singlePageImgList;
        }

        /// <summary>
        /// Sizes the array from the file length; Convert.ToInt32 throws OverflowException for files
        /// longer than int.MaxValue bytes.
        /// </summary>
        private static byte[] GetBytesFromFile(string fileName)
        {
            // Open file for reading
            using (FileStream fs = File.OpenRead(fileName))
            {
                byte[] bytes = new byte[fs.Length];

                fs.Read(bytes, 0, Convert.ToInt32(fs.Length));

                return bytes;
            }
        }
    }
}
