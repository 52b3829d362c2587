/*
 * Lists the four file formats that callers can request, each mapped by ToGDIImageFormat.
 */
namespace Valid.Imaging.Infrastructure.Models
{
    public enum ImageFormat
    {
        Bmp,
        Png,
        Jpeg,
        Gif
    }
}
