using System;
using System.Drawing.Printing;
using System.IO;
using BRIRONIX.Network.Print;

namespace BRIRONIX.BL.UT.Xport
{
    /// <summary>
    /// Prints to one network printer through Network's NetworkPrint, logged on as the printer's
    /// network user for as long as the instance lives; dispose it to log off.
    /// </summary>
    public class Print : IDisposable
    {
        #region Field

        private NetworkPrint _NetworkPrint;
        private string _PrinterName;
        private PaperKind _PaperKind = PaperKind.Custom;

        #endregion

        #region Constructor

        /// <param name="pageSize">a paper name, e.g. "A4" or "Letter"</param>
        /// <param name="verticalMargin">top and bottom margin in hundredths of an inch</param>
        /// <param name="horizontalMargin">left and right margin in hundredths of an inch</param>
        public Print(string printerName, string pageSize, string verticalMargin, string horizontalMargin,
            string serverName, string domain, string userName, string password)
        {
            _PrinterName = printerName;
            PaperKind paperKind;
            if (Enum.TryParse(pageSize, true, out paperKind))
            {
                _PaperKind = paperKind;
            }

            _NetworkPrint = new NetworkPrint(domain, userName, password, serverName);
            int margin;
            if (int.TryParse(verticalMargin, out margin))
            {
                _NetworkPrint.MarginTop = margin;
                _NetworkPrint.MarginBottom = margin;
            }
            if (int.TryParse(horizontalMargin, out margin))
            {
                _NetworkPrint.MarginLeft = margin;
                _NetworkPrint.MarginRight = margin;
            }
        }

        #endregion

        #region Public Method

        /// <returns>pages printed</returns>
        public int PrintHtml(string html, string docName)
        {
            return _NetworkPrint.PrintHtml(html, _PrinterName, _PaperKind, docName);
        }

        /// <returns>pages printed</returns>
        public int PrintStream(Stream stream, string docName)
        {
            return _NetworkPrint.PrintImage(stream, _PrinterName, _PaperKind, docName);
        }

        public void Dispose()
        {
            _NetworkPrint.Dispose();
        }

        #endregion
    }
}
