/*
 * Components are handed the shared container and register their own services into it.
 */
namespace Valid.DI.Contracts
{
    //All executable classes that are considered service wrappers should implement this interface.
    public interface IBootstrappable
    {
        void Bootstrap(IContainer container);
    }
}
