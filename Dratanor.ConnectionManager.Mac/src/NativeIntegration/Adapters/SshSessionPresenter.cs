/*
 * Connects an SSH session view model to a native macOS terminal view, which is exposed as View
 * through a FullscreenContainer that wraps one SshContainer. The constructor subscribes to the
 * view model's property changes and interaction requests, then builds a TerminalControl and opens
 * a session with the view model's SshSecret. Requests from the view model go either to the
 * container (commands, control-key shortcuts, screenshots) or to the terminal control (recreate,
 * close). The terminal control's status, wait-state and full-screen-icon events come back as view
 * model commands and detail-controller calls. Full-screen changes reported by the container set
 * IsInFullScreen, and the matching property change then enters or exits full screen.
 */
using System;
using System.ComponentModel;
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Presenters;
using Foundation;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
    public class SshSessionPresenter : NSObject, IViewPresenter, IFullscreenDelegate
    {
        private readonly ISshSessionViewModel viewModel;
        /// <summary>
        /// A single container for the presenter's lifetime, shared by every TerminalControl that
        /// CreateTerminalControl builds.
        /// </summary>
        private SshContainer sshContainer;
        private IMvxCommand copyCommand;
        private IMvxCommand pasteCommand;
        private IMvxCommand selectAllCommand;
        /// <summary>
        /// Replaced with a new instance on every recreate request, so handlers always act on the
        /// latest control.
        /// </summary>
        private TerminalControl terminalControl;
        
        public NSView View => FullscreenContainer;
        
        private FullscreenContainer FullscreenContainer { get; set; }

        public SshSessionPresenter(ISshSessionViewModel viewModel)
        {
            this.viewModel = viewModel;
            sshContainer = new SshContainer();
            FullscreenContainer = new FullscreenContainer(sshContainer);
            FullscreenContainer.Title = viewModel.Text;
            // Lets the container call the exported fullscreenStateChanged: and windowFocused
            // selectors on this presenter.
            FullscreenContainer.WeakDelegate = this;
            
            this.viewModel.PropertyChanged += ViewModelOnPropertyChanged;

            // Only these two concrete view model types get the recreate, command and console-key
            // wiring; any other ISshSessionViewModel gets only the close and screenshot handlers
            // below.
            switch (viewModel)
            {
                case SshSessionViewModel sshViewModel:
                    sshViewModel.RecreateSessionInteraction.Requested += RecreateSessionInteractionOnRequested;
                    sshViewModel.ExecuteCommandInteraction.Requested += ExecuteCommandInteractionOnRequested;
                    sshViewModel.ExecuteConsoleKeyInteraction.Requested += ExecuteConsoleKeyInteractionOnRequested;
                    break;
                case SecretServerSshSessionViewModel secretServerViewModel:
                    secretServerViewModel.RecreateSecretSessionInteraction.Requested += RecreateSessionInteractionOnRequested;
                    secretServerViewModel.ExecuteCommandInteraction.Requested += ExecuteCommandInteractionOnRequested;
                    secretServerViewModel.ExecuteConsoleKeyInteraction.Requested += ExecuteConsoleKeyInteractionOnRequested;
                    break;
            }

            viewModel.CloseSessionInteraction.Requested += CloseSessionInteractionOnRequested;
            viewModel.TakeScreenshotInteraction.Requested += TakeScreenshotInteractionOnRequested;

            // Must run before CreateSession, because it assigns terminalControl.
            CreateTerminalControl();
            terminalControl.CreateSession(this.viewModel.SshSecret);
        }

        private void ExecuteCommandInteractionOnRequested(object sender, MvxValueEventArgs<string[]> e)
        {
            foreach (var command in e.Value)
            {
                // Commands are sent in array order, one SendCommand call each; an empty array
                // sends nothing.
                sshContainer?.SendCommand(command);
            }
        }

        private void ExecuteConsoleKeyInteractionOnRequested(object sender, MvxValueEventArgs<ConsoleKey> e)
        {
            // The key's enum value is cast to a byte, so ConsoleKey.C (67) is sent as 67.
            sshContainer?.SendCtrlShortcut((byte)e.Value);
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(viewModel.IsInWaitState):
                    // The loading tab is refreshed on every wait-state change, but the copy/paste
                    // controller is switched only while this view is visible.
                    AppDelegate.DetailController.SetLoadingTab(this);
                    if (!View.Hidden)
                    {
                        AppDelegate.App.UpdateActiveCopyPasteController(this);
                    }
                    break;
                case nameof(viewModel.IsInFullScreen):
                    UpdateFullScreenState(viewModel.IsInFullScreen);
                    break;
            }
        }
        
        private void UpdateFullScreenState(bool fullScreen)
        {
            // Becomes null after OnClosed, so later full-screen changes, including the menu
            // update, are ignored.
            if (FullscreenContainer == null)
            {
                return;
            }

            if (fullScreen)
            {
                FullscreenContainer?.EnterFullScreen();
            }
            else
            {
                FullscreenContainer?.ExitFullScreen();
            }

            AppDelegate.App.UpdateMenu();
        }
        
        public void OnClosed()
        {
            // Closes any full-screen window before dropping the container, which turns off
            // UpdateFullScreenState.
            FullscreenContainer?.CloseFullScreenWindow();
            FullscreenContainer = null;
        }
        
        [Export("fullscreenStateChanged:")]
        public void FullscreenStateChanged(bool fullScreen)
        {
            viewModel.IsInFullScreen = fullScreen;
        }
        
        [Export("windowFocused")]
        public void WindowFocused()
        {
            AppDelegate.DetailController.SetFocusedWindow(viewModel, this);
        }

        /// <summary>
        /// Rebuilds the control and commands on the same container, and sets the identifier from
        /// Tag before the new session starts.
        /// </summary>
        private void RecreateSessionInteractionOnRequested(object sender, MvxValueEventArgs<SshSecret> e)
        {
            CreateTerminalControl();
            terminalControl.identifier = viewModel.Tag;
            terminalControl.CreateSession(e.Value);
        }
        
        private void CreateTerminalControl()
        {
            // Each rebuild creates new command objects, so PasteCommand, CopyCommand and
            // SelectAllCommand return the newest ones.
            pasteCommand = new MvxCommand(sshContainer.PasteAction);
            copyCommand = new MvxCommand(sshContainer.CopyAction);
            selectAllCommand = new MvxCommand(sshContainer.SelectAllAction);
            terminalControl = new TerminalControl
            {
                sessionId = viewModel.SessionId,
                sshContainer = sshContainer
            };
            terminalControl.rebexWrapper.OnStatusChanged += StatusChanged;
            terminalControl.WaitStateChanged += WaitStateChanged;
            terminalControl.CanShowFullScreenIconChanged += OnCanShowFullScreenIconChanged;
        }

        private void CloseSessionInteractionOnRequested(object sender, EventArgs e)
        {
            // Unsubscribes before closing, so events raised during or after CloseSession don't
            // reach the view model.
            terminalControl.WaitStateChanged -= WaitStateChanged;
            terminalControl.CanShowFullScreenIconChanged -= OnCanShowFullScreenIconChanged;
            terminalControl.rebexWrapper.OnStatusChanged -= StatusChanged;
            terminalControl.CloseSession();
        }

        private void TakeScreenshotInteractionOnRequested(object sender, MvxValueEventArgs<TakeScreenshotRequest> e)
        {
            // Only secret-session view models report recording; for any other view model the flag
            // defaults to false.
            var isRecording = (viewModel as ISecretSessionViewModel)?.IsVideoRecording ?? false;
            e.Value.Screenshot = new ImagesData(sshContainer.ScreenShot(), isRecording);
        }

        private void StatusChanged(object sender, string error)
        {
            // An empty string means connected, null means disconnected, and any other string is
            // passed on as the error text.
            if (error == "")
            {
                viewModel.ConnectionSuccededCommand.Execute();

                if (!View.Hidden)
                {
                    AppDelegate.App.UpdateActiveCopyPasteController(this);
                }
            }
            else if (error == null) //disconnected
            {
                viewModel.ConnectionLostCommand.Execute();
            }
            else
            {
                viewModel.ConnectionErrorCommand.Execute(error);
            }
        }
        
        protected void WaitStateChanged(object sender, bool waitState)
        {
            viewModel.SetWaitStateCommand.Execute(waitState);
        }
        
        private void OnCanShowFullScreenIconChanged(object sender, bool canShowFullScreen)
        {
            // The update is posted with InvokeOnMainThread because AppKit views must be changed on
            // the main thread.
            InvokeOnMainThread(() => { AppDelegate.DetailController.SetCanShowFullScreen(this, canShowFullScreen); });
        }

        #region copy-paste controller

        public IMvxCommand PasteCommand => pasteCommand;
        public IMvxCommand CopyCommand => copyCommand;
        /// <summary>
        /// Never assigned here, so it stays at its default value.
        /// </summary>
        public IMvxCommand CutCommand { get; }
        public IMvxCommand SelectAllCommand => selectAllCommand;
        /// <summary>
        /// Keyboard shortcuts are never blocked for this presenter.
        /// </summary>
        public bool ShortcutsBlocked => false;
        public NSTextField Filter { get; }

        #endregion

        #region view controller

        public bool IsTranparent => false;
        public int Level => 1;
        public IMvxViewModel ViewModel => viewModel;
        public int ViewIndex => 1;
        /// <summary>
        /// Returns the same view whichever controller asks.
        /// </summary>
        public NSView GetContentViewFor(IViewController controller) => View;
        public void ShowController(IViewController controller) {}

        #endregion
    }
}
