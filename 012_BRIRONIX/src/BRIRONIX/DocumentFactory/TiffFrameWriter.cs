/*
 * Builds a multi-page TIFF with one page per AddFrame call, written either to the caller's stream
 * or to a named file, and finishes it on Dispose. A single probe picks the writing path once per
 * process, and every instance uses that result. The GDI+ path keeps a copy of the first page and
 * appends each later page through it. The LibTiff path opens one Tiff on first use and writes each
 * page as its own directory. The output is complete only after Dispose, because the GDI+ path
 * writes its closing flush there and the LibTiff path closes its Tiff there.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using BitMiracle.LibTiff.Classic;

using Bitmap = System.Drawing.Bitmap;
using Image = System.Drawing.Image;

namespace BRIRONIX.DocumentFactory
{
    /// <summary>
    /// Writes frames one by one into a multi-page TIFF, the way GDI+ does it: Save with MultiFrame
    /// for the first frame, SaveAdd with FrameDimensionPage for each later one, SaveAdd with Flush
    /// on Dispose. Where GDI+ has no SaveAdd (libgdiplus, under Mono) the frames are written by
    /// LibTiff instead: 1 bit deep for the CCITT codings, RGB otherwise.
    /// </summary>
    public class TiffFrameWriter : IDisposable
    {
        /// <summary>
        /// The probe runs at most once per process, on the first AddFrame, and every writer shares
        /// its result. Only NotImplementedException becomes false. The Lazy caches any other
        /// exception from the probe and rethrows it from each later AddFrame call.
        /// </summary>
        private static readonly Lazy<bool> _CanSaveAdd = new Lazy<bool>(ProbeSaveAdd);

        private readonly Stream _Stream;
        private readonly string _FileName;
        private readonly EncoderValue _Compression;
        /// <summary>
        /// Copy of the first page that carries the multi-frame save; later pages and the closing
        /// flush all go through it, so it lives until Dispose.
        /// </summary>
        private Bitmap _First;
        /// <summary>
        /// Opened on the first LibTiff page and held open so that every page lands in the same
        /// target.
        /// </summary>
        private Tiff _Tiff;
        /// <summary>
        /// Counts only AddFrame calls that returned without throwing, since the increment follows
        /// the write.
        /// </summary>
        private int _FrameCount = 0;

        /// <summary>
        /// With this constructor _FileName stays null; both paths test _Stream != null first to
        /// choose the stream target.
        /// </summary>
        public TiffFrameWriter(Stream stream, EncoderValue compression)
        {
            _Stream = stream;
            _Compression = compression;
        }

        public TiffFrameWriter(string fileName, EncoderValue compression)
        {
            _FileName = fileName;
            _Compression = compression;
        }

        public int FrameCount
        {
            get { return _FrameCount; }
        }

        /// <summary>
        /// Adds the image's active frame.
        /// </summary>
        public void AddFrame(Image frame)
        {
            if (_CanSaveAdd.Value)
            {
                AddGdiFrame(frame);
            }
            else
            {
                AddTiffFrame(frame);
            }
            _FrameCount++;
        }

        /// <summary>
        /// If no frame was added, both fields are null and nothing is written. A second call does
        /// nothing, because each field is nulled after release.
        /// </summary>
        public void Dispose()
        {
            if (_First != null)
            {
                // The Flush save closes the multi-frame TIFF; until it runs, the GDI+ output is
                // incomplete.
                _First.SaveAdd(GetParameters(EncoderValue.Flush));
                _First.Dispose();
                _First = null;
            }
            if (_Tiff != null)
            {
                _Tiff.Dispose();
                _Tiff = null;
            }
        }

        private void AddGdiFrame(Image frame)
        {
            // A working copy, so the writer keeps no reference to the caller's image.
            Bitmap clone = frame.Clone() as Bitmap;
            if (_First == null)
            {
                // Cloned again because _First must outlive this call, while clone is disposed at
                // its end.
                _First = clone.Clone() as Bitmap;
                ImageCodecInfo codec = GetTiffCodec();
                if (_Stream != null)
                {
                    _First.Save(_Stream, codec, GetParameters(EncoderValue.MultiFrame));
                }
                else
                {
                    _First.Save(_FileName, codec, GetParameters(EncoderValue.MultiFrame));
                }
            }
            else
            {
                // Each SaveAdd appends one page through the first page's save, so page order
                // follows call order.
                _First.SaveAdd(clone, GetParameters(EncoderValue.FrameDimensionPage));
            }
            clone.Dispose();
        }

        private void AddTiffFrame(Image frame)
        {
            if (_Tiff == null)
            {
                // OpenTiffStream keeps the caller's stream open when _Tiff is disposed; the "w"
                // file form creates or truncates the file.
                _Tiff = _Stream != null ? Tiff.ClientOpen("in-memory", "w", _Stream, new OpenTiffStream()) : Tiff.Open(_FileName, "w");
            }

            // These codings take only 1-bit data, so the page is thresholded to black and white;
            // every other coding gets 8-bit RGB.
            bool bilevel = _Compression == EncoderValue.CompressionCCITT3 || _Compression == EncoderValue.CompressionCCITT4 || _Compression == EncoderValue.CompressionRle;
            int width = frame.Width;
            int height = frame.Height;
            byte[] pixels;
            using (Bitmap page = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(page))
                {
                    // Drawing onto a white 32-bit ARGB canvas gives every source format the same
                    // byte layout and turns transparent areas white, since alpha is dropped below.
                    g.Clear(Color.White);
                    g.DrawImage(frame, 0, 0, width, height);
                }
                BitmapData data = page.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                pixels = new byte[width * height * 4];
                for (int y = 0; y < height; y++)
                {
                    // Copying row by row from Stride offsets packs the rows tightly, so pixel (x,
                    // y) starts at (y * width + x) * 4; with width 10, pixel (3, 2) starts at byte
                    // 92.
                    Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * width * 4, width * 4);
                }
                page.UnlockBits(data);
            }

            _Tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
            _Tiff.SetField(TiffTag.IMAGEWIDTH, width);
            _Tiff.SetField(TiffTag.IMAGELENGTH, height);
            // One strip holds the whole page, so each page is compressed as a single block.
            _Tiff.SetField(TiffTag.ROWSPERSTRIP, height);
            _Tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
            _Tiff.SetField(TiffTag.XRESOLUTION, frame.HorizontalResolution);
            _Tiff.SetField(TiffTag.YRESOLUTION, frame.VerticalResolution);
            _Tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
            _Tiff.SetField(TiffTag.COMPRESSION, GetTiffCompression());
            _Tiff.SetField(TiffTag.BITSPERSAMPLE, bilevel ? 1 : 8);
            _Tiff.SetField(TiffTag.SAMPLESPERPIXEL, bilevel ? 1 : 3);
            // MINISWHITE makes a 1 bit black, which matches the set-bit-for-dark rule below.
            _Tiff.SetField(TiffTag.PHOTOMETRIC, bilevel ? Photometric.MINISWHITE : Photometric.RGB);

            // Memory order is blue, green, red, alpha; for 1 bit a dark pixel is a set bit.
            byte[] row = new byte[bilevel ? (width + 7) / 8 : width * 3];
            for (int y = 0; y < height; y++)
            {
                // Needed because the 1-bit branch only ORs bits in; without it, dark bits from the
                // previous row would carry over.
                Array.Clear(row, 0, row.Length);
                for (int x = 0; x < width; x++)
                {
                    int i = (y * width + x) * 4;
                    if (!bilevel)
                    {
                        // Reorders memory B, G, R into file R, G, B; the alpha byte at i + 3 is
                        // skipped.
                        row[x * 3] = pixels[i + 2];
                        row[x * 3 + 1] = pixels[i + 1];
                        row[x * 3 + 2] = pixels[i];
                    }
                    else if (pixels[i] + pixels[i + 1] + pixels[i + 2] < 384)
                    {
                        // A pixel is dark when B + G + R < 384. Grey 128,128,128 sums to 384 and
                        // stays white; 127,127,127 sums to 381 and turns black. Pixel x goes into
                        // byte x / 8 at mask 0x80 >> (x % 8), so x = 10 sets 0x20 in byte 1, and a
                        // 10-pixel row takes (10 + 7) / 8 = 2 bytes.
                        row[x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
                _Tiff.WriteScanline(row, y);
            }
            // Closes this page's directory and starts a new one, so each call adds exactly one
            // page.
            _Tiff.WriteDirectory();
        }

        private Compression GetTiffCompression()
        {
            switch (_Compression)
            {
                case EncoderValue.CompressionCCITT3:
                    return Compression.CCITTFAX3;
                case EncoderValue.CompressionCCITT4:
                    return Compression.CCITTFAX4;
                case EncoderValue.CompressionRle:
                    return Compression.CCITTRLE;
                case EncoderValue.CompressionNone:
                    return Compression.NONE;
                default:
                    // Any other EncoderValue, CompressionLZW included, maps to LZW.
                    return Compression.LZW;
            }
        }

        private EncoderParameters GetParameters(EncoderValue saveFlag)
        {
            // Flush carries only the SaveFlag, while every other save also carries the
            // compression, so the array is sized 1 or 2 to match the filled slots.
            EncoderParameters parameters = new EncoderParameters(saveFlag == EncoderValue.Flush ? 1 : 2);
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)saveFlag);
            if (saveFlag != EncoderValue.Flush)
            {
                parameters.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)_Compression);
            }
            return parameters;
        }

        private static ImageCodecInfo GetTiffCodec()
        {
            // First throws InvalidOperationException when no TIFF encoder is listed; the probe
            // does not catch it.
            return ImageCodecInfo.GetImageEncoders().First(i => i.MimeType == "image/tiff");
        }

        /// <summary>
        /// Whether this GDI+ can add frames to a saved image.
        /// </summary>
        private static bool ProbeSaveAdd()
        {
            // Runs the same MultiFrame-then-Flush steps that AddGdiFrame and Dispose use, on a 1x1
            // bitmap and a throwaway memory stream.
            try
            {
                using (Bitmap probe = new Bitmap(1, 1))
                using (MemoryStream stream = new MemoryStream())
                {
                    EncoderParameters parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                    probe.Save(stream, GetTiffCodec(), parameters);
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                    probe.SaveAdd(parameters);
                }
                return true;
            }
            catch (NotImplementedException)
            {
                return false;
            }
        }

        /// <summary>
        /// Leaves the caller's stream open when LibTiff closes.
        /// </summary>
        private class OpenTiffStream : TiffStream
        {
            public override void Close(object clientData)
            {
            }
        }
    }
}
