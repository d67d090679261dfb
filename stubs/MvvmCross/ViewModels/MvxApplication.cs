// Stands in for MvvmCross's application object and app start: IMvxApplication, MvxApplication,
// IMvxAppStart, MvxAppStart, MvxAppStart<TViewModel> and MvxAppStart<TViewModel, TParameter>.
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    public interface IMvxApplication
    {
        /// <summary>
        /// Called once by the setup: registers services and the app start.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Called by the app start before the first view model is shown.
        /// </summary>
        Task Startup();

        void Reset();
    }

    public class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        public virtual Task Startup()
        {
            return Task.CompletedTask;
        }

        public virtual void Reset()
        {
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IMvxAppStart, MvxAppStart<TViewModel>>();
        }

        protected void RegisterAppStart<TViewModel, TParameter>() where TViewModel : IMvxViewModel<TParameter>
        {
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IMvxAppStart, MvxAppStart<TViewModel, TParameter>>();
        }

        protected void RegisterAppStart(IMvxAppStart appStart)
        {
            Mvx.IoCProvider.RegisterSingleton(appStart);
        }

        protected virtual void RegisterCustomAppStart<TAppStart>() where TAppStart : class, IMvxAppStart
        {
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IMvxAppStart, TAppStart>();
        }
    }

    public interface IMvxAppStart
    {
        bool IsStarted { get; }

        /// <summary>
        /// Starts without waiting; a failure is logged.
        /// </summary>
        void Start(object hint = null);

        Task StartAsync(object hint = null);

        void ResetStart();
    }

    public abstract class MvxAppStart : IMvxAppStart
    {
        private int isStarted;

        protected MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService)
        {
            Application = application;
            NavigationService = navigationService;
        }

        protected IMvxApplication Application { get; }

        protected IMvxNavigationService NavigationService { get; }

        public virtual bool IsStarted => isStarted != 0;

        public async void Start(object hint = null)
        {
            try
            {
                await StartAsync(hint).ConfigureAwait(true);
            }
            catch (Exception exception)
            {
                MvxLogHost.Default.LogError(exception, "App start failed");
            }
        }

        /// <summary>
        /// Runs once (until ResetStart): the application's Startup, then navigation to the first
        /// view model.
        /// </summary>
        public async Task StartAsync(object hint = null)
        {
            if (Interlocked.CompareExchange(ref isStarted, 1, 0) != 0)
            {
                return;
            }
            var applicationHint = await ApplicationStartup(hint).ConfigureAwait(true);
            await NavigateToFirstViewModel(applicationHint).ConfigureAwait(true);
        }

        protected virtual async Task<object> ApplicationStartup(object hint = null)
        {
            if (Application != null)
            {
                await Application.Startup().ConfigureAwait(true);
            }
            return hint;
        }

        protected abstract Task NavigateToFirstViewModel(object hint = null);

        public virtual void ResetStart()
        {
            Application?.Reset();
            Interlocked.Exchange(ref isStarted, 0);
        }
    }

    public class MvxAppStart<TViewModel> : MvxAppStart where TViewModel : IMvxViewModel
    {
        public MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService) : base(application, navigationService)
        {
        }

        protected override Task NavigateToFirstViewModel(object hint = null)
        {
            return NavigationService.Navigate<TViewModel>();
        }
    }

    /// <summary>
    /// The start hint becomes the first view model's parameter when it has the parameter's type.
    /// </summary>
    public class MvxAppStart<TViewModel, TParameter> : MvxAppStart where TViewModel : IMvxViewModel<TParameter>
    {
        public MvxAppStart(IMvxApplication application, IMvxNavigationService navigationService) : base(application, navigationService)
        {
        }

        protected override Task NavigateToFirstViewModel(object hint = null)
        {
            // This stub navigates with default(TParameter) when the hint is null or of another
            // type. MvvmCross casts the hint to TParameter, so there a hint of the wrong type
            // throws. For example, with TParameter int and a hint of "5", this stub navigates with
            // 0.
            return NavigationService.Navigate<TViewModel, TParameter>(hint is TParameter parameter ? parameter : default);
        }
    }
}
