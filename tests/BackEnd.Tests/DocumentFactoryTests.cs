/*
 * Checks the document helpers on inputs the tests generate. FaxTiff builds the fax TIFFs used for
 * blank-page removal, PDF conversion and OCR, while MakeDocx and MakePdfForm build DOCX and PDF
 * cover pages in memory. Results are read back through ZipArchive with LINQ to XML, PdfSharp's
 * PdfReader or ImgConvert. Files written to the temp folder get random names and are deleted in
 * finally blocks even when an assertion fails.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using BRIRONIX.DocumentFactory;
using BRIRONIX.Img.Img2PDF;
using BRIRONIX.Img.Util;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace BackEnd.Tests
{
    public class DocumentFactoryTests
    {
        /// <summary>
        /// Every element built or searched in document.xml must carry this WordprocessingML
        /// namespace, or Descendants finds nothing.
        /// </summary>
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        [Fact]
        public void BlankPagesAreDroppedFromAFaxTiff()
        {
            // The middle page is drawn with an empty action, so it stays blank and is the page
            // dropped, leaving two of three.
            byte[] tiff = FaxTiff.Make(800, 600, 196, FaxTiff.Bar(300), g => { }, FaxTiff.Bar(500));
            string output = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".tif");
            try
            {
                // The return value counts the pages kept, which matches the frames found in the
                // written file.
                Assert.Equal(2, TiffSkip.RemoveBlankPages(tiff, output));
                Assert.Equal(2, ImgConvert.GetFrameCount(File.ReadAllBytes(output)));
            }
            finally
            {
                File.Delete(output);
            }
        }

        [Fact]
        public void StandardFaxTakesThePdfGeneratorWithPagesOfTheRightSize()
        {
            // Under 1000 rows the converter hands the (already read) stream to PdfGenerator.
            byte[] tiff = FaxTiff.Make(1728, 900, 98, FaxTiff.Bar(400), FaxTiff.Bar(800));
            string pdfPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            try
            {
                var converter = new Converter();
                converter.ConverTiffToPDF(new MemoryStream(tiff), pdfPath);

                // Error supplies the failure message when IsError is set.
                Assert.False(converter.IsError, converter.Error);
                using (PdfDocument pdf = PdfReader.Open(pdfPath, PdfDocumentOpenMode.Import))
                {
                    Assert.Equal(2, pdf.PageCount);
                    // 1728 px at 204 dpi and 900 rows at 98 dpi, in points.
                    Assert.Equal(609.9, pdf.Pages[1].Width.Point, 1);
                    // Worked sizes: 1728 / 204 × 72 ≈ 609.9 points wide and 900 / 98 × 72 ≈ 661.2
                    // points high, each checked to one decimal place.
                    Assert.Equal(661.2, pdf.Pages[1].Height.Point, 1);
                    // Each page carries a single image.
                    Assert.Equal(1, ImgTests.ImageCount(pdf.Pages[1]));
                }
            }
            finally
            {
                File.Delete(pdfPath);
            }
        }

        [Fact]
        public void DocxCoverPageFillsTokensSplitOverRuns()
        {
            // The first token is split over two runs, "$$RECIPIENT." and "NAME$$ (", while the
            // second sits whole in one run; both must be filled.
            byte[] docx = MakeDocx(
                new XElement(W + "p", Run("To: $$RECIPIENT."), Run("NAME$$ ("), Run("$$RECIPIENT.NAME$$)")),
                new XElement(W + "p", Run("Pages: $$MESSAGE.XSACT_PAGE_COUNT$$")));
            bool pageCountLeft = false;

            // Here the keys come without the $$ marks, unlike the PDF test, where each key
            // includes them.
            byte[] filled = new Helper().DOCXCoverPage(docx,
                new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("RECIPIENT.NAME", "Ann & Co") }, ref pageCountLeft);

            // Joining every w:t of a paragraph gives its text, however the helper leaves it split
            // into runs.
            string[] paragraphs = ReadDocx(filled).Descendants(W + "p").Select(p => string.Concat(p.Descendants(W + "t").Select(t => t.Value))).ToArray();
            // The ampersand survives the XML round trip as plain text.
            Assert.Equal("To: Ann & Co (Ann & Co)", paragraphs[0]);
            // The page-count token had no value and is still in the document, which sets the flag.
            Assert.True(pageCountLeft);

            bool found = false;
            new Helper().DOCXCoverPage(MakeDocx(new XElement(W + "p", Run("$$RECIPIENT.NAME$$"))), new List<KeyValuePair<string, string>>(), ref found);
            // The flag stays false although RECIPIENT.NAME had no value, so it reports only the
            // page-count token.
            Assert.False(found);
        }

        [Fact]
        public void PdfCoverPageFillsTheFormFields()
        {
            byte[] form = MakePdfForm("To: $$RECIPIENT.NAME$$", "$$MESSAGE.XSACT_PAGE_COUNT$$");
            bool pageCountLeft = false;

            byte[] filled = new Helper().PDFCoverPage(form,
                new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("$$RECIPIENT.NAME$$", "Ann") }, ref pageCountLeft);

            using (PdfDocument pdf = PdfReader.Open(new MemoryStream(filled), PdfDocumentOpenMode.Import))
            {
                PdfArray fields = pdf.AcroForm.Elements.GetArray("/Fields");
                // field0's value has its token replaced; field1 keeps its page-count token, which
                // the flag reports.
                Assert.Equal("To: Ann", fields.Elements.GetDictionary(0).Elements.GetString("/V"));
                Assert.Equal("$$MESSAGE.XSACT_PAGE_COUNT$$", fields.Elements.GetDictionary(1).Elements.GetString("/V"));
            }
            Assert.True(pageCountLeft);
        }

        [Fact]
        public void OcrReadsThePrintedWord()
        {
            byte[] tiff = FaxTiff.Make(1000, 400, 196, g =>
            {
                using (var font = new Font("DejaVu Sans", 60, FontStyle.Bold, GraphicsUnit.Pixel))
                {
                    g.DrawString("INVOICE", font, Brushes.Black, 100, 150);
                }
            });

            var ocr = new OCR { language = "eng", ServerPath = Path.GetTempPath() };
            var result = ocr.doOCR(tiff);

            // Results are keyed by page number starting at "1", and the first page's text must
            // contain the drawn word.
            Assert.Equal("1", result.GetKey(0));
            Assert.Contains("INVOICE", result.Get(0));
        }

        private static XElement Run(string text)
        {
            // xml:space="preserve" keeps spaces at the start or end of a run's text, such as the
            // one in "NAME$$ (".
            return new XElement(W + "r", new XElement(W + "t", new XAttribute(XNamespace.Xml + "space", "preserve"), text));
        }

        private static byte[] MakeDocx(params XElement[] paragraphs)
        {
            var ms = new MemoryStream();
            // leaveOpen keeps ms usable after the archive is disposed; disposing the archive
            // writes the zip's central directory, so ToArray runs only after the using block ends.
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                // The content-types part maps the .xml default and declares word/document.xml as
                // the main document, which is enough for a reader to open the package.
                using (var writer = new StreamWriter(zip.CreateEntry("[Content_Types].xml").Open()))
                {
                    writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                        + "<Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                        + "<Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
                }
                using (Stream stream = zip.CreateEntry("word/document.xml").Open())
                {
                    new XDocument(new XElement(W + "document", new XElement(W + "body", paragraphs))).Save(stream);
                }
            }
            return ms.ToArray();
        }

        private static XDocument ReadDocx(byte[] docx)
        {
            using (var zip = new ZipArchive(new MemoryStream(docx)))
            using (Stream stream = zip.GetEntry("word/document.xml").Open())
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// A one-page PDF whose form has a text field (field0, field1 ...) for each value.
        /// </summary>
        private static byte[] MakePdfForm(params string[] values)
        {
            var pdf = new PdfDocument();
            PdfPage page = pdf.AddPage();
            var fields = new PdfArray(pdf);
            var annots = new PdfArray(pdf);
            for (int i = 0; i < values.Length; i++)
            {
                var field = new PdfDictionary(pdf);
                field.Elements.SetName("/Type", "/Annot");
                field.Elements.SetName("/Subtype", "/Widget");
                field.Elements.SetName("/FT", "/Tx");
                field.Elements.SetString("/T", "field" + i);
                field.Elements.SetString("/V", values[i]);
                // Fields are stacked 40 points apart: field0 spans y 700 to 720, and field1 spans
                // 660 to 680.
                field.Elements["/Rect"] = new PdfArray(pdf, new PdfInteger(50), new PdfInteger(700 - 40 * i), new PdfInteger(300), new PdfInteger(720 - 40 * i));
                // AddObject makes the dictionary indirect, so its Reference can be listed in both
                // /Fields and /Annots; each field is also its own widget.
                pdf.Internals.AddObject(field);
                fields.Elements.Add(field.Reference);
                annots.Elements.Add(field.Reference);
            }
            page.Elements["/Annots"] = annots;
            var form = new PdfDictionary(pdf);
            form.Elements["/Fields"] = fields;
            pdf.Internals.AddObject(form);
            // Readers look for the form's fields through the catalog's /AcroForm entry.
            pdf.Internals.Catalog.Elements["/AcroForm"] = form.Reference;

            var ms = new MemoryStream();
            // Save(ms, false) leaves the stream open so its bytes can still be read.
            pdf.Save(ms, false);
            return ms.ToArray();
        }
    }
}
