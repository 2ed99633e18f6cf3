// Stand-in: the COM document conversion server (class ID 12FAB15C-0983-4C0F-84EB-3401BF9D0B62),
// written from the calls 002 FaxDocumentServer makes. It runs in-process and converts the documents
// System.Drawing can open (PNG, JPEG, BMP, GIF, TIFF) into a TIFF page; anything else is refused
// with an error code whose text the indexer gives.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ODCCOMLib
{
    [Guid("12FAB15C-0983-4C0F-84EB-3401BF9D0B62")]
    public class ODCSRV
    {
        private const int ErrUnsupportedDocument = -1;

        public string serverName;
        public string printerName;
        public short printJobTimeout;
        public short resolution;
        public short pageType;
        public short outputFileType;
        public short ditherMode;

        private int _jobId;
        private int _retCode;

        public int JobId
        {
            get { return _jobId; }
        }

        /// <summary>
        /// Pages written by the last conversion, or an error code (zero or less).
        /// </summary>
        public int retCode
        {
            get { return _retCode; }
        }

        /// <summary>
        /// The text of an error code.
        /// </summary>
        public string this[short code]
        {
            get { return code == ErrUnsupportedDocument ? "unsupported document type" : "conversion error " + code; }
        }

        /// <summary>
        /// The conversion server runs in this process, so there is nothing to start.
        /// </summary>
        public void StartServerProcess()
        {
        }

        public void ConvertDocument(string inputFile, string outputFile)
        {
            _jobId++;
            Image image;
            try
            {
                image = Image.FromFile(inputFile);
            }
            catch
            {
                _retCode = ErrUnsupportedDocument;
                return;
            }
            using (image)
                image.Save(outputFile, ImageFormat.Tiff);
            _retCode = 1;
        }
    }
}
