/*
 * Implements IWSQ by running each WSQExtractor conversion synchronously on the calling thread and
 * wrapping the result in an already completed Task. A failure is logged by the base class and
 * comes back as a null result, not a faulted task.
 */
using System.Drawing.Imaging;
using System.Threading.Tasks;
using Valid.WSQ.Infrastructure.Services.Base;
using Valid.WSQ.Services.Contracts;
using Valid.Logging.Infrastructure.Services.Contracts;

namespace Valid.WSQ.Services
{
    public class SingleThreadWSQ : WSQExtractor, IWSQ
    {
        public SingleThreadWSQ(ILoggingService logSvc) : base(logSvc)
        {

        }

        public Task<byte[]> ExtractWSQToImageByteArray(byte[] wsq, ImageFormat format)
        {
            return Task.FromResult(WSQToImageByteArray(wsq, format));            
        }

        public Task<System.Drawing.Image> ExtractWSQToImage(byte[] wsq, ImageFormat format)
        {
            return Task.FromResult(WSQToImage(wsq, format));
        }

        public Task<byte[]> GenerateWSQFromImage(System.Drawing.Image image)
        {
            return Task.FromResult(ImageToWSQ(image));
        }

        public Task<byte[]> GenerateWSQFromImage(byte[] image)
        {
            return Task.FromResult(ImageToWSQ(image));
        }
    }
}
