/*
 * One fingerprint capture: a WSQ byte array plus an integer Indice.
 */
namespace APIValidacao.INFO
{
    public class DigitalINFO
    {
        public byte[] WSQ { get; set; }
        public int Indice { get; set; }

    }
}
