/*
 * Converts image bytes between formats, and makes 8-bit grayscale BMPs and raw 8-bit pixel buffers
 * with GDI+. The public byte-array methods decode their input with Image.FromStream. ConvertTo8bpp
 * builds a 256-entry gray palette and computes a luminance index for each pixel while the bitmaps
 * are locked. It then passes the finished bitmap to the private Image overload of
 * ConvertImageToFormat, which encodes it as BMP. ConvertToRaw copies the locked pixel memory out
 * as one byte per pixel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Valid.Imaging.Infrastructure.Contracts;
using Valid.Imaging.Infrastructure.Models;
using ImageFormat = Valid.Imaging.Infrastructure.Models.ImageFormat;

namespace Valid.Imaging.GDIPlus.Infrastructure.Services
{
    public class GDIConversionService : IConversionService
    {
        public GDIConversionService()
        {

        }
        
        /// <summary>
        /// Decodes the bytes in whatever format GDI+ detects and re-encodes them in the mapped GDI+
        /// format. Any failure, including input that cannot be decoded, returns null.
        /// </summary>
        public byte[] ConvertImageToFormat(byte[] image, ImageFormat toFormat)
        {
            try
            {
                using (var sourceImageStream = new System.IO.MemoryStream(image))
                using (var outputStream = new System.IO.MemoryStream())
                using (var img = System.Drawing.Image.FromStream(sourceImageStream))
                {
                    img.Save(outputStream, toFormat.ToGDIImageFormat());
                    return outputStream.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public byte[] ConvertTo8bpp(byte[] image)
        {
            // GDI+ may read the stream again while source lives (a JPEG is decoded when it is
            // locked), so the stream is disposed with the bitmaps in the finally below.
            var sourceImageStream = new System.IO.MemoryStream(image);
            Bitmap source = (Bitmap)System.Drawing.Image.FromStream(sourceImageStream);
            Bitmap grayBitmap = null;
            try
            {
                int width = source.Width;
                int height = source.Height;
                PixelFormat format = source.PixelFormat;
                grayBitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);

                // Entry i is opaque gray (i,i,i), so each output byte written below is a gray level
                // from 0 to 255.
                ColorPalette palette = grayBitmap.Palette;
                for (int i = 0; i < 256; i++)
                {
                    palette.Entries[i] = Color.FromArgb(255, i, i, i);
                }
                // The Palette getter returns a copy, so it must be assigned back for the ramp to take
                // effect.
                grayBitmap.Palette = palette;

                int bytesPerPixel = 0;
                // bytesPerPixel holds the source pixel size for the loops below. 8bpp input skips the
                // loops, and any other format throws.
                switch(format)
                {
                    case PixelFormat.Format24bppRgb:
                        bytesPerPixel = 3;
                        break;
                    case PixelFormat.Format32bppRgb:
                        bytesPerPixel = 4;
                        break;
                    case PixelFormat.Format8bppIndexed:
                        // Indexed input keeps its indices and only gets the gray ramp, so index 40
                        // shows as gray 40 whatever colour it had before.
                        using (var raw = (Bitmap)source.Clone())
                        {
                            raw.Palette = palette;

                            return ConvertImageToFormat(raw, ImageFormat.Bmp);
                        }

                    case PixelFormat.Format32bppArgb:
                        bytesPerPixel = 4;
                        break;
                    default:
                        throw new InvalidOperationException("Image format not supported");
                }

                var sourceData = source.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, format);
                var grayData = grayBitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

                // Rows can be padded to a multiple of four bytes, so indexing uses stride rather than
                // width. A 5-pixel-wide 8bpp row has stride 8.
                var sourceStride = sourceData.Stride;
                var grayStride = grayData.Stride;

                IntPtr scan0 = sourceData.Scan0;
                unsafe
                {
                    byte* sourcePixels = (byte*)scan0.ToPointer();
                    scan0 = grayData.Scan0;
                    byte* grayPixels = (byte*)scan0.ToPointer();

                    if (bytesPerPixel == 3)
                    {
                        for (int i = 0; i < height; i++)
                        {
                            for (int j = 0, k = 0; j < width; j++, k += 3)
                            {
                                // GDI+ stores 24bpp pixels as blue, green, red, so the weights 0.114,
                                // 0.587 and 0.299 apply in that order. Pure red 255 gives 76.245,
                                // which the cast truncates to 76.
                                grayPixels[i * grayStride + j] = (byte)((0.114 * sourcePixels[i * sourceStride + k]) + (0.587 * sourcePixels[i * sourceStride + k + 1]) + (0.299 * sourcePixels[i * sourceStride + k + 2]));
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < height; i++)
                        {
                            for (int j = 0, k = 0; j < width; j++, k += 4)
                            {
                                // In 32bppArgb byte k+3 is alpha and scales the luminance by its value
                                // over 255: pure red with alpha 128 gives 128/255*76.245, about 38.27,
                                // stored as 38. In 32bppRgb that byte is unused padding, so it is not.
                                grayPixels[i * grayStride + j] = (byte)((format == PixelFormat.Format32bppArgb ? sourcePixels[i * sourceStride + k + 3] / 255.0 : 1) * ((0.114 * sourcePixels[i * sourceStride + k]) + (0.587 * sourcePixels[i * sourceStride + k + 1]) + (0.299 * sourcePixels[i * sourceStride + k + 2])));
                            }
                        }
                    }
                }
                // Both bitmaps must be unlocked before the 8-bit bitmap is saved.
                source.UnlockBits(sourceData);
                grayBitmap.UnlockBits(grayData);

                // Returns null if BMP encoding fails.
                return ConvertImageToFormat(grayBitmap, ImageFormat.Bmp);
            }
            finally
            {
                if (grayBitmap != null)
                    grayBitmap.Dispose();
                source.Dispose();
                sourceImageStream.Dispose();
            }
        }

        /// <summary>
        /// Locking as 8bpp indexed gives one byte per pixel. If locking or copying fails, the catch
        /// leaves byteBuffer null, so null is returned.
        /// </summary>
        public byte[] ConvertToRaw(byte[] bmpBytes)
        {
            using (var sourceImageStream = new System.IO.MemoryStream(bmpBytes))
            {
                var bitmap = (Bitmap)System.Drawing.Image.FromStream(sourceImageStream);
                BitmapData bitmapData = null;
                byte[] byteBuffer = null;
                try
                {
                    bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), 
                    ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);

                    // The count includes row padding: a 5x2 image yields 16 bytes, so callers must
                    // use the stride to locate pixels.
                    var byteCount = bitmapData.Height * bitmapData.Stride;
                    byteBuffer = new byte[byteCount];

                    Marshal.Copy(bitmapData.Scan0, byteBuffer, 0, byteCount);
                }
                catch (Exception)
                {
                }
                finally
                {
                    // bitmapData stays null when LockBits fails, so the bitmap is unlocked only
                    // after a successful lock; it is disposed either way.
                    if (bitmapData != null)
                        bitmap.UnlockBits(bitmapData);
                    bitmap.Dispose();
                }
                return byteBuffer;
            }
        }



        /// <summary>
        /// Encodes an image that is already decoded. ConvertTo8bpp uses it for its BMP output, and
        /// any save failure returns null.
        /// </summary>
        private byte[] ConvertImageToFormat(System.Drawing.Image image, ImageFormat toFormat)
        {
            try
            {
                using (var outputStream = new System.IO.MemoryStream())
                {
                    image.Save(outputStream, toFormat.ToGDIImageFormat());
                    return outputStream.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
