/*
 * Reads Code 128 and Code 39 barcodes from every page of an image file and records them in an XML
 * result file. The constructor prepares one barcode reader and sets its limit on results per
 * image. Analyze configures the reader and first writes a result file holding only the image path.
 * It then adds one barcode element per result and saves again. It returns the number of barcodes
 * found, or -1 after logging any exception.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;

using log4net;

using PegasusImaging.WinForms.BarcodeXpress5;

namespace WelsaRix.FaxServer.Imaging
{
	/// <summary>
	/// Barcode analysis of an image with support for extracting 
	/// header information
	/// </summary>
	public class FaxImageScan
	{
        private static readonly ILog _log = LogManager.GetLogger(typeof(FaxImageScan));

		/// <summary>
		/// This reader is shared by MaxBarCodes and Analyze, and Analyze sets its search options
		/// again on each call.
		/// </summary>
		BarcodeXpress barCode;
		public FaxImageScan()
		{
            // Instantiate the ActiveX
			barCode = new BarcodeXpress();

            // Unlock the runtime
            barCode.Licensing.UnlockRuntime(
            0x00000000,
            0x00000000,
            0x00000000,
            0x0000);
            barCode.Licensing.LicenseEdition = PegasusImaging.WinForms.BarcodeXpress5.LicenseChoice.BarCodeXpressOEM;

            // Set the barcode limit to something relatively high
            MaxBarCodes = 32;
		}

		/// <summary>
		/// The value is passed straight through to the reader; the constructor sets it to 32.
		/// </summary>
		public int MaxBarCodes
		{
			get 
			{
				return barCode.reader.MaximumBarcodes;
			}
			set 
			{
				barCode.reader.MaximumBarcodes = value;
			}
		}

		/// <summary>
		/// Analyizes a page and generates an output file in XML format
		/// </summary>
		public int Analyze(string imageFile, string resultFile)
        {
            int barCodeCount = 0;
            try
            {
                /* Setup the output file */
                XmlDocument	document = new XmlDocument();
                // The root element is barcodes, and its first child is an image element holding
                // the scanned file's path.
                document.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><barcodes></barcodes>");
                XmlElement	imageNode = document.CreateElement("image");
                imageNode.InnerText = imageFile;
                // The image entry is appended before scanning, so the first Save writes a file
                // with that entry even when reading the image fails later.
                document.DocumentElement.AppendChild(imageNode);
            
                // Save the file
                document.Save(resultFile);
            
                // Process all pages	 
                barCode.reader.Area = new Rectangle(0, 0, 0, 0);
                barCode.reader.BarcodeTypes = new BarcodeType[] {BarcodeType.Code128, 
                                                                    BarcodeType.Code39};
                barCode.reader.InkColor = InkColorInfo.InkColorBlack;
                barCode.reader.Orientation = OrientationInfo.AllFormats;
                
                using (Bitmap image = new Bitmap(imageFile))
                {
                    // Frames are read one at a time by zero-based index, and the same index is
                    // written into each barcode's page element.
                    for (int i = 0; i < image.GetFrameCount(FrameDimension.Page); i++)
                    {
                        image.SelectActiveFrame(FrameDimension.Page, i);

                        Result[] results = null;

                        // Adjust resolution to be able to handle multiple BarcodeXpress resolution expectations
                        if (image.VerticalResolution <= image.HorizontalResolution / 2.0)
                        {
                            // Pages whose vertical resolution is at most half the horizontal are
                            // converted before reading. For example, 204 by 98 gives 98 ≤ 102 and
                            // is converted, while 204 by 196 is read as it is. A null conversion
                            // leaves results null, and that page adds nothing.
                            using (Bitmap adjustedImage = ImageConverter.ConvertImage(image, 0))
                            {
                                if (adjustedImage != null)
                                {
                                    results = barCode.reader.Analyze(adjustedImage);
                                }
                            }
                        }
                        else
                        {                    
                            // Analyze the image					
                            results = barCode.reader.Analyze(image);
                        }

                        // Process the results
                        if (results != null)
                        {
                            foreach (Result result in results)
                            {
                                // Each result becomes a barcode element with a type attribute and
                                // page and value children, appended to the root after the image
                                // element.
                                XmlElement resultNode = document.CreateElement("barcode");
                                resultNode.SetAttribute("type", result.BarcodeType.ToString());

                                XmlElement pageNode = document.CreateElement("page");
                                pageNode.InnerText = i.ToString();
                                resultNode.AppendChild(pageNode);
                                
                                XmlElement valueNode = document.CreateElement("value");
                                valueNode.InnerText = result.BarcodeValue;
                                resultNode.AppendChild(valueNode);
                                
                                document.DocumentElement.AppendChild(resultNode);
                            
                                barCodeCount++;
                            }
                        }
                    }
                    // The second save replaces the first file with the full list, and it happens
                    // only after every page has been read.
                    document.Save(resultFile);
                    image.Dispose();
                }
            }
			catch (Exception ex)
			{
                _log.Error("analyze: " + ex.Message);
				// -1 marks failure; the result file may then still hold only the image entry from
				// the first save.
				barCodeCount = -1;
			}
            return barCodeCount;
        }
	}
}
