/*
 * Image to file bytes, in the image's own format (PNG for an image made in memory).
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Componente.Facial.Helpers
{
    public static class ConverterHelpers
    {
        public static byte[] ImageToByte(Image pImagem)
        {
            using (var ms = new MemoryStream())
            {
                pImagem.Save(ms, pImagem.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : pImagem.RawFormat);
                return ms.ToArray();
            }
        }
    }
}
