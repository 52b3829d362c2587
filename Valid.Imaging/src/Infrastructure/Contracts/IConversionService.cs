/*
 * Declares how encoded image bytes are converted: into a BMP copy, into an 8 bpp copy, or into any
 * member of the shared ImageFormat enum, each returning new bytes.
 */
using Valid.Imaging.Infrastructure.Models;

namespace Valid.Imaging.Infrastructure.Contracts
{
    public interface IConversionService
    {
        /// <summary>
        /// Creates a deep-copy from the image in bmp format
        /// </summary>
        byte[] ConvertToRaw(byte[] bmpBytes);
        /// <summary>
        /// Creates a deep-copy from the image with 8 bpp
        /// </summary>
        byte[] ConvertTo8bpp(byte[] image);
        /// <summary>
        /// Creates a deep-copy from the image with specified image format
        /// </summary>
        byte[] ConvertImageToFormat(byte[] image, ImageFormat toFormat);
    }
}
