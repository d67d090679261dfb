using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    // Dialog view models of the Secret Server jobs. Those of the launch job are declared (abstract,
    // so nothing registers or shows them yet) with the members the native adapters and controllers
    // use.

    /// <summary>
    /// Picks a Secret Server secret (e.g. for credentials of a local connection).
    /// </summary>
    /// <summary>
    /// Picks a secret of a Secret Server: the servers and their folders as a tree (choosing a node
    /// opens it), the secrets of the node chosen (the server searches them by name), a page at a time.
    /// </summary>
    public class SelectSecretServerSecretDialogViewModel : DialogViewModelBase<DummyRequest, SelectSecretServerSecretResponse>
    {
        private readonly Interfaces.IRepositoryTreeManager treeManager;
        private readonly MvxInteraction<SelectTreeViewNodeRequest> selectTreeViewNodeInteraction = new MvxInteraction<SelectTreeViewNodeRequest>();
        private readonly MvxInteraction<ExpandTreeViewNodeRequest> expandTreeViewNodeInteraction = new MvxInteraction<ExpandTreeViewNodeRequest>();
        private string textForFiltering;
        private SecretViewModel selectedSecret;

        public SelectSecretServerSecretDialogViewModel(Interfaces.IRepositoryTreeManager treeManager)
        {
            this.treeManager = treeManager;
            Repositories = new MvxObservableCollection<RepositoryViewModel>(treeManager.Repositories.OfType<SecretServerRepositoryViewModel>());
            SelectNodeCommand = new MvxAsyncCommand<object>(node => Show(node as RepositoryEntityViewModel, 0));
            UnlockRepositoryCommand = new MvxAsyncCommand(() => DialogNavigation.Navigate(NavigationService, "ConnectSecretServerDialogViewModel", new SecretServerDialogRequest(SelectedRepository.Id)), () => SelectedRepository is RepositoryViewModel { IsLocked: true });
            LoadMoreCommand = new MvxAsyncCommand(() => Show(SelectedRepository, Secrets.Count), () => SelectedRepository != null && treeManager.SecretsTotal(SelectedRepository) > Secrets.Count);
            SelectCommand = new MvxCommand(() => CloseWithResponse(new SelectSecretServerSecretResponse(SelectedSecret.Id, SelectedSecret.Name)), () => SelectedSecret != null);
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public MvxObservableCollection<RepositoryViewModel> Repositories { get; }

        public MvxObservableCollection<SecretViewModel> Secrets { get; } = new MvxObservableCollection<SecretViewModel>();

        public RepositoryEntityViewModel SelectedRepository { get; private set; }

        public SecretViewModel SelectedSecret
        {
            get => selectedSecret;
            set
            {
                selectedSecret = value;
                UpdateCommands();
            }
        }

        public string TextForFiltering
        {
            get => textForFiltering;
            set
            {
                textForFiltering = value;
                _ = Show(SelectedRepository, 0);
            }
        }

        public IMvxInteraction<SelectTreeViewNodeRequest> SelectTreeViewNodeInteraction => selectTreeViewNodeInteraction;

        public IMvxInteraction<ExpandTreeViewNodeRequest> ExpandTreeViewNodeInteraction => expandTreeViewNodeInteraction;

        public IMvxCommand SelectNodeCommand { get; }

        public IMvxCommand UnlockRepositoryCommand { get; }

        public IMvxCommand LoadMoreCommand { get; }

        public IMvxCommand SelectCommand { get; }

        public IMvxCommand CancelCommand { get; }

        /// <summary>
        /// The secrets of a signed-in server's node, from skip on (0: the first page).
        /// </summary>
        private async Task Show(RepositoryEntityViewModel node, int skip)
        {
            SelectedRepository = node;
            UnlockRepositoryCommand.RaiseCanExecuteChanged();
            if (node != null && skip == 0)
            {
                expandTreeViewNodeInteraction.Raise(new ExpandTreeViewNodeRequest { NodeViewModel = node });
            }
            if (node == null || node is RepositoryViewModel { IsLocked: true })
            {
                return;
            }
            try
            {
                await treeManager.LoadSecrets(node, TextForFiltering, skip).ConfigureAwait(true);
            }
            catch (SecretServer.Services.SecretServerException)
            {
                return;
            }
            if (ReferenceEquals(node, SelectedRepository))
            {
                Secrets.ReplaceWith(treeManager.GetChildren(node).OfType<SecretViewModel>());
            }
        }
    }

    /// <summary>
    /// A computer offered by a launcher prompt; a category groups its child values.
    /// </summary>
    public class ComputerItem
    {
        public string Name { get; set; }

        public bool IsCategory { get; set; }

        public IList<ComputerItem> ChildValues { get; set; } = new List<ComputerItem>();
    }

    /// <summary>
    /// Asks for the value of a launcher's prompt field (computer, AD site) before launching.
    /// </summary>
    public abstract class LauncherPromptFieldValueDialogViewModel : DialogViewModelBase<LauncherPromptFieldValueRequest, LauncherPromptFieldValueResponse>
    {
        public abstract string FieldName { get; }

        public abstract bool IsReadOnly { get; }

        public abstract bool IsMultiValueField { get; }

        public abstract bool IsAdSiteSelectionAllowed { get; }

        public abstract bool RememberSiteVisible { get; }

        public abstract bool RememberSiteValue { get; set; }

        public abstract IList<ComputerItem> Computers { get; }

        public abstract string ComputerName { get; set; }

        public abstract IList<string> ADSiteNames { get; }

        public abstract string SelectedADSite { get; set; }

        public abstract IMvxCommand ConnectCommand { get; }

        public abstract IMvxCommand CancelCommand { get; }
    }
}
