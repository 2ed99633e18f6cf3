using System;
using System.IO;

using BitMiracle.LibTiff.Classic;

using BRIRONIX.DocumentFactory.LTiff;

namespace BRIRONIX.DocumentFactory
{
    /// <summary>
    /// TIFF to PDF with LibTiff (the LTiff pieces), one PDF page per TIFF page. The TIFF stream is
    /// read from its start and closed with the reader.
    /// </summary>
    public class PdfGenerator
    {
        public PdfGenerator()
        {
        }

        /// <summary>
        /// Converts the TIFF and saves the PDF to pdfPath.
        /// </summary>
        public void ConvertTif2Pdf(Stream tifStream, string pdfPath)
        {
            using (MemoryStream pdf = ConvertTif2Pdf(tifStream))
            {
                File.WriteAllBytes(pdfPath, pdf.ToArray());
            }
        }

        /// <summary>
        /// Converts the TIFF and returns the PDF, positioned at its start.
        /// </summary>
        public MemoryStream ConvertTif2Pdf(Stream tifStream)
        {
            MemoryStream pdf = new MemoryStream();
            tifStream.Position = 0;

            TiffErrorHandler previous = Tiff.SetErrorHandler(new MyErrorHandler());
            try
            {
                using (Tiff input = Tiff.ClientOpen("in-memory", "r", tifStream, new TiffStream()))
                {
                    if (input == null)
                    {
                        throw new ArgumentException("Not a TIFF image!");
                    }

                    T2P t2p = new T2P();
                    t2p.m_outputfile = pdf;
                    t2p.WritePdf(input);
                }
            }
            finally
            {
                Tiff.SetErrorHandler(previous);
            }

            pdf.Position = 0;
            return pdf;
        }
    }
}
