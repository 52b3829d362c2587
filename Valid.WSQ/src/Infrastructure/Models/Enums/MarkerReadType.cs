/*
 * Lists four 16-bit values, SOI through ANY, numbered 0 to 3.
 */
namespace Valid.WSQ.Infrastructure.Models.Enums
{
    internal enum MarkerReadType : ushort
    {
        SOI = 0,
        TBLS_N_SOF = 1,
        TBLS_N_SOB = 2,
        ANY = 3
    }
}
