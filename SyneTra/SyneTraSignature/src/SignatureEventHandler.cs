/*
 * Delegate type for ISignature.onExecutedCommand, which receives the sender and a SignatureEventArgs
 * instance.
 */
namespace SyneTra.Signature
{
    public delegate void SignatureEventHandler(object sender, SignatureEventArgs e);
}
