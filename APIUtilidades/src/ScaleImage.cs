/*
 * Fits an image inside a maximum width and height while keeping its proportions, and returns a new
 * bitmap.
 */
using System.Drawing;

namespace APIUtilidades
{
    public static class ScaleImage
    {
        public static Image ScaleImages(Image image, int maxWidth, int maxHeight)
        {

            double ratioX = (double)maxWidth / image.Width;
            double ratioY = (double)maxHeight / image.Height;
            // The smaller ratio wins. For example, 400x200 into 100x100 gives 0.25 and 0.5, so the
            // result is 100x50. The image is enlarged if both limits exceed it. A side that would
            // truncate to 0, as the height of a thin banner, keeps 1 pixel.
            double ratio = System.Math.Min(ratioX, ratioY);

            int newWidth = System.Math.Max(1, (int)(image.Width * ratio));
            int newHeight = System.Math.Max(1, (int)(image.Height * ratio));

            var newImage = new Bitmap(newWidth, newHeight);

            using (Graphics graphics = Graphics.FromImage(newImage))
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);

            return newImage;
        }
    }
}
