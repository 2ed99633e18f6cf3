/*
 * Enums for image output settings: TIFF compression mode, colour depth and output resolution. An
 * enum's default is zero, so an unset field means Auto or Default.
 */
namespace BRIRONIX.DocumentFactory
{
    /// <summary>
    /// Kompresja obrazów
    /// </summary>
    public enum TIFEncodingModes
    {
        Auto = 0,
        None = 1,
        CCITT3 = 2,
        CCITT4 = 3,
        RLE = 4,
        LZW = 5
    }

    /// <summary>
    /// Ilość kolorów
    /// </summary>
    public enum TIFBitsPerPixels
    {
        /// <summary>
        /// Each value is bits per pixel, so RGB16 uses 4 bits (2^4 = 16 colours) and RGB256 uses 8
        /// bits (256 colours).
        /// </summary>
        BlackWhite = 1,
        RGB16 = 4,
        RGB256 = 8,
        TrueColor = 24
    }

    /// <summary>
    /// Rodzaj rozdzielczości
    /// </summary>
    public enum OutputResolutions
    {
        Default = 0,
        Normal = 1,
        Fine = 2,
        Coarse = 3,
        Dpi200 = 4,
        Dpi300 = 5,
        Dpi600 = 6
    }
}
