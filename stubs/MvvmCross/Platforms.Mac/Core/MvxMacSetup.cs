// Stands in for MvvmCross's Mac setup and application delegate: MvxMacSetup(<TApplication>),
// IMvxApplicationDelegate, MvxApplicationDelegate(<TMvxMacSetup, TApplication>) and the main-thread
// dispatcher over the AppKit stand-in's main loop.
using System;
using AppKit;
using Foundation;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Mac.Presenters;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Mac.Core
{
    public interface IMvxApplicationDelegate : INSApplicationDelegate
    {
    }

    /// <summary>
    /// Runs work on the main thread of the AppKit stand-in (at once when already on it).
    /// </summary>
    public class MvxMacMainThreadDispatcher : MvxMainThreadAsyncDispatcher
    {
        public override bool IsOnMainThread => NSThread.Current.IsMainThread;

        public override bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            if (IsOnMainThread)
            {
                ExceptionMaskedAction(action, maskExceptions);
            }
            else
            {
                NSApplication.SharedApplication.BeginInvokeOnMainThread(() => ExceptionMaskedAction(action, maskExceptions));
            }
            return true;
        }
    }

    public abstract class MvxMacSetup : MvxSetup
    {
        public IMvxApplicationDelegate ApplicationDelegate { get; private set; }

        public virtual void PlatformInitialize(IMvxApplicationDelegate applicationDelegate)
        {
            ApplicationDelegate = applicationDelegate;
        }

        protected virtual IMvxMacViewPresenter CreateViewPresenter()
        {
            return new MvxMacViewPresenter(ApplicationDelegate);
        }

        protected virtual IMvxMainThreadAsyncDispatcher CreateMainThreadDispatcher()
        {
            return new MvxMacMainThreadDispatcher();
        }

        /// <summary>
        /// Registers the presenter (as IMvxViewPresenter and IMvxMacViewPresenter) and puts it behind
        /// the main-thread dispatcher.
        /// </summary>
        protected override IMvxViewDispatcher CreateViewDispatcher(IMvxIoCProvider iocProvider)
        {
            var presenter = CreateViewPresenter();
            iocProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
            iocProvider.RegisterSingleton<IMvxMacViewPresenter>(presenter);
            return new MvxViewDispatcher(CreateMainThreadDispatcher(), presenter);
        }
    }

    public abstract class MvxMacSetup<TApplication> : MvxMacSetup where TApplication : class, IMvxApplication
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
        {
            return iocProvider.IoCConstruct<TApplication>();
        }
    }

    /// <summary>
    /// On applicationDidFinishLaunching: the setup runs (once) and the registered app start starts
    /// with GetAppStartHint's hint.
    /// </summary>
    public abstract class MvxApplicationDelegate : NSApplicationDelegate, IMvxApplicationDelegate
    {
        /// <summary>
        /// Until this delegate's setup runs there is no IoC provider, as at a process's start (a
        /// later run of the program in the same process does not see the previous run's).
        /// </summary>
        protected MvxApplicationDelegate()
        {
            Mvx.IoCProvider = null;
        }

        protected abstract MvxMacSetup Setup { get; }

        [Export("applicationDidFinishLaunching:")]
        public override void DidFinishLaunching(NSNotification notification)
        {
            Setup.EnsureInitialized();
            RunAppStart(notification);
        }

        protected virtual void RunAppStart(object hint = null)
        {
            if (Mvx.IoCProvider.TryResolve(out IMvxAppStart appStart) && !appStart.IsStarted)
            {
                appStart.Start(GetAppStartHint(hint));
            }
        }

        protected virtual object GetAppStartHint(object hint = null)
        {
            return hint;
        }
    }

    public abstract class MvxApplicationDelegate<TMvxMacSetup, TApplication> : MvxApplicationDelegate
        where TMvxMacSetup : MvxMacSetup<TApplication>, new()
        where TApplication : class, IMvxApplication
    {
        private TMvxMacSetup setup;

        protected MvxApplicationDelegate()
        {
        }

        protected override MvxMacSetup Setup
        {
            get
            {
                if (setup == null)
                {
                    setup = new TMvxMacSetup();
                    setup.PlatformInitialize(this);
                }
                return setup;
            }
        }
    }
}
