/*
 * Shows the store's recent connections in a pane and launches one again on request. Initialize
 * subscribes to the store's Changed event and fills Secrets at once. Each later change rebuilds
 * the whole list, and Close unsubscribes, so Close must follow Initialize. While the store is
 * locked the list is empty. CreateSessionCommand passes an entry's secret id and connection source
 * to the session manager.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.LocalStorage;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The recent connections pane: the connections launched last, newest first.
    /// </summary>
    public class RecentConnectionsViewModel : PaneViewModelBase
    {
        private readonly ILocalRepositoryStore store;

        private readonly Managers.ISessionManager sessionManager;

        public RecentConnectionsViewModel(ILocalRepositoryStore store, Managers.ISessionManager sessionManager)
        {
            this.store = store;
            this.sessionManager = sessionManager;
            // Execute casts its parameter without a check, so it expects a RecentSecretViewModel.
            // The can-execute check requires that type and also that the session manager's
            // CanLaunch accepts its secret id.
            CreateSessionCommand = new MvxAsyncCommand<object>(recent => (Task)sessionManager.Launch(((RecentSecretViewModel)recent).SecretId, ((RecentSecretViewModel)recent).ConnectionSource), recent => recent is RecentSecretViewModel secret && sessionManager.CanLaunch(secret.SecretId));
        }

        public override TabImage? Image => TabImage.RecentTab;

        public MvxObservableCollection<RecentSecretViewModel> Secrets { get; } = new MvxObservableCollection<RecentSecretViewModel>();

        /// <summary>
        /// Launches the connection of a recent entry (a RecentSecretViewModel) again.
        /// </summary>
        public IMvxCommand<object> CreateSessionCommand { get; }

        public override Task Initialize()
        {
            store.Changed += StoreChanged;
            ShowRecent();
            return base.Initialize();
        }

        public override void Close()
        {
            // The handler is a delegate the store holds. Without this line the store would keep
            // calling ShowRecent on a closed pane.
            store.Changed -= StoreChanged;
            base.Close();
        }

        private void StoreChanged(object sender, EventArgs e)
        {
            ShowRecent();
        }

        private void ShowRecent()
        {
            // A locked store gives an empty sequence instead of reading Data, so locking clears
            // the pane. Otherwise entries keep the store's order.
            var recent = store.IsLocked ? Enumerable.Empty<RecentConnection>() : store.Data.RecentConnections;
            // ReplaceWith swaps the whole content for new entry view models, so entries held from
            // an earlier fill are never reused.
            Secrets.ReplaceWith(recent.Select(connection => new RecentSecretViewModel(connection.SecretId, connection.Name, connection.ConnectionType, connection.ConnectionSource, connection.ConnectedOn)));
        }
    }
}
