/*
 * An async conversion contract implemented by both SingleThreadWSQ and MultiThreadWSQ, so callers
 * can choose direct or queued execution.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;

namespace Valid.WSQ.Services.Contracts
{
    public interface IWSQ
    {
        Task<byte[]> ExtractWSQToImageByteArray(byte[] wsq, ImageFormat format);
        Task<Image> ExtractWSQToImage(byte[] wsq, ImageFormat format);
        Task<byte[]> GenerateWSQFromImage(Image image);
        Task<byte[]> GenerateWSQFromImage(byte[] image);
    }
}
