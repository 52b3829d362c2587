/*
 * Runs a plugin inside its own application domain and passes its results back to the caller. The
 * constructor unloads any domain left by an earlier handler, creates a new one, builds an
 * AppDomainController inside it and subscribes to that controller's callback. Call then has the
 * controller invoke the plugin's executeCommand with the stored argument. Each result arrives in
 * CallBackReceived, which raises onResponseAppDomainReceived and, on the plugin's final response,
 * sets isDisposed for UnloadDomainByTimer to act on. Domain and ld are static, so every instance
 * shares one domain and one controller. The constructor also starts the timer that runs
 * UnloadDomainByTimer.
 */
using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Timers;
using System.Threading;

namespace SyneTra
{
    /// <summary>
    /// AppDomain que irá receber os dll de comunicação pps.
    /// </summary>    
    [SecurityPermissionAttribute(SecurityAction.LinkDemand, ControlAppDomain = true, Infrastructure = true)]
    public class AppDomainHandler : MarshalByRefObject, IDisposable
    {
        private System.Timers.Timer timer;
        public event AppDomainEventHandler onResponseAppDomainReceived;
        /// <summary>
        /// Static, so creating any new handler unloads the domain that an earlier handler created.
        /// </summary>
        public static AppDomain Domain;
        public static AppDomainController ld;

        public string assemblyPath;
        public object[] parameters;

        public Object isDisposed = false;

        /// <summary>
        /// Guards isDisposed. It is never reassigned, unlike the boxed isDisposed, so the
        /// constructor, the callback and the timer all lock the same object.
        /// </summary>
        private readonly object bloqueio = new object();

        public AppDomainHandler(object argument, string assemblyPath)
        {
            lock (bloqueio)
            {
                isDisposed = false;
                this.assemblyPath = assemblyPath;

                ld = null;

                // Unloads the shared domain before a new one is created, so at most one such
                // domain exists at a time.
                Dispose();

                Domain = AppDomain.CreateDomain("BiometricAppDomain");

                // The controller is created inside the new domain, and because it derives from
                // MarshalByRefObject, ld is a proxy to it; the plugin assembly it loads is loaded
                // into that domain.
                ld = (AppDomainController)Domain.CreateInstanceAndUnwrap(typeof(SyneTra.AppDomainController).Assembly.FullName, typeof(SyneTra.AppDomainController).FullName);

                parameters = new object[] { argument };

                // Removing the handler before adding it keeps the callback from being attached
                // twice.
                ld.onResponseCallBackReceived -= new AppDomainCallBackEventHandler(CallBackReceived);
                ld.onResponseCallBackReceived += new AppDomainCallBackEventHandler(CallBackReceived);

                InitializeTimer();
            }
        }

        public void Call()
        {
            // Only the method named executeCommand is invoked, and it always receives the single
            // argument given to the constructor.
            ld.CallInternal(assemblyPath, "executeCommand", parameters);
        }

        private void CallBackReceived(object sender, Photo.PhotoEventArgs e)
        {
            AppDomainEventHandler handler = onResponseAppDomainReceived;
            handler(sender, e);

            // The plugin flags its final response this way; UnloadDomainByTimer checks this flag
            // and unloads the domain on its next tick.
            if (e.isDisposeDomainCalled)
            {
                lock (bloqueio)
                {
                    isDisposed = true;
                }
            }
        }

        private void InitializeTimer()
        {
            if (timer == null)
            {
                timer = new System.Timers.Timer();

                // Polls every 1000 ms for the flag that CallBackReceived sets.
                timer.Interval = 1000;
                timer.Elapsed += UnloadDomainByTimer;

                timer.Enabled = true;
            }
        }

        private void UnloadDomainByTimer(object sender, ElapsedEventArgs e)
        {
            if (Convert.ToBoolean(isDisposed))
            {
                lock (bloqueio)
                {
                    Dispose();
                    // Clearing the flag makes later ticks do nothing until a plugin flags another
                    // final response.
                    isDisposed = false;
                }
            }
        }

        public void Dispose()
        {
            // The static domain may already be null because another handler unloaded it, so
            // calling Dispose more than once has no effect.
            if (Domain != null)
            {
                AppDomain.Unload(Domain);
                Domain = null;
            }
        }
    }
}
