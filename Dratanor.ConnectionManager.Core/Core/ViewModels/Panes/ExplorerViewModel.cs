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
            // Creating a secret from a Secret Server template is part of the Secret Server work.
            CreateSecretCommand = DialogNavigation.Unavailable("Creating Secret Server secrets");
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
                TreeManager.CurrentNodeChanged -= CurrentNodeChanged;
                TreeManager.ExplorerClosed();
            }
            base.Close();
        }

        protected override IEnumerable<RepositoryEntityViewModel> LoadItems()
        {
            return TreeManager.GetChildren(CurrentNode);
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
