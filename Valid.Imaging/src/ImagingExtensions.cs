/*
 * Maps the library's own format enum to GDI+ image formats, so that callers such as ToByteArray
 * never deal with System.Drawing formats directly.
 */
using ImageFormat = Valid.Imaging.Infrastructure.Models.ImageFormat;

namespace Valid.Imaging
{
    public static class ImagingExtensions
    {
        public static System.Drawing.Imaging.ImageFormat ToGDIImageFormat(this ImageFormat format)
        {
            switch (format)
            {
                case ImageFormat.Bmp:
                    return System.Drawing.Imaging.ImageFormat.Bmp;
                case ImageFormat.Png:
                    return System.Drawing.Imaging.ImageFormat.Png;
                case ImageFormat.Jpeg:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
                case ImageFormat.Gif:
                    return System.Drawing.Imaging.ImageFormat.Gif;
                // Any value outside the four named members, such as an integer cast to the enum,
                // is encoded as JPEG instead of raising an error.
                default:
                    return System.Drawing.Imaging.ImageFormat.Jpeg;
            }
        }
    }
}
