/*
 * Wraps a global-memory handle holding a packed bitmap (BITMAPINFOHEADER, optional colour table,
 * then pixel rows) and writes it to an image file through System.Drawing. The constructor locks
 * the handle and reads the header once. GetScan0 computes the address of the last stored row,
 * which Save passes to a Bitmap with a negative stride so that the bottom-up rows come out
 * top-down. The finalizer frees the handle.
 */
namespace BRIRONIX.Img.BC
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;

    public class GdiBitmap
    {
        private BITMAPINFOHEADER bmi;
        private IntPtr hbitmap;
        private IntPtr bitmap;
        private IntPtr scan0;

        [DllImport("kernel32.dll", ExactSpelling=true)]
        internal static extern IntPtr GlobalLock(IntPtr handle);
        [DllImport("kernel32.dll", ExactSpelling=true)]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        public GdiBitmap(IntPtr hbitmap)
        {
            this.hbitmap = hbitmap;
            this.bitmap = GlobalLock(hbitmap);
            this.bmi = new BITMAPINFOHEADER();
            this.scan0 = this.GetScan0(this.bitmap);
        }

        ~GdiBitmap()
        {
            if (this.hbitmap != IntPtr.Zero)
            {
                GlobalFree(this.hbitmap);
                this.hbitmap = IntPtr.Zero;
            }
        }

        protected IntPtr GetScan0(IntPtr bitmap)
        {
            Marshal.PtrToStructure(bitmap, this.bmi);
            // Bytes per row, rounded up to a multiple of 4: width 101 at 24 bits is 2424 bits,
            // plus 31 and masked gives 2432 bits, or 304 bytes.
            int stride = (((this.bmi.biWidth * this.bmi.biBitCount) + 0x1f) & -32) >> 3;
            if (this.bmi.biSizeImage == 0)
            {
                this.bmi.biSizeImage = stride * this.bmi.biHeight;
            }
            int biClrUsed = this.bmi.biClrUsed;
            // Indexed depths with no colour count use a full palette of 2^bits entries, such as
            // 256 for 8 bits.
            if ((biClrUsed == 0) && (this.bmi.biBitCount <= 8))
            {
                biClrUsed = 1 << (this.bmi.biBitCount & 0x1f);
            }
            // Skips the 4-byte palette entries, the header and all rows but one, landing on the
            // start of the last row in memory.
            biClrUsed = (biClrUsed * 4) + this.bmi.biSize + (this.bmi.biSizeImage - stride);
            return new IntPtr(bitmap.ToInt64() + biClrUsed);
        }

        public void Save(string filename)
        {
            // Extensions not listed below, including upper-case ones like ".JPG", keep PNG.
            ImageFormat format = ImageFormat.Png;
            string extension = Path.GetExtension(filename);
            if (extension != null)
            {
                switch (extension)
                {
                    case ".bmp":
                        format = ImageFormat.Bmp;
                        break;

                    case ".gif":
                        format = ImageFormat.Gif;
                        break;

                    case ".jpg":
                        format = ImageFormat.Jpeg;
                        break;

                    case ".png":
                        format = ImageFormat.Png;
                        break;

                    case ".tif":
                        format = ImageFormat.Tiff;
                        break;
                }
            }
            // Any depth other than 1, 4 or 8 is treated as 24-bit RGB.
            PixelFormat pixelFormat = PixelFormat.Format24bppRgb;
            if (this.bmi.biBitCount == 1)
            {
                pixelFormat = PixelFormat.Format1bppIndexed;
            }
            else if (this.bmi.biBitCount == 4)
            {
                pixelFormat = PixelFormat.Format4bppIndexed;
            }
            else if (this.bmi.biBitCount == 8)
            {
                pixelFormat = PixelFormat.Format8bppIndexed;
            }
            this.Save(filename, format, pixelFormat);
        }

        public void Save(string filename, ImageFormat fmt, PixelFormat pixelFormat)
        {
            if (this.hbitmap != IntPtr.Zero)
            {
                int stride = (((this.bmi.biWidth * this.bmi.biBitCount) + 0x1f) & -32) >> 3;
                Bitmap image = new Bitmap(this.bmi.biWidth, this.bmi.biHeight, -stride, pixelFormat, this.scan0);
                if ((this.bmi.biXPelsPerMeter != 0) && (this.bmi.biYPelsPerMeter != 0))
                {
                    // Divides by roughly 39.37 inches per metre to turn pixels per metre into
                    // whole dots per inch; a zero in either axis keeps the default resolution.
                    float dpiX = (float) Math.Round(this.bmi.biXPelsPerMeter / 39.366665f);
                    float dpiY = (float) Math.Round(this.bmi.biYPelsPerMeter / 39.366665f);
                    image.SetResolution(dpiX, dpiY);
                }
                image.Save(filename, fmt);
            }
        }
    }
}
