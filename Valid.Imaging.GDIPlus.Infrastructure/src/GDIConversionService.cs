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
                using (var sourceImage = new System.IO.MemoryStream(image))
                using (var bitmap = new System.IO.MemoryStream())
                using (var img = System.Drawing.Image.FromStream(sourceImage))
                {
                    img.Save(bitmap, toFormat.ToGDIImageFormat());
                    return bitmap.ToArray();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return null;
            }
        }

        public byte[] ConvertTo8bpp(byte[] image)
        {
            Bitmap source;
            // GDI+ may read the stream again while source lives (a JPEG is decoded when it is
            // locked), so the stream is disposed with the bitmaps in the finally below.
            var sourceImageStream = new System.IO.MemoryStream(image);
            source = (Bitmap)System.Drawing.Image.FromStream(sourceImageStream);
            Bitmap _8bit_bitmap = null;
            try
            {
                int width = source.Width;
                int height = source.Height;
                PixelFormat format = source.PixelFormat;
                _8bit_bitmap = new Bitmap(width, height, PixelFormat.Format8bppIndexed);

                // Entry i is opaque gray (i,i,i), so each output byte written below is a gray level
                // from 0 to 255.
                ColorPalette _palette = _8bit_bitmap.Palette;
                for (int i = 0; i < 256; i++)
                {
                    Color.FromArgb(255, i, i, i);
                    _palette.Entries[i] = Color.FromArgb(255, i, i, i);
                }
                // The Palette getter returns a copy, so it must be assigned back for the ramp to take
                // effect.
                _8bit_bitmap.Palette = _palette;

                int bytes = 0;
                // bytes holds the source pixel size for the loops below. 8bpp input skips the loops,
                // and any other format throws.
                switch(format)
                {
                    case PixelFormat.Format24bppRgb:
                        bytes = 3;
                        break;
                    case PixelFormat.Format32bppRgb:
                        bytes = 4;
                        break;
                    case PixelFormat.Format8bppIndexed:
                        // Indexed input keeps its indices and only gets the gray ramp, so index 40
                        // shows as gray 40 whatever colour it had before.
                        using (var raw = (Bitmap)source.Clone())
                        {
                            raw.Palette = _palette;

                            return ConvertImageToFormat(raw, ImageFormat.Bmp);
                        }

                    case PixelFormat.Format32bppArgb:
                        bytes = 4;
                        break;
                    default:
                        throw new InvalidOperationException("Image format not supported");
                }

                var sourceData = source.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, format);
                var _8bit_data = _8bit_bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);

                // Rows can be padded to a multiple of four bytes, so indexing uses stride rather than
                // width. A 5-pixel-wide 8bpp row has stride 8.
                var _24bitStride = sourceData.Stride;
                var _8bitStride = _8bit_data.Stride;

                IntPtr scan0 = sourceData.Scan0;
                unsafe
                {
                    byte* pixels24 = (byte*)scan0.ToPointer();
                    scan0 = _8bit_data.Scan0;
                    byte* pixels8 = (byte*)scan0.ToPointer();

                    if (bytes == 3)
                    {
                        for (int i = 0; i < height; i++)
                        {
                            for (int j = 0, k = 0; j < width; j++, k += 3)
                            {
                                // GDI+ stores 24bpp pixels as blue, green, red, so the weights 0.114,
                                // 0.587 and 0.299 apply in that order. Pure red 255 gives 76.245,
                                // which the cast truncates to 76.
                                pixels8[i * _8bitStride + j] = (byte)((0.114 * pixels24[i * _24bitStride + k]) + (0.587 * pixels24[i * _24bitStride + k + 1]) + (0.299 * pixels24[i * _24bitStride + k + 2]));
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
                                pixels8[i * _8bitStride + j] = (byte)((format == PixelFormat.Format32bppArgb ? pixels24[i * _24bitStride + k + 3] / 255.0 : 1) * ((0.114 * pixels24[i * _24bitStride + k]) + (0.587 * pixels24[i * _24bitStride + k + 1]) + (0.299 * pixels24[i * _24bitStride + k + 2])));
                            }
                        }
                    }
                }
                // Both bitmaps must be unlocked before the 8-bit bitmap is saved.
                source.UnlockBits(sourceData);
                _8bit_bitmap.UnlockBits(_8bit_data);

                // Returns null if BMP encoding fails.
                return ConvertImageToFormat(_8bit_bitmap, ImageFormat.Bmp);
            }
            finally
            {
                if (_8bit_bitmap != null)
                    _8bit_bitmap.Dispose();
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
            using (var sourceImage = new System.IO.MemoryStream(bmpBytes))
            {
                var bitmap = (Bitmap)System.Drawing.Image.FromStream(sourceImage);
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
                catch (Exception ex)
                {
                    ex.Message.ToString();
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
                using (var bitmap = new System.IO.MemoryStream())
                {
                    image.Save(bitmap, toFormat.ToGDIImageFormat());
                    return bitmap.ToArray();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return null;
            }
        }
    }
}
