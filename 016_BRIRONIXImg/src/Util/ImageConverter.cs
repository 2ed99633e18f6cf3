/*
 * Resamples bitmaps to fax or fixed-DPI 1bpp images and rewrites TIFF files with one strip per
 * page. ConvertImage scales a bitmap either to a requested DPI or to a 1728-pixel-wide page tagged
 * 204x196 DPI, then ConvertPixelFormat turns the 24-bit result into 1bpp through a GDI DIB section
 * and BitBlt. ConvertToSingleStrip uses BitMiracle LibTiff.Classic to copy each page's tags and
 * strip data into a new file. IsLowRes and IsMultiStrip are separate GDI+ checks of width,
 * resolution and rows per strip.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

using BitMiracle.LibTiff.Classic;
using System.Drawing.Drawing2D;

namespace BRIRONIX.Img.Util
{
	/// <summary>
	/// Summary description for ImageConverter.
	/// </summary>
	public class ImageConverter
	{

		[DllImport("gdi32.dll")]
        static extern bool DeleteObject(IntPtr hObject);
		[DllImport("user32.dll")]
        static extern int InvalidateRect(IntPtr hwnd, IntPtr rect, int bErase);


		/// <summary>
		/// Fax line width in pixels: ConvertImage's fax mode always produces it, and IsLowRes
		/// reports anything wider as low resolution.
		/// </summary>
		public const int FaxPixelWidth = 1728;
		const int DitherImage = 0x1000;
		const int InvertImage = 0x2000;
		static uint BI_RGB = 0, DIB_RGB_COLORS = 0;
		/// <summary>
		/// The GDI SRCCOPY raster operation, which makes BitBlt copy source pixels directly; the
		/// static constructor assigns the same value in decimal.
		/// </summary>
		static int SRCCOPY = 0x00CC0020;


		/// <summary>
		/// Laid out as a Win32 BITMAPINFO: the 40-byte header fields in order, then a 256-entry
		/// color table, enough for both 2-color and 256-color palettes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
			private struct BITMAPINFO
		{
			public uint biSize;
			public int biWidth;
			public int biHeight;
			public short biPlanes;
			public short biBitCount;
			public uint biCompression;
			public uint biSizeImage;
			public int biXPelsPerMeter;
			public int biYPelsPerMeter;
			public uint biClrUsed;
			public uint biClrImportant;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=256)]
			public uint[] cols;
		};

        
		static ImageConverter()
		{
			SRCCOPY = unchecked((int)(13369376));
			BI_RGB = 0;
			DIB_RGB_COLORS = 0;
		}

		[DllImport("WelsaRix.Imaging.dll")]
		static extern void Convert24bppTo1bpp(IntPtr srcPtr, int srcStride, IntPtr dstPtr, int dstStride,
			int width, int height, int contrast);


		public static Bitmap ConvertImage(Bitmap bitmap)
		{
			return ConvertImage(bitmap, 0);
		}

		/// <summary>
		/// The caller gets the same instance back when it is already 1728 px wide, 1bpp, with
		/// vertical resolution over half the horizontal one (dpi &lt;= 0), or when both resolutions
		/// equal dpi (dpi &gt; 0); otherwise a new bitmap, or null if anything throws.
		/// </summary>
		public static Bitmap ConvertImage(Bitmap bitmap, int dpi)
		{
			if (dpi <= 0)
			{
				if (bitmap.Width == FaxPixelWidth && bitmap.VerticalResolution > bitmap.HorizontalResolution / 2.0f
					&& bitmap.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
					return bitmap;
			}
			else
			{
				if (bitmap.VerticalResolution == dpi && bitmap.HorizontalResolution == dpi)
					return bitmap;
			}

			Bitmap convertedImage;

			try 
			{
				Rectangle rect = new Rectangle();
				rect.X = 0;
				rect.Y = 0;

				if (dpi > 0)
				{
					// Keeps the physical size: 2550 px at 300 dpi with dpi 200 gives 2550 * 200 /
					// 300 = 1700 px.
					rect.Width = (int)(bitmap.Width * dpi / bitmap.HorizontalResolution);
					rect.Height = (int)(bitmap.Height * dpi / bitmap.VerticalResolution);
				}
				else
				{
					rect.Width = FaxPixelWidth;
					// Scales the height by the factor that brings the width in inches to 1728 px:
					// 2550x3300 at 300 dpi is 8.5x11 in, so 11 * 1728 / 8.5 = 2236.2, truncated to
					// 2236.
					rect.Height = (int)(bitmap.Height / bitmap.VerticalResolution * 1728.0f / (bitmap.Width / bitmap.HorizontalResolution));
				}

				Rectangle sourceRect = new Rectangle();
				sourceRect.X = 0;
				sourceRect.Y = 0;
				sourceRect.Width = bitmap.Width;
				sourceRect.Height = bitmap.Height;

				using (Bitmap result = new Bitmap(rect.Width, rect.Height,
					System.Drawing.Imaging.PixelFormat.Format24bppRgb))
				{

					if (dpi > 0)
						result.SetResolution(dpi, dpi);
					else
						result.SetResolution(204.0f, 196.0f);

					Graphics g = Graphics.FromImage(result);
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.DrawImage(bitmap, rect, sourceRect, GraphicsUnit.Pixel);
					g.Dispose();
					Bitmap tImage = ConvertPixelFormat(result, 1);
					tImage.SetResolution(result.HorizontalResolution, result.VerticalResolution);
					convertedImage = tImage;
				}
			}
			catch
			{
				convertedImage = null;
			}
			return convertedImage;
		}

		/// <summary>
		/// Only bpp 1 and 8 are handled; anything else returns null. GetHbitmap gives a GDI copy of
		/// b, BitBlt copies it into a DIB section carrying the palette below, and Image.FromHbitmap
		/// copies the DIB into a managed Bitmap, so both GDI bitmaps and the DCs are released
		/// before returning.
		/// </summary>
		public static Bitmap ConvertPixelFormat(Bitmap b, int bpp)
		{
			switch (bpp)
			{
				case 1:
				case 8:
					#region Black And White
					IntPtr bits;

					// retrieve bitmap info and pixel data
					int w = b.Width;  // width of image
					int h = b.Height;  // height of image
					IntPtr ibits = b.GetHbitmap();

					BITMAPINFO bi = new BITMAPINFO();
					bi.biSize = 40;
					bi.biWidth = w;
					bi.biHeight = h;
					bi.biPlanes = 1;
					bi.biBitCount = (short)bpp;
					bi.biCompression = BI_RGB;
					// Width rounded up to a multiple of 8, times height, over 8: w = 1730, h = 10
					// gives 1736 * 10 / 8 = 2170 bytes.
					bi.biSizeImage = (uint)(((w + 7) & 0xFFFFFFF8)*h/8);
					bi.biXPelsPerMeter = 1000000;
					bi.biYPelsPerMeter = 1000000;
					uint ncols = (uint)1 << (bpp & 0x1F);
					bi.biClrUsed = ncols;
					bi.biClrImportant = ncols;
					bi.cols = new uint[256];

					// 8bpp gets a 256-step gray ramp; 1bpp gets black at index 0 and white at
					// index 1.
					if (bpp != 1)
						for (int i = 0; i < (uint)ncols; i++)
							bi.cols[i] = MAKERGB(i, i, i);
					else
					{
						bi.cols[0] = MAKERGB(0, 0, 0);
						bi.cols[1] = MAKERGB(255, 255, 255);
					}

					// create a device-independent bitmap and select pixel data into it
					IntPtr hBitmap = CreateDIBSection(IntPtr.Zero,
						ref bi, DIB_RGB_COLORS, out bits, IntPtr.Zero, 0);

					IntPtr hdc = GetDC(IntPtr.Zero);
					IntPtr fromDC = CreateCompatibleDC(hdc);
					SelectObject(fromDC, ibits);

					IntPtr toDC = CreateCompatibleDC(hdc);
					SelectObject(toDC, hBitmap);

					BitBlt(toDC, 0, 0, w, h,
						fromDC, 0, 0, SRCCOPY);

					Bitmap m = System.Drawing.Image.FromHbitmap(hBitmap);
			
					DeleteDC(fromDC);
					DeleteDC(toDC);
					ReleaseDC(IntPtr.Zero, hdc);
					DeleteObject(ibits);
					DeleteObject(hBitmap);
					return m;
					#endregion
			}

			return null;

		}


		/// <summary>
		/// Packs b into bits 0–7, r into 8–15 and g into 16–23; every call here passes equal r, g
		/// and b, so this channel placement does not change those entries.
		/// </summary>
		static uint MAKERGB(int r, int g, int b)
		{
			return (uint) ((b & 0xff) |
				((int)(r & 0xff) << 8) |
				((int)(g & 0xff) << 16));
		}

		#region Convert Single Strip Tiff or Compression Tiff

		/// <summary>
		/// Converts a Tiff Into a Single Strip Tiff
		/// </summary>
		/// <param name="inputFile">Source file in local hard drive</param>
		/// <param name="outputFile">Converted file in local hard drive</param>
		/// <returns>status</returns>
		public static bool ConvertToSingleStrip(string inputFile, string outputFile)
		{
			// False when the input cannot be opened, is tiled, or any step throws; otherwise each
			// input directory becomes one output directory.
			bool retVal = true;

			try
			{
				using (Tiff inputTif = Tiff.Open(inputFile, "r")) 
				{

					if (inputTif == null)
						return false;

					if(!inputTif.IsTiled()) 
					{
						using (Tiff output = Tiff.Open(outputFile, "w")) 
						{
                            short directories = inputTif.NumberOfDirectories();
                            for (short d = 0; d < directories; d++)
                            {
                                inputTif.SetDirectory(d);

							    // copyTags runs first because it sets ROWSPERSTRIP to the full
							    // height that makes the single written strip cover the page;
							    // WriteDirectory then ends this page before the next SetDirectory.
							    copyTags(inputTif, output);
							    copyStrips(inputTif, output);
							
							    output.WriteDirectory();

                            }
                            output.Close();
						
						}
						inputTif.Close();
					}
					else
						return false;
				}
			}
			catch
			{
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Reads every strip of the current directory back-to-back into one buffer and writes the
		/// total as strip 0. Compressed data is decoded and re-encoded; uncompressed data is copied
		/// raw, and a missing COMPRESSION field counts as uncompressed. Example: 275 strips of 8
		/// rows at 1728 px, 1bpp, are 1728 bytes each, so the buffer holds 475200 bytes.
		/// </summary>
		private static void copyStrips(Tiff input, Tiff output)
		{
			bool encoded = false;

			FieldValue[] value = input.GetField(TiffTag.COMPRESSION);
			
			if(value != null)
				encoded = !(value[0].ToInt() == (int)Compression.NONE);

			int stripCount = input.NumberOfStrips();
			int size = 0;
			byte[] stripsData = new byte[stripCount * input.StripSize()];

			for (int stripNumber = 0; stripNumber < stripCount; stripNumber++) 
			{
				int count = readStrip(input, stripNumber, stripsData, size, encoded);
				size = size + count;
			}

			writeStrip(output, stripsData, size, encoded);
		}

		/// <summary>
		/// Tries every tag number from 0 to 65534 and copies each one the input has, except
		/// TILELENGTH, the strip layout tags and SUBIFD, because the output gets its own strip
		/// layout.
		/// </summary>
		private static void copyTags(Tiff input, Tiff output)
		{
			for(ushort i = 0; i < ushort.MaxValue; i++)
			{
			    TiffTag tag = (TiffTag) i;

			    if (tag == TiffTag.TILELENGTH)
				    continue;

			    FieldValue[] value = input.GetField(tag);

			    if (value == null)
				    continue;

			    if (tag == TiffTag.ROWSPERSTRIP || tag == TiffTag.STRIPOFFSETS || tag == TiffTag.STRIPBYTECOUNTS || tag == TiffTag.SUBIFD)
				    continue;

                output.GetTagMethods().SetField(output, tag, value);


			}

			int height = input.GetField(TiffTag.IMAGELENGTH)[0].ToInt(); 
            output.SetField(TiffTag.ROWSPERSTRIP, new object[] { (int)height });
		}
		#endregion

		/// <summary>
		/// Check Whether Image Is a Low Resolution
		/// </summary>
		/// <param name="imageFile">file path</param>
		/// <returns>isLowRes true , false </returns>
		public static bool IsLowRes(string imageFile)
		{
			// True when the image is wider than 1728 px or its vertical resolution is under half
			// the horizontal one, e.g. 204x98 DPI; a file that cannot be loaded gives false.
			bool isLowRes = false;

			try
			{
				using (Image tempImg = Image.FromFile(imageFile)) 
				{
					if (tempImg.Width > FaxPixelWidth 
						|| tempImg.VerticalResolution < tempImg.HorizontalResolution / 2.0f) 
					{
						isLowRes = true;
					}
					tempImg.Dispose();
				}
			}
			catch
			{
			}
			return isLowRes;
		}

		/// <summary>
		/// Check Whether Image Is a Multi Strip Image (not a single strip image)
		/// </summary>
		/// <param name="imageFile">file path</param>
		/// <returns>isMultiStrip true , false </returns>
		public static bool IsMultiStrip(string imageFile)
		{
			bool isMultiStrip = false;

			try
			{
				using (Image tempImg = Image.FromFile(imageFile)) 
				{
					int stripHeight = tempImg.Height;
					try
					{
						// Tag 278 is TIFF RowsPerStrip, read from its first two bytes as
						// little-endian. If the tag is missing, the strip height stays the full
						// height and the result is false; a 2200-row page with 8 rows per strip
						// gives true.
						PropertyItem property = tempImg.GetPropertyItem(278);
						stripHeight = (property.Value[1] << 8) | property.Value[0];
					}
					catch {}
					isMultiStrip = (stripHeight < tempImg.Height);
					tempImg.Dispose();
				}
			}
			catch
			{
			}
			return isMultiStrip;
		}

		/// <summary>
		/// Returns the byte count read, which copyStrips adds to offset, and never reads past the
		/// space left in buffer.
		/// </summary>
		private static int readStrip( Tiff image, int stripNumber, byte[] buffer, int offset, bool encoded)
		{
			if (encoded)
				return image.ReadEncodedStrip(stripNumber, buffer, offset, buffer.Length - offset);
			else
				return image.ReadRawStrip(stripNumber, buffer, offset, buffer.Length - offset);
		}

		private static void  writeStrip(Tiff image, byte[] stripsData, int count, bool encoded)
		{
			if (encoded)
				image.WriteEncodedStrip(0, stripsData, count);
			else
				image.WriteRawStrip(0, stripsData, count);
		}
		

		#region Native Constants & Function Declarations

		[DllImport("gdi32.dll")]
			static extern IntPtr CreateCompatibleDC(IntPtr hdc);
		[DllImport("gdi32.dll")]
			static extern int DeleteDC(IntPtr hdc);
		[DllImport("gdi32.dll")]
			static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
		[DllImport("gdi32.dll")]
			static extern int BitBlt(IntPtr hdcDst, int xDst, int yDst, int w, int h,
			IntPtr hdcSrc, int xSrc, int ySrc, int rop);
		[DllImport("user32.dll")]
			static extern IntPtr GetDC(IntPtr hwnd);
		[DllImport("user32.dll")]
			static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
		[DllImport("gdi32.dll")]
			static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO bmi,
			uint Usage, out IntPtr bits, IntPtr hSection, uint dwOffset);

		#endregion 
	}
}
