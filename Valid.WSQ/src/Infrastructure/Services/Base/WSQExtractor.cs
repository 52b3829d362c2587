/*
 * Performs the conversions between WSQ bytes and System.Drawing images through WSQImage. Every
 * method catches any exception, logs it at ERROR through the injected logging service and returns
 * null, so callers check for null instead of catching.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Valid.Logging.Infrastructure.Models;
using Valid.Logging.Infrastructure.Services.Contracts;

namespace Valid.WSQ.Infrastructure.Services.Base
{
    public abstract class WSQExtractor
    {
        /// <summary>
        /// Public so that derived services can log their own warnings through it.
        /// </summary>
        public readonly ILoggingService _log;
        public WSQExtractor(ILoggingService logSvc)
        {
            _log = logSvc;
        }

        public byte[] WSQToImageByteArray(byte[] wsq, ImageFormat format)
        {
            byte[] ret = null;
            try
            {
                using (var extractedImage = Valid.WSQ.WSQImage.FromWSQ(wsq))
                using (var ms = new MemoryStream())
                {
                    // format selects the output encoding, for example ImageFormat.Png.
                    extractedImage.Bitmap.Save(ms, format);
                    ret = ms.ToArray();
                }
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
            }

            return ret;
        }


        public Image WSQToImage(byte[] wsq, ImageFormat format)
        {
            Image ret = null;
            try
            {
                using (var extractedImage = Valid.WSQ.WSQImage.FromWSQ(wsq))
                using (var ms = new MemoryStream())
                {
                    extractedImage.Bitmap.Save(ms, format);
                    // An Image loaded by FromStream needs its stream for as long as it lives.
                    // Clone yields an image that outlives the MemoryStream disposed by this using
                    // block; the loaded image itself is disposed here.
                    using (var loadedImage = Image.FromStream(ms))
                        ret = loadedImage.Clone() as Image;
                }
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
            }

            return ret;
        }


        public byte[] ImageToWSQ(Image image)
        {
            try
            {
                // A non-Bitmap Image, such as a Metafile, fails this cast; the exception is logged
                // and null is returned.
                var compress = Valid.WSQ.WSQImage.FromBitmap((Bitmap)image);

                byte[] compressedImage = null;

                compress.Save(ref compressedImage);

                return compressedImage;
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
                return null;
            }
        }

        public byte[] ImageToWSQ(byte[] image)
        {
            try
            {
                // Accepts any format Bitmap.FromStream can read; unreadable bytes throw, are
                // logged and give null.
                using (var ms = new MemoryStream(image))
                using (var bitmap = (Bitmap)Bitmap.FromStream(ms))
                {
                    var compress = Valid.WSQ.WSQImage.FromBitmap(bitmap);

                    byte[] compressedImage = null;

                    compress.Save(ref compressedImage);

                    return compressedImage;
                }
            }
            catch (Exception ex)
            {
                _log.Log(LogLevel.Error, ex);
                return null;
            }
        }
    }
}
