/*
 * Lists the 16-bit WSQ segment markers 0xffa0 to 0xffa8 plus ANY at 0xffff; WSQWriter writes them high
 * byte first.
 */
namespace Valid.WSQ.Infrastructure.Models.Enums
{
    internal enum MarkerType : ushort
    {
        SOI = 0xffa0,
        EOI = 0xffa1,
        SOF = 0xffa2,
        SOB = 0xffa3,
        DTT = 0xffa4,
        DQT = 0xffa5,
        DHT = 0xffa6,
        DRT = 0xffa7,
        COM = 0xffa8,
        ANY = 0xffff
    }
}
