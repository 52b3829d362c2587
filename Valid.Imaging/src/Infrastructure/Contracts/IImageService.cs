/*
 * Declares the image adjustments done on encoded bytes. Brightness and zoom take an integer value
 * and an output format, while resizing takes a target width and height and has no format
 * parameter.
 */
using Valid.Imaging.Infrastructure.Models;

namespace Valid.Imaging.Infrastructure.Contracts
{
    public interface IImageService
    {
        /// <summary>
        /// Returns new image with set brightness
        /// </summary>
        /// <param name="imageToSet"></param>
        byte[] SetBrightness(byte[] imageToSet, int value, ImageFormat format);
        /// <summary>
        /// Returns new image with set zoom
        /// </summary>
        /// <param name="imageToZoom"></param>
        byte[] SetZoom(byte[] imageToZoom, int value, ImageFormat format);
        /// <summary>
        /// Returns new image with set width and height
        /// </summary>
        /// <param name="imageToResize"></param>
        byte[] ResizeImage(byte[] imageToResize, int width, int height);
    }
}
