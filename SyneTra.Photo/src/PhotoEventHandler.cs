/*
 * Delegate type for IPhoto.onExecutedCommand, which receives the sender and a PhotoEventArgs
 * instance.
 */
namespace SyneTra.Photo
{
    public delegate void PhotoEventHandler(object sender, PhotoEventArgs e);
}
