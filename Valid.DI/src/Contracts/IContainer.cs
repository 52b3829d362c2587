/*
 * Defines a library-neutral container contract covering resolution by generic type or by Type,
 * plain and singleton registration, verification, and two switches that relax verification or
 * allow re-registration.
 */
using System;

namespace Valid.DI.Contracts
{
    //This interface is to introduce a basic abstraction layer for all dependency injection frameworks; injecting IContainer
    //rather than a concrete library lets us easily switch between existing DI frameworks.
    public interface IContainer
    {
        TService GetInstance<TService>() where TService:class;
        object GetInstance(Type serviceType);

        void RegisterSingleton<TService>() where TService:class;
        void Register<TService>() where TService:class;
        /// <summary>
        /// The constraint makes the compiler reject any implementation not assignable to TService.
        /// </summary>
        void RegisterSingleton<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService;
        /// <summary>
        /// Unlike the generic overload, this Type-based form gets no compile-time assignability
        /// check.
        /// </summary>
        void RegisterSingleton(Type serviceType, Type implementationType);
        void SupressDisposableTransientWarningFor<TService>(string justification) where TService: class;
        void Verify();
        bool SuppressLifestyleMismatchVerification { get; set; }
        bool AllowOverridingRegistrations { get; set; }

    }
}
