/*
 * Delegate type for IFingerprint.onExecutedCommand, which receives the sender and a FingerprintEventArgs
 * instance.
 */
namespace SyneTra.Fingerprint
{
    public delegate void FingerprintEventHandler(object sender, FingerprintEventArgs e);
}
