/*
 * Drives the sidebar's repository tree. Its commands act on Targets, which is the multi-selection
 * when there is one, else the single selected node. Selecting a node tells the tree manager, which
 * opens it; when no explorer is open, the Connections pane is navigated to. The manager's
 * CurrentNodeChanged event flows back through interactions that make the view expand and select
 * that node. Every command is built through Add, so UpdateCommands re-evaluates all of them after
 * selection, focus, clipboard or tree changes. Most rights rest on IsWritableLocal: a local entity
 * whose repository is not locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Interfaces;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The repository tree of the sidebar: the repositories with their folders. Selecting a node
    /// opens it in the Connections pane, and the tree follows the node the pane opens. The
    /// commands act on the multi-selection, else on the selected node.
    /// </summary>
    public class RepositoriesViewModel : ViewModelBase<DummyRequest>
    {
        private readonly IRepositoryTreeManager treeManager;
        private readonly ILocalRepositoryStore store;
        /// <summary>
        /// Holds every command built through Add. UpdateCommands walks this list, so a command
        /// created without Add would never refresh its enabled state.
        /// </summary>
        private readonly List<IMvxCommand> commands = new List<IMvxCommand>();
        private RepositoryEntityViewModel selectedNode;
        /// <summary>
        /// Never an empty list: the setter turns an empty selection into null, so Targets falls
        /// back to the selected node.
        /// </summary>
        private List<RepositoryEntityViewModel> selectedItems;

        public RepositoriesViewModel(IRepositoryTreeManager treeManager, ILocalRepositoryStore store)
        {
            this.treeManager = treeManager;
            this.store = store;

            // ViewLoaded loads the store if needed and replays the current node for the view that
            // has just appeared.
            ViewLoadedCommand = Add(new MvxCommand(ViewLoaded));
            // The focus value itself is ignored; any focus change only refreshes the commands.
            FocusChangedCommand = Add(new MvxCommand<bool>(focused => UpdateCommands()));
            // A parameter that is not a RepositoryEntityViewModel becomes null, which clears
            // SelectedNode.
            SelectNodeCommand = Add(new MvxCommand<object>(node => SelectNode(node as RepositoryEntityViewModel)));
            // Moves into SelectedNode rather than into Targets; the parameter is the dragged
            // content.
            MoveToSelectedCommand = Add(new MvxCommand<object>(MoveToSelected, CanMoveToSelected));
            DeleteFolderCommand = Add(new MvxAsyncCommand(DeleteFolders, () => CanModify));
            // Enabled only for a single local repository that is not unlocking. It reloads the
            // tree from the store.
            RefreshRepositoryCommand = Add(new MvxCommand(() => treeManager.Load(), () => SelectedRepository?.IsLocalRepository == true && !SelectedRepository.IsUnlocking));
            CopyCommand = Add(new MvxCommand(() => CutCopy(true), () => CanCopy));
            CutCommand = Add(new MvxCommand(() => CutCopy(false), () => CanCopy));
            // CanPaste requires exactly one target, so FirstOrDefault is that target.
            PasteCommand = Add(new MvxCommand(() => treeManager.Paste(Targets.FirstOrDefault()), () => CanPaste));
            ReloadExplorerCommand = Add(new MvxCommand(treeManager.Refresh));

            // TargetFolderId is null when a repository is selected, so the folder is created at
            // that repository's root.
            CreateFolderCommand = Add(DialogNavigation.Command(() => "CreateFolderDialogViewModel", () => new CreateFolderRequest(TargetFolderId), () => CanAdd));
            // The dialog name is chosen when the command runs: with more than one target the bulk
            // edit dialog opens. The request carries the ids of all targets.
            EditFolderCommand = Add(DialogNavigation.Command(() => Targets.Count > 1 ? "BulkEditFoldersDialogViewModel" : "EditFolderDialogViewModel", () => new EditFolderRequest(Targets.Select(target => target.Id)), () => CanModify));
            CreateRdpSecretCommand = Add(DialogNavigation.Command(() => "CreateRdpSecretDialogViewModel", () => new RdpSecretRequest(TargetFolderId), () => CanAdd));
            CreateSshSecretCommand = Add(DialogNavigation.Command(() => "CreateSshSecretDialogViewModel", () => new SshSecretRequest(TargetFolderId), () => CanAdd));
            ExportSelectedItemCommand = Add(DialogNavigation.Command(() => "ExportEntityDialogViewModel", () => new ExportEntityRequest(Targets.Select(target => target.Id)), () => CanCopy));
            // The string passed to the import manager selects the file kind. The destination is
            // the selected folder, or the root when a repository is selected.
            ImportFromJsonCommand = Add(new MvxAsyncCommand(() => Import("json"), () => CanAdd));
            ImportFromCsvCommand = Add(new MvxAsyncCommand(() => Import("csv"), () => CanAdd));
            ImportFromRdpCommand = Add(new MvxAsyncCommand(() => Import("rdp"), () => CanAdd));
            ImportFromRdcManCommand = Add(new MvxAsyncCommand(() => Import("rdg"), () => CanAdd));
            ImportFromDevolutionsCommand = Add(new MvxAsyncCommand(() => Import("rdm"), () => CanAdd));
            // Enabled only for a single locked repository that is not already unlocking. A local
            // repository opens the local login dialog; any other opens the Secret Server connect
            // dialog with the repository's id.
            UnlockRepositoryCommand = Add(new MvxAsyncCommand(
                () => SelectedRepository.IsLocalRepository ? DialogNavigation.Navigate(NavigationService, "LoginLocalStorageDialogViewModel") : (Task)DialogNavigation.Navigate(NavigationService, "ConnectSecretServerDialogViewModel", new SecretServerDialogRequest(SelectedRepository.Id)),
                () => SelectedRepository?.IsLocked == true && !SelectedRepository.IsUnlocking));
            // Enabled only with at least two local SSH connections across the selected folders,
            // because a group of one is not offered.
            CreateSshGroupCommand = Add(new MvxAsyncCommand(() => ExplorerViewModelBase.CreateSshGroup(NavigationService, SshConnections.Select(connection => connection.Id).ToList()), () => SshConnections.Count > 1));
            // Delegates to the Connections pane's own New Secret command. It is enabled only when
            // the single target is a Secret Server folder that the pane currently shows and that
            // command itself can run.
            CreateSecretCommand = Add(new MvxCommand(() => ExplorerViewModel.Shown.CreateSecretCommand.Execute(), () => CanCreateSecret && ExplorerViewModel.Shown?.CreateSecretCommand.CanExecute() == true));
            // The connection list is computed again for each can-execute check, so it follows the
            // current Targets.
            ConnectCommand = Add(new MvxAsyncCommand(() => ExplorerViewModelBase.LaunchEach(ExplorerViewModelBase.Connections(treeManager, Targets)), () => ExplorerViewModelBase.Connections(treeManager, Targets).Count > 0));

            treeManager.CurrentNodeChanged += CurrentNodeChanged;
            // Locking, loading or changing the tree alters the rights, so every tree change
            // re-evaluates the commands.
            treeManager.TreeChanged += (sender, e) => UpdateCommands();
        }

        public MvxObservableCollection<RepositoryViewModel> Repositories => treeManager.Repositories;

        /// <summary>
        /// These interactions let the view expand nodes, select nodes and refresh its own command
        /// states on request.
        /// </summary>
        public MvxInteraction<ExpandTreeViewNodeRequest> ExpandTreeViewNodeInteraction { get; } = new MvxInteraction<ExpandTreeViewNodeRequest>();

        public MvxInteraction<SelectTreeViewNodeRequest> SelectTreeViewNodeInteraction { get; } = new MvxInteraction<SelectTreeViewNodeRequest>();

        public MvxInteraction<UpdateCommandsRequest> UpdateCommandsInteraction { get; } = new MvxInteraction<UpdateCommandsRequest>();

        public RepositoryEntityViewModel SelectedNode
        {
            get => selectedNode;
            private set => SetProperty(ref selectedNode, value);
        }

        /// <summary>
        /// Nodes of a multi-selection; null when none.
        /// </summary>
        public List<RepositoryEntityViewModel> SelectedItems
        {
            get => selectedItems;
            set
            {
                // Nulls are dropped, and an empty result becomes null. For example, a view passing
                // [null] leaves selectedItems null, and Targets becomes [SelectedNode].
                selectedItems = value?.Where(item => item != null).ToList();
                if (selectedItems?.Count == 0)
                {
                    selectedItems = null;
                }
                // The commands depend on Targets, which depends on this list, so they are
                // re-evaluated on every assignment.
                RaisePropertyChanged(nameof(SelectedItems));
                UpdateCommands();
            }
        }

        /// <summary>
        /// Set by the view: the node clicked is the selected node.
        /// </summary>
        public bool IgnoreSelection { get; set; }

        #region Rights

        /// <summary>
        /// Nodes the commands act on.
        /// </summary>
        public List<RepositoryEntityViewModel> Targets => selectedItems?.ToList() ?? (selectedNode != null ? new List<RepositoryEntityViewModel> { selectedNode } : new List<RepositoryEntityViewModel>());

        /// <summary>
        /// Folders and connections can be created in the selected node.
        /// </summary>
        public bool CanAdd => Targets.Count == 1 && (Targets[0] is FolderViewModel || Targets[0] is RepositoryViewModel) && IsWritableLocal(Targets[0]);

        /// <summary>
        /// Every target must be a writable local folder. A folder selected together with a
        /// repository disables Edit, Delete, Copy and Cut.
        /// </summary>
        public bool CanModify => Targets.Count > 0 && Targets.All(target => target is FolderViewModel && IsWritableLocal(target));

        /// <summary>
        /// Copy, cut and export follow the same rule as modification.
        /// </summary>
        public bool CanCopy => CanModify;

        /// <summary>
        /// The tree manager decides whether its clipboard content fits the single target.
        /// </summary>
        public bool CanPaste => Targets.Count == 1 && treeManager.CanPaste(Targets[0]);

        /// <summary>
        /// A Secret Server secret can be created in the selected folder, which the Connections pane
        /// shows (its New Secret creates it).
        /// </summary>
        public bool CanCreateSecret => Targets.Count == 1 && treeManager.SecretServerNode(Targets[0])?.FolderId != null && ReferenceEquals(treeManager.CurrentNode, Targets[0]);

        /// <summary>
        /// The local SSH connections in the selected folders, which Create SSH Group groups.
        /// </summary>
        private List<SecretViewModel> SshConnections => ExplorerViewModelBase.Connections(treeManager, Targets.OfType<FolderViewModel>()).Where(connection => connection.Type == SecretType.SSH && IsWritableLocal(connection)).ToList();

        /// <summary>
        /// Any, not All: a mixed selection of favourite and plain folders enables both Favorite and
        /// Unfavorite.
        /// </summary>
        public bool CanFavorite => Targets.Any(target => target is FolderViewModel && IsWritableLocal(target) && !target.IsFavorite);

        public bool CanUnfavorite => Targets.Any(target => target is FolderViewModel && IsWritableLocal(target) && target.IsFavorite);

        /// <summary>
        /// The selected folder's id; null for a repository (its root).
        /// </summary>
        private string TargetFolderId => (Targets.FirstOrDefault() as FolderViewModel)?.Id;

        /// <summary>
        /// Imports files of a kind into the selected folder or repository.
        /// </summary>
        private Task Import(string fileType)
        {
            // The import manager is resolved from the IoC container at each call, not held as a
            // field.
            return Mvx.IoCProvider.Resolve<Managers.IImportManager>().Import(fileType, TargetFolderId);
        }

        /// <summary>
        /// Null unless there is exactly one target and it is a repository, which the unlock and
        /// refresh checks rely on.
        /// </summary>
        private RepositoryViewModel SelectedRepository => Targets.Count == 1 ? Targets[0] as RepositoryViewModel : null;

        private bool IsWritableLocal(RepositoryEntityViewModel entity)
        {
            // The entity must belong to a local repository, and that repository must not be
            // locked.
            return treeManager.IsLocalEntity(entity) && !entity.Repository.IsLocked;
        }

        #endregion

        #region Commands

        public IMvxCommand ViewLoadedCommand { get; }

        public IMvxCommand<bool> FocusChangedCommand { get; }

        public IMvxCommand<object> SelectNodeCommand { get; }

        public IMvxCommand<object> MoveToSelectedCommand { get; }

        public IMvxCommand CreateFolderCommand { get; }

        public IMvxCommand EditFolderCommand { get; }

        public IMvxAsyncCommand DeleteFolderCommand { get; }

        public IMvxCommand CreateSshGroupCommand { get; }

        public IMvxCommand CreateRdpSecretCommand { get; }

        public IMvxCommand CreateSshSecretCommand { get; }

        public IMvxCommand CreateSecretCommand { get; }

        public IMvxCommand ConnectCommand { get; }

        public IMvxCommand UnlockRepositoryCommand { get; }

        public IMvxCommand RefreshRepositoryCommand { get; }

        public IMvxCommand ExportSelectedItemCommand { get; }

        public IMvxCommand ImportFromJsonCommand { get; }

        public IMvxCommand ImportFromCsvCommand { get; }

        public IMvxCommand ImportFromRdpCommand { get; }

        public IMvxCommand ImportFromRdcManCommand { get; }

        public IMvxCommand ImportFromDevolutionsCommand { get; }

        public IMvxCommand CopyCommand { get; }

        public IMvxCommand CutCommand { get; }

        public IMvxCommand PasteCommand { get; }

        public IMvxCommand ReloadExplorerCommand { get; }

        #endregion

        /// <summary>
        /// Marks or unmarks the selected folders as favourite.
        /// </summary>
        public void Favorite(bool favorite)
        {
            // Applies the same per-item filter as CanModify, so ineligible targets are skipped
            // rather than blocking the rest. The store is not called when nothing qualifies.
            var ids = Targets.Where(target => target is FolderViewModel && IsWritableLocal(target)).Select(target => target.Id).ToList();
            if (ids.Count > 0)
            {
                store.SetFavorite(ids, favorite);
            }
        }

        /// <summary>
        /// The targets of a cut or copy: the folders to act on, and those to mark in the views.
        /// </summary>
        public (List<RepositoryEntityViewModel> Items, IEnumerable<RepositoryEntityViewModel> Marked) GetItemsForBulkCommand()
        {
            // Non-folders are dropped. The same list serves both as the items acted on and as the
            // items the views mark.
            var targets = Targets.Where(target => target is FolderViewModel).ToList();
            return (targets, targets);
        }

        private TCommand Add<TCommand>(TCommand command) where TCommand : IMvxCommand
        {
            // Returns the command it was given, so a property can be assigned and registered in
            // one expression.
            commands.Add(command);
            return command;
        }

        private void UpdateCommands()
        {
            foreach (var command in commands)
            {
                command.RaiseCanExecuteChanged();
            }
            // Raised after all CanExecuteChanged calls, so the view sees the refreshed states.
            UpdateCommandsInteraction.Raise(new UpdateCommandsRequest());
        }

        private void ViewLoaded()
        {
            // The tree is loaded only when the store has not loaded yet, so showing the view again
            // does not reload it.
            if (!store.IsLoaded)
            {
                treeManager.Load();
            }
            // A node the Connections pane opened before the tree was there is selected now.
            if (treeManager.CurrentNode != null)
            {
                // A node the Connections pane opened before this view existed is replayed as if
                // the manager had just reported it.
                CurrentNodeChanged(this, treeManager.CurrentNode);
            }
            UpdateCommands();
        }

        private void SelectNode(RepositoryEntityViewModel node)
        {
            // SelectedNode is set before the manager opens the node. When CurrentNodeChanged then
            // reports this node, it already equals SelectedNode and the view is not told to select
            // it again.
            SelectedNode = node;
            if (node != null)
            {
                treeManager.NotifyTreeNodeSelected(node);
                treeManager.Open(node);
                // When no explorer pane is open, one is navigated to so that the opened node has
                // somewhere to show.
                if (treeManager.OpenExplorers == 0)
                {
                    NavigationService.Navigate<ExplorerViewModel, DummyRequest>(new DummyRequest());
                }
            }
            // Runs for a null node too, so clearing the selection also refreshes the commands.
            UpdateCommands();
        }

        /// <summary>
        /// The tree follows the node the Connections pane opened.
        /// </summary>
        private void CurrentNodeChanged(object sender, RepositoryEntityViewModel node)
        {
            // The manager reports no current node: the tree goes back to SelectedNode with
            // ClearSelection set.
            if (node == null)
            {
                if (SelectedNode != null)
                {
                    SelectTreeViewNodeInteraction.Raise(new SelectTreeViewNodeRequest { NodeViewModel = SelectedNode, ParentModels = SelectedNode.GetParentModels(), ClearSelection = true });
                }
                return;
            }
            // A node equal to SelectedNode came from this tree, so nothing is raised. Any other
            // node has its parents expanded first, then is selected.
            if (!ReferenceEquals(node, SelectedNode))
            {
                ExpandTreeViewNodeInteraction.Raise(new ExpandTreeViewNodeRequest { NodeViewModel = node, ParentModels = node.GetParentModels() });
                SelectTreeViewNodeInteraction.Raise(new SelectTreeViewNodeRequest { NodeViewModel = node, ParentModels = node.GetParentModels() });
            }
        }

        private void CutCopy(bool isCopying)
        {
            // Only folders reach the clipboard; false marks a cut. Paste's enabled state changes
            // after this, hence the refresh.
            treeManager.SetClipboard(GetItemsForBulkCommand().Items, isCopying);
            UpdateCommands();
        }

        /// <summary>
        /// Moves the dragged entities (a list, a folder or a connection) into the selected node.
        /// </summary>
        private void MoveToSelected(object content)
        {
            // Dragged normalises the content, so a list, one entity or anything else (an empty
            // list) can be passed.
            treeManager.Move(Dragged(content), SelectedNode);
        }

        private bool CanMoveToSelected(object content)
        {
            // With no content, only the writability of SelectedNode is checked. With content, the
            // tree manager judges the move.
            return content == null ? IsWritableLocal(SelectedNode) : treeManager.CanMove(Dragged(content), SelectedNode);
        }

        private static List<RepositoryEntityViewModel> Dragged(object content)
        {
            // Nulls inside a dragged list are dropped. Content of any other type yields an empty
            // list rather than an error.
            return content switch
            {
                IEnumerable<RepositoryEntityViewModel> list => list.Where(entity => entity != null).ToList(),
                RepositoryEntityViewModel entity => new List<RepositoryEntityViewModel> { entity },
                _ => new List<RepositoryEntityViewModel>()
            };
        }

        private async Task DeleteFolders()
        {
            // The command is enabled only when all targets qualify, but the filter runs again
            // because the selection may have changed before execution.
            var targets = Targets.Where(target => target is FolderViewModel && IsWritableLocal(target)).ToList();
            if (targets.Count == 0)
            {
                return;
            }
            // One folder puts its name in the message; several put their count. For example, three
            // folders format DeleteFoldersMessage with 3.
            var message = targets.Count == 1 ? string.Format(GetText("DeleteFolderMessage"), targets[0].Name) : string.Format(GetText("DeleteFoldersMessage"), targets.Count);
            var response = await NavigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(
                new NotificationRequest("DeleteTitle", message, confirmButtonCaption: "Button_Delete", abortButtonCaption: "Button_Cancel", icon: NotifyDialogIcon.Warning)).ConfigureAwait(true);
            // A missing response counts as cancel, the same as not pressing Delete.
            if (response?.ConfirmButtonSelected != true)
            {
                return;
            }
            // The parent is read before deletion, from the first folder only; after Delete the
            // folders may be gone from the tree.
            var parent = targets[0].Parent;
            store.Delete(targets.Select(target => target.Id));
            // Clears the multi-selection of deleted nodes; the setter also refreshes the commands.
            SelectedItems = null;
            if (parent != null)
            {
                // The tree selects the deleted folders' parent. A folder with no parent leaves the
                // selection unchanged.
                SelectTreeViewNodeInteraction.Raise(new SelectTreeViewNodeRequest { NodeViewModel = parent, ParentModels = parent.GetParentModels() });
            }
        }
    }
}
