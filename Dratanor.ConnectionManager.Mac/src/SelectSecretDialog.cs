/*
 * Shows a macOS picker dialog in which the user chooses one secret from a repository tree and
 * returns it through the view model's Select command. The constructor builds the alert, a filter
 * field and two list views: a left outline fed by the root presenter from Repositories, and a
 * right table fed by the container presenter from Secrets. Binding contexts call
 * UpdateRepositories or ReloadTable when the view model's collections change. Native list
 * callbacks come back through ItemWasChanged, which turns selection and type-1 events into
 * view-model commands. Typing in the filter is debounced before the text is pushed to the view
 * model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Foundation;
using MvvmCross.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    [Register(nameof(SelectSecretDialog))]
    [MvxViewFor(typeof(SelectSecretServerSecretDialogViewModel))]
    public class SelectSecretDialog : DialogController<SelectSecretDialog, SelectSecretServerSecretDialogViewModel
        , DummyRequest, SelectSecretServerSecretResponse>
        , ICopyPasteController, IRepositoriesController, INSTextFieldDelegate
    {
        #region Public Properties

        #region Fields

        /// <summary>
        /// Selection state on the secret side: ReloadTable and ItemWasChanged write it, and it is
        /// copied into ViewModel.SelectedSecret.
        /// </summary>
        private SelectSecretView dialog;

        private SecretViewModel selectedItem;

        #endregion Fields

        /// <summary>
        /// Presenter behind the left outline; its children are the repositories.
        /// </summary>
        private RepositoriesPresenter root;
        /// <summary>
        /// Presenter behind the right table; its children are the current secrets.
        /// </summary>
        private RepositoriesPresenter container;

        NSTextField ICopyPasteController.Filter => filter;

        public RepositoryEntityViewModel SelectedItem => ViewModel.SelectedRepository;

        private CancellationTokenSource cancelTokenSource;

        /// <summary>
        /// Filled through the Content binding context, which maps this field to the view model's
        /// Secrets.
        /// </summary>
        public MvxObservableCollection<SecretViewModel> content;
        /// <summary>
        /// Filled through the Repositories binding context, which maps this field to the view
        /// model's Repositories.
        /// </summary>
        public MvxObservableCollection<RepositoryViewModel> repositories;
        public Dictionary<object, RepositoriesPresenter> Cache => cache;
        public List<RepositoryEntityViewModel> SelectedItems => null;

        private BindingContext<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, SecretViewModel> Content;
        private BindingContext<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, RepositoryViewModel> Repositories;
        /// <summary>
        /// Presenters keyed by view-model Id, used to turn a view model back into its list row for
        /// selecting or expanding; lookups on a missing Id are ignored.
        /// </summary>
        private Dictionary<object, RepositoriesPresenter> cache;

        public ViewToModelCommandWithArgument<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, object> selectNodeCommand;

        public ViewToModelCommand<SelectSecretDialog, SelectSecretServerSecretDialogViewModel> unlockRepositoryCommand;

        public ViewToModelCommand<SelectSecretDialog, SelectSecretServerSecretDialogViewModel> loadMoreCommand;

        public ModelToViewInteraction<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, SelectTreeViewNodeRequest> selectSidebarNodeInteraction;
        public ModelToViewInteraction<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, ExpandTreeViewNodeRequest> expandTreeViewNodeInteraction;

        #endregion Public Properties

        /// <summary>
        /// The picker: the servers and their folders on the left, the secrets of the node chosen on
        /// the right, the filter above them; Select (slot 1) answers the chosen secret.
        /// </summary>
        public SelectSecretDialog() : base()
        {
            cache = new Dictionary<object, RepositoriesPresenter>();
            Commands[0] = new ViewToModelCommand<SelectSecretDialog, SelectSecretServerSecretDialogViewModel>(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new ViewToModelCommand<SelectSecretDialog, SelectSecretServerSecretDialogViewModel>(this, viewModel => viewModel.SelectCommand);
            selectNodeCommand = new ViewToModelCommandWithArgument<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, object>(this, viewModel => viewModel.SelectNodeCommand);
            unlockRepositoryCommand = new ViewToModelCommand<SelectSecretDialog, SelectSecretServerSecretDialogViewModel>(this, viewModel => viewModel.UnlockRepositoryCommand);
            loadMoreCommand = new ViewToModelCommand<SelectSecretDialog, SelectSecretServerSecretDialogViewModel>(this, viewModel => viewModel.LoadMoreCommand);
            selectSidebarNodeInteraction = new ModelToViewInteraction<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, SelectTreeViewNodeRequest>(this, viewModel => viewModel.SelectTreeViewNodeInteraction, SelectSidebarNodeAction);
            expandTreeViewNodeInteraction = new ModelToViewInteraction<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, ExpandTreeViewNodeRequest>(this, viewModel => viewModel.ExpandTreeViewNodeInteraction, ExpandTreeViewNodeAction);
            UpdateControlsInteraction = new ModelToViewInteraction<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

            Alert = new IAlert(Localize("TextBlock_Header"), Utils.Objc(""), null, Localize("Button_Select"), Localize("Button_Cancel"), 520, 0, 0, this);
            filter = new NSTextField(new CoreGraphics.CGRect(30, 430, 580, 22)) { Delegate = this };
            Alert.Content.AddSubview(filter);
            outlineView = new IListView(IListType.LEFT, Alert.Content, this) { Root = root = new RepositoriesPresenter(this) };
            tableView = new IListView(1, Alert.Content, this) { Root = container = new RepositoriesPresenter(this) };
            // When Repositories changes, only the outline is rebuilt, and a change to Secrets
            // always reloads the table with reset true, which clears the current secret selection.
            Repositories = new BindingContext<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, RepositoryViewModel>(this, v => v.repositories, mv => mv.Repositories, UpdateRepositories);
            Content = new BindingContext<SelectSecretDialog, SelectSecretServerSecretDialogViewModel, SecretViewModel>(this, v => v.content, mv => mv.Secrets, () => ReloadTable(true));
            // Fills the outline once from whatever repositories holds after the bindings are set
            // up, so the first Reload has content.
            UpdateRepositories();
            outlineView.Reload();
        }

        #region Methods

        public void UpdateRepositories()
        {
            // The child count is set alongside the content so the outline sees both.
            root.ChildrenCount = repositories.Count();
            root.SetFolderContent(repositories);
        }

        private void ReloadTable(bool reset)
        {
            container.ChildrenCount = content.Count();
            // The secrets are copied into a new collection typed as the base entity, which the
            // shared presenter type requires.
            container.folderContent = new MvxObservableCollection<RepositoryEntityViewModel>(content.Select(item => item));

            tableView.Reload();

            // With reset true the selection is dropped; with false the previous secret is kept and
            // re-selected if its Id is still in the cache.
            selectedItem = reset ? null : selectedItem;
            tableView.SelectItem(selectedItem != null && cache.TryGetValue(selectedItem.Id, out var presenter) ? presenter : null);
            // A null selection is not pushed back, so the view model keeps its last SelectedSecret
            // after a reset.
            if (selectedItem != null)
            {
                ViewModel.SelectedSecret = selectedItem;
            }
        }

        public void Reload()
        {
        }

        #endregion Methods

        #region Private Methods

        private void ExpandTreeViewNodeAction(ExpandTreeViewNodeRequest request)
        {
            // Nodes without a cached presenter, such as ones not yet shown, are skipped without
            // error.
            cache.TryGetValue(request.NodeViewModel.Id, out var presenter);
            if (presenter != null)
            {
                presenter.Expanded = true;
                outlineView.ShowItem(presenter);
            }
        }

        private void SelectSidebarNodeAction(SelectTreeViewNodeRequest request)
        {
            cache.TryGetValue(request.NodeViewModel.Id, out var presenter);
            if (presenter != null)
            {
                // When the request carries a SidebarNodeModel, the outline selection is cleared;
                // otherwise the cached presenter is selected.
                outlineView.SelectItem(request.SidebarNodeModel is not null ? null : presenter);
            }
        }

        #endregion Private Methods

        private IListView outlineView;
        private IListView tableView;

        #region Filter

        private NSTextField filter;

        public NSArray Info(RepositoriesPresenter item)
        {
            // Only secret rows get extra info, their folder path, with a null path shown as an
            // empty string; other rows return null.
            return item.Secret is not null
                ? NSArray.FromStrings(item.Secret.FolderPath ?? "")
                : null;
        }

        [Export("itemWasChanged:type:")]
        public bool ItemWasChanged(RepositoriesPresenter controller, int type)
        {
            var repository = controller?.Repository;
            // Resolves the row's model in priority order: secret, then folder, then repository,
            // and null when controller is null.
            var selected = controller?.Secret ?? (RepositoryEntityViewModel)controller?.Folder ?? repository;

            switch (type)
            {
                // select item
                case 0:
                    // Choosing a secret only updates selection state, and a repeated selection of
                    // the same secret is not re-sent; choosing a folder or repository asks the
                    // view model to load that node.
                    if (selected is SecretViewModel secret)
                    {
                        if (selectedItem != secret)
                        {
                            ViewModel.SelectedSecret = selectedItem = secret;
                        }
                    }
                    else
                    {
                        selectNodeCommand.Execute(selected);
                    }

                    // Refreshes the dialog buttons after every type-0 event, for example enabling
                    // Select once a secret is chosen.
                    UpdateCommandsAction(null);
                    break;
                case 1:
                    // A type-1 event on a secret runs Select (slot 1), and on a locked repository
                    // it runs unlock; on folders, unlocked repositories or other type values
                    // nothing happens.
                    if (selected is SecretViewModel)
                    {
                        Commands[1].Execute();
                    }
                    else if (selected == repository && repository.IsLocked)
                    {
                        unlockRepositoryCommand.Execute();
                    }
                    break;
            }
            // Always reports false back to the native list.
            return false;
        }

        #endregion

        [Export("selectAll:clear:")]
        public void SelectAll(bool _1, bool _2)
        {
        }

        [Export("tableColumnsWereChanged")]
        public void TableColumnsWereChanged()
        {
        }

        [Export("viewDidScrollToEnd")]
        public void ViewDidScrollToEnd()
        {
            // Reaching the end of the list requests the next page of secrets from the view model.
            loadMoreCommand.Execute();
        }

        [Export("controlTextDidEndEditing:")]
        public void ControlTextDidEndEditing(NSNotification a)
        {
            // Pushes the current filter text to the view model, both when editing ends and after a
            // debounced change.
            ViewModel.TextForFiltering = filter.StringValue;
        }

        private async Task ControlTextDidChange()
        {
            // Each keystroke cancels the pending wait, so only the last change in a burst applies:
            // with keys at 0 ms and 100 ms, the first wait is cancelled and the filter fires
            // around 400 ms.
            cancelTokenSource?.Cancel();
            cancelTokenSource = new CancellationTokenSource();

            var task = Task.Delay(300, cancelTokenSource.Token);
            await task;

            if (!task.IsCanceled)
            {
                // The continuation runs off the main thread, so reading the text field and
                // updating the view model are sent back to the main thread.
                BeginInvokeOnMainThread(() => ControlTextDidEndEditing(null));
            }
        }

        [Export("controlTextDidChange:")]
        public void ControlTextDidChange(NSNotification notification)
        {
            // Runs the debounce on the thread pool so the text-change notification returns at
            // once.
            Task.Run(ControlTextDidChange);
        }
    }
}
