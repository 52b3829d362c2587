/*
 * IContainer over SimpleInjector: each call is handed to the SimpleInjector container, and the
 * two switches map to its options.
 */
using System;
using System.Linq;
using SimpleInjector;
using SimpleInjector.Diagnostics;
using IContainer = Valid.DI.Contracts.IContainer;

namespace Valid.DI.SimpleInjectorAdapter
{
    /// <summary>
    /// A single SimpleInjector container lives as long as the adapter, so registrations, option
    /// switches and resolves all act on it. SimpleInjector locks the container at the first
    /// GetInstance or Verify, so every registration and option change has to come before either.
    /// </summary>
    public class SimpleInjectorAdapter : IContainer
    {
        private readonly Container _container = new Container();

        public TService GetInstance<TService>() where TService : class
        {
            return _container.GetInstance<TService>();
        }

        public object GetInstance(Type serviceType)
        {
            return _container.GetInstance(serviceType);
        }

        public void RegisterSingleton<TService>() where TService : class
        {
            _container.RegisterSingleton<TService>();
        }

        public void Register<TService>() where TService : class
        {
            _container.Register<TService>();
        }

        public void RegisterSingleton<TService, TImplementation>()
            where TService : class
            where TImplementation : class, TService
        {
            _container.RegisterSingleton<TService, TImplementation>();
        }

        public void RegisterSingleton(Type serviceType, Type implementationType)
        {
            _container.RegisterSingleton(serviceType, implementationType);
        }

        /// <summary>
        /// A type that is not registered has no warning to suppress, so it is passed over.
        /// </summary>
        public void SupressDisposableTransientWarningFor<TService>(string justification) where TService : class
        {
            // Only the first registration for TService is taken, from those made so far, so this
            // has to follow that type's registration to have any effect.
            var producer = _container.GetCurrentRegistrations().FirstOrDefault(p => p.ServiceType == typeof(TService));
            producer?.Registration.SuppressDiagnosticWarning(DiagnosticType.DisposableTransientComponent, justification);
        }

        public void Verify()
        {
            _container.Verify();
        }

        /// <summary>
        /// When true, Verify accepts a longer-lived component that depends on a shorter-lived one,
        /// such as a singleton holding a transient.
        /// </summary>
        public bool SuppressLifestyleMismatchVerification
        {
            get { return _container.Options.SuppressLifestyleMismatchVerification; }
            set { _container.Options.SuppressLifestyleMismatchVerification = value; }
        }

        /// <summary>
        /// When false, SimpleInjector throws on a second registration of the same service type;
        /// when true, the later registration replaces the earlier one.
        /// </summary>
        public bool AllowOverridingRegistrations
        {
            get { return _container.Options.AllowOverridingRegistrations; }
            set { _container.Options.AllowOverridingRegistrations = value; }
        }
    }
}
