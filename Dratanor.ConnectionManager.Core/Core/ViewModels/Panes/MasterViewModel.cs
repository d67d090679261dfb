/*
 * Builds the sidebar's commands once, in the constructor, each wrapping a navigation to a pane or
 * dialog. The Recent, Shared, Favourites, Connections and Configurations commands pass IsUnlocked
 * as their can-execute check, so the locked-mode setting is read again whenever the view asks
 * whether they may run. Connections first resets the tree manager to its root before navigating.
 * Selecting any node in the tree manager raises the SelectRepositoryItemInteraction for the view.
 */
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The sidebar: opens the panes of the detail area and the configuration dialogs. The data
    /// panes (recent, shared, favourites, connections) stay closed while the application is locked.
    /// </summary>
    public class MasterViewModel : ViewModelBase<DummyRequest>
    {
        private readonly IAppSettings appSettings;
        private readonly IRepositoryTreeManager treeManager;

        public MasterViewModel(IAppSettings appSettings, IRepositoryTreeManager treeManager, IAppMenuSharedCommandManager sharedCommands)
        {
            this.appSettings = appSettings;
            this.treeManager = treeManager;
            SharedCommands = sharedCommands;

            // No can-execute check is given, so Active Sessions stays available in locked mode.
            ActiveSessionsCommand = new MvxAsyncCommand(() => Open<ActiveSessionsViewModel>());
            RecentCommand = new MvxAsyncCommand(() => Open<RecentConnectionsViewModel>(), IsUnlocked);
            SharedSecretsCommand = new MvxAsyncCommand(() => Open<SharedSecretsViewModel>(), IsUnlocked);
            FavoritesCommand = new MvxAsyncCommand(() => Open<FavoritesViewModel>(), IsUnlocked);
            ConnectionsCommand = new MvxAsyncCommand(OpenConnections, IsUnlocked);
            ConfigurationsCommand = new MvxAsyncCommand(() => NavigationService.Navigate<ConfigurationSecretServersDialogViewModel, DummyRequest, ConfigurationSecretServerResponse>(new DummyRequest()), IsUnlocked);
            // The dialog is named by a string, and its can-execute always returns true, so global
            // settings open even while locked.
            GlobalSettingsCommand = DialogNavigation.Command(() => "GlobalSessionsSettingsDialogViewModel", () => new GlobalUserSettingsDialogRequest(), () => true);

            // Sender and node are ignored; every selection raises the interaction with a new,
            // empty request.
            treeManager.TreeNodeSelected += (sender, node) => SelectRepositoryItemInteraction.Raise(new SelectRepositoryItemRequest());
        }

        /// <summary>
        /// Application menu commands shared with the sidebar (unlocking the application).
        /// </summary>
        public IAppMenuSharedCommandManager SharedCommands { get; }

        public MvxInteraction<SelectRepositoryItemRequest> SelectRepositoryItemInteraction { get; } = new MvxInteraction<SelectRepositoryItemRequest>();

        public IMvxAsyncCommand ActiveSessionsCommand { get; }

        public IMvxAsyncCommand RecentCommand { get; }

        public IMvxAsyncCommand SharedSecretsCommand { get; }

        public IMvxAsyncCommand FavoritesCommand { get; }

        public IMvxAsyncCommand ConnectionsCommand { get; }

        public IMvxCommand ConfigurationsCommand { get; }

        public IMvxCommand GlobalSettingsCommand { get; }

        private bool IsUnlocked()
        {
            return !appSettings.IsAppInLockedMode;
        }

        /// <summary>
        /// The constraint lets one helper open any pane that takes a DummyRequest; the returned
        /// task carries the navigation's success flag.
        /// </summary>
        private Task<bool> Open<TViewModel>() where TViewModel : IMvxViewModel<DummyRequest>
        {
            return NavigationService.Navigate<TViewModel, DummyRequest>(new DummyRequest());
        }

        /// <summary>
        /// The Connections pane opens on the list of repositories.
        /// </summary>
        private Task<bool> OpenConnections()
        {
            // Opening with null selects no folder, so the Explorer shows the repositories, whereas
            // the favourites pane opens a chosen folder before navigating to the same pane.
            treeManager.Open(null);
            return Open<ExplorerViewModel>();
        }
    }
}
