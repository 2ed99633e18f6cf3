/*
 * Prints images, plain text and HTML to a named printer through System.Drawing printing,
 * optionally under another Windows identity set up in the constructor and ended in Dispose. Each
 * print call configures a PrintDocument, resets shared page counters and calls Print, which raises
 * PrintPage events handled by PrintPageImage or PrintPageText. Those handlers read the image or
 * text reader stored in fields and add to pagesPrinted, which is returned to the caller. HTML is
 * rendered by a WebBrowser on a separate STA thread into a JPEG, which then goes through the image
 * path. Page state lives in instance fields, so print calls on one instance share it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using BRIRONIX.Secure;
using log4net;

namespace BRIRONIX.Network.Print {
	public class NetworkPrint : IDisposable {
		/// <summary>
		/// Applied to DefaultPageSettings.Margins, which .NET measures in hundredths of an inch, so
		/// 50 is half an inch. The write-only setters take effect at the next print call.
		/// </summary>
		private int marginTop = 50;
		private int marginLeft = 50;
		private int marginRight = 50;
		private int marginBottom = 50;
		public int MarginTop { set { marginTop = value; } }
		public int MarginLeft { set { marginLeft = value; } }
		public int MarginRight { set { marginRight = value; } }
		public int MarginBottom { set { marginBottom = value; } }

		private static readonly ILog log = LogManager.GetLogger(typeof(NetworkPrint));

		/// <summary>
		/// Read line by line by PrintPageText across successive page events. PrintText sets it
		/// before Print and disposes it afterwards.
		/// </summary>
		StreamReader textStream 			= null;
		Bitmap image;
		/// <summary>
		/// pageCount is the number of page frames in the image, pageIndex is the next frame to
		/// draw, and pagesPrinted is the count handed back to the caller.
		/// </summary>
		int pageCount;
		int pageIndex;
		int pagesPrinted;
        private PrintDocument printDoc = null;

        /// <summary>
        /// Set only when credentials are given. _SameMachine records which impersonation call was
        /// used, so Dispose can undo it with the matching call.
        /// </summary>
        private Impersonation _Impersonate = null;
        private bool _SameMachine = false;

		/// <summary>
		/// Arguments of PrintHtml are passed to the STA thread through these fields. htmlPrintWait
		/// is the event PrintHtml blocks on.
		/// </summary>
		private string htmlPrinterName = string.Empty;
        private PaperKind htmlPaperKind = PaperKind.Custom;
        private string htmlDocName = string.Empty;
        private string htmlText = string.Empty;
        private ManualResetEvent htmlPrintWait =  new ManualResetEvent(false);

		public NetworkPrint(
			string domain,
			string userName,
			string password,
			string serverName
		) {
            try
            {
                // Without both a user name and a password, no impersonation happens and printing
                // runs under the current identity.
                if (!string.IsNullOrWhiteSpace(userName) && !string.IsNullOrWhiteSpace(password))
                {
                    bool success = true;

                    this._Impersonate = new BRIRONIX.Secure.Impersonation(userName, domain, password);
                    // A blank server name, or one equal to this machine's name compared
                    // case-insensitively, is treated as local.
                    if (String.IsNullOrWhiteSpace(serverName) || serverName.ToLowerInvariant().Equals(Environment.MachineName.Trim().ToLowerInvariant()))
                    {
                        this._SameMachine = true;
                        success = this._Impersonate.ImpersonateLoggedUser();
                    }
                    else
                    {
                        success = this._Impersonate.ImpersonateUserWithNewCredential();
                    }

                    if (!success)
                    {
                        // A failed impersonation call surfaces as ArgumentException, which the
                        // catch below logs and rethrows.
                        throw new ArgumentException("Invalid authentication to network printer!");
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("[100]NetworkPrint error: {0}", ex.Message);
                throw ex;
            }
		}

        /// <summary>
        /// PaperKind.Custom keeps the printer's default paper, because the overload only searches
        /// the paper sizes for other kinds.
        /// </summary>
        public int PrintImage(Stream stream, string printerName, string docName)
        {
            return this.PrintImage(stream, 
                                   printerName,
                                   PaperKind.Custom,
                                   docName);
        }

        public int PrintImage(Stream stream, string printerName, PaperKind paperKind, string docName)
        {
            log.DebugFormat("Print image to {0}, doc: {1}, paper: {2}, size: {3}", printerName, docName, paperKind, stream.Length);
            // The caller keeps ownership of stream. The bitmap and the print document are disposed
            // when this call ends.
            using (this.image = new Bitmap(stream))
            {
                using (printDoc = new PrintDocument())
                {
                    try
                    {
                        printDoc.PrintPage -= new PrintPageEventHandler(PrintPageImage);
                        printDoc.PrintPage += new PrintPageEventHandler(PrintPageImage);
                        printDoc.DocumentName = "WelsaRix: " + docName;
                        printDoc.PrinterSettings.PrinterName = printerName;
                        if (printDoc.PrinterSettings.IsValid)
                        {
                            printDoc.PrinterSettings.Copies = 1;
                            if (paperKind != PaperKind.Custom)
                            {
                                // Takes the first printer paper size whose Kind matches. If none
                                // matches, the printer's default size stays.
                                foreach (PaperSize paper in printDoc.PrinterSettings.PaperSizes)
                                {
                                    if (paper.Kind == paperKind)
                                    {
                                        printDoc.DefaultPageSettings.PaperSize = paper;
                                        break;
                                    }
                                }
                            }
                            printDoc.DefaultPageSettings.Margins.Top = marginTop;
                            printDoc.DefaultPageSettings.Margins.Left = marginLeft;
                            printDoc.DefaultPageSettings.Margins.Right = marginRight;
                            printDoc.DefaultPageSettings.Margins.Bottom = marginBottom;
                            this.pageIndex = 0;
                            this.pagesPrinted = 0;
                            // For a multi-page image such as a TIFF, this is the number of frames.
                            // PrintPageImage draws one frame per page event until pageIndex
                            // reaches this count.
                            this.pageCount = image.GetFrameCount(FrameDimension.Page);
                            // With the default print controller, Print raises the PrintPage events
                            // before returning, so pagesPrinted is final afterwards.
                            this.printDoc.Print();
                            log.Debug("Print controller executed");
                        }
                        else
                        {
                            throw new Exception("Printer settings invalid! Please make sure the print properties is supported by the printer.");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors, including an invalid printer, are logged and not rethrown, so
                        // the caller only sees the returned page count.
                        log.ErrorFormat("[170]Print image error: {0}", ex.Message);
                    }
                }
            }
            return this.pagesPrinted;
        }

		public int PrintText(Stream fs, string printerName)
		{
            return this.PrintText(fs, printerName, PaperKind.Custom);
		}

        public int PrintText(Stream fs, string printerName, PaperKind paperKind)
        {
            try
            {
                try
                {
                    // PrintPageText reads from this field, so it has to be set before Print runs.
                    this.textStream = new StreamReader(fs);
                    this.printDoc = new PrintDocument();
                    this.printDoc.PrintPage += new PrintPageEventHandler(PrintPageText);
                    this.printDoc.DocumentName = "WelsaRix: Banner page";
                    this.printDoc.PrinterSettings.PrinterName = printerName;
			        if (this.printDoc.PrinterSettings.IsValid)
			        {
				        printDoc.PrinterSettings.Copies = 1;
                        if (paperKind != PaperKind.Custom)
                        {
                            foreach (PaperSize paper in printDoc.PrinterSettings.PaperSizes)
                            {
                                if (paper.Kind == paperKind)
                                {
                                    printDoc.DefaultPageSettings.PaperSize = paper;
                                    break;
                                }
                            }
                        }
                        printDoc.DefaultPageSettings.Margins.Top = marginTop;
                        printDoc.DefaultPageSettings.Margins.Left = marginLeft;
                        printDoc.DefaultPageSettings.Margins.Right = marginRight;
                        printDoc.DefaultPageSettings.Margins.Bottom = marginBottom;
                        this.pagesPrinted = 0;
                        this.printDoc.Print();
			        }
			        else
			        {
				        throw new Exception("Printer setting invalid!");
			        }
                }
                finally
                {
			        if (this.image != null) image.Dispose();
			        if (this.textStream != null) textStream.Dispose();
			        // The caller's stream is disposed here as well, even when printing fails, so
			        // it cannot be reused after this call.
			        if (fs != null) fs.Dispose();
                }
			    this.printDoc.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return this.pagesPrinted;
		}
		
		///
		///		The page print procedure
		///	<param name="sender"></param>
		/// <param name="e">page attributes</param>
		///
		private void PrintPageImage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			try 
			{
				// Selects the next frame and advances pageIndex. With three frames, successive
				// events draw frames 0, 1 and 2, and the third sets HasMorePages to false.
				image.SelectActiveFrame(FrameDimension.Page, pageIndex++);
				Rectangle ps = PrinterBounds(e);
				int dx = ps.X;
				int dy = ps.Y;
				int dw = image.Width;
				int dh = image.Height;
				// Aspect ratios are compared by cross-multiplying, so ties fall to the
				// fit-to-height branch.
				if (((long) dw * ps.Height) > ((long) dh * ps.Width)) // fit to width
				{
					// For example, a 2000x1000 image on a 700x1000 area compares 2,000,000 with
					// 700,000, so it fits to width: dw becomes 700 and dh becomes 1000*700/2000 =
					// 350.
					dw = ps.Width;
					dh = (image.Height * ps.Width) / image.Width;
				}
				else
				{
					// The height is capped by the printable area and the width is scaled from it
					// and then capped as well. Capping the width does not shrink the height again.
					dh = ps.Height > (int) e.PageSettings.PrintableArea.Height ? 
						(int) e.PageSettings.PrintableArea.Height : ps.Height;
					dw = (image.Width * ps.Height) / image.Height;
					dw = dw > (int) e.PageSettings.PrintableArea.Width ? 
						(int) e.PageSettings.PrintableArea.Width : dw;
				}
				
				//
				// Special logic to join scanned text for duplex printing
				//
				if (image.VerticalResolution < image.HorizontalResolution / 2.0)
				{
					// A scan at 200x100 dpi has each pixel row covering twice the height that a
					// column covers in width, so doubling dh brings the printed proportions back
					// in line with the paper original.
					dh *= 2;
				}

				Rectangle r = new Rectangle(dx, dy, dw, dh);
				e.Graphics.DrawImage(image, r, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
				e.HasMorePages = pageIndex < pageCount;
				pagesPrinted++;
			}
			catch (Exception exp)
			{
				e.HasMorePages = false;
				throw exp;
			}
		}

		private Rectangle PrinterBounds(System.Drawing.Printing.PrintPageEventArgs e)
		{
			Rectangle r;
			// MarginBounds is measured from the page corner, while the Graphics origin sits at the
			// printable area's corner. Shifting back by the hard margins makes drawing start at
			// the margin: a margin of 50 with a hard margin of 12 gives X = 38.
			int mx = (int) e.PageSettings.HardMarginX;
			int my = (int) e.PageSettings.HardMarginY;
			r = e.MarginBounds;
			r.Offset(-mx,-my);
			return r;
		}
		#region text print

		private void PrintPageText(object sender, PrintPageEventArgs ev) 
		{
		  	//This prints the text document.
			try 
			{
				float linesPerPage = 0;
				float yPos = 0;
				int count = 0;
				float leftMargin = ev.MarginBounds.Left;
				float topMargin = ev.MarginBounds.Top;
				string line = null;
				// The font height measured on this printer's Graphics sets both the line spacing
				// and the lines per page. A margin height of 900 with a font height of 15 gives 60
				// lines, for count 0 to 59.
				Font printFont = new Font("Arial", 10);

				//Calculate the number of lines per page.
				linesPerPage = ev.MarginBounds.Height / printFont.GetHeight(ev.Graphics);

				//Iterate over the file, printing each line.
				while (count < linesPerPage && ((line = textStream.ReadLine()) != null)) 
				{
					yPos = topMargin + (count * printFont.GetHeight(ev.Graphics));
					ev.Graphics.DrawString(line, printFont, Brushes.Black,
						leftMargin, yPos, new StringFormat());
					count++;
				}
				// When the loop stops on a full page, line still holds the last line printed and
				// is non-null, so another page is requested. It is null only after the reader
				// reaches the end of the stream.
				if (line != null)
					ev.HasMorePages = true;
				else
					ev.HasMorePages = false;

				// Counts every page event, including one that printed no lines.
				pagesPrinted++;
			}
			catch (Exception exp)
			{
				ev.HasMorePages = false;
				throw exp;
			}
		}
		#endregion

        public int PrintHtml(string html, string printerName, PaperKind paperKind, string docName)
        {
            // Stored in fields because ThreadStart takes no arguments. Html2Image and its
            // completion handler read these values.
            this.htmlPrinterName = printerName;
            this.htmlPaperKind = paperKind;
            this.htmlText = html;
            this.htmlDocName = docName;
            System.Threading.Thread newThread = new System.Threading.Thread(new ThreadStart(Html2Image));
            // WebBrowser is an ActiveX control and needs a single-threaded apartment, which is why
            // it gets its own STA thread.
            newThread.SetApartmentState(System.Threading.ApartmentState.STA);
            this.htmlPrintWait.Reset();
            newThread.Start();
            // The event is set only by the elapsed-time check in Html2Image, so this waits about
            // 30 seconds whether or not printing finished earlier. The thread is then aborted and
            // 1 is returned regardless of pages printed.
            this.htmlPrintWait.WaitOne();
            newThread.Abort();
            return 1;
        }

        private void Html2Image()
        {
            WebBrowser browser = new WebBrowser();

            DateTime webBrowserStartTime = System.DateTime.Now;

            // Loading completes through the message loop below, so the handler attached on the
            // next line is in place before DocumentCompleted can be raised.
            browser.DocumentText = this.htmlText;
            browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);

            while (true)
            {
                // Loop until we're done...
                System.Threading.Thread.Sleep(0);
                // Sleep(0) yields the time slice and DoEvents pumps window messages, which lets
                // the browser load and raise DocumentCompleted on this thread. The check reads the
                // Seconds component of the elapsed time, which first reaches 30 after 30 seconds.
                if (((System.DateTime.Now - webBrowserStartTime).Seconds) >= 30)
                {
                    this.htmlPrintWait.Set();
                }
                Application.DoEvents();
            }
        }

        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            var browser = (WebBrowser)sender;
            // Fixes the browser's rendering size at 826 by 1169 pixels, the same size as the
            // bitmap below.
            browser.ClientSize = new System.Drawing.Size(826, 1169);
            browser.ScrollBarsEnabled = true;
            browser.Document.Body.SetAttribute("scroll", "no");
            Bitmap bitmap = new Bitmap(826, 1169);
            // Fills every pixel with white, so any area DrawToBitmap leaves uncovered prints white
            // instead of the bitmap's initial transparent black.
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    bitmap.SetPixel(i, j, Color.White);
                }
            }
            browser.BringToFront();
            // Draws the body's scroll rectangle, which is the full document extent, into the
            // bitmap.
            browser.DrawToBitmap(bitmap, browser.Document.Body.ScrollRectangle);
            MemoryStream memoryStream = new MemoryStream();
            bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
            // Rewinds the stream so the Bitmap constructor in PrintImage reads the JPEG from its
            // start.
            memoryStream.Position = 0;
            // Printing runs on the STA thread inside this handler, through the same path as a
            // caller-supplied image.
            this.PrintImage(memoryStream, this.htmlPrinterName, this.htmlPaperKind, this.htmlDocName);
        }

        public void Dispose()
        {
            if (this._Impersonate != null)
            {
                // Mirrors the constructor's choice: ImpersonateLoggedUser is paired with
                // RevertToSelf, and ImpersonateUserWithNewCredential with TerminateImpersonation.
                if (this._SameMachine)
                {
                    this._Impersonate.RevertToSelf();
                }
                else
                {
                    this._Impersonate.TerminateImpersonation();
                }
            }
        }
	}
}
