using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Interfaces;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecretServer.Services;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// A pane listing repository entities in a grid: the Connections explorer, favourites and
    /// shared secrets. The commands act on their targets: the multi-selection, else the selected
    /// row (see Targets); creating commands act on the folder shown or the selected folder.
    /// </summary>
    public abstract class ExplorerViewModelBase : PaneViewModelBase
    {
        private readonly List<IMvxCommand> commands = new List<IMvxCommand>();
        private List<RepositoryEntityViewModel> loadedItems = new List<RepositoryEntityViewModel>();
        private ExplorerContentType contentType = ExplorerContentType.None;
        private RepositoryViewModel repository;
        private FolderViewModel folder;
        private RepositoryEntityViewModel selectedItem;
        private List<RepositoryEntityViewModel> selectedItems;
        private string textForFiltering;
        private string sortColumn;
        private ListSortDirection sortDirection;
        private bool needToSelectLoadingItems;
        private ISecretsGridMetadataProvider metadataProvider;

        protected ExplorerViewModelBase(IRepositoryTreeManager treeManager, ILocalRepositoryStore store)
        {
            TreeManager = treeManager;
            Store = store;

            ItemSelectedCommand = Add(new MvxCommand<RepositoryEntityViewModel>(SelectItem));
            ParentClickCommand = Add(new MvxCommand<object>(parent => OpenParent(parent as RepositoryEntityViewModel)));
            FolderDoubleClickCommand = Add(new MvxCommand(OpenSelectedItem, CanOpenSelectedItem));
            MoveToSelectedCommand = Add(new MvxCommand<object>(MoveToSelected, CanMoveToSelected));
            SetSortingCommand = Add(new MvxCommand<UpdateModelSortingRequest>(SetSorting, request => request == null || !string.IsNullOrEmpty(request.SortColumn)));
            RefreshCommand = Add(new MvxCommand(RefreshFromStore, () => ContentType != ExplorerContentType.Loading));
            ReloadRepositoryFolderCommand = Add(new MvxCommand(Reload));
            LoadMoreCommand = Add(new MvxCommand(LoadMore, () => ItemsCount > Content.Count));
            DeleteSelectedItemCommand = Add(new MvxAsyncCommand(DeleteSelectedItems, CanDelete));
            DuplicateCommand = Add(new MvxCommand(DuplicateSelectedItem, CanDuplicate));

            ConnectCommand = Add(new MvxAsyncCommand(() => Launch(null), () => Connections(TreeManager, Targets).Count > 0));
            EditSelectedItemCommand = Add(DialogNavigation.Command(() => EditDialogName, EditRequest, CanEdit));
            CreateFolderCommand = Add(DialogNavigation.Command(() => "CreateFolderDialogViewModel", () => new CreateFolderRequest(CreateTargetFolderId), () => CanCreateHere));
            CreateRdpSecretCommand = Add(DialogNavigation.Command(() => "CreateRdpSecretDialogViewModel", () => new RdpSecretRequest(CreateTargetFolderId), () => CanCreateHere));
            CreateSshSecretCommand = Add(DialogNavigation.Command(() => "CreateSshSecretDialogViewModel", () => new SshSecretRequest(CreateTargetFolderId), () => CanCreateHere));
            CreateSshGroupCommand = Add(new MvxAsyncCommand(() => CreateSshGroup(NavigationService, Targets.Select(target => target.Id).ToList()), () => CanCreateSshGroup));
            ExportSelectedItemCommand = Add(DialogNavigation.Command(() => "ExportEntityDialogViewModel", () => new ExportEntityRequest(Targets.Select(target => target.Id)), () => CanCopy));
            ImportFromJsonCommand = Add(new MvxAsyncCommand(() => Import("json"), () => CanImportHere));
            ImportFromCsvCommand = Add(new MvxAsyncCommand(() => Import("csv"), () => CanImportHere));
            ImportFromRdpCommand = Add(new MvxAsyncCommand(() => Import("rdp"), () => CanImportHere));
            ImportFromRdcManCommand = Add(new MvxAsyncCommand(() => Import("rdg"), () => CanImportHere));
            ImportFromDevolutionsCommand = Add(new MvxAsyncCommand(() => Import("rdm"), () => CanImportHere));
            UnlockRepositoryCommand = Add(new MvxAsyncCommand(
                () => UnlockTarget.IsLocalRepository ? DialogNavigation.Navigate(NavigationService, UnlockDialogName) : (Task)DialogNavigation.Navigate(NavigationService, UnlockDialogName, new SecretServerDialogRequest(UnlockTarget.Id)),
                () => UnlockTarget?.IsLocked == true && !UnlockTarget.IsUnlocking && DialogNavigation.IsAvailable(UnlockDialogName)));
            RefreshSecretCommand = Add(new MvxAsyncCommand(() => SecretAccess(null), () => SelectedItem is SecretServerSecretViewModel));
            LaunchSecretCommand = Add(new MvxAsyncCommand<SecretLauncher>(launcher => Launch(launcher.Id), launcher => launcher != null && SelectedItem is SecretServerSecretViewModel && SessionManager.CanLaunch(SelectedItem.Id)));
            UnlockSecretCommand = Add(new MvxAsyncCommand(() => SecretAccess("unlock"), () => SelectedItem is SecretServerSecretViewModel { AccessSecretError: not null }));
            ChallengeMfaSecretCommand = Add(new MvxAsyncCommand(() => SecretAccess("unlock"), () => SelectedItem is SecretServerSecretViewModel { AccessSecretError: SecretServer.Models.AccessSecretError.SecretAccessMfaRequired }));
            CheckinCommand = Add(new MvxAsyncCommand(() => SecretAccess("checkin"), () => SelectedItem is SecretServerSecretViewModel { AccessSecretError: null, SecretData.CheckedOut: true }));
            ExtendCheckoutCommand = Add(new MvxAsyncCommand(() => SecretAccess("extend"), () => SelectedItem is SecretServerSecretViewModel { AccessSecretError: null, SecretData.CheckedOut: true }));
            CancelSecretAccessRequestCommand = Add(new MvxAsyncCommand(() => SecretAccess("cancelrequest"), () => SelectedItem is SecretServerSecretViewModel { AccessSecretError: SecretServer.Models.AccessSecretError.SecretAccessApprovalPending }));

            TreeManager.TreeChanged += TreeChanged;
        }

        protected IRepositoryTreeManager TreeManager { get; }

        protected ILocalRepositoryStore Store { get; }

        private static Managers.ISessionManager SessionManager => Mvx.IoCProvider.Resolve<Managers.ISessionManager>();

        #region Bound state

        public MvxObservableCollection<RepositoryEntityViewModel> FolderParents { get; } = new MvxObservableCollection<RepositoryEntityViewModel>();

        public MvxObservableCollection<RepositoryEntityViewModel> Content { get; } = new MvxObservableCollection<RepositoryEntityViewModel>();

        public ExplorerContentType ContentType
        {
            get => contentType;
            protected set => SetProperty(ref contentType, value);
        }

        /// <summary>
        /// Repository shown; null while the pane lists all repositories or entities of several.
        /// </summary>
        public RepositoryViewModel Repository
        {
            get => repository;
            protected set => SetProperty(ref repository, value);
        }

        /// <summary>
        /// Folder shown; null at the root of a repository.
        /// </summary>
        public FolderViewModel Folder
        {
            get => folder;
            protected set => SetProperty(ref folder, value);
        }

        public ISecretsGridMetadataProvider MetadataProvider => metadataProvider ??= Mvx.IoCProvider.Resolve<ISecretsGridMetadataProvider>();

        public RepositoryEntityViewModel SelectedItem
        {
            get => selectedItem;
            set
            {
                if (SetProperty(ref selectedItem, value))
                {
                    CommandsChanged();
                }
            }
        }

        /// <summary>
        /// Rows of a multi-selection; null when none.
        /// </summary>
        public List<RepositoryEntityViewModel> SelectedItems
        {
            get => selectedItems;
            set
            {
                selectedItems = value?.Where(item => item != null).ToList();
                if (selectedItems?.Count == 0)
                {
                    selectedItems = null;
                }
                RaisePropertyChanged(nameof(SelectedItems));
                CommandsChanged();
            }
        }

        /// <summary>
        /// All rows of the pane, loaded or not.
        /// </summary>
        public virtual int ItemsCount => Content.Count;

        public int SelectedItemsCount => Targets.Count;

        public SelectionState SelectionState
        {
            get
            {
                var count = SelectedItemsCount;
                if (count == 0)
                {
                    return SelectionState.None;
                }
                if (count == 1)
                {
                    return SelectionState.Single;
                }
                return count == ItemsCount ? SelectionState.All : SelectionState.Multiple;
            }
        }

        /// <summary>
        /// Actions the command panel offers for the targets.
        /// </summary>
        public CommandsVisibility CommandsVisibility
        {
            get
            {
                if (SelectionState == SelectionState.None)
                {
                    return CommandsVisibility.Hint;
                }
                var visibility = CommandsVisibility.None;
                if (CanOpen)
                {
                    visibility |= CommandsVisibility.Launch;
                }
                if (CanCreateSshGroup)
                {
                    visibility |= CommandsVisibility.CreateGroup;
                }
                if (CanEdit())
                {
                    visibility |= CommandsVisibility.Edit;
                }
                if (CanCopy)
                {
                    visibility |= CommandsVisibility.Cut | CommandsVisibility.Copy | CommandsVisibility.Export | CommandsVisibility.Delete;
                }
                return visibility;
            }
        }

        /// <summary>
        /// Set by the view: the context menu was opened on the selected row, so it acts on that row
        /// alone unless the row is part of the multi-selection.
        /// </summary>
        public bool IgnoreSelection { get; set; }

        /// <summary>
        /// Set by the view: the menu was opened from the "+" button, so it acts on the folder shown.
        /// </summary>
        public bool InCurrentFolder { get; set; }

        /// <summary>
        /// Set by the view: select all rows (true) or clear the selection (false).
        /// </summary>
        public bool NeedToSelectLoadingItems
        {
            get => needToSelectLoadingItems;
            set
            {
                needToSelectLoadingItems = value;
                SelectedItems = value ? Content.ToList() : null;
                if (!value)
                {
                    SelectedItem = null;
                }
                UpdateCommandsInteraction.Raise(new UpdateCommandsRequest());
            }
        }

        /// <summary>
        /// Rows whose name contains this text are shown; empty shows all.
        /// </summary>
        public string TextForFiltering
        {
            get => textForFiltering;
            set
            {
                if (textForFiltering != value)
                {
                    textForFiltering = value;
                    RaisePropertyChanged(nameof(TextForFiltering));
                    ShowItems();
                }
            }
        }

        #endregion

        #region Rights

        /// <summary>
        /// Entities the commands act on.
        /// </summary>
        public List<RepositoryEntityViewModel> Targets
        {
            get
            {
                if (selectedItems != null && (!IgnoreSelection || selectedItem == null || selectedItems.Contains(selectedItem)))
                {
                    return selectedItems.ToList();
                }
                return selectedItem != null ? new List<RepositoryEntityViewModel> { selectedItem } : new List<RepositoryEntityViewModel>();
            }
        }

        /// <summary>
        /// Folder or repository shown by the pane; null when the pane lists entities of several.
        /// </summary>
        public RepositoryEntityViewModel CurrentNode => (RepositoryEntityViewModel)Folder ?? Repository;

        /// <summary>
        /// Entities can be added to the folder shown (the "+" button).
        /// </summary>
        public bool CanAdd => IsWritableLocal(CurrentNode);

        /// <summary>
        /// Secrets can be added to the Secret Server folder shown.
        /// </summary>
        public bool CanRemoteModify => TreeManager.SecretServerNode(Folder)?.FolderId != null;

        /// <summary>
        /// The pane shows a place of the local repository, where entities can be created and moved.
        /// </summary>
        public bool CanLocalModify => CanAdd;

        /// <summary>
        /// Creating from a row's context menu: into the selected folder, else into the folder shown.
        /// </summary>
        public bool CanCreate => IsWritableLocal(CreateTarget);

        public bool CanImport => CanCreate;

        public bool CanCopy
        {
            get
            {
                var targets = Targets;
                return targets.Count > 0 && targets.All(target => (target is FolderViewModel || target is SecretViewModel) && IsWritableLocal(target));
            }
        }

        /// <summary>
        /// A Secret Server secret can be created here.
        /// </summary>
        public bool CanCreateSecret => CanRemoteModify;

        public bool CanFavorite => Targets.Any(target => IsFavoritable(target) && !target.IsFavorite);

        public bool CanUnfavorite => Targets.Any(target => IsFavoritable(target) && target.IsFavorite);

        /// <summary>
        /// Targets hold connections to launch (a folder launches the connections in it).
        /// </summary>
        public bool CanOpen => Targets.Any(target => target is SecretViewModel || target is FolderViewModel);

        public bool CanCreateSshGroup
        {
            get
            {
                var targets = Targets;
                return targets.Count > 1 && targets.All(target => target is SecretViewModel secret && secret.Type == SecretType.SSH && IsWritableLocal(secret));
            }
        }

        public bool HasMenu => ContentType != ExplorerContentType.Loading && ContentType != ExplorerContentType.None;

        public bool CanEdit()
        {
            var targets = Targets;
            return targets.Count > 0 && targets.All(target => (target is FolderViewModel || target is SecretViewModel) && IsWritableLocal(target)) && DialogNavigation.IsAvailable(EditDialogName);
        }

        public bool CanPaste()
        {
            return TreeManager.CanPaste(PasteTarget);
        }

        /// <summary>
        /// Where created entities go: the selected folder for a row's menu, else the folder shown.
        /// </summary>
        protected RepositoryEntityViewModel CreateTarget => !InCurrentFolder && Targets.Count == 1 && Targets[0] is FolderViewModel selectedFolder ? selectedFolder : CurrentNode;

        protected RepositoryEntityViewModel PasteTarget => CreateTarget;

        /// <summary>
        /// Folder id of CreateTarget; null for the root of the repository.
        /// </summary>
        private string CreateTargetFolderId => (CreateTarget as FolderViewModel)?.Id;

        private bool CanCreateHere => InCurrentFolder ? CanAdd : CanCreate;

        private bool CanImportHere => CanCreateHere;

        private RepositoryViewModel UnlockTarget => SelectedItem as RepositoryViewModel ?? Repository;

        private string UnlockDialogName => UnlockTarget?.IsLocalRepository == false ? "ConnectSecretServerDialogViewModel" : "LoginLocalStorageDialogViewModel";

        private string EditDialogName
        {
            get
            {
                var targets = Targets;
                if (targets.Count > 1)
                {
                    return targets.All(target => target is FolderViewModel) ? "BulkEditFoldersDialogViewModel"
                        : targets.All(target => target is SecretViewModel secret && secret.Type == SecretType.RDP) ? "BulkEditRdpSecretsDialogViewModel"
                        : targets.All(target => target is SecretViewModel secret && secret.Type == SecretType.SSH) ? "BulkEditSshSecretsDialogViewModel"
                        : null;
                }
                return targets.FirstOrDefault() switch
                {
                    FolderViewModel => "EditFolderDialogViewModel",
                    SecretViewModel secret when secret.Type == SecretType.RDP => "EditRdpSecretDialogViewModel",
                    SecretViewModel secret when secret.Type == SecretType.SSH => "EditSshSecretDialogViewModel",
                    _ => null
                };
            }
        }

        /// <summary>
        /// Imports files of a kind into the folder entries are created in.
        /// </summary>
        private Task Import(string fileType)
        {
            return Mvx.IoCProvider.Resolve<Managers.IImportManager>().Import(fileType, CreateTargetFolderId);
        }

        /// <summary>
        /// The request of the edit dialog for the targets.
        /// </summary>
        private object EditRequest()
        {
            var ids = Targets.Select(target => target.Id).ToList();
            return Targets.FirstOrDefault() switch
            {
                FolderViewModel => new EditFolderRequest(ids),
                SecretViewModel secret when secret.Type == SecretType.SSH => new SshSecretRequest(null, ids),
                _ => new RdpSecretRequest(null, ids)
            };
        }

        protected bool IsWritableLocal(RepositoryEntityViewModel entity)
        {
            return TreeManager.IsLocalEntity(entity) && !entity.Repository.IsLocked;
        }

        private static bool IsFavoritable(RepositoryEntityViewModel entity)
        {
            return (entity is FolderViewModel || entity is SecretViewModel) && entity.Repository?.IsLocalRepository == true;
        }

        #endregion

        #region Commands

        public IMvxCommand<RepositoryEntityViewModel> ItemSelectedCommand { get; }

        public IMvxCommand<object> ParentClickCommand { get; }

        public IMvxCommand FolderDoubleClickCommand { get; }

        public IMvxCommand<object> MoveToSelectedCommand { get; }

        public IMvxCommand<UpdateModelSortingRequest> SetSortingCommand { get; }

        public IMvxCommand RefreshCommand { get; }

        public IMvxCommand ReloadRepositoryFolderCommand { get; }

        public IMvxCommand LoadMoreCommand { get; }

        public IMvxAsyncCommand DeleteSelectedItemCommand { get; }

        public IMvxCommand DuplicateCommand { get; }

        public IMvxCommand ConnectCommand { get; }

        public IMvxCommand EditSelectedItemCommand { get; }

        public IMvxCommand CreateFolderCommand { get; }

        public IMvxCommand CreateRdpSecretCommand { get; }

        public IMvxCommand CreateSshSecretCommand { get; }

        public IMvxCommand CreateSshGroupCommand { get; }

        public IMvxCommand ExportSelectedItemCommand { get; }

        public IMvxCommand ImportFromJsonCommand { get; }

        public IMvxCommand ImportFromCsvCommand { get; }

        public IMvxCommand ImportFromRdpCommand { get; }

        public IMvxCommand ImportFromRdcManCommand { get; }

        public IMvxCommand ImportFromDevolutionsCommand { get; }

        public IMvxCommand UnlockRepositoryCommand { get; }

        public IMvxCommand RefreshSecretCommand { get; }

        public IMvxCommand<SecretLauncher> LaunchSecretCommand { get; }

        public IMvxCommand UnlockSecretCommand { get; }

        public IMvxCommand ChallengeMfaSecretCommand { get; }

        public IMvxCommand CheckinCommand { get; }

        public IMvxCommand ExtendCheckoutCommand { get; }

        public IMvxCommand CancelSecretAccessRequestCommand { get; }

        public MvxInteraction<UpdateCommandsRequest> UpdateCommandsInteraction { get; } = new MvxInteraction<UpdateCommandsRequest>();

        public MvxInteraction<RepositoryEntityViewModel> SelectItemInteraction { get; } = new MvxInteraction<RepositoryEntityViewModel>();

        #endregion

        #region Actions

        /// <summary>
        /// Marks (favorite) or unmarks the item, or the targets when item is null.
        /// </summary>
        public Task Favorite(RepositoryEntityViewModel item, bool favorite)
        {
            var items = item != null ? new List<RepositoryEntityViewModel> { item } : Targets;
            var ids = items.Where(IsFavoritable).Select(entity => entity.Id).ToList();
            if (ids.Count > 0)
            {
                Store.SetFavorite(ids, favorite);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The targets of a cut or copy: the entities to act on, and those to mark in the views.
        /// </summary>
        public Task<(List<RepositoryEntityViewModel> Items, IEnumerable<RepositoryEntityViewModel> Marked)> GetItemsForBulkCommand()
        {
            var targets = Targets.Where(target => target is FolderViewModel || target is SecretViewModel).ToList();
            return Task.FromResult((targets, (IEnumerable<RepositoryEntityViewModel>)targets));
        }

        public void CutCopyAction(List<RepositoryEntityViewModel> items, bool isCopying)
        {
            TreeManager.SetClipboard(items, isCopying);
            CommandsChanged();
        }

        /// <summary>
        /// Entities the pane lists, before filtering and sorting.
        /// </summary>
        protected abstract IEnumerable<RepositoryEntityViewModel> LoadItems();

        protected abstract ExplorerContentType GetContentType();

        /// <summary>
        /// Reads what the pane shows again from the repositories in memory.
        /// </summary>
        public void Reload()
        {
            loadedItems = LoadItems().ToList();
            ContentType = GetContentType();
            FolderParents.ReplaceWith(Breadcrumb());
            ShowItems(true);
        }

        protected virtual IEnumerable<RepositoryEntityViewModel> Breadcrumb()
        {
            // The view clicks breadcrumb components by index; the first one, the pane title, stands
            // for no parent.
            return new RepositoryEntityViewModel[] { null };
        }

        /// <summary>
        /// Names a group of the SSH connections given and opens its tab, with a session of each.
        /// </summary>
        internal static async Task CreateSshGroup(IMvxNavigationService navigationService, List<string> ids)
        {
            var name = (await navigationService.Navigate<EnterTextDialogViewModel, EnterTextRequest, EnterTextResponse>(new EnterTextRequest("ssh_group_caption", "ssh_group_label", text: "SSH Group")).ConfigureAwait(true))?.Text;
            if (!string.IsNullOrWhiteSpace(name))
            {
                await navigationService.Navigate<Sessions.SshGroupViewModel, Sessions.SshGroupRequest>(new Sessions.SshGroupRequest(name.Trim(), ids)).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Reads the next page of the content where there is more of it.
        /// </summary>
        protected virtual void LoadMore()
        {
            Reload();
        }

        protected virtual void OpenParent(RepositoryEntityViewModel parent)
        {
        }

        protected virtual void OpenSelectedItem()
        {
            if (SelectedItem is RepositoryViewModel locked && locked.IsLocked)
            {
                UnlockRepositoryCommand.Execute();
            }
            else if (SelectedItem is SecretViewModel)
            {
                ConnectCommand.Execute();
            }
        }

        protected virtual bool CanOpenSelectedItem()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// The connections the entities hold that can be launched: a connection itself, a folder
        /// those in it.
        /// </summary>
        internal static List<SecretViewModel> Connections(IRepositoryTreeManager treeManager, IEnumerable<RepositoryEntityViewModel> entities)
        {
            return entities.SelectMany(entity => entity is FolderViewModel ? treeManager.GetChildren(entity) : new[] { entity }).OfType<SecretViewModel>().Distinct().Where(connection => SessionManager.CanLaunch(connection.Id)).ToList();
        }

        /// <summary>
        /// Launches each connection in its own session, one after the other.
        /// </summary>
        internal static async Task LaunchEach(IEnumerable<SecretViewModel> connections)
        {
            foreach (var connection in connections)
            {
                await SessionManager.Launch(connection.Id, connection.Repository?.Name).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Launches the targets' connections, or the selected secret with the launcher given; a
        /// Secret Server secret still selected then shows the access state the launch left on the
        /// server (a check-out its access rule made, say).
        /// </summary>
        private async Task Launch(string launcherId)
        {
            var launched = SelectedItem;
            await (launcherId == null ? LaunchEach(Connections(TreeManager, Targets)) : SessionManager.Launch(launched.Id, launched.Repository?.Name, launcherId)).ConfigureAwait(true);
            if (ReferenceEquals(SelectedItem, launched))
            {
                await SecretAccess(null).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// An access call on the selected Secret Server secret ("unlock": the dialog of its access
        /// error; checkin, extend, cancelrequest; null: none), then its access state read again.
        /// </summary>
        private async Task SecretAccess(string call)
        {
            if (SelectedItem is not SecretServerSecretViewModel secret || Managers.SessionManager.SecretServerPlace(secret.Id) is not (var serverId, var secretId))
            {
                return;
            }
            var manager = Mvx.IoCProvider.Resolve<ISecretServerManager>();
            try
            {
                if (call == "unlock")
                {
                    await SecretAccessWorkflow.Unlock(serverId, secretId).ConfigureAwait(true);
                }
                else if (call != null)
                {
                    await manager.Call(serverId, (client, url, token) => client.SecretAccess(url, token, secretId, call)).ConfigureAwait(true);
                }
                var state = await manager.Call(serverId, (client, url, token) => client.SecretAccess(url, token, secretId, null)).ConfigureAwait(true);
                secret.SetAccess(secretId, state.Access);
            }
            catch (SecretServerException exception)
            {
                Logger.LogWarning(exception, "Access to {Secret} failed", secret.Name);
            }
            if (ReferenceEquals(SelectedItem, secret))
            {
                RaisePropertyChanged(nameof(SelectedItem));
                CommandsChanged();
            }
        }

        protected void CommandsChanged()
        {
            foreach (var command in commands)
            {
                command.RaiseCanExecuteChanged();
            }
        }

        private void TreeChanged(object sender, EventArgs e)
        {
            Reload();
        }

        /// <summary>
        /// Shows the loaded rows filtered and sorted; after a reload the list is replaced even when
        /// the same rows stay, as the view reads names and stars when the list changes.
        /// </summary>
        private void ShowItems(bool reloaded = false)
        {
            IEnumerable<RepositoryEntityViewModel> items = loadedItems;
            if (!string.IsNullOrEmpty(textForFiltering))
            {
                items = items.Where(item => item.Name?.IndexOf(textForFiltering, StringComparison.CurrentCultureIgnoreCase) >= 0);
            }
            var sorted = Sort(items).ToList();
            if (reloaded || !Content.SequenceEqual(sorted))
            {
                Content.ReplaceWith(sorted);
            }

            // The selection keeps the rows that are still shown (by id, as entities may have been
            // read again).
            var shown = Content.Where(item => item != null).GroupBy(item => item.Id).ToDictionary(group => group.Key, group => group.First());
            if (selectedItems != null)
            {
                SelectedItems = selectedItems.Where(item => shown.ContainsKey(item.Id)).Select(item => shown[item.Id]).ToList();
            }
            if (selectedItem != null)
            {
                SelectedItem = shown.TryGetValue(selectedItem.Id, out var item) ? item : null;
            }
            CommandsChanged();
            UpdateCommandsInteraction.Raise(new UpdateCommandsRequest());
        }

        /// <summary>
        /// Repositories, then folders, then connections; within each by the sort column (by name
        /// without one).
        /// </summary>
        private IEnumerable<RepositoryEntityViewModel> Sort(IEnumerable<RepositoryEntityViewModel> items)
        {
            var column = sortColumn ?? SecretColumns.Name;
            var ordered = items.OrderBy(item => item is RepositoryViewModel ? 0 : item is FolderViewModel ? 1 : 2);
            Func<RepositoryEntityViewModel, object> key = item => column == SecretColumns.Name ? item.Name : item.ColumnValues[column];
            var comparer = Comparer<object>.Create(CompareValues);
            ordered = sortDirection == ListSortDirection.Descending ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer);
            return ordered.ThenBy(item => item.Name, StringComparer.CurrentCultureIgnoreCase);
        }

        private static int CompareValues(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == null ? (right == null ? 0 : 1) : -1;
            }
            if (left is string leftText && right is string rightText)
            {
                return StringComparer.CurrentCultureIgnoreCase.Compare(leftText, rightText);
            }
            if (left is IComparable comparable && left.GetType() == right.GetType())
            {
                return comparable.CompareTo(right);
            }
            return StringComparer.CurrentCultureIgnoreCase.Compare(left.ToString(), right.ToString());
        }

        private void SelectItem(RepositoryEntityViewModel item)
        {
            SelectedItem = item;
            UpdateCommandsInteraction.Raise(new UpdateCommandsRequest());
        }

        private void SetSorting(UpdateModelSortingRequest request)
        {
            sortColumn = request?.SortColumn;
            sortDirection = request?.SortDirection ?? ListSortDirection.Ascending;
            ShowItems();
        }

        private void RefreshFromStore()
        {
            // Reading the store again brings the tree in step, which reloads every pane.
            TreeManager.Load();
        }

        /// <summary>
        /// Moves the dragged entities (a list, a folder or a connection) into the selected folder
        /// or repository, else into the folder shown.
        /// </summary>
        private void MoveToSelected(object content)
        {
            var entities = DraggedEntities(content);
            TreeManager.Move(entities, MoveTarget);
        }

        private bool CanMoveToSelected(object content)
        {
            return content == null ? CanLocalModify : TreeManager.CanMove(DraggedEntities(content), MoveTarget);
        }

        private RepositoryEntityViewModel MoveTarget => SelectedItem is FolderViewModel || SelectedItem is RepositoryViewModel ? SelectedItem : CurrentNode;

        private static List<RepositoryEntityViewModel> DraggedEntities(object content)
        {
            return content switch
            {
                IEnumerable<RepositoryEntityViewModel> list => list.Where(entity => entity != null).ToList(),
                RepositoryEntityViewModel entity => new List<RepositoryEntityViewModel> { entity },
                _ => new List<RepositoryEntityViewModel>()
            };
        }

        private bool CanDelete()
        {
            return CanCopy;
        }

        private async Task DeleteSelectedItems()
        {
            var targets = Targets.Where(target => (target is FolderViewModel || target is SecretViewModel) && IsWritableLocal(target)).ToList();
            if (targets.Count == 0)
            {
                return;
            }
            var message = targets.Count == 1 ? string.Format(GetText("DeleteItemMessage"), targets[0].Name) : string.Format(GetText("DeleteItemsMessage"), targets.Count);
            var response = await NavigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(
                new NotificationRequest("DeleteTitle", message, confirmButtonCaption: "Button_Delete", abortButtonCaption: "Button_Cancel", icon: NotifyDialogIcon.Warning)).ConfigureAwait(true);
            if (response?.ConfirmButtonSelected != true)
            {
                return;
            }
            Store.Delete(targets.Select(target => target.Id));
            SelectedItems = null;
            SelectedItem = null;
        }

        private bool CanDuplicate()
        {
            var targets = Targets;
            return targets.Count == 1 && (targets[0] is FolderViewModel || targets[0] is SecretViewModel) && IsWritableLocal(targets[0]);
        }

        private void DuplicateSelectedItem()
        {
            var copy = Store.Duplicate(Targets[0].Id);
            var item = TreeManager.Find(copy.Id);
            if (item != null && Content.Contains(item))
            {
                SelectedItems = null;
                SelectedItem = item;
                SelectItemInteraction.Raise(item);
            }
        }

        private TCommand Add<TCommand>(TCommand command) where TCommand : IMvxCommand
        {
            commands.Add(command);
            return command;
        }

        public override void Close()
        {
            TreeManager.TreeChanged -= TreeChanged;
            base.Close();
        }

        #endregion
    }
}
