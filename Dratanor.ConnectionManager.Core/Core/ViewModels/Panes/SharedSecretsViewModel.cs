using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Interfaces;
using Dratanor.ConnectionManager.LocalStorage;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The shared secrets pane: the secrets other users shared on the Secret Servers signed in to.
    /// Without a Secret Server signed in it shows its empty panel.
    /// </summary>
    public class SharedSecretsViewModel : ExplorerViewModelBase
    {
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
        }

        private IEnumerable<SecretServerRepositoryViewModel> SignedInServers => TreeManager.Repositories.OfType<SecretServerRepositoryViewModel>().Where(server => !server.IsLocked);

        /// <summary>
        /// Shared secrets are listed by the Secret Server work; none are known to this pane yet.
        /// </summary>
        protected override IEnumerable<RepositoryEntityViewModel> LoadItems()
        {
            return Enumerable.Empty<RepositoryEntityViewModel>();
        }

        protected override ExplorerContentType GetContentType()
        {
            return SignedInServers.Any() ? ExplorerContentType.SharedWithMe : ExplorerContentType.Locked;
        }
    }
}
