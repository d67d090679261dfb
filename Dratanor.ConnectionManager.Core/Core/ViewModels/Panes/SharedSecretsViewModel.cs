using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Interfaces;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecretServer.Services;
using Microsoft.Extensions.Logging;
using MvvmCross;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The shared secrets pane: the secrets other users shared on the Secret Servers signed in to.
    /// Without a Secret Server signed in it shows its empty panel.
    /// </summary>
    public class SharedSecretsViewModel : ExplorerViewModelBase
    {
        private List<RepositoryEntityViewModel> sharedSecrets = new List<RepositoryEntityViewModel>();

        public SharedSecretsViewModel(IRepositoryTreeManager treeManager, ILocalRepositoryStore store) : base(treeManager, store)
        {
        }

        public override TabImage? Image => TabImage.SharedSecretsTab;

        public override async Task Initialize()
        {
            // The pane's view is built right after Initialize starts; the content is read once the
            // view is up, so the view sees it arrive.
            await Task.Yield();
            Reload();
            await base.Initialize();
            await LoadShared();
        }

        /// <summary>
        /// Asks each signed-in server for the secrets shared with the user.
        /// </summary>
        private async Task LoadShared()
        {
            var servers = SignedInServers.ToList();
            if (servers.Count == 0)
            {
                return;
            }
            var manager = Mvx.IoCProvider.Resolve<ISecretServerManager>();
            var secrets = new List<RepositoryEntityViewModel>();
            foreach (var server in servers)
            {
                try
                {
                    var shared = await manager.Call(server.Id, (client, url, token) => client.GetSharedSecrets(url, token)).ConfigureAwait(true);
                    var templates = await manager.Call(server.Id, (client, url, token) => client.GetTemplates(url, token)).ConfigureAwait(true);
                    secrets.AddRange(shared.Select(secret => TreeManager.SecretViewModel(server.Id, secret, templates, server)));
                }
                catch (SecretServerException exception)
                {
                    Logger.LogWarning(exception, "Shared secrets of {Server} could not be read", server.Name);
                }
            }
            sharedSecrets = secrets;
            Reload();
        }

        private IEnumerable<SecretServerRepositoryViewModel> SignedInServers => TreeManager.Repositories.OfType<SecretServerRepositoryViewModel>().Where(server => !server.IsLocked);

        protected override IEnumerable<RepositoryEntityViewModel> LoadItems()
        {
            return sharedSecrets;
        }

        protected override ExplorerContentType GetContentType()
        {
            return SignedInServers.Any() ? ExplorerContentType.SharedWithMe : ExplorerContentType.Locked;
        }
    }
}
