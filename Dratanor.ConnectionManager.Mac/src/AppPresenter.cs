/*
 * Presents MvvmCross view models in the macOS app by first offering instance requests to a
 * separate ModernViewPresenter and otherwise falling back to the MvvmCross window and modal paths.
 * Window controllers are registered by type name so that later controllers can be hosted inside
 * them, and modal dialogs are kept in a stack that decides the key window and the copy-paste
 * target. ShowWindow sets up the first application window either as the main window or as a
 * centered splash screen. Close undoes this registration in reverse and also routes tab view
 * models to the detail controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Presenters;
using MvvmCross.Platforms.Mac.Presenters;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.ViewModels;

using NativeBounds = CoreGraphics.CGRect;
using DialogIViewModel = Dratanor.ConnectionManager.Core.Dialogs.ViewModels.ISessionDialogViewModel;


namespace Dratanor.ConnectionManager.Mac
{
    public class AppPresenter : MvxMacViewPresenter
    {
        public const int AppMinWidth = 960;

        public AppPresenter(INSApplicationDelegate applicationDelegate) : base(applicationDelegate)
        {
        }

        /// <summary>
        /// Shared by every presenter instance; Show and Close always consult it before the
        /// MvvmCross paths.
        /// </summary>
        private static ModernViewPresenter ModernViewPresenter { get; } = new ModernViewPresenter();

        /// <summary>
        /// Maps a view model to its window-hosted controller so Close can find the controller to
        /// unregister and unsubscribe.
        /// </summary>
        private readonly Dictionary<IMvxViewModel, IViewController> Views = new Dictionary<IMvxViewModel, IViewController>();
        private readonly Dictionary<IMvxViewModel, IDialogController> Alerts = new Dictionary<IMvxViewModel, IDialogController>();
        /// <summary>
        /// Open alert dialogs in the order they were shown; the last entry is treated as the
        /// topmost when the key window is restored.
        /// </summary>
        public static readonly List<IDialogController> ActiveAlerts = new List<IDialogController>();

        /// <summary>
        /// Keyed by controller type name, so each type has at most one entry and a newer controller
        /// of the same type replaces the older one.
        /// </summary>
        private static readonly Dictionary<string, IViewController> Controllers = new Dictionary<string, IViewController>();

        public static int SidebarWidth;
        public delegate void SwipeSidebar(IViewAnimator animator, bool expand, bool finished);
        public static SwipeSidebar swipeSidebar;
        public static IWindow MainWindow;
        public static IWindow KeyWindow;

        public override async Task<bool> Show(MvxViewModelRequest request)
        {
            // Only instance requests carry a ready view model; when the modern presenter takes it,
            // the menu is refreshed through the callback and MvvmCross is skipped.
            if (request is MvxViewModelInstanceRequest instanceRequest && ModernViewPresenter.TryShowViewModel(instanceRequest.ViewModelInstance, Controllers, () => { AppDelegate.App.UpdateMenu(); }))
            {
                return true;
            }

            return await base.Show(request);
        }

        protected override Task<bool> ShowWindowViewController(NSViewController viewController, MvxWindowPresentationAttribute attribute, MvxViewModelRequest request)
        {
            if (viewController is ActiveSessionViewController sessionController)
            {
                // The session controller needs its view model before it is hosted.
                sessionController.ViewModel = (request as MvxViewModelInstanceRequest).ViewModelInstance as ActiveSessionViewModel;
            }

            var controller = (IViewController)viewController;
            // Registered before the host lookup, so a controller whose type name equals its own
            // WindowControllerName would end up hosting itself.
            Controllers[viewController.GetType().Name] = controller;

            if (controller.ViewModel != null)
            {
                Views[controller.ViewModel] = controller;
            }

            if (controller is ISidebarAnimation)
            {
                // Multicast subscription; Close removes the same handler so closed controllers
                // stop receiving sidebar swipes.
                swipeSidebar += (controller as ISidebarAnimation).SwipeSidebar;
            }

            if (Controllers.TryGetValue(attribute.WindowControllerName, out IViewController windowController))
            {
                windowController.ShowController(controller);
            }
            else
            {
                // With no registered host, the first application window is shown: with the main
                // controller in locked mode or when CheckUpdateType is -1, otherwise with null,
                // which gives the splash layout.
                ShowWindow((NSApplication.SharedApplication.DangerousWindows[0]), AppSettings.LockedMode || AppSettings.CheckUpdateType == -1 ? AppDelegate.MainController : null);
            }

            return Task.FromResult(true);
        }

        protected override Task<bool> ShowModalViewController(NSViewController viewController, MvxModalPresentationAttribute attribute, MvxViewModelRequest request)
        {
            var controller = ((IDialogController)viewController);

            Alerts[controller.ViewModel] = controller;

            if (controller.Alert != null)
            {
                // Only controllers with their own alert window become key, join the alert stack
                // and are raised to modal-panel level.
                controller.UpdateCommandsAction(null);
                KeyWindow = controller.Alert;
                ActiveAlerts.Add(controller);

                // Only the first alert of a stack becomes the copy-paste target; nested alerts
                // leave it unchanged.
                if (ActiveAlerts.Count == 1)
                {
                    AppDelegate.App.UpdateActiveCopyPasteController((ICopyPasteController)controller);
                }

                if (controller.ViewModel is DialogIViewModel dialogViewModel)
                {
                    AppDelegate.DetailController?.PrepareWindow(controller.Alert, dialogViewModel.Tag);
                }

                ((NSWindow)controller.Alert).Level = NSWindowLevel.ModalPanel;

                controller.Alert.Show();
            }
            else
            {
                controller.Show();
            }

            return Task.FromResult(true);
        }

        public static void ShowWindow(NSWindow window, NSViewController viewController)
        {
            // MainWindow must be set here, before UpdateMainWindowSize below reads it.
            KeyWindow = MainWindow = (IWindow)window;

            if (viewController != null)
            {
                window.Title = "Main";
                UpdateMainWindowSize();
                window.StyleMask = NSWindowStyle.Titled | NSWindowStyle.Closable | NSWindowStyle.Miniaturizable | NSWindowStyle.Resizable;
                // Width is clamped to AppMinWidth (960) and height to 344.
                window.MinSize = new CGSize(AppMinWidth, 344);
                window.BackgroundColor = IUtils.ColorNamed("WindowHeaderColor");
                window.ContentView.SetNeedsDisplayInRect(window.ContentView.Bounds);
                window.ContentViewController = viewController;
            }
            else
            {
                // The splash layout expects the content view's first subview to be an image view
                // and its second a text field.
                var image = (NSImageView)window.ContentView.Subviews[0];
                var titleLabel = (NSTextField)window.ContentView.Subviews[1];
                var bounds = window.Frame;
                var screen = NSScreen.MainScreen.Frame;

                titleLabel.TextColor = IUtils.ColorNamed("SplashTextColor");
                image.Image = IUtils.ImageNamed("DratanorSplash1200x400");
                window.BackgroundColor = IUtils.ColorNamed("WindowBackgroundColor");
                // Centers the window on the main screen, e.g. a 1440x900 screen and a 600x200
                // window give origin (420, 350).
                window.SetFrame(new NativeBounds(((screen.Width - bounds.Width) / 2), ((screen.Height - bounds.Height) / 2), bounds.Width, bounds.Height), true);

                AppDelegate.MainController.UpdateWindow();
            }

            window.OrderFront(null);
        }

        public static void UpdateMainWindowSize()
        {
            ((NSWindow)MainWindow).SetFrame(new NativeBounds(AppSettings.WindowX, AppSettings.WindowY, AppSettings.WindowW, AppSettings.WindowH), true);
        }

        public override Task<bool> Close(IMvxViewModel viewModel)
        {
            // Called for every view model, even when the modern presenter did not show it.
            ModernViewPresenter.TryCloseViewModel(viewModel);

            if (Alerts.ContainsKey(viewModel))
            {
                if (Alerts[viewModel].Alert != null)
                {
                    ActiveAlerts.Remove(Alerts[viewModel]);
                    Alerts[viewModel].Alert.Hide(NSModalResponse.Cancel);
                    // Focus returns to the most recently shown remaining alert, or to the main
                    // window when none remain.
                    KeyWindow = ActiveAlerts.Count > 0 ? ActiveAlerts.Last().Alert : MainWindow;
                }

                Alerts.Remove(viewModel);
                if (ActiveAlerts.Count == 0)
                {
                    // Clears the copy-paste target only once the whole alert stack is empty.
                    AppDelegate.App.UpdateActiveCopyPasteController((ICopyPasteController)null);
                }

                // Alerts never reach the view and tab cleanup below.
                return Task.FromResult(true);
            }

            if (Views.TryGetValue(viewModel, out IViewController controller))
            {
                // Removes by type name, so this clears whatever controller of that type is
                // registered at the time.
                Controllers.Remove(controller.GetType().Name);
                Views.Remove(viewModel);

                if (controller is ISidebarAnimation)
                {
                    swipeSidebar -= (controller as ISidebarAnimation).SwipeSidebar;
                }
            }

            if (viewModel is ITabViewModel)
            {
                AppDelegate.DetailController.Close((ITabViewModel)viewModel);
                return Task.FromResult(true);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// True while any alert is open or the modern presenter reports a dialog.
        /// </summary>
        public static bool DialogShown => ActiveAlerts.Any() || ModernViewPresenter.HasShownDialog;
    }
}
