// Stands in for MvvmCross.Core.MvxSetup: the start-up sequence that builds the IoC provider, logging,
// view lookup, view dispatcher, view-model loader, navigation service and the application object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    /// <summary>
    /// Order: InitializePrimary (CreateIocProvider, logging from CreateLogFactory/CreateLogProvider,
    /// InitializeFirstChance), then InitializeSecondary (views container filled from GetViewAssemblies,
    /// CreateViewDispatcher, view-model loader, CreateNavigationService, CreateApp and its Initialize,
    /// InitializeLastChance).
    /// </summary>
    public abstract class MvxSetup
    {
        private readonly object sync = new object();
        private bool primaryDone;
        private bool secondaryDone;

        protected IMvxIoCProvider IocProvider { get; private set; }

        public bool IsInitialized => secondaryDone;

        public void EnsureInitialized()
        {
            lock (sync)
            {
                if (!primaryDone)
                {
                    InitializePrimary();
                }
                if (!secondaryDone)
                {
                    InitializeSecondary();
                }
            }
        }

        public virtual void InitializePrimary()
        {
            lock (sync)
            {
                if (primaryDone)
                {
                    return;
                }
                IocProvider = CreateIocProvider() ?? throw new InvalidOperationException("CreateIocProvider returned null.");
                Mvx.IoCProvider = IocProvider;
                IocProvider.RegisterSingleton<IMvxIoCProvider>(IocProvider);
                InitializeLoggingServices(IocProvider);
                InitializeFirstChance(IocProvider);
                primaryDone = true;
            }
        }

        /// <summary>
        /// MvvmCross's second stage also loads plugins. This stub does not.
        /// </summary>
        public virtual void InitializeSecondary()
        {
            lock (sync)
            {
                if (secondaryDone)
                {
                    return;
                }
                if (!primaryDone)
                {
                    InitializePrimary();
                }
                var iocProvider = IocProvider;

                var viewsContainer = CreateViewsContainer(iocProvider);
                foreach (var assembly in GetViewAssemblies().Distinct())
                {
                    viewsContainer.AddViewsFrom(assembly);
                }
                iocProvider.RegisterSingleton<IMvxViewsContainer>(viewsContainer);

                var viewDispatcher = CreateViewDispatcher(iocProvider);
                iocProvider.RegisterSingleton<IMvxViewDispatcher>(viewDispatcher);
                iocProvider.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(viewDispatcher);

                iocProvider.RegisterSingleton<IMvxViewModelLoader>(CreateViewModelLoader(iocProvider));

                var navigationService = CreateNavigationService(iocProvider);
                if (!iocProvider.CanResolve<IMvxNavigationService>())
                {
                    iocProvider.RegisterSingleton(navigationService);
                }

                var application = CreateApp(iocProvider);
                iocProvider.RegisterSingleton<IMvxApplication>(application);
                application.Initialize();

                InitializeLastChance(iocProvider);
                secondaryDone = true;
            }
        }

        protected virtual IMvxIoCProvider CreateIocProvider()
        {
            return new MvxIoCProvider();
        }

        protected virtual ILoggerFactory CreateLogFactory()
        {
            // This stub returns null from both logging factories, so a setup that overrides
            // neither gets a factory that logs nothing. In MvvmCross, CreateLogFactory and
            // CreateLogProvider are abstract, and each setup must supply them.
            return null;
        }

        protected virtual ILoggerProvider CreateLogProvider()
        {
            return null;
        }

        /// <summary>
        /// Registers ILoggerFactory (the created one, with the created provider added, or a factory
        /// that logs nothing) and ILogger&lt;T&gt; for every T.
        /// </summary>
        protected virtual void InitializeLoggingServices(IMvxIoCProvider iocProvider)
        {
            var loggerFactory = CreateLogFactory();
            var loggerProvider = CreateLogProvider();
            if (loggerFactory == null)
            {
                loggerFactory = loggerProvider == null ? NullLoggerFactory.Instance : new LoggerFactory(new[] { loggerProvider });
            }
            else if (loggerProvider != null)
            {
                loggerFactory.AddProvider(loggerProvider);
            }
            iocProvider.RegisterSingleton<ILoggerFactory>(loggerFactory);
            if (loggerProvider != null)
            {
                iocProvider.RegisterSingleton<ILoggerProvider>(loggerProvider);
            }
            iocProvider.RegisterType(typeof(ILogger<>), typeof(Logger<>));
        }

        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
        }

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
        }

        protected virtual IMvxViewsContainer CreateViewsContainer(IMvxIoCProvider iocProvider)
        {
            return new MvxViewsContainer();
        }

        /// <summary>
        /// Assemblies searched for views; by default the one holding the setup subclass.
        /// </summary>
        protected virtual IEnumerable<Assembly> GetViewAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        /// <summary>
        /// The platform's presenter behind a main-thread view dispatcher.
        /// </summary>
        protected abstract IMvxViewDispatcher CreateViewDispatcher(IMvxIoCProvider iocProvider);

        protected virtual IMvxViewModelLoader CreateViewModelLoader(IMvxIoCProvider iocProvider)
        {
            return new MvxViewModelLoader(iocProvider);
        }

        protected virtual IMvxNavigationService CreateNavigationService(IMvxIoCProvider iocProvider)
        {
            return iocProvider.ConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationService>();
        }

        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);
    }

    /// <summary>
    /// Creates the application object of type TApplication through IoC.
    /// </summary>
    public abstract class MvxSetup<TApplication> : MvxSetup where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
        {
            return iocProvider.IoCConstruct<TApplication>();
        }
    }
}
