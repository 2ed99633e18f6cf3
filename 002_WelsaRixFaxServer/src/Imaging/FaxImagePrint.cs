using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace WelsaRix.FaxServer.Imaging
{
    /// <summary>
    /// Image print - allows an image to be printed to any non-man fax printer
    /// </summary>
    public class FaxImagePrint
    {
        /// <summary>
        /// Flag bits ORed with the contrast value passed to Convert24bppTo1bpp; the raw path passes
        /// InvertImage | 50.
        /// </summary>
        private const int DitherImage	= 0x1000;
        private const int InvertImage	= 0x2000;
        private Bitmap image;
        private PrintDocument printDoc = null;
        private int pageCount;
        private int pageIndex;
        private int pagesPrinted;
        private int dpi;
        private PaperKind paperKind;
        private Margins pageMargins;
        bool optimize;
        string outputFile;
        
        [DllImport("WelsaRix.Imaging.dll", CharSet=CharSet.Auto)] 
        private static extern void Convert24bppTo1bpp(IntPtr srcPtr, int srcStride,
            IntPtr dstPtr, int dstStride, int width, int height, int contrast);

        [DllImport("WelsaRix.Imaging.dll", CharSet=CharSet.Auto)] 
		private static extern int ConvertBytesToRle(
			IntPtr srcPtr, 
			int width, 
			IntPtr dstPtr);

		#region Native methods
		
		/// The OpenPrinter function retrieves a handle identifying the specified printer, 
        /// printer server, or print driver. You can use the returned handle in subsequent calls 
        /// to the print spooler application programming interface (API) functions
		[DllImport("winspool.drv",EntryPoint="OpenPrinterA",CharSet=CharSet.Ansi,SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);
		
		/// The ClosePrinter function closes the specified printer object.
		[DllImport("winspool.drv",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool ClosePrinter(IntPtr hPrinter);
		
		/// The StartDocPrinter function notifies the print spooler that a document is to be spooled for printing
		[DllImport("winspool.drv",EntryPoint="StartDocPrinterA",CharSet=CharSet.Ansi,SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In, MarshalAs(UnmanagedType.LPStruct)]DOCINFOA di);
		
		/// The EndDocPrinter function ends a print job for the specified printer.
		[DllImport("winspool.drv",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndDocPrinter(IntPtr hPrinter);
		
		/// The StartPagePrinter function notifies the spooler that the application is beginning a new page
		[DllImport("winspool.drv",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartPagePrinter(IntPtr hPrinter);
		
		/// The EndPagePrinter function notifies the spooler that the application is ending a page.
		[DllImport("winspool.drv",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndPagePrinter(IntPtr hPrinter);
		
		/// The WritePrinter function writes data to the specified printer.
		[DllImport("winspool.drv",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
        public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, int dwCount, out int dwWritten);
		#endregion

        // DOCINFO for unmanaged printing
		/// <summary>
		/// The DOCINFOA structure describes the input and output file names and a data type, if it is specified, for a print job. 
		/// The structure is used with the StartDocPrinter function.
		/// </summary>
		/// <remarks>
		/// This document provides limited documentation for printing; 
		/// for more information about this programming area, 
		/// see the MSDN
		/// http://msdn.microsoft.com
		/// MSDN has extensive documentation for every part of Win32 programming. 
		/// 
		/// If you want to develop applications under Windows, 
		/// you must have access to the documentation provided by MSDN.
		/// </remarks>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
			public class DOCINFOA
			{
				/// <summary>
				/// A null-terminated string that represents the name of the document.
				/// </summary>
				[MarshalAs(UnmanagedType.LPStr)] public string pDocName;
				/// <summary>
				/// A null-terminated string that specifies the name of an output file
				/// </summary>
				[MarshalAs(UnmanagedType.LPStr)] public string pOutputFile;
				/// <summary>
				/// A null-terminated string that specifies the type of data used to record the print job. 
				/// </summary>
				[MarshalAs(UnmanagedType.LPStr)] public string pDataType;
		}

        public FaxImagePrint()
        {
            dpi = 300;
            optimize = false;
            outputFile = null;
        }

        /// <summary>
        /// Optimize the data stream using run-length compression
        /// </summary>
		public bool Optimization
		{
			get 
			{
				return this.optimize;
			}
			set 
			{
				this.optimize = value;
			}
		}
        /// <summary>
        /// Output file if direct connect to device printing is
        /// being used
        /// </summary>
		public string OutputFile
		{
			get 
			{
				return this.outputFile;
			}
			set 
			{
				this.outputFile = value;
			}
		}

        /// <summary>
        /// PrintDocument callback that draws one frame per call; it advances pageIndex itself, so
        /// each page event consumes exactly one TIFF frame.
        /// </summary>
        private void PrintPage(
			object sender, 
			PrintPageEventArgs e)
        {
            try
            {
                image.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Page, 
                    pageIndex++);
                Rectangle m = new Rectangle();
                // MarginBounds are in hundredths of an inch; the +0.5 rounds each edge to the
                // nearest whole unit.
                m.X = (int)(e.MarginBounds.X + 0.5);
                m.Y = (int)(e.MarginBounds.Y + 0.5);
                m.Width = (int)(e.MarginBounds.Width + 0.5);
                m.Height = (int)(e.MarginBounds.Height + 0.5);
                
                int x = m.X; 
                int y = m.Y;    
                int w = image.Width;
                int h = image.Height;
                // Fits the frame to the margin box, keeping its aspect ratio, by fixing either the
                // width or the height to the box.
                if ((float)w / m.Width > (float)h / m.Height)
                {
                    w = m.Width;
                    h = image.Height * m.Width / image.Width;
                }
                else
                {
                    h = m.Height;
                    w = image.Width * m.Height / image.Height;
                }
                // Frames with less than half the horizontal resolution vertically are drawn twice
                // as tall so the page keeps its proportions. For example, 204x98 dpi gives 98 <
                // 102.
                if (image.VerticalResolution < image.HorizontalResolution / 2.0)
                {
                    h *= 2;
                }
                
                Rectangle destRect = new Rectangle(
                    x,
                    y,
                    w,
                    h);

                e.Graphics.DrawImage(image,
                    destRect,
                    0, 0,
                    image.Width,
                    image.Height,
                    GraphicsUnit.Pixel);
                
                // If there are more pages, signal the PrintController
                e.HasMorePages = pageIndex < pageCount;
                pagesPrinted++;
            }
            catch
            {
                // Any failure ends the job instead of throwing out of the print loop, so
                // pagesPrinted only counts the pages drawn before the failure.
                e.HasMorePages = false;
            }
        }
        /// <summary>
		/// Prints a bitmap to a printer using the raw print method
		/// </summary>
		private void PrintPage(IntPtr hPrinter)
        {
            // Select the active page for printing
            image.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Page, pageIndex++);
            
            // Calculate the margins in printer pixels
            Rectangle m = new Rectangle();
            // Margins are in hundredths of an inch. For example, 40 at 300 dpi gives 40 * 300 /
            // 100 = 120 printer pixels.
            m.X = pageMargins.Left * dpi / 100;
            m.Y = pageMargins.Top * dpi / 100;
            int hMargin = (pageMargins.Left + pageMargins.Right) * dpi / 100;
            int vMargin = (pageMargins.Top + pageMargins.Bottom) * dpi / 100;

            // Calculate usable rectangle and set the paper size
            switch (paperKind)
            {
                case PaperKind.Letter: 
                    // Letter at 300 dpi with 40 margins gives a width of 2550 - 240 = 2310 pixels
                    // and a height of 3300 - 240 = 3060 pixels.
                    m.Width = (int) (dpi * 8.5) - hMargin;
                    m.Height = dpi * 11 - vMargin;
                    WritePrinterString(hPrinter, "\x1B&l2A");
                    break;
                case PaperKind.Legal:
                    m.Width = (int) (dpi * 8.5) - hMargin;
                    m.Height = dpi * 14 - vMargin;
                    WritePrinterString(hPrinter, "\x1B&l3A");
                    break;
                case PaperKind.A4:
                    m.Width = (int) (dpi * 8.3) - hMargin;
                    m.Height = (int) (dpi * 11.7) - vMargin;
                    WritePrinterString(hPrinter, "\x1B&l26A");
                    break;
                // Any other paper kind, including Custom, is treated as Letter.
                default:
                    m.Width = (int) (dpi * 8.5) - hMargin;
                    m.Height = dpi * 11 - vMargin;
                    WritePrinterString(hPrinter, "\x1B&l2A");
                    break;
            }

            // Set the top margin and disable perforation skip
            WritePrinterString(hPrinter, "\x1B&l1E\x1B&l0L");
          
            // Calculate the dimensions of the printable area
            int w = (int) (image.Width * dpi / image.HorizontalResolution);
            // Converts the frame to printer pixels from its own resolution, so low-resolution fax
            // rows are stretched to the device dpi.
            int h = (int) (image.Height * dpi / image.VerticalResolution);
            // Height is checked first. A page scaled down to fit the height is then checked again
            // against the width.
            if (h > m.Height)
            {
                // Must be scalable here
                w = w * m.Height / h;
                h = m.Height;
            }
            if (w > m.Width)
            {
                // Must be scalable here
                h = h * m.Width  / w;
                w = m.Width;
            }
            
            // Draw the source image on a 300 dpi bitmap as a target
            Bitmap scaledImage = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            // Every raster sent to the printer is built at 300 dpi, matching the dpi set in the
            // constructor.
            scaledImage.SetResolution(300.0f, 300.0f);

            Graphics g = Graphics.FromImage(scaledImage);
            Rectangle r = new Rectangle(0, 0, w, h);
            g.DrawImage(image,
                r,
            0, 0,
            image.Width,
            image.Height,
            GraphicsUnit.Pixel);
            g.Dispose();

            // Convert the scaled image to 1bpp format
            Bitmap monoImage = new Bitmap(w, h, PixelFormat.Format1bppIndexed);
            // Both bitmaps stay locked until the page is written, because the scan lines are read
            // straight from the locked memory.
            BitmapData monoData = monoImage.LockBits(r, ImageLockMode.ReadWrite, monoImage.PixelFormat);
            BitmapData scaledData = scaledImage.LockBits(r, ImageLockMode.ReadOnly, scaledImage.PixelFormat);
            Convert24bppTo1bpp(scaledData.Scan0, scaledData.Stride,
                monoData.Scan0, monoData.Stride,
                w, h, InvertImage | 50);

            // The page bracket must surround all raster commands for this page.
            StartPagePrinter(hPrinter);

            // Set image origin
            string strCommand = String.Format("\x1B*p{0}x{1}Y\x1B*r1A", m.X, m.Y);
            WritePrinterString(hPrinter, strCommand);

            // Send the bitmap
            strCommand = String.Format("\x1B*b{0}M", optimize ? 2 : 0);
            WritePrinterString(hPrinter, strCommand);

            IntPtr srcData = monoData.Scan0;
            IntPtr dstData = scaledData.Scan0;

            // Walks the mono bitmap one stride per row. In RLE mode each row is compressed into
            // the scaled bitmap's locked buffer before it is sent.
            for (int i = 0; i < (h - 1); i++)
            {
                if (optimize)
                {
                    int rleSize = ConvertBytesToRle(srcData, monoData.Stride, dstData);
                    strCommand = String.Format("\x1B*b{0}W", rleSize);
                    WritePrinterString(hPrinter, strCommand);
                    WritePrinter(hPrinter, dstData, rleSize, out w);
                }
                else
                {
                    // Send the current scan line
                    strCommand = String.Format("\x1B*b{0}W", monoData.Stride);
                    WritePrinterString(hPrinter, strCommand);
                    WritePrinter(hPrinter, srcData, monoData.Stride, out w);
                }
                srcData = new System.IntPtr(srcData.ToInt64() + monoData.Stride);
            }

            // Ends the raster and ejects the page before the spooler page is closed.
            WritePrinterString(hPrinter, "\x1B*rB\x0C");

            EndPagePrinter(hPrinter);

            // Unlocking and disposing happen only after the data has been written. An exception
            // earlier in this method skips this cleanup.
            monoImage.UnlockBits(monoData);
            monoImage.Dispose();
            scaledImage.UnlockBits(scaledData);
            scaledImage.Dispose();

            pagesPrinted++;
        }

        /// <summary>
        /// Writes the string as ANSI bytes. Length counts chars, so this holds only while each char
        /// maps to one byte.
        /// </summary>
        private void WritePrinterString(IntPtr hPrinter, string printStr)
        {
            IntPtr h = Marshal.StringToCoTaskMemAnsi(printStr);
            int dummy;
            WritePrinter(hPrinter, h, printStr.Length, out dummy);
            Marshal.FreeCoTaskMem(h);
        }

		/// <summary>
		/// Simple wrapper for printing an image to an output device
		/// </summary>
		/// <returns>int</returns>
		public int Print(string imageFile, string printerName)
        {
            // Custom keeps the printer's default paper size and the default margins.
            return this.Print(imageFile, printerName, PaperKind.Custom, null);
        }

		/// <summary>
		/// Prints an image file to a device
		/// </summary>
		/// <param name="imageFile">TIFF image file</param>
		/// <returns>Number of pages printed, or -1 on failure</returns>
		public int Print(string imageFile, 
			string printerName, 		
			PaperKind paperKind, 
			Margins pageMargins)
        {
            // A UNC name (starting with two backslashes) switches to raw PCL output. The name must
            // have at least two characters, or the index throws outside the try.
            if (printerName[0] == '\\' && printerName[1] == '\\')
            {
                return this.PrintToNetwork(imageFile, printerName, paperKind, pageMargins);
            }
            try
            {
                image = new System.Drawing.Bitmap(imageFile);
                try
                {
                    printDoc = new PrintDocument();
                    printDoc.PrintPage += new PrintPageEventHandler(PrintPage);
                    printDoc.DocumentName = "WelsaRix: " + imageFile;
                    printDoc.PrinterSettings.PrinterName = printerName;
                    printDoc.PrinterSettings.Copies = 1;

                    // Set the paper size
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

                    // Set the margins to something reckless
                    printDoc.DefaultPageSettings.Margins.Top = 50;
                    printDoc.DefaultPageSettings.Margins.Left = 50;
                    printDoc.DefaultPageSettings.Margins.Right = 50;
                    printDoc.DefaultPageSettings.Margins.Bottom = 50;
                    if (pageMargins != null)
                        printDoc.DefaultPageSettings.Margins = pageMargins;

                    pagesPrinted = 0;
                    pageIndex = 0;
                    
                    // The frame count must be set before Print, because PrintPage uses it to
                    // decide HasMorePages.
                    pageCount = image.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
                    printDoc.Print();
                }
                finally
                {
                    image.Dispose();
                }
                printDoc.Dispose();
            }
			catch
			{
				// Any failure, including an unreadable image or an unknown printer, is reported as
				// -1 rather than thrown.
				return -1;
			}
            return pagesPrinted;
        }

		/// <summary>
		/// The PrintToNetwork function prints a TIFF image file to a printer using RAW
		/// PCL printer commands
		/// </summary>
		/// <returns>int</returns>
		public int PrintToNetwork(string imageFile, 
			string printerPath, 
			PaperKind paperKind, 
			Margins pageMargins)
        {
            // Store options locally
            this.paperKind = paperKind;
            // With no margins given, raw output defaults to 40 hundredths of an inch, which is 120
            // pixels at 300 dpi.
            this.pageMargins = pageMargins != null ? pageMargins : new Margins(40, 40, 40, 40);

            try
            {
				this.image = new System.Drawing.Bitmap(imageFile);
				try
				{
					this.pagesPrinted = 0;
					this.pageIndex = 0;
                    
					this.pageCount = image.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
					IntPtr hPrinter;
					// If the printer fails to open or the document fails to start, no page is
					// written and the method returns 0, not -1.
					if (OpenPrinter(printerPath, out hPrinter, IntPtr.Zero))
					{
						DOCINFOA di = new DOCINFOA();
						di.pDocName = "WelsaRix: " + imageFile;
						di.pDataType = "RAW";
						// An empty output file name is left unset, so the job goes to the printer
						// itself.
						if (outputFile != null && outputFile.Length > 0)
						{
							di.pOutputFile = outputFile;
						}

						if (StartDocPrinter(hPrinter, 1, di))
						{
							// The job header is written once, before any page, and carries the
							// raster resolution taken from dpi.
							string strCommand = String.Format("\x1B" + "E\x1B&l0O\x1B*t{0}R", dpi);
							WritePrinterString(hPrinter, strCommand);

							for (int i = 0; i < pageCount; i++)
							{
								PrintPage(hPrinter);
							}

							// A matching reset closes the job before the spooler document ends.
							WritePrinterString(hPrinter, "\x1B" + "E");
							EndDocPrinter(hPrinter);
						}

						ClosePrinter(hPrinter);
					}
				}
				finally 
				{
					this.image.Dispose();
				}
            }
			catch
			{
				return -1;
			}
            return pagesPrinted;
        }
    }	
}
