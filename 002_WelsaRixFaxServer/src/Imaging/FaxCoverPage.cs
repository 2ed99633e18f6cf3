/*
 * Checks and normalizes the cover page settings, then has the native imaging library render a text
 * file into an output image, reporting success as a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace WelsaRix.FaxServer.Imaging
{
    /// <summary>
    /// Creates a fax cover page image from a text file.
    /// </summary>
    public class FaxCoverPage
    {
        [DllImport("WelsaRix.Imaging.dll")] 
        private static extern int CreateCoverPage(string textFile, 
            string imageFile, 
            string fontName, 
            int pointSize,
            int textOffset,
            string outputFile);

        public static bool Create(string textFile,
            string imageFile,
            string fontName,
            int pointSize,
            int textOffset,
            string outputFile)
        {
            // Without a text path or an output path, nothing is rendered and false is returned.
            if (textFile == null || textFile.Length == 0 ||
                outputFile == null || outputFile.Length == 0)
            {
                return false;
            }
            
            if (fontName == null || fontName.Length == 0)
            {
                fontName = "Lucida Console";
            }
            
            // Sizes outside 5 to 36 points, for example 4 or 40, become 10.
            if (pointSize == 0 || pointSize < 5 || pointSize > 36)
            {
                pointSize = 10;
            }
			
            // The offset is clamped to plus or minus 66 and keeps its sign, so -80 becomes -66 and
            // 100 becomes 66.
            if (Math.Abs(textOffset) > 66)
            {
                textOffset = Math.Sign(textOffset) * 66;
            }

            int ret;
          
            try
            {
                ret = CreateCoverPage(textFile, 
                    imageFile, 
                    fontName, 
                    pointSize, 
                    textOffset, 
                    outputFile);
            }
            catch
            {
                // A failure while calling into the library counts as the cover page not being
                // created.
                ret = 0;
            }
            return ret == 1;
        }
    }
}
