/*
 * Converts one input file, or several, into a fax-ready TIFF using one of three paths per file.
 * Printer-language streams go to an external pcl6.exe renderer or, when that executable is absent,
 * to a print service over a named pipe. GDI+-readable images are copied as they are or re-encoded
 * as CCITT Group 4 pages. All other files go to the ODCSRV conversion object that most properties
 * forward to. ConvertDocuments converts several inputs to intermediate TIFFs, joins their pages
 * and deletes the intermediates. Results pass back through the shared _retCode field, and failures
 * become exceptions with fixed text or the conversion object's message.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using ODCCOMLib;
using log4net;

namespace WelsaRix.FaxServer.Imaging {
	public class FaxDocumentServer {

		/// <summary>
		/// TIFF Compression tag values that IsFaxImage accepts; a file whose tag holds any other
		/// value is not treated as a fax image.
		/// </summary>
		private const int TiffCompressionNone = 1;
		private const int TiffCompression1D = 2;
		private const int TiffCompressionCCITT3 = 3;
		private const int TiffCompressionCCITT4 = 4;
		private const int TiffCompressionLzw = 5;
		private const int TiffCompressionRle = 32773;

		#region Print Service
		/// <summary>
		/// Sends one PrintServiceJob to the named pipe and reads the reply into lpOutBuffer,
		/// waiting up to nTimeOut milliseconds; a nonzero return means the exchange succeeded.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "CallNamedPipe", SetLastError = true)]
		private static extern int CallNamedPipe(
			string lpNamedPipeName,
			PrintServiceJob lpInBuffer,
			int nInBufferSize,
			IntPtr lpOutBuffer,
			int nOutBufferSize,
			ref int lpBytesRead,
			int nTimeOut);

		/// <summary>
		/// Sequential layout maps the fields in declaration order onto the message bytes; each path
		/// string is stored inline in a fixed 128-character buffer, so longer paths are cut off,
		/// and Marshal.SizeOf of an instance gives the message size.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		class PrintServiceJob {
			public int StructSize;
			public int Function;
			public int Result;
			public int Flags;
			public int JobId;
			public int FileType;
			public int PagesRendered;
			public int Compression;
			public int Options;
			public int HorizontalResolution;
			public int VerticalResolution;
			public int PageWidth;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string InputFile;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string OutputFile;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string NotifyPath;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public int[] Reserved;
		}
		#endregion

		private ODCSRV _docServer;
		private bool _colorSupport;
		/// <summary>
		/// Result of the most recent conversion: a page count on the print-stream and image paths,
		/// otherwise the conversion object's retCode; ConvertDocuments reads it after each
		/// ConvertDocument call.
		/// </summary>
		private int _retCode;

		private static readonly ILog _log = LogManager.GetLogger(typeof(FaxDocumentServer));


		#region Public Properties
		public string ServerName {
			get {
				return _docServer.serverName;
			}
			set {
				_docServer.serverName = value;
			}
		}

		public string PrinterName {
			get {
				return _docServer.printerName;
			}
			set {
				_docServer.printerName = value;
			}
		}

		public int JobId {
			get {
				return _docServer.JobId;
			}
		}

		/// <summary>
		/// Narrowed to short when stored, so only values within the short range reach the
		/// conversion object unchanged.
		/// </summary>
		public int JobTimeout {
			get {
				return _docServer.printJobTimeout;
			}
			set {
				_docServer.printJobTimeout = (short)value;
			}
		}

		public OutputResolutions OutputResolution {
			get {
				return (OutputResolutions)_docServer.resolution;
			}
			set {
				_docServer.resolution = (short)value;
			}
		}

		public PageTypes PageType {
			get {
				return (PageTypes)_docServer.pageType;
			}
			set {
				_docServer.pageType = (short)value;
			}
		}

		public OutputFileTypes OutputFileType {
			get {
				return (OutputFileTypes)_docServer.outputFileType;
			}
			set {
				_docServer.outputFileType = (short)value;
			}
		}

		public DitherModes DitherMode {
			get {
				return (DitherModes)_docServer.ditherMode;
			}
			set {
				_docServer.ditherMode = (short)value;
			}
		}

		/// <summary>
		/// Read only by IsFaxImage: when false, any image that is not 1 bit per pixel is rejected
		/// there and goes to the conversion object instead.
		/// </summary>
		public bool EnableColorImages {
			get { return _colorSupport; }
			set { _colorSupport = value; }
		}
		#endregion

		#region Constructor
		public FaxDocumentServer() {
			// The conversion server is created from its class (class ID 12FAB15C-0983-4C0F-84EB-3401BF9D0B62);
			// all properties above forward to it.
			_docServer = new ODCSRV();
			_docServer.outputFileType = (short)OutputFileTypes.TiffG3Normal;
		}
		#endregion

		#region ConvertDocument Method
		/// <summary>
		/// Checks run in order: print stream, then fax image, then the conversion object. Any
		/// exception inside the try, including those thrown there, is replaced by the same fixed
		/// message, so the original cause is not passed on.
		/// </summary>
		public int ConvertDocument(string inputFile, string outputFile) {
			int pagesRendered = 0;
			bool convertImage = false;
			
			try {
				// A print stream that renders zero pages counts as a failure.
				if (IsPrintStream(inputFile)) {
					_retCode = ConvertPrintStream(inputFile, outputFile);
					if (_retCode <= 0) {
						throw new Exception("internal conversion error");
					}
					return _retCode;
				}
				// Either branch returns the page count from IsFaxImage, not the count
				// ConvertImageFile returns.
				if (IsFaxImage(inputFile, ref pagesRendered, ref convertImage)) {
					if (convertImage) {
						if (ConvertImageFile(inputFile, outputFile) == 0) {
							throw new Exception("internal conversion error");
						}
					} 
					else {
						File.Copy(inputFile, outputFile, true);
					}
					_retCode = pagesRendered;
					return pagesRendered;
				}
				_docServer.ConvertDocument(inputFile, outputFile);
				_retCode = _docServer.retCode;
			} catch {
				throw new Exception("internal conversion error");
			}

			// Only the conversion-object path reaches here; a zero or negative code is turned into
			// that object's message text through its indexer.
			if (_retCode <= 0) {
				throw new Exception(_docServer[(short)_docServer.retCode]);
			}

			return _retCode;
		}
		#endregion

		#region ConvertDocuments Method
		/// <summary>
		/// Returns the sum of the inputs' page counts; a single input skips the intermediates and
		/// the join. Example: a.doc and b.pdf become a.doc.tiff and b.pdf.tiff, which are joined
		/// into outputFile with CCITT Group 4 compression and then deleted.
		/// </summary>
		public int ConvertDocuments(string[] inputFiles, string outputFile) {
			if (inputFiles.Length == 1) {
				return ConvertDocument(inputFiles[0], outputFile);
			}
			int retVal = 0;
			string[] outputFiles = new string[inputFiles.Length];
			short ftype = _docServer.outputFileType;
			if (outputFiles.Length > 1) {
				// The output type is switched only while intermediate files are produced, and it
				// is restored before the join or before an exception is thrown.
				_docServer.outputFileType = (short)OutputFileTypes.TiffPackbits;
			}

			int i = 0;
			foreach (string inputFile in inputFiles) {
				try {
					outputFiles[i] = inputFile + ".tiff";
					retVal += ConvertDocument(inputFile, outputFiles[i]);
				} catch {
					foreach (string fi in outputFiles) {
						if (fi != null) {
							File.Delete(fi);
						}
					}
					_docServer.outputFileType = ftype;
					throw new Exception("internal conversion error");
				}
				if (_retCode <= 0) {
					foreach (string fi in outputFiles) {
						if (fi != null) {
							File.Delete(fi);
						}
					}
					_docServer.outputFileType = ftype;
					throw new Exception(_docServer[(short)_retCode]);
				}
				i++;
			}
			_docServer.outputFileType = ftype;
			TiffJoinImages(outputFiles, outputFile, EncoderValue.CompressionCCITT4);
			foreach (string fi in outputFiles) {
				File.Delete(fi);
			}
			return retVal;
		}
		#endregion

		#region StartServerProcess Method
		public void StartServerProcess() {
			_docServer.StartServerProcess();
		}
		#endregion

		#region GetEncoderInfo Method
		/// <summary>
		/// Scans the installed GDI+ encoders in order and returns the first whose MIME type matches
		/// exactly, or null when none does.
		/// </summary>
		public static ImageCodecInfo GetEncoderInfo(string mimeType) {
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();

			for (int j = 0; j < encoders.Length; ++j) {
				if (encoders[j].MimeType == mimeType) {
					return encoders[j];
				}
			}
			return null;
		}
		#endregion

		#region IsFaxImage Method
		/// <summary>
		/// Returns true when the file can be sent as a TIFF fax image, setting pageCount to its
		/// frame count (1 when frames cannot be counted) and convert when it must be re-encoded. A
		/// file that GDI+ cannot open returns false and leaves pageCount unchanged.
		/// </summary>
		private bool IsFaxImage(String imageFile, ref int pageCount, ref bool convert) {
			convert = false;
			Image img;
			
			try {
				img = Image.FromFile(imageFile);
			} catch {
				return false;
			}

			int compression = -1;

			try {
				PropertyItem pi = img.GetPropertyItem(0x0103);
				// The first byte is the low byte and the second the high byte; for example, bytes
				// {4, 0} give 4. Without the tag, compression stays -1 and the switch rejects the
				// file.
				compression = (pi.Value[1] << 8) | pi.Value[0];
			}
			catch {
			}

            try {
                pageCount = img.GetFrameCount(FrameDimension.Page);
            }
            catch {
                pageCount = 1;
            }

			// Re-encoding is needed for pages wider than the fax width or with vertical resolution
			// under half the horizontal; for example, 204 by 98 dpi gives 98 < 102, so convert is
			// set.
			if (img.Width > ImageConverter.FaxPixelWidth || img.VerticalResolution < (img.HorizontalResolution / 2)) {
                convert = true;
            }

			if (img.PixelFormat != PixelFormat.Format1bppIndexed) {
				if (_colorSupport == false) {
					img.Dispose();
					return false;
				}
				else {
					convert = true;
					// Color images are only accepted when color support is on. Forcing compression
					// to TiffCompressionNone makes the switch below accept the file, and the convert flag sends it
					// through ConvertImageFile.
					compression = TiffCompressionNone;
				}
				
			}

			img.Dispose();

			switch (compression) {
				case TiffCompressionNone:	// Uncompressed mono
				case TiffCompression1D:	// CCITT Group 3 1-Dimensional Modified Huffman run length encoding
				case TiffCompressionCCITT3:	// CCITT Group 3 fax encoding
				case TiffCompressionCCITT4:	// CCITT Group 4 fax encoding
				case TiffCompressionLzw:	// LZW
				case TiffCompressionRle:	// Packbits
					return true;
				default:
					return false;
			}
		}

		public static int ConvertImageFile(string imageFile, string outputFile) {
			return ConvertImageFile(imageFile, outputFile, 0);
		}

		/// <summary>
		/// Page 0 comes from one loaded copy of the file and is saved with MultiFrame; later pages
		/// come from a second copy whose active frame advances page by page and are appended with
		/// SaveAdd; a final Flush completes the file. Returns 0 before writing anything when page 0
		/// cannot be converted; otherwise it returns the page count, which includes pages skipped
		/// because their conversion returned null.
		/// </summary>
		public static int ConvertImageFile(string imageFile, string outputFile, int dpi) {
			ImageCodecInfo ici = GetEncoderInfo("image/tiff");
			Bitmap bitmap = (Bitmap)Image.FromFile(imageFile);
			Bitmap firstPage = ImageConverter.ConvertImage(bitmap, dpi);
			if (firstPage == null) {
				return 0;
			}
			// ConvertImage may return its input unchanged, so the original is disposed only when a
			// new bitmap replaced it.
			if (firstPage != bitmap) {
				bitmap.Dispose();
				bitmap = firstPage;
			}
			EncoderParameters ep = new EncoderParameters(2);

			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
			ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionCCITT4);
			Bitmap inImage = (Bitmap)Image.FromFile(imageFile);
			int pageCount;
			try {
				pageCount = inImage.GetFrameCount(FrameDimension.Page);
			}
			catch {
				pageCount = 1;
			}
			int j = 0;
			for (int i = 0; i < pageCount; i++) {
				if (i == 0) {
					bitmap.Save(outputFile, ici, ep);
				}
				else {							
					inImage.SelectActiveFrame(FrameDimension.Page, i);
					Bitmap convertedPage = ImageConverter.ConvertImage(inImage, dpi);
					if (convertedPage != null) {
						ep = new EncoderParameters(2);
						ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
						ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionCCITT4);
						bitmap.SaveAdd(convertedPage, ep);
						// inImage itself must survive because later frames are still read from it.
						if (convertedPage != inImage) {
							convertedPage.Dispose();
						}
					}
				}
				j++;
			}
			inImage.Dispose();
			ep = new EncoderParameters(1);
			ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
			bitmap.SaveAdd(ep);
			bitmap.Dispose();
			return j;
		}
		#endregion
		
		#region IsPrintStream Method
		/// <summary>
		/// Reads at most the first 128 bytes and searches them for any printer-language marker; two
		/// fixed leading byte signatures return false before the search. A file that cannot be
		/// opened is not a print stream.
		/// </summary>
		private bool IsPrintStream(string printFile) {
			FileStream fs;
			
			try {
				fs = new FileStream(printFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			} 
			catch {
				return false;
			}
			
			byte[] b = new byte[128];
			fs.Read(b, 0, b.Length);
			fs.Close();
			
			if (b[0] == 0xD0 && b[1] == 0xCF) {
				return false;
			}

			if (b[0] == 0x25 && b[1] == 0x50 && b[2] == 0x44 && b[3] == 0x46) {
				return false;
			}
			string[] psStrings = new string[] {
				"\x1B" + "E",			// PCL reset
				"\x1B" + "%-12345X",	// PJL enter language
				"%!PS",					// PostScript document start
				"\x1B" + "&l",			// PCL 6 enter language
				"\x1B" + "(s",			// PCL 5 enter language
				"@PJL ENTER LANGUAGE"	// PJL enter language
			};
			foreach (string ps in psStrings) {
				int si = 0;
				for (int i = 0; i < b.Length; i++) {
					if (ps[si] == b[i]) {
						if (++si == ps.Length) {
							return true;
						}
					}
					else {
						si = 0;
					}
				}
			}
			return false;
		}
		#endregion

		#region ConvertPrintStream Method
		/// <summary>
		/// Returns the number of pages found in the output, or 0, which ConvertDocument treats as
		/// failure.
		/// </summary>
		private int ConvertPrintStream(string inputFile, string outputFile) { 
			int pagesRendered = 0;
			
			string assemblyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string pcl6Path = Path.Combine(assemblyDir, "pcl6.exe");
			
			if (File.Exists(pcl6Path)) {
				// Double quotes are removed from both paths so they cannot end the quoted
				// arguments early.
				string arguments = String.Format(" -dNOPAUSE -sDEVICE=tiffg3 \"-sOutputFile={0}\" \"{1}\"", outputFile.Replace("\"", ""), inputFile.Replace("\"", ""));

				_log.Debug("ivoking: " + pcl6Path);
				_log.Debug("params: " + arguments);
				
				// Set in this process before Process.Start so the child inherits it; an existing
				// value is kept. Example: an assembly folder C:\app gives C:/app/fonts/.
				string fontDir = Environment.GetEnvironmentVariable("PCLFONTSOURCE");
				if (string.IsNullOrEmpty(fontDir)) {
					fontDir = Path.Combine(assemblyDir, "fonts").Replace("\\", "/");
					fontDir += "/";
					Environment.SetEnvironmentVariable("PCLFONTSOURCE", fontDir);
				}
				
				Process proc = Process.Start(pcl6Path, arguments);
				// Waits up to 600000 ms (ten minutes), then kills the renderer and waits again so
				// it has exited before its output is read.
				if (!proc.WaitForExit(600000)) {
					proc.Kill();
					proc.WaitForExit();
				}
				
				try {
					// A missing or unreadable output file leaves pagesRendered at 0.
					Image img = Image.FromFile(outputFile);
					pagesRendered = img.GetFrameCount(FrameDimension.Page);
					img.Dispose();
				}
				catch {}

				_log.Debug(String.Format("exit code: {0}, pages rendered: {1}", proc.ExitCode, pagesRendered));
			} 
			else {
				PrintServiceJob pj = new PrintServiceJob();
				pj.StructSize = Marshal.SizeOf(pj);
				pj.Function = 1;
				pj.Compression = 4;
				pj.HorizontalResolution = 200;
				pj.VerticalResolution = 200;
				pj.PageWidth = ImageConverter.FaxPixelWidth;
				pj.InputFile = Path.GetFullPath(inputFile);
				pj.OutputFile = Path.GetFullPath(outputFile);
				int size = Marshal.SizeOf(pj);
				// The reply buffer has the request's size and starts as a copy of it; pj is
				// overwritten from it only when the pipe call succeeds, otherwise PagesRendered
				// stays 0.
				IntPtr replyBuffer = Marshal.AllocHGlobal(size);
				Marshal.StructureToPtr(pj, replyBuffer, false);
				int bytesRead = 0;
				if (CallNamedPipe(@"\\.\pipe\fcprintsvc", pj, size, replyBuffer, size, ref bytesRead, 15000) != 0) {
					Marshal.PtrToStructure(replyBuffer, pj);
				}
				Marshal.FreeHGlobal(replyBuffer);
				pagesRendered = pj.PagesRendered;
			}
			return pagesRendered;
		}
		#endregion

		#region TiffJoinImages Method
		/// <summary>
		/// Writes every page of every input, in order, into one multi-page TIFF; for example,
		/// inputs of 2 and 3 pages give 5 pages. A single input is copied as is and keeps its own
		/// compression. The first page saved is frame 0 of bitmap, a separate load of the first
		/// file; each later frame is appended from inImage, and a final Flush ends the file.
		/// </summary>
		public void TiffJoinImages(string[] imageFiles, string outputFile, EncoderValue encoderValue) {
			try {
				if (imageFiles.Length == 1) {
					File.Copy(imageFiles[0], outputFile, true);
					return;
				}
				ImageCodecInfo ici = GetEncoderInfo("image/tiff");
				// Image.FromFile keeps this file open until bitmap is disposed at the end.
				Bitmap bitmap = (Bitmap)Image.FromFile(imageFiles[0]);
				EncoderParameters ep = new EncoderParameters(2);
				ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
				ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)encoderValue);
				int j = 0;
				for (int i = 0; i < imageFiles.Length; i++) {
					Bitmap inImage = (Bitmap)Image.FromFile(imageFiles[i]);
					for (int k = 0; k < inImage.GetFrameCount(FrameDimension.Page); k++) {
						inImage.SelectActiveFrame(FrameDimension.Page, k);
						if (j == 0) {
							bitmap.Save(outputFile, ici, ep);
						}
						else {
							ep = new EncoderParameters(2);
							ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
							ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)encoderValue);
							bitmap.SaveAdd(inImage, ep);
						}
						j++;
					}
					inImage.Dispose();
				}
				ep = new EncoderParameters(1);
				ep.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
				bitmap.SaveAdd(ep);
				bitmap.Dispose();
			}
			catch (Exception) {
				throw;
			}
		}
		#endregion

		
	}
}
