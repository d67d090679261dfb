using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Interfaces;
using Dratanor.ConnectionManager.LocalStorage;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The Connections pane: the repositories, and the content of the repository or folder opened
    /// in it or in the sidebar tree.
    /// </summary>
    public class ExplorerViewModel : ExplorerViewModelBase
    {
        private List<SecretRepositoryEntityConnectionType> connectionTypes;
        private SecretRepositoryEntityConnectionType currentConnectionType;
        private bool open;

        public ExplorerViewModel(IRepositoryTreeManager treeManager, ILocalRepositoryStore store) : base(treeManager, store)
        {
            PasteCommand = new MvxCommand(Paste, CanPaste);
            // On a Secret Server the server searches the names of all the folder's secrets.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(TextForFiltering) && TreeManager.SecretServerNode(CurrentNode) != null)
                {
                    _ = Load(() => TreeManager.LoadSecrets(CurrentNode, TextForFiltering, 0));
                }
            };
            CreateSecretCommand = new MvxAsyncCommand(() => Load(CreateSecret), () => TreeManager.SecretServerNode(CurrentNode)?.FolderId != null && CurrentConnectionType != null);
        }

        /// <summary>
        /// Connection types the repository shown offers for launching (Secret Server launchers);
        /// null for the local repository, whose connections carry their type.
        /// </summary>
        public List<SecretRepositoryEntityConnectionType> ConnectionTypes
        {
            get => connectionTypes;
            private set => SetProperty(ref connectionTypes, value);
        }

        public SecretRepositoryEntityConnectionType CurrentConnectionType
        {
            get => currentConnectionType;
            set => SetProperty(ref currentConnectionType, value);
        }

        /// <summary>
        /// The Connections pane open last; the sidebar tree's New Secret creates through it.
        /// </summary>
        public static ExplorerViewModel Shown { get; private set; }

        public IMvxCommand PasteCommand { get; }

        public IMvxCommand CreateSecretCommand { get; }

        public override TabImage? Image => TabImage.ConnectionsTab;

        public override async Task Initialize()
        {
            // The pane's view is built right after Initialize starts; the content is read once the
            // view is up, so the view sees it arrive.
            await Task.Yield();
            if (!open)
            {
                open = true;
                Shown = this;
                TreeManager.ExplorerOpened();
                TreeManager.CurrentNodeChanged += CurrentNodeChanged;
            }
            if (!TreeManager.LocalRepository.IsLocked && !Store.IsLoaded)
            {
                TreeManager.Load();
            }
            Show(TreeManager.CurrentNode);
            await base.Initialize();
        }

        public override void Close()
        {
            if (open)
            {
                open = false;
                Shown = ReferenceEquals(Shown, this) ? null : Shown;
                TreeManager.CurrentNodeChanged -= CurrentNodeChanged;
                TreeManager.ExplorerClosed();
            }
            base.Close();
        }

        protected override IEnumerable<RepositoryEntityViewModel> LoadItems()
        {
            return TreeManager.GetChildren(CurrentNode);
        }

        /// <summary>
        /// A Secret Server folder counts all the secrets the server holds for it, read a page at a time.
        /// </summary>
        public override int ItemsCount => TreeManager.SecretServerNode(CurrentNode) != null ? Math.Max(Content.Count, TreeManager.GetChildren(CurrentNode).OfType<FolderViewModel>().Count() + TreeManager.SecretsTotal(CurrentNode)) : base.ItemsCount;

        protected override void LoadMore()
        {
            if (TreeManager.SecretServerNode(CurrentNode) == null)
            {
                base.LoadMore();
                return;
            }
            var loaded = TreeManager.GetChildren(CurrentNode).OfType<SecretViewModel>().Count();
            _ = Load(() => TreeManager.LoadSecrets(CurrentNode, TextForFiltering, loaded));
        }

        private async Task Load(Func<Task> load)
        {
            try
            {
                await load().ConfigureAwait(true);
            }
            catch (SecretServer.Services.SecretServerException exception)
            {
                Logger.LogWarning(exception, "Secrets could not be read");
            }
        }

        protected override ExplorerContentType GetContentType()
        {
            if (Repository == null)
            {
                return ExplorerContentType.Root;
            }
            if (Repository.IsUnlocking)
            {
                return ExplorerContentType.Loading;
            }
            if (Repository.IsLocked)
            {
                return ExplorerContentType.Locked;
            }
            return Repository.IsLocalRepository ? ExplorerContentType.LocalStorage : ExplorerContentType.RemoteRepository;
        }

        /// <summary>
        /// The repository, then the folders down to the one shown.
        /// </summary>
        protected override IEnumerable<RepositoryEntityViewModel> Breadcrumb()
        {
            var node = CurrentNode;
            return node == null ? base.Breadcrumb() : node.Ancestors().Reverse().Append(node).ToList();
        }

        protected override void OpenParent(RepositoryEntityViewModel parent)
        {
            if (parent != null)
            {
                TreeManager.Open(parent);
            }
        }

        /// <summary>
        /// Opens the selected repository or folder in the pane; a locked repository is unlocked
        /// and a connection launched.
        /// </summary>
        protected override void OpenSelectedItem()
        {
            if ((SelectedItem is RepositoryViewModel repository && !repository.IsLocked) || SelectedItem is FolderViewModel)
            {
                TreeManager.Open(SelectedItem);
                return;
            }
            base.OpenSelectedItem();
        }

        private void CurrentNodeChanged(object sender, RepositoryEntityViewModel node)
        {
            Show(node);
            _ = Load(ShowConnectionTypes);
        }

        /// <summary>
        /// On a Secret Server: the templates chosen for it (all when none is) offer their kinds of secret.
        /// </summary>
        private async Task ShowConnectionTypes()
        {
            var serverId = TreeManager.SecretServerNode(CurrentNode)?.ServerId;
            var manager = serverId == null ? null : Mvx.IoCProvider.Resolve<SecretServer.Services.ISecretServerManager>();
            manager = manager?.IsSignedIn(serverId) == true ? manager : null;
            var chosen = manager?.Servers.FirstOrDefault(server => server.Id == serverId)?.TemplateIds ?? new List<int>();
            var templates = manager == null ? null : await manager.Call(serverId, (client, url, token) => client.GetTemplates(url, token)).ConfigureAwait(true);
            ConnectionTypes = templates?.Where(template => chosen.Count == 0 || chosen.Contains(template.Id)).Select(template => new SecretRepositoryEntityConnectionType { Id = template.Id, Name = template.Name }).ToList();
            CurrentConnectionType = ConnectionTypes?.FirstOrDefault();
            CreateSecretCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A secret of the chosen template, named by the user, in the folder shown; the server keeps it.
        /// </summary>
        private async Task CreateSecret()
        {
            var (serverId, folderId) = TreeManager.SecretServerNode(CurrentNode).Value;
            var manager = Mvx.IoCProvider.Resolve<SecretServer.Services.ISecretServerManager>();
            var template = (await manager.Call(serverId, (client, url, token) => client.GetTemplates(url, token)).ConfigureAwait(true)).First(candidate => candidate.Id == CurrentConnectionType.Id);
            var name = (await NavigationService.Navigate<Dialogs.ViewModels.EnterTextDialogViewModel, Dialogs.Interactions.EnterTextRequest, Dialogs.Interactions.EnterTextResponse>(new Dialogs.Interactions.EnterTextRequest("new_secret_caption", "new_secret_label")).ConfigureAwait(true))?.Text;
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }
            var secret = new SecretServer.Models.SecretServerSecret { Name = name.Trim(), TemplateId = template.Id, FolderId = folderId, Fields = template.FieldNames.Select(field => new SecretServer.Models.SecretServerField { Name = field, Value = string.Empty }).ToList() };
            await manager.Call(serverId, (client, url, token) => client.CreateSecret(url, token, secret)).ConfigureAwait(true);
            await TreeManager.LoadSecrets(CurrentNode, TextForFiltering, 0).ConfigureAwait(true);
        }

        private void Show(RepositoryEntityViewModel node)
        {
            var previous = CurrentNode;
            Repository = node?.Repository;
            Folder = node as FolderViewModel;
            if (!ReferenceEquals(previous, node))
            {
                SelectedItems = null;
                // Coming up out of a folder selects the folder that was left.
                SelectedItem = previous != null && ReferenceEquals(previous.Parent, node) ? previous : null;
            }
            ConnectionTypes = null;
            Reload();
            if (SelectedItem != null)
            {
                SelectItemInteraction.Raise(SelectedItem);
            }
        }

        private void Paste()
        {
            TreeManager.Paste(PasteTarget);
            CommandsChanged();
        }
    }
}
