using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace BRIRONIX.Img.Util
{
    /// <summary>
    /// Static helpers for loading, scaling, frame counting and colour-depth conversion of GDI+
    /// images.
    /// </summary>
    public class ImgConvert
    {
        /// <summary>
        /// Image With Different Options
        /// </summary>
        public enum ImageScale
        {
            /// <summary>
            /// Normal/Original Face
            /// </summary>
            ImageOriginal = 100,
            /// <summary>
            /// Fit With WithTo Given Width
            /// </summary>
            ImageWidth = 101,
            /// <summary>
            /// Fit With WithTo Given height
            /// </summary>
            ImageHeight = 102,
            /// <summary>
            /// Custom Height And Width
            /// </summary>
            ImageCustom = 103

        }

        #region Static Functions

        /// <summary>
        /// Creates Bitmap From byte[] (Embedded Image)
        /// </summary>
        /// <param name="filebytes">byte[]</param>
        /// <returns>Bitmap in 24bppRGB Format</returns>
        public static Bitmap CreateBitmapFromFile(byte[] filebytes, int page, System.Drawing.Rectangle rect, ImageScale scale)
        {
            // GDI+ needs the source stream for the image's whole lifetime, so the MemoryStream is
            // left open and goes away with the image.
            Image source = System.Drawing.Image.FromStream(new MemoryStream(filebytes, 0, filebytes.Length));

            // Page is zero-based and must be below the frame count. The source is disposed before
            // throwing so the decoded image is not held.
            if (page < 0 || page >= source.GetFrameCount(FrameDimension.Page))
            {
                source.Dispose();
                throw new ArgumentException();
            }

            source.SelectActiveFrame(FrameDimension.Page, page);
            switch (scale)
            {
                case ImageScale.ImageOriginal:
                    rect.Width = source.Width;
                    rect.Height = source.Height;
                    break;
                case ImageScale.ImageWidth:
                    // Height follows the source aspect ratio. For example, width 1728 on a
                    // 1728x1100 source gives 1100.
                    rect.Height = rect.Width * source.Height / source.Width;

                    // With non-square pixels the height is stretched by horizontal/vertical dpi.
                    // For example, 1100 rows at 204x98 dpi become 1100*204/98 = 2289.
                    if (source.HorizontalResolution != source.VerticalResolution)
                    {
                        rect.Height = (int)(rect.Height * source.HorizontalResolution / source.VerticalResolution);
                    }
                    break;
                case ImageScale.ImageHeight:
                    // Width follows the source aspect ratio for the given height, then is
                    // corrected by vertical/horizontal dpi when the pixels are not square.
                    rect.Width = rect.Height * source.Width / source.Height;

                    if (source.HorizontalResolution != source.VerticalResolution)
                    {
                        rect.Width = (int)(rect.Width * source.VerticalResolution / source.HorizontalResolution);
                    }
                    break;
                case ImageScale.ImageCustom:
                    // ImageCustom uses rect exactly as passed, so both sizes must be non-zero.
                    if (rect.Width == 0 || rect.Height == 0)
                    {
                        source.Dispose();
                        throw new ArgumentException();
                    }
                    break;
                default:
                    // Any other value is read as a percentage from 1 to 100. For example, 50 turns
                    // 2000x1000 into 1000x500. The value 100 is taken earlier by ImageOriginal.
                    if ((int)scale < 1 || (int)scale > 100)
                    {
                        source.Dispose();
                        throw new ArgumentException();
                    }
                    rect.Width = source.Width * (int)scale / 100;
                    rect.Height = source.Height * (int)scale / 100;

                    if (source.HorizontalResolution != source.VerticalResolution)
                    {
                        rect.Height = (int)(rect.Height * source.HorizontalResolution / source.VerticalResolution);
                    }
                    break;
            }

            Bitmap bmpRet = null;


            try
            {
                // create the image
                bmpRet = new Bitmap(rect.Width, rect.Height,
                    PixelFormat.Format24bppRgb);
                if (bmpRet == null)
                {
                    source.Dispose();
                    return null;
                }

                // initialize a new Graphics object
                System.Drawing.Rectangle sourceRect = new System.Drawing.Rectangle(0, 0, source.Width, source.Height);
                Graphics g = Graphics.FromImage(bmpRet);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                // set the resulting rectangle to 'rect'
                rect.X = 0;
                rect.Y = 0;


                // The whole source frame is scaled into the destination rectangle at the origin of
                // the new 24bpp bitmap.
                g.DrawImage(
                    source, // original source if image
                    rect,	// destination rectangle (0, 0, width, height)
                    sourceRect, // source rectangle
                    GraphicsUnit.Pixel // unit of measure
                );

                g.Dispose();

            }
            catch (Exception)
            {
                // cleanup if anything goes wrong
                if (bmpRet != null)
                {
                    bmpRet.Dispose();
                    bmpRet = null;
                }
                source.Dispose();
            }
            finally
            {
                source.Dispose();
            }

            // This is null when creating or drawing the bitmap threw. The caller owns the returned
            // bitmap.
            return bmpRet;
        }

        /// <summary>
        /// Get Frame Count In Case Of TIFF
        /// </summary>
        /// <param name="path">Src Path</param>
        /// <returns>Total Frames</returns>
        public static int GetFrameCount(string path)
        {
            int pgCnt = 0;
            using (Image src = Image.FromFile(path))
            {
                pgCnt = src.GetFrameCount(FrameDimension.Page);
            }
            return pgCnt;
        }

        /// <summary>
        /// Get Frame Count In Case Of TIFF
        /// </summary>
        /// <param name="img">Src Img</param>
        /// <returns>Total Frames</returns>
        public static int GetFrameCount(Image img)
        {
            return img.GetFrameCount(FrameDimension.Page);
        }

        /// <summary>
        /// Get Frame Count In Case Of TIFF
        /// </summary>
        /// <param name="bytes">Src byte[]</param>
        /// <returns>Total Frames</returns>
        public static int GetFrameCount(byte[] bytes)
        {
            int pgCnt = 0;
            using (Image src = Image.FromStream(new MemoryStream(bytes)))
            {
                pgCnt = src.GetFrameCount(FrameDimension.Page);
            }
            return pgCnt;
        }

        /// <summary>
        /// Copies the bitmap unscaled into a new 32bpp ARGB bitmap with the same dpi. The caller
        /// owns the copy, and the original is untouched.
        /// </summary>
        public static Bitmap ConvertToRGB(Bitmap original)
        {
            try
            {
                Bitmap clone =
                    new Bitmap(original.Width, original.Height, PixelFormat.Format32bppArgb);
                clone.SetResolution(original.HorizontalResolution, original.VerticalResolution);
                using (Graphics gr = Graphics.FromImage(clone))
                {
                    gr.DrawImageUnscaled(original, 0, 0);
                }
                return clone;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Makes a 1bpp copy by thresholding each pixel. The input is normalised to 32bpp ARGB
        /// first so every pixel is 4 bytes.
        /// </summary>
        public static Bitmap ConvertToBitonal(Bitmap original)
        {
            Bitmap source = null;

            // If original bitmap is not already in 32 BPP, ARGB format, then convert
            if (original.PixelFormat != PixelFormat.Format32bppArgb)
            {
                source = new Bitmap(original.Width, original.Height,
                    PixelFormat.Format32bppArgb);
                source.SetResolution(original.HorizontalResolution, original.VerticalResolution);
                using (Graphics gr = Graphics.FromImage(source))
                {
                    gr.DrawImageUnscaled(original, 0, 0);
                }
            }
            else
            {
                source = original;
            }

            // Lock source bitmap in memory
            BitmapData sourceData = source.LockBits(new Rectangle(0, 0,
                source.Width, source.Height),
                ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            // Get image data

            int bytesInSource = sourceData.Stride * sourceData.Height;
            byte[] sourceBuffer = new byte[bytesInSource];
            // Pixels are copied to a managed buffer so the source lock can be released before the
            // destination is locked.
            System.Runtime.InteropServices.Marshal.Copy(sourceData.Scan0,
                sourceBuffer, 0, bytesInSource);

            // Unlock source bitmap
            source.UnlockBits(sourceData);

            // Create destination bitmap

            Bitmap destination = new Bitmap(source.Width, source.Height,
                PixelFormat.Format1bppIndexed);


            BitmapData data = destination.LockBits(new Rectangle(0, 0,
                destination.Width, destination.Height),
                ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);

            int bytesInDestination = data.Stride * data.Height;
            byte[] destinationBuffer = new byte[bytesInDestination];

            int sourceIndex = 0;
            int destinationIndex = 0;
            byte pixelValue = 0;
            // The bit mask starts at 128, so the leftmost pixel of each group
            // of eight lands in the high bit of the 1bpp byte.
            int bitMask = 128;

            for (int y = 0; y < source.Height; y++)
            {
                sourceIndex = y * sourceData.Stride;
                // Each row starts at its own stride offset, because strides are padded and are not
                // width*4 or width/8.
                destinationIndex = y * data.Stride;
                pixelValue = 0;
                bitMask = 128;

                for (int x = 0; x < source.Width; x++)
                {
                    // Sum the channel values of each pixel
                    // Uses a threshold to set to black or white value

                    int threshold = 500;
                    // This sums bytes 0 to 2 of the 4-byte pixel (GDI+ memory order is B,G,R,A).
                    // The pixel's bit is set only when the sum exceeds 500.
                    if (sourceBuffer[sourceIndex] + sourceBuffer[sourceIndex + 1] + sourceBuffer[sourceIndex + 2] > threshold)
                    {
                        pixelValue += (byte)bitMask;
                    }

                    if (bitMask == 1)
                    {
                        // Eight pixels processed, write byte into 
                        // bitmap buffer
                        destinationBuffer[destinationIndex] = pixelValue;

                        destinationIndex++;
                        pixelValue = 0;
                        bitMask = 128;
                    }
                    else
                    {
                        // Bit-shift the bit mask right until it's zero
                        bitMask >>= 1;
                    }

                    sourceIndex += 4;
                }

                // Write the remainder of the pixel byte into the  
                // destination buffer

                if (bitMask != 128)
                {
                    // Flushes the last partial byte of a row when the width is not a multiple of
                    // 8. For example, width 1730 leaves 2 pixels in the last byte.
                    destinationBuffer[destinationIndex] = pixelValue;
                }
            }

            // Copy destinationBuffer back to image
            System.Runtime.InteropServices.Marshal.Copy(destinationBuffer, 0, data.Scan0,
                bytesInDestination);
            destination.UnlockBits(data);

            // Only the temporary 32bpp copy is disposed. The original stays with the caller.
            if (source != original)
            {
                source.Dispose();
            }

            return destination;

        }

        /// <summary>
        /// Returns the same instance, so disposing the result also disposes the argument.
        /// </summary>
        public static Image ScaleImage(Image img)
        {
            return img;
        }

        #endregion
    }
}
