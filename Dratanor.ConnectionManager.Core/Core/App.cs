using System;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.ViewModels;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core
{
    /// <summary>
    /// The application: registers its start, which opens the main window with the sidebar, the
    /// detail area, the repository tree and the Connections pane.
    /// </summary>
    public class App : MvxApplication
    {
        /// <summary>
        /// Namespace key of the localized text tables.
        /// </summary>
        public const string TextNamespace = "Dratanor.ConnectionManager";

        public override void Initialize()
        {
            RegisterCustomAppStart<AppStart>();
        }
    }

    /// <summary>
    /// Start of the application. The hint is the application's command line (string[]).
    /// </summary>
    public class AppStart : MvxAppStart
    {
        private readonly IAppSettings appSettings;
        private readonly IConfigurationManager configurationManager;

        public AppStart(IMvxApplication application, IMvxNavigationService navigationService, IAppSettings appSettings, IConfigurationManager configurationManager)
            : base(application, navigationService)
        {
            this.appSettings = appSettings;
            this.configurationManager = configurationManager;
        }

        /// <summary>
        /// The parsed start hint (null before the start).
        /// </summary>
        public CommandLineArguments Arguments { get; private set; }

        protected override async Task<object> ApplicationStartup(object hint = null)
        {
            Arguments = new CommandLineArguments(ToArguments(hint));
            if (!string.IsNullOrEmpty(Arguments.DataPath))
            {
                appSettings.AppDataFolder = Arguments.DataPath;
            }
            await configurationManager.Start().ConfigureAwait(true);
            if (Arguments.Locked)
            {
                appSettings.ApplicationMode = ApplicationMode.LockedRoleApp;
            }
            return await base.ApplicationStartup(hint).ConfigureAwait(true);
        }

        /// <summary>
        /// Order matters: each view is placed in the window of the view shown before it.
        /// </summary>
        protected override async Task NavigateToFirstViewModel(object hint = null)
        {
            var request = new DummyRequest();
            await NavigationService.Navigate<MainViewModel, DummyRequest>(request).ConfigureAwait(true);
            await NavigationService.Navigate<MasterViewModel, DummyRequest>(request).ConfigureAwait(true);
            await NavigationService.Navigate<DetailViewModel, DummyRequest>(request).ConfigureAwait(true);
            await NavigationService.Navigate<RepositoriesViewModel, DummyRequest>(request).ConfigureAwait(true);
            await NavigationService.Navigate<ExplorerViewModel, DummyRequest>(request).ConfigureAwait(true);
            MvxLogHost.GetLog<AppStart>().LogInformation("Application started{Mode}", Arguments?.Locked == true ? " (locked)" : string.Empty);
            _ = Task.Run(ShowWhatsNew);
            if (appSettings.StorageMode == DataFormatType.Encrypted && !appSettings.IsAppInLockedMode)
            {
                _ = Task.Run(SignIn);
            }
        }

        /// <summary>
        /// Encrypted local storage asks for its password at the start; until it is given the local
        /// repository stays locked.
        /// </summary>
        private async Task SignIn()
        {
            try
            {
                var response = await NavigationService.Navigate<LoginLocalStorageDialogViewModel, LoginLocalStorageDialogRequest, LoginLocalStorageDialogResponse>(new LoginLocalStorageDialogRequest()).ConfigureAwait(false);
                MvxLogHost.GetLog<AppStart>().LogInformation("Local storage opened: {Opened}", response?.IsLoggedIn == true);
            }
            catch (Exception exception)
            {
                MvxLogHost.GetLog<AppStart>().LogError(exception, "The local storage could not be opened");
            }
        }

        /// <summary>
        /// The first start of another version than the one last started on this data folder shows
        /// "What's new" once (not the very first start); the version is recorded either way.
        /// </summary>
        private async Task ShowWhatsNew()
        {
            try
            {
                var version = appSettings.AppVersion;
                var lastVersion = configurationManager.LastVersion;
                if (version == lastVersion)
                {
                    return;
                }
                configurationManager.LastVersion = version;
                configurationManager.Save();
                if (lastVersion != null)
                {
                    await NavigationService.Navigate<AboutUpgradeDialogViewModel, bool, BoolDialogResponse>(true).ConfigureAwait(false);
                }
            }
            catch (Exception exception)
            {
                MvxLogHost.GetLog<AppStart>().LogError(exception, "What's new could not be shown");
            }
        }

        private static string[] ToArguments(object hint)
        {
            return hint switch
            {
                string[] arguments => arguments,
                string argument => argument.Split(' ', StringSplitOptions.RemoveEmptyEntries),
                System.Collections.Generic.IEnumerable<string> arguments => arguments.ToArray(),
                _ => Array.Empty<string>()
            };
        }
    }
}
