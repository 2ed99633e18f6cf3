using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BRIRONIX.DocumentFactory;

namespace BRIRONIX.BL.UT.Merge
{
    /// <summary>
    /// Stamps border texts onto every page of a fax image before it is printed or delivered.
    /// </summary>
    internal static class AnnotatePrintOut
    {
        /// <summary>
        /// borderTexts maps a location ("Top-Left", "Top-Right", "Bottom-Left", "Bottom-Right";
        /// anything else is read as "Top-Right") to its text; texts sharing a location are
        /// written one under the other. Returns the stamped pages as a new CCITT G4 TIFF.
        /// </summary>
        public static Stream AnnonatePrint(Stream tiff, NameValueCollection borderTexts, Font font)
        {
            MemoryStream output = new MemoryStream();
            using (Image image = Image.FromStream(tiff))
            using (TiffFrameWriter writer = new TiffFrameWriter(output, EncoderValue.CompressionCCITT4))
            {
                FrameDimension frames = new FrameDimension(image.FrameDimensionsList[0]);
                int pageCount = image.GetFrameCount(frames);
                for (int i = 0; i < pageCount; i++)
                {
                    image.SelectActiveFrame(frames, i);
                    using (Bitmap page = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
                    {
                        page.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                        using (Graphics g = Graphics.FromImage(page))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(image, 0, 0, image.Width, image.Height);
                            foreach (string location in borderTexts.AllKeys)
                            {
                                DrawText(g, page.Size, location, string.Join("\n", borderTexts.GetValues(location)), font);
                            }
                        }
                        writer.AddFrame(page);
                    }
                }
            }
            output.Position = 0;
            return output;
        }

        private static void DrawText(Graphics g, Size pageSize, string location, string text, Font font)
        {
            string loc = (location ?? string.Empty).Trim().ToUpperInvariant();
            SizeF size = g.MeasureString(text, font);
            float margin = 10f;
            float x = loc.EndsWith("LEFT") ? margin : pageSize.Width - size.Width - margin;
            float y = loc.StartsWith("BOTTOM") ? pageSize.Height - size.Height - margin : margin;
            g.DrawString(text, font, Brushes.Black, x, y);
        }
    }
}
