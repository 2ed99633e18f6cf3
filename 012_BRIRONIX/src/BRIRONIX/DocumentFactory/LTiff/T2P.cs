/*
 * Converts a multi-page TIFF into a PDF 1.4 file written straight to m_outputfile. WritePdf reads
 * and sorts every directory's page number, then writes the catalog and page tree, then four
 * objects per page, and last the cross-reference table built from the offsets WriteObjectStart
 * recorded. Each page's pixels are coded by a second LibTiff writer opened with this object as
 * client data. WriteEncoded toggles m_outputdisable and resets m_outputwritten around the strip
 * write, and the count becomes the image's length object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

using BitMiracle.LibTiff.Classic;

namespace BRIRONIX.DocumentFactory.LTiff
{
    /// <summary>
    /// TIFF to PDF: one PDF page per TIFF directory, in page-number order, each page as large as
    /// the image at its resolution. Bilevel images are written CCITT group 4 coded, all others as
    /// RGB with Flate; both coders are LibTiff's, writing through MyStream straight into the PDF.
    /// </summary>
    internal class T2P
    {
        /// <summary>
        /// True while WriteEncoded's writer is opened, set up and closed; false only during the
        /// strip write and outside WriteEncoded.
        /// </summary>
        public bool m_outputdisable = false;
        /// <summary>
        /// Must be set before WritePdf; object offsets are its Position, so they are PDF byte
        /// offsets only when the PDF starts at position 0.
        /// </summary>
        public Stream m_outputfile = null;
        /// <summary>
        /// Reset to 0 just before the strip is coded; its value afterwards is written as the
        /// image's length object.
        /// </summary>
        public long m_outputwritten = 0;

        /// <summary>
        /// After sorting, the index gives the PDF page order, and page_directory gives the TIFF
        /// directory.
        /// </summary>
        private T2P_PAGE[] m_pages;
        /// <summary>
        /// Byte offset of object number n at index n - 1.
        /// </summary>
        private long[] m_xref;

        /// <summary>
        /// Code page 28591 writes each char below 256 as one byte, so string lengths are byte
        /// counts.
        /// </summary>
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        public T2P() { ; }

        /// <summary>
        /// Writes the whole PDF for the input TIFF to m_outputfile.
        /// </summary>
        public void WritePdf(Tiff input)
        {
            ReadPages(input);

            // Objects: 1 catalog, 2 page tree, then for each page its page, contents, image and
            // image length.
            m_xref = new long[2 + 4 * m_pages.Length];
            // With two pages the kids are "3 0 R 7 0 R ", objects run 1 to 10 and m_xref has 10
            // entries.
            StringBuilder kids = new StringBuilder();
            for (int i = 0; i < m_pages.Length; i++)
            {
                kids.AppendFormat("{0} 0 R ", 3 + 4 * i);
            }

            // The four characters above 127 mark the file as binary.
            WriteString("%PDF-1.4\n%\u00e2\u00e3\u00cf\u00d3\n");
            WriteObject(1, "<< /Type /Catalog /Pages 2 0 R >>");
            WriteObject(2, string.Format("<< /Type /Pages /Kids [ {0}] /Count {1} >>", kids, m_pages.Length));

            for (int i = 0; i < m_pages.Length; i++)
            {
                WritePage(input, m_pages[i], 3 + 4 * i);
            }

            // Taken before the table is written, so startxref points at the "xref" keyword.
            long xrefOffset = m_outputfile.Position;
            StringBuilder xref = new StringBuilder();
            // Entry 0 is the free head, so the table has m_xref.Length + 1 entries (11 for two
            // pages), each exactly 20 bytes.
            xref.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", m_xref.Length + 1);
            foreach (long offset in m_xref)
            {
                xref.AppendFormat("{0:D10} 00000 n \n", offset);
            }
            xref.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", m_xref.Length + 1, xrefOffset);
            WriteString(xref.ToString());
        }

        private void ReadPages(Tiff input)
        {
            m_pages = new T2P_PAGE[input.NumberOfDirectories()];
            for (short i = 0; i < m_pages.Length; i++)
            {
                // SetDirectory takes a short index, hence the short counter.
                input.SetDirectory(i);
                FieldValue[] pageNumber = input.GetField(TiffTag.PAGENUMBER);
                m_pages[i] = new T2P_PAGE();
                m_pages[i].page_directory = i;
                // Only the first PAGENUMBER value, the page number, is used.
                m_pages[i].page_number = pageNumber != null ? pageNumber[0].ToInt() : i;
            }
            Array.Sort(m_pages, new cmp_t2p_page());
        }

        private void WritePage(Tiff input, T2P_PAGE page, int pageObject)
        {
            // All later tag reads and pixel reads act on the current directory, so this comes
            // first.
            input.SetDirectory(page.page_directory);
            int width = input.GetField(TiffTag.IMAGEWIDTH)[0].ToInt();
            int length = input.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
            int bitsPerSample = input.GetFieldDefaulted(TiffTag.BITSPERSAMPLE)[0].ToInt();
            int samplesPerPixel = input.GetFieldDefaulted(TiffTag.SAMPLESPERPIXEL)[0].ToInt();

            T2P_BOX mediaBox = new T2P_BOX();
            // Float division: 1728 pixels at 204 per inch give about 8.47 inches, times
            // PS_UNIT_SIZE; x1 and y1 stay 0.
            mediaBox.x2 = width / GetResolution(input, TiffTag.XRESOLUTION) * Tiff2PdfConstants.PS_UNIT_SIZE;
            mediaBox.y2 = length / GetResolution(input, TiffTag.YRESOLUTION) * Tiff2PdfConstants.PS_UNIT_SIZE;

            // Only 1-bit single-sample images are bilevel; 8-bit gray and palette images take the
            // RGB path.
            t2p_cs_t colorSpace = (bitsPerSample == 1 && samplesPerPixel == 1) ? t2p_cs_t.T2P_CS_BILEVEL : t2p_cs_t.T2P_CS_RGB;
            t2p_compress_t compression = colorSpace == t2p_cs_t.T2P_CS_BILEVEL ? t2p_compress_t.T2P_COMPRESS_G4 : t2p_compress_t.T2P_COMPRESS_ZIP;
            byte[] buffer = colorSpace == t2p_cs_t.T2P_CS_BILEVEL ? ReadBilevel(input, length) : ReadRGB(input, width, length);

            WriteObject(pageObject, string.Format(CultureInfo.InvariantCulture,
                "<< /Type /Page /Parent 2 0 R /MediaBox [{0} {1} {2} {3}] /Resources << /XObject << /Im1 {4} 0 R >> >> /Contents {5} 0 R >>",
                mediaBox.x1, mediaBox.y1, mediaBox.x2, mediaBox.y2, pageObject + 2, pageObject + 1));

            // The image fills a unit square, so cm scales it to the media box; the invariant
            // culture keeps decimal points.
            string content = string.Format(CultureInfo.InvariantCulture, "q {0} 0 0 {1} {2} {3} cm /Im1 Do Q",
                mediaBox.x2 - mediaBox.x1, mediaBox.y2 - mediaBox.y1, mediaBox.x1, mediaBox.y1);
            WriteObject(pageObject + 1, string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", content.Length, content));

            // K -1 selects pure group 4; Columns and Rows must equal the width and length the
            // writer codes with.
            string filter = compression == t2p_compress_t.T2P_COMPRESS_G4
                ? string.Format("/ColorSpace /DeviceGray /BitsPerComponent 1 /Filter /CCITTFaxDecode /DecodeParms << /K -1 /Columns {0} /Rows {1} >>", width, length)
                : "/ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /FlateDecode";
            // Written by hand because the stream body is binary and its length is known only after
            // coding, hence the indirect /Length.
            WriteObjectStart(pageObject + 2);
            WriteString(string.Format("<< /Type /XObject /Subtype /Image /Width {0} /Height {1} {2} /Length {3} 0 R >>\nstream\n",
                width, length, filter, pageObject + 3));
            long written = WriteEncoded(buffer, width, length, compression);
            WriteString("\nendstream\nendobj\n");
            WriteObject(pageObject + 3, written.ToString());
        }

        /// <summary>
        /// Pixels per inch; centimetre units are converted, and a missing resolution counts as
        /// one pixel per point.
        /// </summary>
        private static float GetResolution(Tiff input, TiffTag tag)
        {
            FieldValue[] value = input.GetField(tag);
            float resolution = value != null ? value[0].ToFloat() : 0;
            // 80 pixels per centimetre become 203.2 per inch.
            if ((ResUnit)input.GetFieldDefaulted(TiffTag.RESOLUTIONUNIT)[0].ToInt() == ResUnit.CENTIMETER)
            {
                resolution *= 2.54f;
            }
            // A zero or negative resolution makes the page as many points as the image has pixels.
            return resolution > 0 ? resolution : Tiff2PdfConstants.PS_UNIT_SIZE;
        }

        /// <summary>
        /// Rows of 1-bit samples with 1 meaning black, as the fax coder takes them.
        /// </summary>
        private static byte[] ReadBilevel(Tiff input, int length)
        {
            // Padded bytes per row: a 1728-pixel bilevel row takes 216 bytes.
            int rowSize = input.ScanlineSize();
            byte[] buffer = new byte[rowSize * length];
            for (int row = 0; row < length; row++)
            {
                input.ReadScanline(buffer, row * rowSize, row, 0);
            }

            FieldValue[] photometric = input.GetField(TiffTag.PHOTOMETRIC);
            // Without a PHOTOMETRIC tag the bits are left as min-is-white.
            if (photometric != null && (Photometric)photometric[0].ToInt() == Photometric.MINISBLACK)
            {
                for (int i = 0; i < buffer.Length; i++)
                {
                    buffer[i] = (byte)~buffer[i];
                }
            }
            return buffer;
        }

        /// <summary>
        /// Any other image, through LibTiff's RGBA reader (T2P_SAMPLE_ABGR_TO_RGB: the alpha is
        /// dropped).
        /// </summary>
        private static byte[] ReadRGB(Tiff input, int width, int length)
        {
            int[] raster = new int[width * length];
            // TOPLEFT puts the first row at the top, the order the PDF image expects.
            if (!input.ReadRGBAImageOriented(width, length, raster, Orientation.TOPLEFT))
            {
                throw new InvalidDataException("TIFF image could not be read!");
            }

            // Three bytes per pixel: 100 by 50 pixels give 15000 bytes.
            byte[] buffer = new byte[raster.Length * 3];
            for (int i = 0; i < raster.Length; i++)
            {
                // Red is the lowest byte, then green and blue; the top byte, alpha, is skipped.
                buffer[3 * i] = (byte)(raster[i] & 0xff);
                buffer[3 * i + 1] = (byte)((raster[i] >> 8) & 0xff);
                buffer[3 * i + 2] = (byte)((raster[i] >> 16) & 0xff);
            }
            return buffer;
        }

        /// <summary>
        /// Codes the image with a LibTiff writer whose stream is this object: the TIFF header and
        /// directory are kept out of the PDF, only the strip's coded bytes reach it.
        /// </summary>
        private long WriteEncoded(byte[] buffer, int width, int length, t2p_compress_t compression)
        {
            m_outputdisable = true;
            using (Tiff output = Tiff.ClientOpen("in-memory", "w", this, new MyStream()))
            {
                output.SetField(TiffTag.IMAGEWIDTH, width);
                output.SetField(TiffTag.IMAGELENGTH, length);
                // One strip of all rows lets strip 0 code the whole buffer in one call.
                output.SetField(TiffTag.ROWSPERSTRIP, length);
                output.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                if (compression == t2p_compress_t.T2P_COMPRESS_G4)
                {
                    output.SetField(TiffTag.BITSPERSAMPLE, 1);
                    output.SetField(TiffTag.SAMPLESPERPIXEL, 1);
                    output.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
                    output.SetField(TiffTag.COMPRESSION, Compression.CCITTFAX4);
                }
                else
                {
                    output.SetField(TiffTag.BITSPERSAMPLE, 8);
                    output.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                    output.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                    output.SetField(TiffTag.COMPRESSION, Compression.ADOBE_DEFLATE);
                }

                m_outputdisable = false;
                m_outputwritten = 0;
                if (output.WriteEncodedStrip(0, buffer, buffer.Length) == -1)
                {
                    throw new InvalidDataException("TIFF image could not be coded!");
                }
                // Disabled again before the writer is disposed and closed.
                m_outputdisable = true;
            }
            m_outputdisable = false;
            return m_outputwritten;
        }

        private void WriteObject(int number, string body)
        {
            WriteObjectStart(number);
            WriteString(string.Format("{0}\nendobj\n", body));
        }

        private void WriteObjectStart(int number)
        {
            // Recorded before the "n 0 obj" line, since each xref entry points at its object's
            // start.
            m_xref[number - 1] = m_outputfile.Position;
            WriteString(string.Format("{0} 0 obj\n", number));
        }

        private void WriteString(string text)
        {
            byte[] bytes = Latin1.GetBytes(text);
            m_outputfile.Write(bytes, 0, bytes.Length);
        }
    }
}
