/*
 * Delegate type for IABIS.onExecutedCommand, which receives the sender and a ABISEventArgs
 * instance.
 */
namespace SyneTra.ABIS
{
    public delegate void ABISEventHandler(object sender, ABISEventArgs e);
}
