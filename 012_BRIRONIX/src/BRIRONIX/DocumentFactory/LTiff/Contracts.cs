/*
 * Flag enums for a TIFF-to-PDF conversion: which sample rearrangements to apply, the colour space,
 * the PDF compression, and whether image data is copied raw or re-encoded. Because the enums are
 * marked [Flags], values can be combined with bitwise OR and tested per bit.
 */
using System;

namespace BRIRONIX.DocumentFactory.LTiff
{

    [Flags]
    internal enum t2p_sample_t
    {
        T2P_SAMPLE_NOTHING = 0x0000,
        T2P_SAMPLE_ABGR_TO_RGB = 0x0001,
        T2P_SAMPLE_RGBA_TO_RGB = 0x0002,
        T2P_SAMPLE_RGBAA_TO_RGB = 0x0004,
        T2P_SAMPLE_YCBCR_TO_RGB = 0x0008,
        T2P_SAMPLE_YCBCR_TO_LAB = 0x0010,
        T2P_SAMPLE_REALIZE_PALETTE = 0x0020,
        /// <summary>
        /// This member and the next share bit 0x0040, so a test for either one also matches the
        /// other.
        /// </summary>
        T2P_SAMPLE_SIGNED_TO_UNSIGNED = 0x0040,
        T2P_SAMPLE_LAB_SIGNED_TO_UNSIGNED = 0x0040,
        T2P_SAMPLE_PLANAR_SEPARATE_TO_CONTIG = 0x0100
    }

    [Flags]
    internal enum t2p_cs_t
    {
        T2P_CS_UNKNOWN = 0x0000,
        T2P_CS_BILEVEL = 0x0001,
        T2P_CS_GRAY = 0x0002,
        T2P_CS_RGB = 0x0004,
        T2P_CS_CMYK = 0x0008,
        T2P_CS_LAB = 0x0010,
        /// <summary>
        /// Palette sits on its own high bit, so it can be ORed with a base space such as RGB.
        /// </summary>
        T2P_CS_PALETTE = 0x1000,
        T2P_CS_CALGRAY = 0x0020,
        T2P_CS_CALRGB = 0x0040,
        T2P_CS_ICCBASED = 0x0080
    }


    [Flags]
    internal enum t2p_compress_t
    {
        T2P_COMPRESS_NONE = 0x0000,
        T2P_COMPRESS_G4 = 0x0001,
        T2P_COMPRESS_JPEG = 0x0002,
        T2P_COMPRESS_ZIP = 0x0004
    }

    [Flags]
    internal enum t2p_transcode_t
    {
        T2P_TRANSCODE_UNKNOWN = 0x0000,
        T2P_TRANSCODE_RAW = 0x0001,
        T2P_TRANSCODE_ENCODE = 0x0002
    }
}
