/*
 * Shared constants for the conversion module: its name, 72 points per inch as the PDF unit, and an
 * error message.
 */
namespace BRIRONIX.DocumentFactory.LTiff
{
    internal class Tiff2PdfConstants
    {
        public const string TIFF2PDF_MODULE = "tiff2pdf";
        public const float PS_UNIT_SIZE = 72.0F;

        //Strings
        public const string UnexpectedClientData = "Unexpected type of client data";

        private Tiff2PdfConstants() { ; }
    }
}
