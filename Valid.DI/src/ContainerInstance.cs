/*
 * Keeps one lazily built, process-wide holder whose Container property holds the active
 * IContainer, null until startup code assigns it.
 */
using System;
using Valid.DI.Contracts;

namespace Valid.DI
{
    public class ContainerInstance
    {
        IContainer _container;
        public IContainer Container
        {
            get { return _container; }
            set { _container = value; }
        }

        /// <summary>
        /// The default Lazy mode is thread-safe, so concurrent first reads build one object.
        /// </summary>
        private static readonly Lazy<ContainerInstance>
                     _instance = new Lazy<ContainerInstance>(() => new ContainerInstance());
        public static ContainerInstance Instance { get { return _instance.Value; } }
    }
}
