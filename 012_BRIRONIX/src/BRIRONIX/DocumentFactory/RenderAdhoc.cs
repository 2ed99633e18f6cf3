/*
 * Converts one input file (a word-processing document, HTML, plain text or XML, a spreadsheet, a
 * PDF, a presentation or a raster image) into TIFF bytes, choosing the rendering library by file
 * extension. Two overloads run the same extension switch: one reads the input from a path, the
 * other from a byte array plus a bare type string. Each branch loads the input, renders the TIFF
 * into its own MemoryStream, copies that stream into the out array and then disposes it. For .eml,
 * .msg and any extension not listed, the result stays an empty array.
 */
using Aspose.Cells;
using Aspose.Pdf.Devices;
using Aspose.Words;
using System.IO;
using System.Text;
using Aspose.Cells.Rendering;
using Aspose.Slides.Export;

using Aspose.Pdf.Facades;
using Aspose.Slides;
using Aspose.Pdf;

using Aspose.Imaging;

using Aspose.Imaging.FileFormats.Tiff.Enums;

namespace BRIRONIX.DocumentFactory
{
    /// <summary>
    /// Calls share no state: every Render call creates its own streams, documents and options, so
    /// calls on one instance do not affect each other.
    /// </summary>
    public class RenderAdhoc
    {
        /// <summary>
        /// One license object per library in use, constructed along with every instance of the
        /// class.
        /// </summary>
        private Aspose.Words.License lw = new Aspose.Words.License();
        private Aspose.Pdf.License lp = new Aspose.Pdf.License();
        private Aspose.Cells.License lc = new Aspose.Cells.License();
        private Aspose.Slides.License ls = new Aspose.Slides.License();
        private Aspose.Email.License le = new Aspose.Email.License();

        private Aspose.Imaging.License li = new Aspose.Imaging.License();


        /// <summary>
        /// Path.GetExtension keeps the case of the name, and the switch compares exactly. So
        /// "Report.DOCX" yields ".DOCX", matches no case, and returns an empty array. A path with
        /// no extension behaves the same way.
        /// </summary>
        public void Render(string inputPath, out byte[] result)
        {
            // Starts as an empty array so the caller gets a non-null result even when no case
            // renders anything.
            result = new byte[0];

            MemoryStream ms = new MemoryStream();

            string Extension = Path.GetExtension(inputPath);
            switch (Extension)
            {
                // Mail formats break out at once, so the result stays empty.
                case ".eml":
                case ".msg":
                    break;
                case ".doc":
                case ".docx":
                    #region 转换为Tiff
                    // Word documents are rendered at 200 dpi as CCITT Group 4 TIFF, a compression
                    // scheme that stores only black and white pixels.
                    Aspose.Words.Document doc = new Aspose.Words.Document(inputPath);


                    // Black-and-white colour mode, with anti-aliasing and high-quality rendering
                    // turned off, gives hard-edged bilevel pixels that match the Ccitt4
                    // compression chosen below.
                    var options = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                    {
                        ImageColorMode = Aspose.Words.Saving.ImageColorMode.BlackAndWhite
                        ,
                        Resolution = 200 //dpi
                                         // Don't use anti-aliasing
                        ,
                        UseAntiAliasing = false,
                        UseHighQualityRendering = false,
                        TiffCompression = Aspose.Words.Saving.TiffCompression.Ccitt4
                    };
                    // Save writes into the MemoryStream. ToArray then copies the whole buffer
                    // whatever the stream position is, so no rewind is needed.
                    doc.Save(ms, options);


                    result = ms.ToArray();
                    ms.Dispose();

                    #endregion
                    break;

                case ".html":
                case ".htm":
                case ".mhtml":
                case ".xhtml":
                    #region HTML
                    Aspose.Words.Document doc2 = new Aspose.Words.Document(inputPath);
                    // Only .html and .htm get fixed margins. The HTML branch of the switch also
                    // accepts .mhtml and .xhtml, and those keep the page setup they loaded with.
                    if (Extension == ".html" || Extension == ".htm")
                    {
                        // Enumerating a Words Document yields its sections, and each one gets its
                        // page margins set.
                        foreach (Aspose.Words.Section section in doc2)
                        {
                            // InchToPoint uses 72 points per inch, so 0.5 inch gives 36 pt for the
                            // side margins and 0.8 inch gives 57.6 pt for the top and bottom.
                            section.PageSetup.LeftMargin = ConvertUtil.InchToPoint(0.5);
                            section.PageSetup.RightMargin = ConvertUtil.InchToPoint(0.5);
                            section.PageSetup.TopMargin = ConvertUtil.InchToPoint(0.8);
                            section.PageSetup.BottomMargin = ConvertUtil.InchToPoint(0.8);
                        }
                    }

                    // Unlike the .doc/.docx branch, no colour mode or anti-aliasing setting is
                    // given. Rendering uses the library defaults before Ccitt4 compression.
                    var options2 = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                    {
                        TiffCompression = Aspose.Words.Saving.TiffCompression.Ccitt4,
                        Resolution = 200 //dpi
                    };
                    doc2.Save(ms, options2);

                    result = ms.ToArray();
                    ms.Dispose();

                    #endregion

                    break;
                case ".odt":
                case ".rtf":
                    #region ODT RTF
                    Aspose.Words.Document doc3 = new Aspose.Words.Document(inputPath);

                    var options3 = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                    {
                        TiffCompression = Aspose.Words.Saving.TiffCompression.Ccitt4,
                        Resolution = 200 //dpi 
                    };
                    doc3.Save(ms, options3);

                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion
                    break;

                case ".txt":
                case ".xml":

                    #region Text XML

                    // Text and XML are not parsed. Each source line becomes its own paragraph, so
                    // XML tags appear on the page as literal text.
                    Aspose.Words.DocumentBuilder doc4 = new Aspose.Words.DocumentBuilder();
                    string strLineContent;
                    // The reader decodes the file as UTF-8 and closes it when the loop ends.
                    using (StreamReader srReader = new StreamReader(inputPath, Encoding.UTF8))
                    {
                        // ReadLine returns null at end of file. An empty file therefore adds no
                        // lines, leaving the builder's initial empty document to be rendered.
                        while ((strLineContent = srReader.ReadLine()) != null)
                        {
                            doc4.Writeln(strLineContent);
                        }
                    }

                    var options4 = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                    {
                        Resolution = 200, //dpi
                        TiffCompression = Aspose.Words.Saving.TiffCompression.Ccitt4
                    };
                    doc4.Document.Save(ms, options4);


                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion

                    break;

                case ".xlsx":
                case ".xls":
                    #region Excel

                    // Only the first worksheet is rendered, and any other sheets in the workbook
                    // are ignored. A workbook always has at least one sheet, so index 0 exists.
                    Workbook Workbook = new Workbook(inputPath);
                    Worksheet Worksheet = Workbook.Worksheets[0];


                    ImageOrPrintOptions imageOrPrintOptions = new ImageOrPrintOptions();
                    imageOrPrintOptions.PrintingPage = Aspose.Cells.PrintingPageType.Default;
                    imageOrPrintOptions.TiffCompression = Aspose.Cells.Rendering.TiffCompression.CompressionCCITT4;
                    // The horizontal and vertical resolutions differ, 204 by 196 dpi, the fax fine
                    // resolution, so the rendered pixels are not square.
                    imageOrPrintOptions.HorizontalResolution = 204;
                    imageOrPrintOptions.VerticalResolution = 196;

                    // SheetRender splits the sheet into pages using its print settings, and ToTiff
                    // writes all of those pages into the stream as one TIFF.
                    var render = new Aspose.Cells.Rendering.SheetRender(Worksheet, imageOrPrintOptions);
                    render.ToTiff(ms);

                    result = ms.ToArray();
                    ms.Dispose();

                    #endregion
                    break;

                case ".pdf":



                    #region pdf
                    // The resolution must be set before DoConvert, and BindPdf must load the PDF
                    // before conversion starts. Changing this order renders at the default
                    // resolution or finds no document to convert.
                    PdfConverter converter = new PdfConverter();
                    Resolution resolution = new Resolution(204, 196);
                    converter.Resolution = resolution;
                    converter.BindPdf(inputPath);
                    converter.DoConvert();


                    TiffSettings tiffSetting = new TiffSettings();
                    tiffSetting.Compression = CompressionType.CCITT4;

                    // SaveAsTIFFClassF writes the pages in the fax-oriented TIFF Class F profile,
                    // at the 204 by 196 resolution set above.
                    converter.SaveAsTIFFClassF(ms);

                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion

                    break;
                case ".pptx":
                    #region PPT
                    // Presentations use default TiffOptions, so compression and colour come from
                    // the library defaults rather than the CCITT settings used elsewhere.
                    Presentation presentation = new Presentation(inputPath);


                    TiffOptions options6 = new TiffOptions();
                    presentation.Save(ms, Aspose.Slides.Export.SaveFormat.Tiff, options6);

                    result = ms.ToArray();
                    ms.Dispose();

                    #endregion
                    break;

                case ".ppt":
                    #region 

                    // Handles .ppt with the same steps as the .pptx case above, loading through
                    // the same Presentation type.
                    Presentation presentation2 = new Presentation(inputPath);


                    TiffOptions options7 = new TiffOptions();
                    presentation2.Save(ms, Aspose.Slides.Export.SaveFormat.Tiff, options7);

                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion

                    break;
                case ".bmp":
                case ".png":
                case ".jpg":
                case ".gif":
                    #region 

                    // The file is opened read-only. The using blocks close the image and the file
                    // even if loading or saving throws.
                    using (FileStream fs = new FileStream(inputPath, FileMode.Open, FileAccess.Read))
                    {
                        using (Aspose.Imaging.Image img = Aspose.Imaging.Image.Load(fs))
                        {


                            // CCITT Fax 4 compression with MinIsBlack photometrics writes a
                            // bilevel image in which the lowest sample value is black.
                            var options9 = new Aspose.Imaging.ImageOptions.TiffOptions()
                            {
                                Compression = TiffCompressions.CcittFax4,
                                Photometric = TiffPhotometrics.MinIsBlack
                            };

                            img.Save(ms, options9);

                            result = ms.ToArray();
                            // Disposing the stream inside the using block is fine here because the
                            // bytes were already copied into the result array.
                            ms.Dispose();

                        }
                    }

                    #endregion
                    break;
            }

        }


        /// <summary>
        /// inputType is an extension without a path. Prefixing "xxx." lets Path.GetExtension
        /// normalise it, so "docx" and ".docx" both become ".docx". An empty inputType gives
        /// "xxx.", whose extension is empty, so nothing is rendered. As in the path overload,
        /// matching is case-sensitive.
        /// </summary>
        public void Render(string inputType, byte[] fileBinary, out byte[] result)
        {
            result = new byte[0];

            MemoryStream ms = new MemoryStream();
            // The MemoryStream uses fileBinary as its backing buffer and reads from position 0.
            // Each branch reads it at most once.
            MemoryStream fileStream = new MemoryStream(fileBinary);

            string Extension = Path.GetExtension("xxx." + inputType);

            switch (Extension)
            {
                case ".eml":
                case ".msg":
                    break;
                case ".doc":
                case ".docx":
                    #region 转换为Tiff
                    // Same rendering as the path overload's .doc/.docx branch, but the document is
                    // loaded from the in-memory stream.
                    Aspose.Words.Document doc = new Aspose.Words.Document(fileStream);

                    var options = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                    {
                        ImageColorMode = Aspose.Words.Saving.ImageColorMode.BlackAndWhite
                        ,

                        Resolution = 200 //dpi
                                         // Don't use anti-aliasing
                        ,
                        UseAntiAliasing = false,
                        UseHighQualityRendering = false,
                        TiffCompression = Aspose.Words.Saving.TiffCompression.Ccitt4
                    };
                    doc.Save(ms, options);


                    result = ms.ToArray();
                    ms.Dispose();

                    #endregion
                    break;

                case ".html":
                case ".htm":
                case ".mhtml":
                case ".xhtml":
                    #region HTML
                    // Loads from the stream, so the library cannot see a file name. The Extension
                    // value taken from inputType is what decides whether margins are applied.
                    Aspose.Words.Document doc2 = new Aspose.Words.Document(fileStream);
                    if (Extension == ".html" || Extension == ".htm")
                    {
                        foreach (Aspose.Words.Section section in doc2)
                        {
                            section.PageSetup.LeftMargin = ConvertUtil.InchToPoint(0.5);
                            section.PageSetup.RightMargin = ConvertUtil.InchToPoint(0.5);
                            section.PageSetup.TopMargin = ConvertUtil.InchToPoint(0.8);
                            section.PageSetup.BottomMargin = ConvertUtil.InchToPoint(0.8);
                        }
                    }

                    var options2 = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                    {
                        TiffCompression = Aspose.Words.Saving.TiffCompression.Ccitt4,
                        Resolution = 200 //dpi
                    };
                    doc2.Save(ms, options2);

                    result = ms.ToArray();
                    ms.Dispose();

                    #endregion

                    break;
                case ".odt":
                case ".rtf":
                    #region ODT RTF
                    Aspose.Words.Document doc3 = new Aspose.Words.Document(fileStream);

                    var options3 = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                    {
                        TiffCompression = Aspose.Words.Saving.TiffCompression.Ccitt4,
                        Resolution = 200 //dpi 
                    };
                    doc3.Save(ms, options3);

                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion
                    break;

                case ".txt":
                case ".xml":

                    #region Text XML

                    Aspose.Words.DocumentBuilder doc4 = new Aspose.Words.DocumentBuilder();
                    string strLineContent;
                    // Disposing this reader also closes fileStream. That is harmless because
                    // nothing in this branch reads the stream afterwards.
                    using (StreamReader srReader = new StreamReader(fileStream, Encoding.UTF8))
                    {
                        while ((strLineContent = srReader.ReadLine()) != null)
                        {
                            doc4.Writeln(strLineContent);
                        }
                    }

                    var options4 = new Aspose.Words.Saving.ImageSaveOptions(Aspose.Words.SaveFormat.Tiff)
                    {
                        Resolution = 200, //dpi
                        TiffCompression = Aspose.Words.Saving.TiffCompression.Ccitt4
                    };
                    doc4.Document.Save(ms, options4);


                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion

                    break;
                case ".xlsx":
                case ".xls":
                    #region Excel

                    // Loads the workbook from the stream, then renders only the first worksheet at
                    // 204 by 196 dpi, as in the path overload.
                    Workbook Workbook = new Workbook(fileStream);
                    Worksheet Worksheet = Workbook.Worksheets[0];


                    ImageOrPrintOptions imageOrPrintOptions = new ImageOrPrintOptions();
                    imageOrPrintOptions.PrintingPage = PrintingPageType.Default;
                    imageOrPrintOptions.TiffCompression = Aspose.Cells.Rendering.TiffCompression.CompressionCCITT4;
                    imageOrPrintOptions.HorizontalResolution = 204;
                    imageOrPrintOptions.VerticalResolution = 196;
                    var render = new SheetRender(Worksheet, imageOrPrintOptions);
                    render.ToTiff(ms);

                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion
                    break;

                case ".pdf":



                    #region pdf
                    PdfConverter converter = new PdfConverter();
                    Resolution resolution = new Resolution(204, 196);
                    converter.Resolution = resolution;
                    // BindPdf takes the in-memory stream here. The order of resolution, bind,
                    // convert and save matches the path overload.
                    converter.BindPdf(fileStream);
                    converter.DoConvert();


                    TiffSettings tiffSetting = new TiffSettings();
                    tiffSetting.Compression = CompressionType.CCITT4;
                    converter.SaveAsTIFFClassF(ms);

                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion

                    break;
                case ".pptx":
                    #region PPT
                    // The .pptx and .ppt branches both load from the stream and save with default
                    // TiffOptions.
                    Presentation presentation = new Presentation(fileStream);


                    TiffOptions options6 = new TiffOptions();
                    presentation.Save(ms, Aspose.Slides.Export.SaveFormat.Tiff, options6);

                    result = ms.ToArray();
                    ms.Dispose();

                    #endregion
                    break;

                case ".ppt":
                    #region 

                    Presentation presentation2 = new Presentation(fileStream);


                    TiffOptions options7 = new TiffOptions();
                    presentation2.Save(ms, Aspose.Slides.Export.SaveFormat.Tiff, options7);

                    result = ms.ToArray();
                    ms.Dispose();
                    #endregion

                    break;
                case ".bmp":
                case ".png":
                case ".jpg":
                case ".gif":
                    #region 

                    // The image loads straight from the in-memory stream, so no FileStream is
                    // needed. Compression and photometric settings match the path overload.
                    using (Aspose.Imaging.Image img = Aspose.Imaging.Image.Load(fileStream))
                    {


                        var options9 = new Aspose.Imaging.ImageOptions.TiffOptions()
                        {
                            Compression = TiffCompressions.CcittFax4,
                            Photometric = TiffPhotometrics.MinIsBlack


                        };

                        img.Save(ms, options9);

                        result = ms.ToArray();
                        ms.Dispose();

                    }

                    #endregion
                    break;



            }

        }

    }
}
