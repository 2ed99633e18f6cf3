namespace BRIRONIX.Img.BC
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Windows DIB header (40 bytes) that GdiBitmap reads from the front of a packed bitmap.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BITMAPINFOHEADER
    {
        public int biSize;
        public int biWidth;
        public int biHeight;
        public short biPlanes;
        public short biBitCount;
        public int biCompression;
        public int biSizeImage;
        public int biXPelsPerMeter;
        public int biYPelsPerMeter;
        public int biClrUsed;
        public int biClrImportant;
    }
}
