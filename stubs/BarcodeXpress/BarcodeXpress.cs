// Stand-in for PegasusImaging BarcodeXpress 5, the licensed barcode reader and writer, which can't
// be had. It holds only the members that 016 BC/Barcode.cs and 002 Imaging/FaxImageScan.cs call.
// The runtime licence stays locked: UnlockRuntime is refused, as a licence server refuses a key it
// does not know, so reading (Reader.Analyze) and writing (WriterDataMatrix.CreateBitmap) throw
// LicenseException.
using System;
using System.Drawing;

namespace PegasusImaging.WinForms.BarcodeXpress5
{
    public enum LicenseChoice
    {
        ProductRetail,
        BarCodeXpressOEM
    }

    public enum BarcodeType
    {
        Code39,
        Code128
    }

    public enum InkColorInfo
    {
        InkColorBlack
    }

    public enum OrientationInfo
    {
        AllFormats
    }

    public class LicenseException : Exception
    {
        public LicenseException(string message) : base(message)
        {
        }
    }

    public class Licensing
    {
        public LicenseChoice LicenseEdition { get; set; }

        /// <summary>
        /// Refused whatever the codes: the runtime stays locked.
        /// </summary>
        public void UnlockRuntime(int code1, int code2, int code3, int code4)
        {
        }

        internal LicenseException Locked()
        {
            return new LicenseException("BarcodeXpress runtime is not unlocked: the unlock codes were refused.");
        }
    }

    public class Result
    {
        public BarcodeType BarcodeType { get; internal set; }
        public string BarcodeValue { get; internal set; }
    }

    public class Reader
    {
        private readonly Licensing _Licensing;

        internal Reader(Licensing licensing)
        {
            _Licensing = licensing;
            MaximumBarcodes = 1;
            BarcodeTypes = new BarcodeType[0];
        }

        public int MaximumBarcodes { get; set; }
        public Rectangle Area { get; set; }
        public BarcodeType[] BarcodeTypes { get; set; }
        public InkColorInfo InkColor { get; set; }
        public OrientationInfo Orientation { get; set; }

        /// <summary>
        /// The reader settings (Area, BarcodeTypes, MaximumBarcodes, InkColor, Orientation) are
        /// stored but never used in this stub. The licensed reader uses them to choose where it
        /// searches, for which symbologies and how many barcodes.
        /// </summary>
        public Result[] Analyze(Bitmap image)
        {
            throw _Licensing.Locked();
        }
    }

    public class BarcodeXpress : IDisposable
    {
        private readonly Licensing _Licensing = new Licensing();
        private readonly Reader _Reader;

        public BarcodeXpress()
        {
            _Reader = new Reader(_Licensing);
        }

        public Licensing Licensing
        {
            get { return _Licensing; }
        }

        public Reader reader
        {
            get { return _Reader; }
        }

        public void Dispose()
        {
        }
    }

    public class WriterDataMatrix : IDisposable
    {
        private readonly BarcodeXpress _Owner;

        public WriterDataMatrix(BarcodeXpress owner)
        {
            _Owner = owner;
        }

        public string BarcodeValue { get; set; }
        public bool AutoSize { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int HorizontalWhiteSpace { get; set; }
        public int VerticalWhiteSpace { get; set; }
        public int MinimumBarHeight { get; set; }
        public int MinimumBarWidth { get; set; }

        public Bitmap CreateBitmap()
        {
            throw _Owner.Licensing.Locked();
        }

        public void Dispose()
        {
        }
    }
}
