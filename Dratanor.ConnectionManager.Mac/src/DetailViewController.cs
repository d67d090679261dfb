/*
 * Hosts session views as tabs in a native tab control and keeps dictionaries of view models and
 * controllers, keyed by tab tag, in step with what the tab control shows. ShowController registers
 * each new controller by its tag and inserts its tab. Close, selection and the menu-update methods
 * look entries up by the same tags. Grouped sessions are tracked through paired maps between group
 * ids and window ids, plus a list of each group's still-pending secret ids, so a member tab is
 * only inserted once its group's master has a window. Export-attributed methods expose selectors
 * for item selection, moves, window changes and window closing.
 */
using Foundation;
using System;
using AppKit;
using System.Collections.Generic;
using Dratanor.ConnectionManager.Mac.Native;
using MvvmCross;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Mac.Views;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using System.Linq;

namespace Dratanor.ConnectionManager.Mac
{
    [Register(nameof(DetailViewController))]
    [MvxViewFor(typeof(DetailViewModel))]
    [MvxWindowPresentation(nameof(MainViewController))]
    public class DetailViewController : ViewController<DetailViewModel>
    {
        /// <summary>
        /// Guards ViewWillAppear so the context menu is built only once; without it, each
        /// appearance would add three more items to the same menu.
        /// </summary>
        private bool initialized = false;
        public ITabControl TabControl;
        /// <summary>
        /// currentItem is the tab that context-menu and menu-bar commands act on, and selectedItem
        /// is the tab most recently made selected through SelectedItem. UpdateViewMenuActions falls
        /// back from the first to the second.
        /// </summary>
        private string currentItem, selectedItem;
        private string maxTitle;
        private NSMenuItem contextMenuFullScreenItem, contextMenuReconnectItem, contextMenuCloseItem;
        /// <summary>
        /// Indexed by (int)model.Color when a tab is inserted, so the enum's values must stay
        /// within these four entries.
        /// </summary>
        public static readonly string[] TabColors = {"FirstTabHeaderColor", "RDPTabHeaderColor", "SSHTabHeaderColor", "ExternalAppTabHeaderColor"};
        /// <summary>
        /// groups maps window id to group id and windows maps group id to window id. ItemDidMoved
        /// fills both and WindowShouldClose clears both.
        /// </summary>
        private readonly Dictionary<string, string> groups = new Dictionary<string, string>();
        private readonly Dictionary<string, string> windows = new Dictionary<string, string>();
        /// <summary>
        /// For each group, the secret ids of its members that have not yet been shown;
        /// ShowController fills the list from the master and shrinks it as members arrive.
        /// </summary>
        private readonly Dictionary<string, List<string>> secrets = new Dictionary<string, List<string>>();
        /// <summary>
        /// The selected view model for each window id, so selecting a tab clears the Selected flag
        /// only on the previous choice in that same window.
        /// </summary>
        private readonly Dictionary<string, ITabViewModel> selected = new Dictionary<string, ITabViewModel>();
        private readonly Dictionary<string, ITabViewModel> viewModels = new Dictionary<string, ITabViewModel>();
        private readonly Dictionary<string, IViewController> controllers = new Dictionary<string, IViewController>();
        private ILogger<DetailViewController> Logger { get; } = Mvx.IoCProvider.Resolve<ILogger<DetailViewController>>();

        public override int ViewIndex => 1;

        public DetailViewController()
        {
            // Registers itself as the detail controller on AppDelegate as soon as it is
            // constructed.
            AppDelegate.DetailController = this;
        }

        public override void LoadView()
        {
            View = TabControl = new ITabControl();
            if (AppSettings.Appium)
            {
                var win = (NSWindow)AppDelegate.application.AccessibilityChildren[0];
                // Only with the Appium setting on, the first window's accessibility children are
                // replaced with the sidebar view and this tab view.
                win.AccessibilityChildren = new NSView[] { AppDelegate.SidebarController.View, View };
            }
            // Makes this controller the tab control's delegate; the Export attributes below
            // publish these methods to Objective-C under the given selectors.
            TabControl.Delegate = this;
        }

        public override void ViewWillAppear()
        {
            base.ViewWillAppear();
            if (initialized) return;
            initialized = true;
            maxTitle = Localize("TabName_MaxTabName");
            setupConextMenu();
        }

        private readonly NSMenu contextMenu = new NSMenu();

        private void setupConextMenu()
        {
            // Auto-enabling is off so the Enabled values set in UpdateViewMenuActions are kept.
            contextMenu.AutoEnablesItems = false;
            // The three items are added in the order full screen, reconnect, close, which matches
            // the index layout UpdateViewMenuActions expects, so the same method can update this
            // menu. Each item calls PerformTabCommand with 3, 4 or 2.
            contextMenuFullScreenItem = new NSMenuItem(Localize("MenuItem_FullScreen"), "", delegate
            {
                PerformTabCommand(3);
            });
            contextMenu.AddItem(contextMenuFullScreenItem);
            contextMenuReconnectItem = new NSMenuItem(Localize("MenuItem_Reconnect"), "", delegate
            {
                PerformTabCommand(4);
            });
            contextMenu.AddItem(contextMenuReconnectItem);
            contextMenuCloseItem = new NSMenuItem(Localize("MenuItem_Close"), "", delegate
            {
                PerformTabCommand(2);
            });
            contextMenu.AddItem(contextMenuCloseItem);
        }

        public void SwipeSidebar(IViewAnimator animator, int when)
        {
            // Animates the view two levels above this one by the sidebar width.
            animator.Animate(View.Superview.Superview, "rw", AppPresenter.SidebarWidth, when);
        }

        public override void ShowController(IViewController controller)
        {
            // A session that is already open is only brought forward: its tab is selected when it
            // has no group or its group already has a window; otherwise nothing happens.
            if (controller is ActiveSessionViewController asvc)
            {
                if (viewModels.TryGetValue(asvc.ViewModel.Tag, out var vm))
                {
                    if (vm.Group == null || windows.TryGetValue(vm.Group.Id, out var _))
                    {
                        if (vm is SecretServerExternalAppSessionViewModel appVM) appVM.OpenInForeground = true;
                        TabControl.SelectedItem = asvc.ViewModel.Tag;
                    }
                }
                return;
            }
            controller.View.WantsLayer = true;
            var model = (ITabViewModel)controller.ViewModel;
            // Only controllers with ViewIndex 1 keep their own tag. All others share the empty
            // tag, so a new one closes the view model already stored under it.
            var tag = controller.ViewIndex == 1 ? model.Tag : "";
            if (viewModels.TryGetValue(tag, out var oldModel)) oldModel.Close();
            controllers[tag] = controller;
            viewModels[tag] = model;

            var groupId = model.Group?.Id;
            var newGroup = model.Group != null;
            var master = groupId == model.Tag;
            // The master is the group member whose tag equals the group id. It records every
            // secret id in the group, and each later member removes its own id from that list.
            if (newGroup && master) secrets[groupId] = model.Group.Secrets.Select(s => s.Id).ToList();
            if (newGroup && !master && secrets.TryGetValue(groupId, out var pendingSecretIds)) pendingSecretIds.Remove(((ISessionViewModel)model).Secret.Id);
            // Mode is 0 for the empty tag or a group master, 1 for a group member, 3 for an
            // ungrouped SSH session and 2 for other ungrouped sessions. Example: a member tagged
            // s2 in group g1 while windows[g1] is w7 gets mode 1 and window w7.
            var tabMode = !newGroup ? (tag == "" ? 0 : (model is ISshSessionViewModel ? 3 : 2)) : master ? 0 : 1;
            // Ungrouped tabs get a null window and masters an empty one. A member whose group has
            // no window recorded yet gets the marker value, so its tab is not inserted and its
            // view model is flagged RemovedFromView.
            var window = !newGroup ? null : master ? "" : windows.TryGetValue(groupId, out string winId) ? winId : "beef";
            if (window != "beef")
            {
                TabControl.InsertItemWithTitle(model.Text, tag, tag == "" ? maxTitle : null, model.Image.HasValue ? images[(int)model.Image] : null, TabColors[(int)model.Color], controller.View, tabMode, window);
                SetLoadingTab(controller);
                // Member tabs are inserted without becoming selected.
                if (tabMode != 1) SelectedItem = tag;
            }
            else
            {
                ((ISessionViewModel)model).RemovedFromView = true;
            }
        }

        public void Close(ITabViewModel model)
        {
            model.Close();
            var tag = model.Tag;
            // The tab and dictionary entries are removed only when this model is still the one
            // stored under the tag, because ShowController may already have replaced it. The model
            // itself is closed either way.
            if (viewModels.TryGetValue(tag, out var vm) && vm == model)
            {
                TabControl.RemoveItem(tag);
                controllers.Remove(tag);
                viewModels.Remove(tag);
            }
        }

        public void SetLoadingTab(IViewController controller)
        {
            var model = (ITabViewModel)controller.ViewModel;
            TabControl.SetLoadingTab(model.IsInWaitState, model.Tag);
        }

        public void SetCanShowFullScreen(IViewController controller, bool canShowFullScreen)
        {
            var model = (ITabViewModel)controller.ViewModel;
            TabControl.SetCanShowFullScreen(canShowFullScreen, model.Tag);
        }

        public void SetTabName(IViewController controller)
        {
            var model = (ITabViewModel)controller.ViewModel;
            // Calls InsertItemWithTitle again with the existing tag, no view, the first tab color
            // and mode 0.
            TabControl.InsertItemWithTitle(model.Text, model.Tag, null, null, TabColors[0], null, 0, null);
        }

        private readonly string[] images = {"RecordingTab72x72", "FavoritesTab72x72", "ActiveSessionsTab72x72", "RecentTab72x72",
            "SharedSecretsTab72x72", "ConnectionsTab72x72"};

        public void PerformTabCommand(int tag)
        {
            // Uses currentItem, so callers must point it at the target tab first; ItemDidSelected
            // does this before forwarding an icon click.
            var vm = currentItem != null ? (viewModels[currentItem]) : null;
            switch (tag)
            {
                case 3: vm?.ToggleFullScreenCommand.Execute(0); break;
                case 4: vm?.ReconnectCommand.Execute(); break;
                case 2: vm?.CloseCommand.Execute(); break;
            }
        }

        [Export("itemDidSelected:clickType:event:windowID:")]
        public void ItemDidSelected(string identifier, int iconClicked, NSEvent wEvent, string windowId)
        {
            currentItem = identifier;
            // With an event, a session tab shows the context menu, anchored to the view read
            // through the window's "control" key. Without one, a nonzero icon value runs that
            // command and zero selects the tab in the given window.
            if (wEvent != null)
            {
                if (viewModels[currentItem] is ISessionViewModel)
                {
                    UpdateViewMenuActions(contextMenu);
                    var view = (NSView)wEvent.Window.ValueForKey(Utils.Objc("control"));
                    NSMenu.PopUpContextMenu(contextMenu, wEvent, view);
                }
            }
            else
            {
                if (iconClicked != 0)
                {
                    PerformTabCommand(iconClicked);
                    return;
                }
                viewModels[identifier].WindowId = windowId;
                ViewModel.SelectTabInWindow(viewModels[SelectedItem = identifier]);
            }
        }

        public string SelectedItem
        {
            get => selectedItem;
            set
            {
                // Assigns selectedItem before the lookup, then moves the Selected flag inside that
                // tab's window and hands the tab's controller to the app as the active copy-paste
                // controller.
                string window = viewModels[selectedItem = value].WindowId;
                if (selected.TryGetValue(window, out var vm)) vm.Selected = false;
                selected[window] = viewModels[selectedItem];
                selected[window].Selected = true;
                AppDelegate.App.UpdateActiveCopyPasteController((ICopyPasteController)controllers[selectedItem]);
                // The tab control is written only when its selection differs, so a selection that
                // came from the tab control is not set on it again.
                if (value != TabControl.SelectedItem) {
                    TabControl.SelectedItem = value;
                }
            }
        }

        public void Deactivate()
        {
            if (selectedItem != null) controllers[selectedItem].View.ResignFirstResponder();
        }

        public void SetFocusedWindow(ITabViewModel vm, IViewController controller)
        {
            Logger.LogDebug("Window focused: {Tag}", vm.Tag);
            currentItem = vm.Tag;
            SelectedItem = currentItem;
            AppDelegate.App.UpdateMenu();
            AppDelegate.App.UpdateActiveCopyPasteController((ICopyPasteController)controller);
        }

        public void UpdateViewMenuActions(NSMenu menu)
        {
            var connected = AppDelegate.Active;
            // Menu items enable only when the app is active, a session view model is current and
            // the matching command can execute. Item 0's title switches to Exit Full Screen while
            // the current tab is full screen.
            if (currentItem == null) currentItem = selectedItem;
            menu.ItemAt(0).Title = Localize(IsFullScreenVisible() ? "MenuItem_ExitFullScreen" : "MenuItem_FullScreen");
            var vm = CurrentViewModel();
            connected &= vm is ISessionViewModel;
            for (var i = 0; i < 3; i++) menu.ItemAt(i).IndentationLevel = AppDelegate.App.Shortcuts;
            menu.ItemAt(0).Enabled = connected && vm.ToggleFullScreenCommand.CanExecute(0);
            menu.ItemAt(1).Enabled = connected && vm.ReconnectCommand.CanExecute();
            menu.ItemAt(2).Enabled = connected && vm.CloseCommand.CanExecute();
        }

        public void UpdateWindowMenuActions(NSMenu menu)
        {
            var connected = AppDelegate.Active;
            // The item tagged 1 is enabled only in a tab mode other than 0; ChangeTabMode
            // refreshes the menu after changing the mode for this reason.
            menu.ItemWithTag(1).Enabled = connected && TabControl.Mode != 0;
            var separateWindowsItem = menu.ItemWithTag(2);
            // Tabs in Separate Windows and the items tagged 3 and 4 need at least two open tabs.
            menu.ItemWithTag(3).Enabled = menu.ItemWithTag(4).Enabled = separateWindowsItem.Enabled = connected && viewModels.Count > 1;
            // Indentation is set on tags 1 to 7, so the menu must contain all seven.
            for (var i = 1; i < 8; i++) menu.ItemWithTag(i).IndentationLevel = AppDelegate.App.Shortcuts;
        }

        public void UpdateHelpMenuActions(NSMenu menu)
        {
            // Stays disabled while the current tab or any window is in full-screen mode.
            menu.ItemAt(0).Enabled = !IsFullScreenVisible() && IWindow.ViewTagInFullScreenMode == null;
        }

        private ITabViewModel CurrentViewModel()
        {
            return currentItem != null && viewModels.TryGetValue(currentItem, out var v) ? v : null;
        }

        private bool IsFullScreenVisible()
        {
            return CurrentViewModel()?.IsInFullScreen ?? false;
        }

        public void PrepareWindow(IAlert alert, string tag)
        {
            if (tag != null) TabControl.PrepareWindow((IWindow)alert, tag);
        }

        public void ChangeTabMode(int mode)
        {
            TabControl.Mode = mode;
            AppDelegate.App.UpdateMenu();
        }

        [Export("windowDidChanged:miniaturize:")]
        public void WindowDidChanged(string windowID, bool miniaturize)
        {
            // A miniaturized window disables its clients, and restoring it enables them again.
            ViewModel.EnableClientsForWindow(windowID, !miniaturize);
        }

        [Export("itemDidMoved:toWindow:")]
        public void ItemDidMoved(string identifier, string windowID)
        {
            var groupId = viewModels[identifier].Group?.Id;
            // Only a group master passes this test, since an ungrouped item has a null group id.
            // Moving it to a window records that window for the group and enforces a 960 by 700
            // minimum; an 800 by 900 frame becomes 960 by 900.
            if (groupId == viewModels[identifier].Tag)
            {
                if (windowID != null)
                {
                    groups[windowID] = groupId;
                    windows[groupId] = windowID;
                    var window = controllers[identifier].View.Window;
                    const int min_width = 960;
                    window.MinSize = new CoreGraphics.CGSize(min_width, 700);
                    if (window.Frame.Width < min_width || window.Frame.Height < 700)
                        window.SetFrame(new CoreGraphics.CGRect(window.Frame.X, window.Frame.Y, Math.Max(window.Frame.Width, min_width), Math.Max(window.Frame.Height, 700)), true);
                }
                else if (!secrets.TryGetValue(groupId, out var pendingSecretIds) || pendingSecretIds.Count == 0)
                {
                    // A master dropped with no window and no pending secrets is closed 500 ms
                    // later on the main thread: ItemDidSelected with icon value 2 sets currentItem
                    // and runs the close command.
                    Task.Delay(500).ContinueWith(t => BeginInvokeOnMainThread(() => ItemDidSelected(identifier, 2, null, null)));
                }
            }
            else if (windowID != null && groups.TryGetValue(windowID, out var target))
                ViewModel.AddSessionToGroup(viewModels[identifier], target);
            else if (windowID != null && groupId != null)
                ViewModel.RemoveSessionFromGroup(viewModels[identifier]);
        }

        [Export("windowShouldClose:")]
        public bool WindowShouldClose(IWindow window)
        {
            // The exiting flag works as a one-shot permit: it is reset, the group bookkeeping for
            // the window is cleared, and the close goes ahead.
            if (AppDelegate.applicationIsExiting)
            {
                AppDelegate.applicationIsExiting = false;
                if (groups.TryGetValue(window.WindowID, out var groupId))
                {
                    selected.Remove(window.WindowID);
                    groups.Remove(window.WindowID);
                    windows.Remove(groupId);
                    secrets.Remove(groupId);
                }
                return true;
            }
            // Otherwise the close is refused and handed to CloseWindowAsync. If that sets the
            // exiting flag, PerformClose calls this method again, and the close then succeeds.
            AppDelegate.MainController.CloseWindowAsync(window.WindowID == "MainWindow").ContinueWith(_ => this.InvokeOnMainThread(() =>
            {
                if (AppDelegate.applicationIsExiting) ((NSWindow)window).PerformClose(this);
            }));
            return false;
        }
    }
}
