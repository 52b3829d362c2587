/*
 * Encodes a bitmap to a byte array in memory, first turning the library's format value into its
 * GDI+ counterpart.
 */
using System.Drawing;
using System.IO;
using Valid.Imaging.Infrastructure.Models;

namespace Valid.Imaging
{
    public static class ImageExtensions
    {
        public static byte[] ToByteArray(this Bitmap bmp, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, format.ToGDIImageFormat());

                // ToArray copies the whole stream buffer whatever the current position, so the
                // result holds the complete encoded file.
                return ms.ToArray();
            }
        }
    }
}
