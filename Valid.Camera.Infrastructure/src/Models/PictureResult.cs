/*
 * Holds the bytes of one captured picture in a plain, mutable container.
 */
namespace Valid.Camera.Infrastructure.Models
{
    public class PictureResult
    {
        public byte[] Picture { get; set; }        
    }
}
