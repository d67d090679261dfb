using System;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Managers;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Localization;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// Base of every view model of the application: keeps the navigation request, gives access to
    /// the localized texts of the view model (one text table per view model type name), to the
    /// navigation service and to the application wait state.
    /// </summary>
    /// <typeparam name="TRequest">Type of the navigation request</typeparam>
    public abstract class ViewModelBase<TRequest> : MvxViewModel<TRequest>
    {
        private IMvxLanguageBinder textSource;
        private ILogger logger;

        /// <summary>
        /// The request the view model was prepared with (null before Prepare).
        /// </summary>
        public TRequest Request { get; private set; }

        /// <summary>
        /// Texts of this view model: the table named after the view model type.
        /// </summary>
        public IMvxLanguageBinder TextSource => textSource ??= new MvxLanguageBinder(App.TextNamespace, GetType().Name);

        protected ILogger Logger => logger ??= MvxLogHost.GetLog(GetType().FullName);

        protected IMvxNavigationService NavigationService => Mvx.IoCProvider.Resolve<IMvxNavigationService>();

        public override void Prepare(TRequest parameter)
        {
            Request = parameter;
        }

        /// <summary>
        /// Text for the key from this view model's table.
        /// </summary>
        protected string GetText(string key)
        {
            return TextSource.GetText(key);
        }

        /// <summary>
        /// Runs the work while the application shows its wait state.
        /// </summary>
        protected async Task RunInWaitState(Func<Task> work)
        {
            var waitStateManager = Mvx.IoCProvider.CanResolve<IAppWaitStateManager>() ? Mvx.IoCProvider.Resolve<IAppWaitStateManager>() : null;
            if (waitStateManager != null)
            {
                await waitStateManager.ActivateAppWaitState().ConfigureAwait(false);
            }
            try
            {
                await work().ConfigureAwait(false);
            }
            finally
            {
                if (waitStateManager != null)
                {
                    await waitStateManager.DeactivateAppWaitState().ConfigureAwait(false);
                }
            }
        }
    }
}
