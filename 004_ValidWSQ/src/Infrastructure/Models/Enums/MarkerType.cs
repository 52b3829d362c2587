/*
 * Lists the 16-bit segment markers 0xffc0 to 0xffc8 plus ANY at 0xffff; WSQWriter writes them high
 * byte first.
 */
namespace Valid.WSQ.Infrastructure.Models.Enums
{
    internal enum MarkerType : ushort
    {
        SOI = 0xffc0,
        EOI = 0xffc1,
        SOF = 0xffc2,
        SOB = 0xffc3,
        DTT = 0xffc4,
        DQT = 0xffc5,
        DHT = 0xffc6,
        DRT = 0xffc7,
        COM = 0xffc8,
        ANY = 0xffff
    }
}
