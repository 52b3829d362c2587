/*
 * Frame dimensions from ftrScanGetImageSize; width times height sizes every raw buffer.
 */
namespace Valid.Futronic.Infrastructure.Models
{
    public struct FtrImageSize
    {
        public int nWidth;
        public int nHeight;
        public int nImageSize;
    }
}
