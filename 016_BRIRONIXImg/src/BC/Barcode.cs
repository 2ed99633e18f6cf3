/*
 * Renders a string as a Data Matrix barcode bitmap through the BarcodeXpress library, creating and
 * disposing a separate library instance on each call.
 */
using PegasusImaging.WinForms.BarcodeXpress5;

namespace BRIRONIX.Img.BC
{
    public class Barcode
    {
        private const int UnlockCode1 = 0;
        private const int UnlockCode2 = 0;
        private const int UnlockCode3 = 0;
        private const int UnlockCode4 = 0;

        public static System.Drawing.Bitmap BarcodeGen(string value, int size)
        {
            var bX = new BarcodeXpress();

            // Licensing is set on this instance before the writer is built from it.
            bX.Licensing.UnlockRuntime(UnlockCode1, UnlockCode2, UnlockCode3, UnlockCode4);

            bX.Licensing.LicenseEdition = LicenseChoice.ProductRetail;

            var _writerDataMatrix = new WriterDataMatrix(bX);

            _writerDataMatrix.BarcodeValue = value;
            _writerDataMatrix.AutoSize = true;
            // One size value sets width, height and both minimum bar dimensions, with zero white
            // space around the code.
            _writerDataMatrix.Width = size;
            _writerDataMatrix.Height = size;
            _writerDataMatrix.HorizontalWhiteSpace = 0;
            _writerDataMatrix.VerticalWhiteSpace = 0;
            _writerDataMatrix.MinimumBarHeight = size;
            _writerDataMatrix.MinimumBarWidth = size;

            var bitmap = _writerDataMatrix.CreateBitmap();

            // Only the writer and library instance are disposed here, so disposing the returned
            // bitmap is left to the caller.
            _writerDataMatrix.Dispose();
            bX.Dispose();

            return bitmap;

        }
    }
}
