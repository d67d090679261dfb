/*
 * Shows the repository tree in a macOS sidebar outline view and keeps it in step with
 * RepositoriesViewModel through MvvmCross. The constructor builds the list view and its context
 * menu, then wires commands, interactions and the repositories binding, and finally tells the
 * model the view is loaded. The model pushes expand, select and menu-update requests back through
 * interactions. The native list view calls in through exported selectors, and these handlers turn
 * presenters into view models and run model commands. Handlers share the
 * selectedPresenter/selectedItem pair and the presenter cache, and cut/copy/paste state is also
 * kept on AppDelegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AppKit;
using Foundation;

using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Mac.Native;

using MvvmCross.Commands;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under this name, which the exported
    /// selectors below depend on; MvxViewFor pairs it with RepositoriesViewModel.
    /// </summary>
    [Register("RepositoriesViewController")]
    [MvxViewFor(typeof(RepositoriesViewModel))]
    [MvxWindowPresentation("SidebarViewController", (string?)null)]
    public class RepositoriesViewController : ViewControllerWithCommands<RepositoriesViewController, RepositoriesViewModel>, ICopyPasteController, IRepositoriesController, ISidebarAnimation
    {
        /// <summary>
        /// Native list in LEFT mode, hosted in View; it owns the context menu and is reloaded after
        /// every structural change.
        /// </summary>
        private IListView outlineView;
        /// <summary>
        /// Presenter for the tree's top level; its ChildrenCount and folder content are refreshed
        /// from the repositories collection.
        /// </summary>
        private RepositoriesPresenter root;
        private NSMenuItem favoriteMenuItem;
        private NSMenuItem unfavoriteMenuItem;

        /// <summary>
        /// Filled through the Repositories binding context; both Reload and UpdateRepositories read
        /// it, so it must be set before either runs.
        /// </summary>
        public MvxObservableCollection<RepositoryViewModel> repositories;
        /// <summary>
        /// Links the repositories field to the model's Repositories, with Reload and
        /// UpdateRepositories passed as its callbacks.
        /// </summary>
        private BindingContext<RepositoriesViewController, RepositoriesViewModel, RepositoryViewModel> Repositories;

        protected ViewToModelCommand<RepositoriesViewController, RepositoriesViewModel> viewLoadedCommand;
        protected ViewToModelCommand<RepositoriesViewController, RepositoriesViewModel> refreshCommand;
        protected ViewToModelCommandWithArgument<RepositoriesViewController, RepositoriesViewModel, bool> focusChangedCommand;
        protected ViewToModelCommandWithArgument<RepositoriesViewController, RepositoriesViewModel, object> selectNodeCommand;
        protected ViewToModelCommandWithArgument<RepositoriesViewController, RepositoriesViewModel, object> moveToSelectedCommand;

        protected ModelToViewInteraction<RepositoriesViewController, RepositoriesViewModel, ExpandTreeViewNodeRequest> expandTreeViewNodeInteraction;
        protected ModelToViewInteraction<RepositoriesViewController, RepositoriesViewModel, SelectTreeViewNodeRequest> selectSidebarNodeInteraction;
        protected ModelToViewInteraction<RepositoriesViewController, RepositoriesViewModel, UpdateCommandsRequest> updateControlsInteraction;

        int ICopyPasteController.Level => 0;

        public List<RepositoryEntityViewModel> SelectedItems => ViewModel.SelectedItems;

        public RepositoryEntityViewModel SelectedItem => ViewModel.SelectedNode;

        public Dictionary<object, RepositoriesPresenter> Cache => cache;

        /// <summary>
        /// Looked up by GetTreeViewItem, which tries an entity's Id as key first and the view model
        /// object itself second.
        /// </summary>
        private Dictionary<object, RepositoriesPresenter> cache = new();

        /// <summary>
        /// Controls must exist before bindings: the binding callbacks use root and outlineView, and
        /// SetupBindings ends by running viewLoadedCommand.
        /// </summary>
        public RepositoriesViewController()
        {
            SetupControls();
            SetupBindings();
        }

        /// <summary>
        /// Initial 100x100 frame; SetupControls touches View, which calls this when no view exists
        /// yet.
        /// </summary>
        public override void LoadView() => View = new NSView(new CoreGraphics.CGRect(0, 0, 100, 100));

        void SetupBindings()
        {
            Repositories = new(this,
                               v => v.repositories,
                               rvm => rvm.Repositories,
                               Reload,
                               UpdateRepositories,
                               null);

            // Each interaction routes a model-raised request to the matching handler in this
            // class.
            expandTreeViewNodeInteraction = new(this, viewModel => viewModel.ExpandTreeViewNodeInteraction, ExpandTreeViewNodeAction);
            selectSidebarNodeInteraction = new(this, viewModel => viewModel.SelectTreeViewNodeInteraction, SelectSidebarNodeAction);
            updateControlsInteraction = new(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

            viewLoadedCommand = new(this, viewModel => viewModel.ViewLoadedCommand);
            focusChangedCommand = new(this, viewModel => viewModel.FocusChangedCommand);
            selectNodeCommand = new(this, viewModel => viewModel.SelectNodeCommand);
            moveToSelectedCommand = new(this, viewModel => viewModel.MoveToSelectedCommand);
            createFolderCommand = new(this, viewModel => viewModel.CreateFolderCommand);
            editCommand = new(this, viewModel => viewModel.EditFolderCommand);
            deleteCommand = new(this, viewModel => viewModel.DeleteFolderCommand);
            createSshGroupCommand = new(this, viewModel => viewModel.CreateSshGroupCommand);
            // Cut, copy and paste are local commands rather than model proxies, so they can also
            // update AppDelegate clipboard state; CanExecute still reads the model's
            // CanCopy/CanPaste.
            cutCommand = new MvxCommand(() => CutCopyAction(isCopying: false), () => ViewModel.CanCopy);
            copyCommand = new MvxCommand(() => CutCopyAction(isCopying: true), () => ViewModel.CanCopy);
            pasteCommand = new MvxCommand(PasteAction, () => ViewModel.CanPaste);
            createRdpSecretCommand = new(this, viewModel => viewModel.CreateRdpSecretCommand);
            createSshSecretCommand = new(this, viewModel => viewModel.CreateSshSecretCommand);
            createSecretCommand = new(this, viewModel => viewModel.CreateSecretCommand);
            connectSecretsCommand = new(this, viewModel => viewModel.ConnectCommand);
            connectRepositoryCommand = new(this, viewModel => viewModel.UnlockRepositoryCommand);
            refreshCommand = new(this, viewModel => viewModel.RefreshRepositoryCommand);
            exportSelectedItemCommand = new(this, viewModel => viewModel.ExportSelectedItemCommand);
            importFromJsonCommand = new(this, viewModel => viewModel.ImportFromJsonCommand);
            importFromCsvCommand = new(this, viewModel => viewModel.ImportFromCsvCommand);
            importFromRdpCommand = new(this, viewModel => viewModel.ImportFromRdpCommand);
            importFromRdcManCommand = new(this, viewModel => viewModel.ImportFromRdcManCommand);
            importFromDevolutionsCommand = new(this, viewModel => viewModel.ImportFromDevolutionsCommand);

            // Runs last, once every command and interaction is wired, so anything the model raises
            // in response has a handler.
            viewLoadedCommand.Execute();
        }

        public void UpdateRepositories() => root.SetFolderContent(repositories);

        public void Reload()
        {
            // The count is set before reloading so the list view asks for the new number of rows.
            root.ChildrenCount = repositories.Count;
            outlineView.Reload();
        }

        void SetupControls()
        {
            View.WantsLayer = true;

            outlineView = new IListView(IListType.LEFT, View, this);
            // Static, so the label is set before the root presenter is created and is shared by
            // all presenters.
            RepositoriesPresenter.LocalRepository = Localize("TreeViewHeader_Secrets");
            outlineView.Root = root = new(this);

            NSMenu createSubMenu = new();
            NSMenu importSubMenu = new();

            // Automatic enabling is off for all three menus; items are instead shown or hidden by
            // UpdateCommandsAction.
            menu.AutoEnablesItems =
                createSubMenu.AutoEnablesItems =
                    importSubMenu.AutoEnablesItems = false;

            createFolderMenuItem = new(Localize("TreeViewMenuItem_CreateNewFolder"), "", (sender, e) => createFolderCommand.Execute());
            menu.AddItem(createFolderMenuItem);

            createConnectionMenuItem = new(Localize("TreeViewMenuItem_NewConnection"));
            menu.AddItem(createConnectionMenuItem);
            createConnectionMenuItem.Submenu = createSubMenu;

            createRDPMenuItem = new(Localize("TreeViewMenuItem_RDP"), "", (sender, e) => createRdpSecretCommand.Execute());
            createSubMenu.AddItem(createRDPMenuItem);

            createSSHMenuItem = new(Localize("TreeViewMenuItem_SSH"), "", (sender, e) => createSshSecretCommand.Execute());
            createSubMenu.AddItem(createSSHMenuItem);

            createSecretMenuItem = new(Localize("TreeViewMenuItem_CreateNewSecret"), "", (sender, e) => createSecretCommand.Execute());
            menu.AddItem(createSecretMenuItem);

            connectRepositoryMenuItem = new(Localize("TreeViewMenuItem_Connect"), "", (sender, e) => connectRepositoryCommand.Execute());
            menu.AddItem(connectRepositoryMenuItem);

            connectMenuItem = new(Localize("TreeViewMenuItem_LaunchConnections"), "", (sender, e) => connectSecretsCommand.Execute());
            menu.AddItem(connectMenuItem);

            createSshGroupMenuItem = new(Localize("TreeViewMenuItem_CreateSshGroup"), "", (sender, e) => createSshGroupCommand.Execute());
            menu.AddItem(createSshGroupMenuItem);

            editMenuItem = new(Localize("TreeViewMenuItem_Edit"), "", (sender, e) => editCommand.Execute());
            menu.AddItem(editMenuItem);

            cutMenuItem = new(Localize("TreeViewMenuItem_Cut"), "", (sender, e) => cutCommand.Execute());
            menu.AddItem(cutMenuItem);

            copyMenuItem = new(Localize("TreeViewMenuItem_Copy"), "", (sender, e) => copyCommand.Execute());
            menu.AddItem(copyMenuItem);

            pasteMenuItem = new(Localize("TreeViewMenuItem_Paste"), "", (sender, e) => pasteCommand.Execute());
            menu.AddItem(pasteMenuItem);

            favoriteMenuItem = new(Localize("TreeViewMenuItem_Favorite"), "", (sender, e) => Favorite(true));
            menu.AddItem(favoriteMenuItem);
            unfavoriteMenuItem = new(Localize("TreeViewMenuItem_Unfavorite"), "", (sender, e) => Favorite(false));
            menu.AddItem(unfavoriteMenuItem);

            importMenuItem = new(Localize("TreeViewMenuItem_Import"));
            menu.AddItem(importMenuItem);
            importMenuItem.Submenu = importSubMenu;

            // The localized text takes the product name as a format argument.
            importFromJsonMenuItem = new(string.Format(Localize("TreeViewMenuItem_ImportFromJson"), "Dratanor Connection Manager"), "", (sender, e) => importFromJsonCommand.Execute());
            importSubMenu.AddItem(importFromJsonMenuItem);

            importFromCsvMenuItem = new(Localize("TreeViewMenuItem_ImportFromCsv"), "", (sender, e) => importFromCsvCommand.Execute());
            importSubMenu.AddItem(importFromCsvMenuItem);

            importFromRdpMenuItem = new(Localize("TreeViewMenuItem_ImportFromRdp"), "", (sender, e) => importFromRdpCommand.Execute());
            importSubMenu.AddItem(importFromRdpMenuItem);

            importFromRdcManMenuItem = new(Localize("TreeViewMenuItem_ImportFromRdcMan"), "", (sender, e) => importFromRdcManCommand.Execute());
            importSubMenu.AddItem(importFromRdcManMenuItem);

            importFromDevolutionsMenuItem = new(Localize("TreeViewMenuItem_ImportFromDevolutions"), "", (sender, e) => importFromDevolutionsCommand.Execute());
            importSubMenu.AddItem(importFromDevolutionsMenuItem);

            exportMenuItem = new(Localize("TreeViewMenuItem_Export"), "", (sender, e) => exportSelectedItemCommand.Execute());
            menu.AddItem(exportMenuItem);

            deleteMenuItem = new(Localize("TreeViewMenuItem_Delete"), "", (sender, e) => deleteCommand.Execute());
            menu.AddItem(deleteMenuItem);

            refreshMenuItem = new(Localize("TreeViewMenuItem_Refresh"), "", (sender, e) => refreshCommand.Execute());
            menu.AddItem(refreshMenuItem);

            // Passes always: false, so this item toggles the selected node between expanded and
            // collapsed.
            expandMenuItem = new(Localize("TreeViewMenuItem_Expand"), "", (sender, e) => ExpandTreeViewNode(selectedPresenter, always: false));
            menu.AddItem(expandMenuItem);

            // UI-test runs get an accessibility label and an explicit child list so the menu items
            // can be found.
            if (AppSettings.Appium)
            {
                menu.AccessibilityLabel = "ContextMenu";
                menu.AccessibilityChildren = menu.Items;
            }

            outlineView.ContextMenu = menu;
        }
        void Favorite(bool favorite) => ViewModel.Favorite(favorite);

        /// <summary>
        /// With always true the node ends expanded whatever its state; with false it flips, e.g.
        /// Expanded true becomes false. A null item is ignored.
        /// </summary>
        void ExpandTreeViewNode(RepositoriesPresenter treeViewItem, bool always)
        {
            if (treeViewItem is not null)
            {
                treeViewItem.Expanded = always || !treeViewItem.Expanded;
                outlineView.ShowItem(treeViewItem);
            }
        }

        /// <summary>
        /// Resolves a model to its presenter, first by Id, then by model reference. If neither key
        /// is found and parent models are given, each parent is popped, resolved (the same stack is
        /// passed on, so a nested miss consumes the remaining parents) and force-expanded. The
        /// lookup is then retried once with no stack, which stops further recursion. Returns null
        /// if the node is still missing.
        /// </summary>
        private RepositoriesPresenter? GetTreeViewItem(RepositoryEntityViewModel model, Stack<object>? parentModels)
        {
            cache.TryGetValue(model.Id, out RepositoriesPresenter? entity);
            // Runs the second lookup only when the Id lookup left entity null.
            entity ??= cache.TryGetValue(model, out entity) ? entity : null;

            if (entity is null && parentModels is not null)
            {
                while (parentModels.Count > 0)
                {
                    RepositoryEntityViewModel parentModel = (RepositoryEntityViewModel)parentModels.Pop();
                    RepositoriesPresenter? parentEntity = GetTreeViewItem(parentModel, parentModels);
                    ExpandTreeViewNode(parentEntity, always: true);
                }
                // Retried after the parents are expanded; the null stack means this attempt cannot
                // recurse again.
                return GetTreeViewItem(model, null);
            }

            return entity;
        }

        void ExpandTreeViewNodeAction(ExpandTreeViewNodeRequest request)
        {
            RepositoriesPresenter? item = GetTreeViewItem(request.NodeViewModel, request.ParentModels);
            // Always expands, so an already expanded node stays open.
            ExpandTreeViewNode(item, always: true);
        }

        /// <summary>
        /// Requests for nodes that cannot be resolved are dropped. ClearSelection sends null both
        /// to the list selection and to the model, instead of the node.
        /// </summary>
        void SelectSidebarNodeAction(SelectTreeViewNodeRequest request)
        {
            RepositoriesPresenter? item = GetTreeViewItem(request.NodeViewModel, request.ParentModels);
            if (item is not null)
            {
                outlineView.SelectItem(selectedPresenter = request.ClearSelection ? null : item);
                selectNodeCommand.Execute(selectedItem = request.ClearSelection ? null : request.NodeViewModel);
                // Registers this controller as the active copy/paste target after every selection.
                AppDelegate.App.UpdateActiveCopyPasteController(this);
            }
        }

        /// <summary>
        /// Acts only when expand differs from finished: at the start of an expand (true, false) or
        /// at the end of a collapse (false, true). Scrollers exist only while expanded.
        /// </summary>
        public void SwipeSidebar(IViewAnimator animator, bool expand, bool finished)
        {
            if (expand != finished)
            {
                outlineView.Expanded = expand;
                NSScrollView scrollView = outlineView.EnclosingScrollView;
                scrollView.HasVerticalScroller = scrollView.HasHorizontalScroller = expand;
                outlineView.Reload();
                // && binds tighter than ||, so the selection is restored either when expanding
                // with a presenter, or whenever the selected item is a repository.
                if (expand && selectedPresenter is not null || selectedItem is RepositoryViewModel)
                {
                    outlineView.SelectItem(selectedPresenter);
                }
            }
        }

        /// <summary>
        /// No extra info is supplied for any item.
        /// </summary>
        public NSArray? Info(RepositoriesPresenter item) => null;

        /// <summary>
        /// Sets menu visibility and the expand title from the current selection and the model's
        /// capability flags. selectableRepository is set only when the model is ignoring a
        /// reselection and the selected row is not a folder.
        /// </summary>
        public void UpdateCommandsAction(UpdateCommandsRequest request)
        {
            FolderViewModel? selectedFolder = selectedPresenter?.Folder;
            RepositoryViewModel? selectedRepository = selectedPresenter?.Repository;
            RepositoryViewModel? selectableRepository = ViewModel.IgnoreSelection && selectedFolder is null ? selectedRepository : null;

            // A null selectedItem gives the Collapse title.
            expandMenuItem.Title = Localize(selectedItem is null || selectedPresenter.Expanded ? "TreeViewMenuItem_Collapse" : "TreeViewMenuItem_Expand");
            bool hide;
            importMenuItem.Hidden =
                exportMenuItem.Hidden = !(ViewModel.CanAdd);
            createConnectionMenuItem.Hidden =
                createFolderMenuItem.Hidden = hide = importMenuItem.Hidden;
            // Visible only when a repository is selected and its lock state equals its local flag,
            // e.g. a locked local repository or an unlocked non-local one.
            refreshMenuItem.Hidden = selectedRepository is null || !(selectedRepository.IsLocked == selectedRepository.IsLocalRepository);
            editMenuItem.Hidden =
                deleteMenuItem.Hidden = hide = !ViewModel.CanModify;
            // Shown only when there is a selectable repository and it is locked.
            connectRepositoryMenuItem.Hidden = selectableRepository?.IsLocked != true;
            cutMenuItem.Hidden =
                copyMenuItem.Hidden = hide = !ViewModel.CanCopy;
            pasteMenuItem.Hidden = !ViewModel.PasteCommand.CanExecute();
            createSecretMenuItem.Hidden = !ViewModel.CanCreateSecret;
            // Shown only for a selectable repository that is unlocked; hidden when there is none.
            expandMenuItem.Hidden = selectableRepository?.IsLocked ?? true;
            unfavoriteMenuItem.Hidden = !ViewModel.CanUnfavorite;
            favoriteMenuItem.Hidden = !ViewModel.CanFavorite;
            createSshGroupMenuItem.Hidden = selectedFolder is null;
            connectMenuItem.Hidden = selectedFolder is null;
        }

        /// <summary>
        /// Turns dragged content into view models, taking each presenter's Folder, or its Secret
        /// when there is no Folder. Content that is not an NSArray returns null, so the caller
        /// falls back to treating it as a single presenter.
        /// </summary>
        unsafe List<RepositoryEntityViewModel?>? ItemsFromContent(NSObject content)
        {
            List<RepositoryEntityViewModel?>? items = null;
            if (content is NSArray controllers)
            {
                items = new((int)controllers.Count);
                for (nuint i = 0; i < controllers.Count; i++)
                {
                    RepositoriesPresenter controller = controllers.GetItem<RepositoriesPresenter>(i)!;
                    items.Add(controller.Folder ?? (RepositoryEntityViewModel)controller.Secret!);
                }
            }
            return items;
        }
        void CutCopyAction(bool isCopying)
        {
            // The Ids of the bulk items are stored with the mode flag before the command runs; the
            // reloads then redraw the marked items.
            AppDelegate.CurrentElements = ViewModel.GetItemsForBulkCommand().Item2.Select(item => item.Id).ToList();
            AppDelegate.IsCopying = isCopying;
            if (isCopying)
            {
                ViewModel.CopyCommand.Execute();
            }
            else
            {
                ViewModel.CutCommand.Execute();
            }
            ViewModel.ReloadExplorerCommand.Execute();
            outlineView.Reload();
        }
        void PasteAction()
        {
            // Pending cut/copy Ids are cleared before pasting.
            AppDelegate.CurrentElements = null;
            ViewModel.PasteCommand.Execute();
        }

        /// <summary>
        /// Called through the itemWasChanged:type: selector; type is cast to ItemChange. The
        /// affected entity is the presenter's Secret, else its Folder, else its Repository. Returns
        /// true only for IsSelecting.
        /// </summary>
        [Export("itemWasChanged:type:")]
        public bool ItemWasChanged(RepositoriesPresenter? controller, int type)
        {
            RepositoryViewModel? repository = controller?.Repository;
            RepositoryEntityViewModel? selected = controller?.Secret ?? (RepositoryEntityViewModel?)controller?.Folder ?? repository;

            switch ((ItemChange)type)
            {
                default:
                    // Any other change value is treated as expand or collapse: Expanded becomes
                    // true only for ItemChange.Expand.
                    controller!.Expanded = type == (int)ItemChange.Expand;
                    outlineView.Reload();
                    break;

                case ItemChange.Changed:
                case ItemChange.Deleted:
                    // The presenter is always remembered, but the model is told about the
                    // selection only when the entity differs by reference from the current one.
                    selectedPresenter = controller;
                    if (!ReferenceEquals(selectedItem, selected))
                    {
                        selectNodeCommand.Execute(selectedItem = selected);
                    }
                    // With no entity (null presenter or an empty row), the sidebar item at index 4
                    // is clicked instead.
                    if (selected is null)
                    {
                        AppDelegate.SidebarController.ItemWasClicked(AppDelegate.SidebarController.Items[4], 0, 0);
                    }
                    AppDelegate.App.UpdateActiveCopyPasteController(this);
                    break;

                case ItemChange.Locked:
                    // Unlock runs only when the row is a repository itself (no secret or folder)
                    // and that repository is locked.
                    if (ReferenceEquals(selected, repository) && repository!.IsLocked)
                    {
                        connectRepositoryCommand.Execute();
                    }
                    break;

                case ItemChange.IsSelecting:
                    // Marks a reselection of the current item; UpdateCommandsAction relies on this
                    // flag to choose selectableRepository.
                    ViewModel.IgnoreSelection = ReferenceEquals(selectedItem, selected);
                    return true;

            }
            return false;
        }

        /// <summary>
        /// Maps each selected presenter to its Folder, else its Repository. An empty selection
        /// sends null rather than an empty list.
        /// </summary>
        [Export("selectedItemsWasChanged:")]
        public unsafe void SelectedItemsWasChanged(NSArray selectedControllers)
        {
            List<RepositoryEntityViewModel?>? selectedItems = null;
            nuint count = selectedControllers.Count;
            if (count > 0)
            {
                selectedItems = new List<RepositoryEntityViewModel?>((int)count);
                for (nuint i = 0; i < count; i++)
                {
                    RepositoriesPresenter controller = selectedControllers.GetItem<RepositoriesPresenter>(i)!;
                    selectedItems.Add(controller.Folder ?? (RepositoryEntityViewModel)controller.Repository!);
                }
            }

            ViewModel.SelectedItems = selectedItems;
            AppDelegate.App.UpdateActiveCopyPasteController(this);
        }

        /// <summary>
        /// A select request is ignored. A clear first drops any multi-selection; pending cut/copy
        /// elements are cleared only when no multi-selection exists, so dropping both takes two
        /// clear calls.
        /// </summary>
        [Export("selectAll:clear:")]
        public void SelectAll(bool select, bool clear)
        {
            if (select)
            {
                return;
            }
            if (ViewModel.SelectedItems?.Count > 0)
            {
                ViewModel.SelectedItems = null;
                outlineView.Reload();
                outlineView.UpdateMultiSelection();
            }
            else if (AppDelegate.CurrentElements is not null)
            {
                AppDelegate.CurrentElements = null;
                ViewModel.ReloadExplorerCommand.Execute();
                outlineView.Reload();
            }
        }

        /// <summary>
        /// Accepts the selector and does nothing.
        /// </summary>
        [Export("tableColumnsWereChanged")]
        public void TableColumnsWereChanged()
        {
        }

        /// <summary>
        /// Drops count only into local repositories. The target is selected first (its folder, else
        /// the repository) because the move is made to the selected node. The moved content is a
        /// list for arrays, else the single presenter's folder or secret.
        /// </summary>
        [Export("contentWillDragged:into:")]
        public void ContentWillDragged(NSObject content, RepositoriesPresenter container)
        {
            if (container.Repository is not null && container.Repository.IsLocalRepository)
            {
                selectNodeCommand.Execute((object?)container.Folder ?? container.Repository);
                moveToSelectedCommand.Execute((object?)ItemsFromContent(content) ?? (object?)(content as RepositoriesPresenter)?.Folder ?? (content as RepositoriesPresenter)?.Secret);
            }
        }
    }
}
