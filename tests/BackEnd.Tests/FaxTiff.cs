/*
 * Builds fax TIFFs in memory for the tests. Each page action draws on a white 24-bit bitmap, whose
 * pixels are thresholded to 1 bit and written as a single strip per page. Bar supplies a black
 * marker whose width tells pages apart. DarkPixels counts dark pixels on a sampled grid of one
 * frame, so a test can match pages read back from an image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;

namespace BackEnd.Tests
{
    /// <summary>
    /// Makes fax TIFFs for the tests: each page is drawn on a white bitmap and written 1 bit deep,
    /// CCITT group 4 coded, at 204 dpi across and the given dpi down.
    /// </summary>
    internal static class FaxTiff
    {
        public static byte[] Make(int width, int height, float yDpi, params Action<Graphics>[] pages)
        {
            var ms = new MemoryStream();
            // The TIFF is written into a MemoryStream, and ToArray below still returns its bytes
            // after the Tiff has been disposed.
            using (Tiff tif = Tiff.ClientOpen("test", "w", ms, new TiffStream()))
            {
                for (int p = 0; p < pages.Length; p++)
                {
                    using (var bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            g.Clear(Color.White);
                            pages[p](g);
                        }
                        tif.SetField(TiffTag.IMAGEWIDTH, width);
                        tif.SetField(TiffTag.IMAGELENGTH, height);
                        tif.SetField(TiffTag.BITSPERSAMPLE, 1);
                        tif.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                        tif.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
                        tif.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
                        // One strip holds the whole page, unlike MakeTiff in the server tests.
                        tif.SetField(TiffTag.ROWSPERSTRIP, height);
                        tif.SetField(TiffTag.XRESOLUTION, 204f);
                        tif.SetField(TiffTag.YRESOLUTION, yDpi);
                        tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
                        tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                        tif.SetField(TiffTag.PAGENUMBER, p, pages.Length);

                        // LockBits gives rows that may be padded, so the copy and the indexing
                        // below use Stride, not width times three.
                        BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                        byte[] pixels = new byte[data.Stride * height];
                        Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                        bmp.UnlockBits(data);

                        // Width in bits rounded up to whole bytes: 1728 gives 216, and 100 gives
                        // 13.
                        byte[] row = new byte[(width + 7) / 8];
                        for (int y = 0; y < height; y++)
                        {
                            // Bits are only ORed in below, so the row must start empty for every
                            // scanline.
                            Array.Clear(row, 0, row.Length);
                            for (int x = 0; x < width; x++)
                            {
                                int i = y * data.Stride + x * 3;
                                // In Format24bppRgb the bytes are blue, green, red; a sum below
                                // 384 (an average below 128) counts as black. For example, pure
                                // blue gives 255, which is black, and white gives 765.
                                if (pixels[i] + pixels[i + 1] + pixels[i + 2] < 384)
                                {
                                    // Bits go most significant first: x = 0 sets 0x80 of byte 0,
                                    // and x = 9 sets 0x40 of byte 1. A set bit is black under
                                    // MINISWHITE.
                                    row[x / 8] |= (byte)(0x80 >> (x % 8));
                                }
                            }
                            tif.WriteScanline(row, y);
                        }
                        tif.WriteDirectory();
                    }
                }
            }
            return ms.ToArray();
        }

        /// <summary>
        /// Draws a black bar of the given width: the pages of a test tell apart by it.
        /// </summary>
        public static Action<Graphics> Bar(int width)
        {
            // The bar starts at (20, 20) and is 40 pixels high, so only the width changes from
            // page to page.
            return g => g.FillRectangle(Brushes.Black, 20, 20, width, 40);
        }

        /// <summary>
        /// Dark pixels of one frame of an image, to tell pages apart.
        /// </summary>
        public static int DarkPixels(Image image, int frame)
        {
            // The Bitmap made below copies whichever frame is active, so the frame is selected
            // first.
            image.SelectActiveFrame(FrameDimension.Page, frame);
            int dark = 0;
            using (var bmp = new Bitmap(image))
            {
                // Only every second row and column is sampled, about a quarter of the pixels; a
                // pixel counts as dark when its brightness is below 0.5.
                for (int y = 0; y < bmp.Height; y += 2)
                {
                    for (int x = 0; x < bmp.Width; x += 2)
                    {
                        if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
                        {
                            dark++;
                        }
                    }
                }
            }
            return dark;
        }
    }
}
