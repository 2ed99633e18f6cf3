/*
 * Fits raster images to the fax page, reduces them to 1 or 8 bits per pixel, and inspects or
 * rewrites TIFF files. ConvertImage rescales an image onto a 24-bit canvas, then hands it to
 * ConvertPixelFormat, which round-trips it through GDI handles so that a BitBlt maps the colours
 * onto a fixed palette. IsLowRes and IsMultiStrip read only the image header and return false when
 * the file cannot be read. ConvertToSingleStrip walks every TIFF page through copyTags, copyStrips
 * and a directory write, in that order, so each output page holds its whole image in one strip.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using System.Reflection;
using WelsaRix.Common;

namespace WelsaRix.FaxServer.Imaging
{
	public enum DitherModes
	{
		Default = 0,
		Monochrome = 1,
		ImageMaker = 2,
		Windows = 3,
		Whiteness = 4,
		Blackness = 5,
		ErrorDiffusion = 6
	}

	//Select the desired output file type. Tiff types are selectable between compressed and uncompressed.
	public enum OutputFileTypes
	{
		TiffGama = 0,
		TiffNormal = 1,
		Dcx = 2,
		Pcx = 3,
		TiffG3Reversed = 4,
		TiffG3Normal = 5,
		TiffG4Reversed = 6,
		TiffG4Normal = 7,
		TiffPackbits = 8,
		TiffCustom = 9,
		Bmp = 10,
		Pdf = 11,
		Png = 12,
		Pdf1Bit = 13,
		Png8Bit = 103,
		Pdf8Bit = 104,
		Pdf8BitGray = 105,
		Png8BitGray = 106,
		Tiff24BitPackbits = 200,
		Bmp24Bit = 201,
		Jpeg24Bit = 202,
		Tiff24BitUncompressed = 203,
		Png24Bit = 204,
		Pdf24Bit = 205,
		Tiff24BitJpeg = 206,
	}

	//Output resolutions
	public enum OutputResolutions
	{
		Default = 0,
		Normal = 1,
		Fine = 2,
		Coarse = 3,
		Dpi200 = 4,
		Dpi300 = 5,
		Dpi400	= 6
	}

	//Page sizes of the document server; no size is named by the code
	public enum PageTypes
	{
		Default = 0
	}

	public class ImageConverter
	{
		/// <summary>
		/// Width in pixels of one fax scan line; ConvertImage checks it and scales to it when no
		/// dpi is given.
		/// </summary>
		public const int FaxPixelWidth = 1728;

		const int DitherImage				= 0x00001000;
		const int InvertImage				= 0x00002000;

		static int SRCCOPY = 0xcc0020;
		static uint BI_RGB = 0;
		static uint DIB_RGB_COLORS = 0;

		[StructLayout(LayoutKind.Sequential)]
		struct BITMAPINFO 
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

		[DllImport("WelsaRix.Imaging.dll",CharSet=CharSet.Auto)]
		private static extern void Convert24bppTo1bpp(IntPtr srcPtr, int srcStride, IntPtr dstPtr, int dstStride, int width, int height, int contrast);

		[DllImport("gdi32.dll")]
		static extern bool DeleteObject(IntPtr hObject);

		[DllImport("user32.dll")]
		static extern int InvalidateRect(IntPtr hwnd, IntPtr rect, int bErase);

		[DllImport("user32.dll")]
		static extern IntPtr GetDC(IntPtr hwnd);

		[DllImport("gdi32.dll")]
		static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("user32.dll")]
		static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

		[DllImport("gdi32.dll")]
		static extern int DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		static extern int BitBlt(IntPtr hdcDst, int xDst, int yDst, int w, int h, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

		[DllImport("gdi32.dll")]
		static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO bmi, uint Usage, out IntPtr bits, IntPtr hSection, uint dwOffset);

		/// <summary>
		/// Passing 0 selects the fax-size path of the two-argument overload.
		/// </summary>
		public static Bitmap ConvertImage(Bitmap bitmap)
		{
			return ConvertImage(bitmap, 0);
		}

		public static Bitmap ConvertImage(Bitmap bitmap, int dpi)
		{
			// When the input already matches the target, the same instance is returned and no new
			// bitmap is made, so callers must not dispose the input as if it were a copy.
			if (dpi <= 0)
			{
				// validate the resolution and pixel format, return if we are ok
				if (bitmap.Width == FaxPixelWidth && 
					bitmap.VerticalResolution > bitmap.HorizontalResolution / 2.0 &&
					bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
					return bitmap;
			}
			else
			{
				// validate the resolution only
				if (bitmap.VerticalResolution == dpi && bitmap.HorizontalResolution == dpi)
					return bitmap;
			}


			try
			{
				// redraw the image to the fax size first
				Rectangle resizeRect = new Rectangle();
				resizeRect.X = 0;
				resizeRect.Y = 0;
				if (dpi <= 0)
				{
					resizeRect.Width = FaxPixelWidth;
					// Keeps the page's physical aspect in inches at a width of 1728 pixels, e.g.
					// 2550x3300 at 300 dpi is 8.5 by 11 inches, giving 11 * 1728 / 8.5 = 2236
					// rows.
					resizeRect.Height = (int)((bitmap.Height / bitmap.VerticalResolution * FaxPixelWidth) / (bitmap.Width / bitmap.HorizontalResolution));
				}
				else
				{
					// Rescales in proportion to the new dpi, e.g. 1000 pixels at 100 dpi become
					// 2000 pixels at 200 dpi.
					resizeRect.Width = (int)(bitmap.Width * dpi / bitmap.HorizontalResolution);
					resizeRect.Height = (int)(bitmap.Height * dpi / bitmap.VerticalResolution);
				}

				Rectangle bmpRect = new Rectangle();
				bmpRect.X = 0;
				bmpRect.Y = 0;
				bmpRect.Width = bitmap.Width;   
				bmpRect.Height = bitmap.Height;

				using (Bitmap tempBitmap = new Bitmap(resizeRect.Width, resizeRect.Height, PixelFormat.Format24bppRgb))
				{
					if (dpi <= 0)
					{
						// Fax-size output is tagged 204 by 196 dpi, whatever the source resolution
						// was.
						tempBitmap.SetResolution(204, 196);
					}
					else
					{
						tempBitmap.SetResolution(dpi, dpi);
					} 
					Graphics g = Graphics.FromImage(tempBitmap);
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.DrawImage(bitmap, resizeRect, bmpRect, GraphicsUnit.Pixel);
					g.Dispose();

					// now convert the image to a 1bpp image
					Bitmap newBitmap = ConvertPixelFormat(tempBitmap, 1);
					// The GDI round trip does not keep the resolution, so it is copied back from
					// the 24-bit canvas.
					newBitmap.SetResolution(tempBitmap.HorizontalResolution, tempBitmap.VerticalResolution);

					return newBitmap;
				}
			}
			catch
			{
				// Any failure while scaling or converting yields null rather than an exception.
				return null;
			}
		}

		public static bool IsLowRes(string imageFile)
		{
			bool isLow = false;
			try
			{
				using (Image image = Image.FromFile(imageFile))
				{
					// A vertical resolution under half the horizontal one counts as low, e.g.
					// 204x98 gives 98 < 102.
					if (image.Width > FaxPixelWidth || image.VerticalResolution < image.HorizontalResolution / 2.0)
						isLow = true;
					image.Dispose();
				}
			}
			catch
			{}

			return isLow;
		}

		public static bool IsMultiStrip(string imageFile)
		{
			bool isMulti = false;
			try
			{
				using (Image image = Image.FromFile(imageFile))
				{
					int rowsPerStrip = image.Height;
					try
					{
						// Tag 278 is the TIFF RowsPerStrip field; if it is absent, GetPropertyItem
						// throws and the whole height is kept, so the file counts as single-strip.
						PropertyItem prop = image.GetPropertyItem(278);
						// Only the two low bytes are read, little-endian.
						rowsPerStrip = ((int)prop.Value[1] << 8) + prop.Value[0];
					}
					catch
					{}
					
					isMulti = (rowsPerStrip < image.Height);

					image.Dispose();
				}
			}
			catch
			{}

			return isMulti;
		}

		public static Bitmap ConvertPixelFormat(Bitmap b, int bpp)
		{
			// Only 1 and 8 bits per pixel are handled; any other value returns null.
			switch (bpp)
			{
				case 1:
				case 8:
					int width = b.Width;
					int height = b.Height;
					IntPtr hBmp = b.GetHbitmap();
					IntPtr srcDC, dstDC, hOldBmp;
					IntPtr hNewDIB = IntPtr.Zero;
					IntPtr dstPtr;

					BITMAPINFO bmi;
					bmi = new BITMAPINFO();
					bmi.biSize = 40;
					bmi.biWidth = width;
					// A positive height makes a bottom-up DIB, the same row order GDI uses for the
					// source.
					bmi.biHeight = height;
					bmi.biPlanes = 1;
					bmi.biBitCount = (short)bpp;
					bmi.biCompression = BI_RGB;
					// Rows are rounded up to whole bytes, e.g. 1728 x 2236 at 1 bpp gives 1728 *
					// 2236 / 8 bytes.
					bmi.biSizeImage = (uint)(((width+7)&~7)*height/8);
					bmi.biXPelsPerMeter = 1000000;
					bmi.biYPelsPerMeter = 1000000;
					uint ncols = (uint)(1 << bpp);
					bmi.biClrUsed = ncols;
					bmi.biClrImportant = ncols;
					bmi.cols = new uint[256];
					if (bpp == 1)
					{
						// Index 0 is black and index 1 white in the two-colour palette.
						bmi.cols[0] = MAKERGB(0,0,0);
						bmi.cols[1] = MAKERGB(255,255,255);
					}
					else
					{
						for (int i=0; i<ncols; i++)
						{
							// The 8-bit palette is a 256-step grey ramp.
							bmi.cols[i] = MAKERGB(i,i,i);
						}
					}
					hNewDIB = CreateDIBSection(IntPtr.Zero, ref bmi, DIB_RGB_COLORS, out dstPtr, IntPtr.Zero, 0);

					srcDC = GetDC(IntPtr.Zero);

					// Select old Src bitmap
					IntPtr hSrcDC = CreateCompatibleDC(srcDC);
					SelectObject(hSrcDC, hBmp);
	
					// Select destination DIB
					IntPtr hDstDC = CreateCompatibleDC(srcDC);
					hOldBmp = SelectObject(hDstDC, hNewDIB);
	
					// Convert
					BitBlt(hDstDC, 0, 0, width, height, hSrcDC, 0, 0, SRCCOPY);

					Bitmap result = Bitmap.FromHbitmap(hNewDIB);					

					// Both memory DCs, the screen DC and both bitmap handles are released before
					// returning, after the managed result has been built from the DIB.
					DeleteDC(hSrcDC);
					DeleteDC(hDstDC);
					// We don't need this anymore
					ReleaseDC(IntPtr.Zero, srcDC);
					DeleteObject(hBmp);
					DeleteObject(hNewDIB);

					return result;
			}
			return null; 
		}

		public static bool ConvertToSingleStrip(string inputFile, string outputFile)
		{
			try
			{
				using (Tiff input = Tiff.Open(inputFile, "r"))
				{
					if (input == null)
						return false;
					// Tiled files are refused because only strips are read and rewritten.
					if (input.IsTiled())
						return false;

					using (Tiff output = Tiff.Open(outputFile, "w"))
					{
						int dircount = input.NumberOfDirectories();
						// Each page runs tags, strips, then WriteDirectory, so the next page
						// starts a new directory.
						for (short i = 0; i < dircount; ++i)
						{
							input.SetDirectory(i);
							copyTags(input, output);
							copyStrips(input, output);
							output.WriteDirectory();
						}
						output.Close();
					}

					input.Close();
				}
			}
			catch
			{
				// Any exception while opening, reading or writing gives false.
				return false;
			}

			return true;
		}

		private static void copyTags(Tiff input, Tiff output)
		{
			// Probes every possible tag number and copies each one the input has, except the strip
			// and tile layout tags, which would describe the input's old layout.
			for (ushort i = 0; i < ushort.MaxValue; i++)
			{
				TiffTag tag = (TiffTag)i;
				// Tag number 255 is never copied.
				if ((int)tag == 255)
					continue;

				FieldValue[] value = input.GetField(tag);
				if (value != null)
				{
					switch (tag)
					{
						case TiffTag.STRIPOFFSETS:
						case TiffTag.STRIPBYTECOUNTS:
						case TiffTag.ROWSPERSTRIP:
						case TiffTag.TILEOFFSETS:
						case TiffTag.TILEBYTECOUNTS:
							break;
						default:
							output.GetTagMethods().SetField(output, tag, value);
							continue;
					}
				}
			}

			int height = input.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
			// Rows per strip is set to the full image height so the page fits in one strip.
			output.SetField(TiffTag.ROWSPERSTRIP, height);
		}

		private static void copyStrips(Tiff input, Tiff output)
		{
			bool encoded = false;
			FieldValue[] compression = input.GetField(TiffTag.COMPRESSION);
			if (compression != null)
				encoded = (compression[0].ToInt() != 1);

			int stripCount = input.NumberOfStrips();
			int index = 0;
			// The buffer holds every strip at full strip size; each read appends at the running
			// index.
			byte[] data = new byte[stripCount * input.StripSize()];
			for (int i = 0; i < stripCount; ++i)
			{
				// Encoded strips are read decoded and uncompressed ones raw, and writeStrip uses
				// the same flag for the one output strip.
				int bytesRead = readStrip(input, i, data, index, encoded);
				index += bytesRead;
			}

			writeStrip(output, data, index, encoded);
		}


		private static int readStrip(Tiff image, int stripNumber, byte[] buffer, int offset, bool encoded)
		{
			if (encoded)
			{
				// The length limit is what is left of the buffer, so no read can write past its
				// end.
				return image.ReadEncodedStrip(stripNumber, buffer, offset, buffer.Length - offset);
			}
			else
			{
				return image.ReadRawStrip(stripNumber, buffer, offset, buffer.Length - offset);
			}
		}

		private static void writeStrip(Tiff image, byte[] stripsData, int count, bool encoded)
		{
			if (encoded)
			{
				// All pixel data goes into strip 0, the only strip a page has after copyTags.
				image.WriteEncodedStrip(0, stripsData, count);
			}
			else
			{
				image.WriteRawStrip(0, stripsData, count);
			}
		}

		static uint MAKERGB(int r, int g, int b)
		{
			// Packs the three components into one uint, blue in the lowest byte.
			return (uint)((b & 255) | ((r & 255)<<8) | ((g & 255)<<16));
		}
	}
}
