/*
 * Hosts a session that runs an external macOS application outside the window and shows only an
 * info message in its place. The constructor wires view-model commands and interactions to this
 * controller, then starts the session: it resolves app bundle paths, optionally opens an SSH proxy
 * tunnel and puts its local endpoint into the arguments, and either opens SSH in the native
 * terminal or starts a process launcher. The launcher is stored in a field that activation,
 * screenshots and closing all read, and it calls back through the exported selectors. The view
 * model hears of start, failure and loss through these commands.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.Helpers;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Mac.Services;
using Foundation;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.ViewModels;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Dratanor.ConnectionManager.Mac
{
    [Register("ExternalAppViewController")]
    [MvxViewFor(typeof(SecretServerExternalAppSessionViewModel))]
    [MvxWindowPresentation(nameof(DetailViewController), null)]
    public class ExternalAppViewController : ViewController<SecretServerExternalAppSessionViewModel, CreateSecretServerExternalAppSessionRequest>
    {
        /// <summary>
        /// Filled on request with the launcher's screenshot and the view model's recording flag.
        /// </summary>
        public ModelToViewInteraction<ExternalAppViewController, SecretServerExternalAppSessionViewModel, TakeScreenshotRequest> takeScreenshotInteraction;

        private readonly ViewToModelCommandWithArgument<ExternalAppViewController, SecretServerExternalAppSessionViewModel, string> connectionErrorCommand;
        public readonly ModelToViewSimpleInteraction<ExternalAppViewController, SecretServerExternalAppSessionViewModel> closeSessionInteraction;
        public ModelToViewSimpleInteraction<ExternalAppViewController, SecretServerExternalAppSessionViewModel> toggleFullScreenInteraction;
        private readonly ViewToModelCommand<ExternalAppViewController, SecretServerExternalAppSessionViewModel> connectionSuccededCommand;
        private readonly ViewToModelCommand<ExternalAppViewController, SecretServerExternalAppSessionViewModel> connectionLostCommand;
        private SshProxyTunnel sshProxyTunnel;
        /// <summary>
        /// Compared case-insensitively against the secret's trimmed process name to choose the
        /// native terminal path.
        /// </summary>
        private const string MacNativeTerminalProcessName = "TerminalSSH";

        private bool SSHInMacNativeTerminal { get; set; }

        private IProcessLauncher launcher;

        public override int ViewIndex => 1;

        public ExternalAppViewController()
            : base()
        {
            // Each binding links a view-model member to this controller: commands go from view to
            // model, interactions call the given method when the model asks.
            connectionSuccededCommand = new ViewToModelCommand<ExternalAppViewController, SecretServerExternalAppSessionViewModel>(this, viewModel => viewModel.ConnectionSuccededCommand);
            connectionErrorCommand = new ViewToModelCommandWithArgument<ExternalAppViewController, SecretServerExternalAppSessionViewModel, string>(this, viewModel => viewModel.ConnectionErrorCommand);
            takeScreenshotInteraction = new ModelToViewInteraction<ExternalAppViewController, SecretServerExternalAppSessionViewModel, TakeScreenshotRequest>(this, viewModel => viewModel.TakeScreenshotInteraction, TakeScreenshot);
            connectionLostCommand = new ViewToModelCommand<ExternalAppViewController, SecretServerExternalAppSessionViewModel>(this, viewModel => viewModel.ConnectionLostCommand);
            toggleFullScreenInteraction = new ModelToViewSimpleInteraction<ExternalAppViewController, SecretServerExternalAppSessionViewModel>(this, viewModel => viewModel.ToggleFullScreenInteraction, ExternalAppActivate);
            closeSessionInteraction = new ModelToViewSimpleInteraction<ExternalAppViewController, SecretServerExternalAppSessionViewModel>(this, viewModel => viewModel.CloseSessionInteraction, CloseSession);
            View.WantsLayer = true;
            // The session starts here, so ViewModel must already be set when the controller is
            // built.
            CreateSessionTask(ViewModel.ExternalApplicationSecret);
        }

        private async Task CreateSessionTask(ExternalApplicationSecret secret)
        {
			string macProcessName = secret.MacProcessName;
            string macFileToRun = secret.MacFileToRun;
            // Index -1 stands for the main process and 0 onward for the comma-separated extras; a
            // missing list splits into one empty entry.
            string[] additionalProcessesToRecord = (secret.AdditionalProcessesToRecord ?? "").Split(',');
            for (int i = -1; i < additionalProcessesToRecord.Length; i++)
            {
                NSBundle bundle = null;
                string path = i != -1 ? additionalProcessesToRecord[i] : macProcessName;
                // Resolution is tried only for non-empty names that are not existing files;
                // otherwise bundle stays null.
                if (path.Length != 0 && !File.Exists(path))
                {
                    if (!path.EndsWith("app"))
                        path += ".app";
                    if (!path.StartsWith("/"))
                        path = "/" + path;
                    bundle = NSBundle.FromPath(path);
                    if (bundle == null)
                    {
                        // Fallbacks are tried in order, each reassigning path: "/Foo.app" becomes
                        // "/Applications/Foo.app", then "/System/Applications/Foo.app", then the
                        // first 20 characters ("/System/Applications") are cut and
                        // "/System/Applications/Utilities" is prefixed, giving
                        // "/System/Applications/Utilities/Foo.app".
                        if (!path.StartsWith("/Applications"))
                            bundle = NSBundle.FromPath(path = "/Applications" + path);
                        if (bundle == null)
                            bundle = NSBundle.FromPath(path = "/System" + path);
                        if (bundle == null)
                            bundle = NSBundle.FromPath(path = "/System/Applications/Utilities" + path.Substring(20));
                    }
                }
                // Extras keep the bundle folder path, while the main process takes the executable
                // inside the bundle.
                if (i != -1)
                    additionalProcessesToRecord[i] = bundle?.BundlePath;
                else
                    macProcessName = bundle?.ExecutablePath;
            }
            var macProcessArguments = secret?.MacProcessArguments;
            if (secret?.UseSshProxy ?? false)
            {
                sshProxyTunnel = new SshProxyTunnel(secret, secret.TunnelRemoteHost, secret.TunnelRemotePort);
                await sshProxyTunnel.Create().ConfigureAwait(false);
                // On tunnel failure the wait state is cleared and the error is sent on a task
                // continuation rather than inline, and no process is launched.
                if (sshProxyTunnel.ErrorMessage is string errorMessage)
                {
                    this.ViewModel.SetWaitStateCommand.Execute(false);
                    Task.Delay(0).ContinueWith(_ => {
                        this.connectionErrorCommand.Execute(sshProxyTunnel.ErrorMessage);
                    });
                    return;
                }
                if (!String.IsNullOrEmpty(macProcessArguments))
                {
                    // The placeholders are filled with the tunnel's local end, so the client
                    // connects through the tunnel and not straight to the remote host.
                    macProcessArguments = macProcessArguments.Replace("[TunnelRemoteHost]", sshProxyTunnel.TunnelLocalHost)
                                                             .Replace("[TunnelRemotePort]", sshProxyTunnel.TunnelLocalPort);
                }
            }
            // The check uses the secret's original name, not the resolved executable path, and
            // this path never sets launcher.
            if (secret.MacProcessName.Trim().ToLowerInvariant() == MacNativeTerminalProcessName.ToLowerInvariant())
            {
                this.SSHInMacNativeTerminal = true;
                NativeTerminalLauncher.LaunchSSH(macProcessArguments ?? String.Empty);
                return;
            }
            else if (macProcessName != null || !String.IsNullOrEmpty(macFileToRun))
            {
                launcher = IProcessLauncher.LaunchTask(macProcessName, macProcessArguments, macFileToRun,
                                                        NSArray.FromStrings(additionalProcessesToRecord),
                                                        !secret.PreserveClientProcess,
                                                        ViewModel.IsVideoRecording,
                                                        secret.RecordMultipleWindows,
                                                        this);
            }
            // A null launcher means nothing could be launched; a launcher without a watchdog
            // failed to start. Either case reports an error after 500 ms.
            if (launcher?.Watchdog == null)
            {
                Task.Delay(500).ContinueWith(_ => {
                    this.connectionErrorCommand.Execute(launcher == null ? "This launch configuration is not supported\nby the Secret Server OS X launcher." : "Failed to launch for unknown reasons.\nPlease check your configuration and try again.");
                });
            }
        }

        public override void LoadView()
        {
            // Fixed 600x600 root view built in code, with no nib or storyboard.
            View = new NSView(new CGRect(0, 0, 600, 600));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            ShowProperInfoMessage();
        }

        private void ShowProperInfoMessage()
        {
            // Preserved clients get a caption naming the app; others get a message with a link
            // that brings the app to the front.
            if (ViewModel?.ExternalApplicationSecret?.PreserveClientProcess ?? false)
                ShowPreserveSSHCaptionMessage();
            else
                ShowCantEmbedMessage();
        }

        private void ShowCantEmbedMessage()
        {
            string text = String.Format(Localize("TextBlock_CantEmbedded"), "Dratanor Connection Manager");
            // The last space becomes a line break, splitting the text over two lines; the
            // localized text must contain a space, or Remove gets index -1 and throws.
            int spaceIndex = text.LastIndexOf(' ');
            IUtils.LinkViewWithText(text.Remove(spaceIndex, 1).Insert(spaceIndex, "\n"), Localize("Button_Here"), Localize("TextBlock_SwitchApp"), this, Utils.ExternalAppActivate, View);
        }

        private void ShowPreserveSSHCaptionMessage()
        {
            // Only the bare name is shown, so "/Applications/Foo.app" appears as "Foo".
            string macProcessName = Path.GetFileNameWithoutExtension(ViewModel?.ExternalApplicationSecret?.MacProcessName);
            string text = String.Format(Localize("TextBlock_PreserveSSHCaption"), macProcessName);
            View.ShowInfoMessage(text);
        }

        public override void ViewDidAppear()
        {
            base.ViewDidAppear();
            // The flag is cleared before activating, so the app is raised on the first appearance
            // only.
            if (ViewModel.OpenInForeground)
            {
                ViewModel.OpenInForeground = false;
                ExternalAppActivate();
            }
        }

        public void ExternalAppActivate()
        {
            // Does nothing until a launcher exists, as on the terminal path or after a failed
            // launch.
            launcher?.Activate();
        }

        /// <summary>
        /// Exported selector for native callers; the argument is ignored.
        /// </summary>
        [Export("externalAppActivate:")]
        public void ExternalAppActivate(int type)
        {
            ExternalAppActivate();
        }

        public void TakeScreenshot(TakeScreenshotRequest request)
        {
            // The view model is cast to its base session type to read the recording flag; with no
            // launcher the screenshot passed on is null.
            request.Screenshot = new ImagesData(launcher?.ScreenShot, ((SessionViewModelBase<CreateSecretServerExternalAppSessionRequest, SecretServerSecret>)ViewModel)?.IsVideoRecording ?? false);
        }

        private void CloseSession()
        {
            // The launcher is left running for preserved clients, but the tunnel is always
            // disposed.
            if (!(ViewModel?.ExternalApplicationSecret?.PreserveClientProcess ?? false))
            {
                launcher?.Stop();
            }
            sshProxyTunnel?.Dispose();
        }

        /// <summary>
        /// Called by the launcher once the application is running, which marks the session
        /// connected.
        /// </summary>
        [Export("applicationStarted")]
        public void ConnectionStarted()
        {
            connectionSuccededCommand.Execute();
        }

        [Export("applicationFailed")]
        public void ConnectionFailed()
        {
            // Tears down the launcher and tunnel before reporting, so nothing keeps running after
            // the error.
            CloseSession();
            connectionErrorCommand.Execute("Video recording not allowed.");
        }

        [Export("applicationClosed:")]
        public void ApplicationClosed(bool allApps)
        {
            // If all recorded apps have closed, the session counts as lost; if only some have, a
            // notice replaces the first subview unless the client is preserved.
            if (allApps)
            {
                connectionLostCommand.Execute();
            }
            else
            {
                if (!(ViewModel?.ExternalApplicationSecret?.PreserveClientProcess ?? false))
                {
                    View.Subviews[0].RemoveFromSuperview();
                    // A 416x168 box centered by subtracting half its size from the view's center;
                    // in a 600x600 view its origin is (92, 216).
                    NSView multAppsInfo = new NSView(new CGRect(0.5 * View.Frame.Width - 208, 0.5 * View.Frame.Height - 84, 416, 168));
                    // 65 points wide at x 175.5, so its center is at 208, the middle of the
                    // 416-wide box.
                    NSImageView imageView = new NSImageView(new CGRect(175.5, 60, 65, 108));
                    imageView.Image = IUtils.ImageNamed("Waiting195x324");
                    // Flexible margins on all sides keep the box centered as the view resizes.
                    multAppsInfo.AutoresizingMask = NSViewResizingMask.MinXMargin | NSViewResizingMask.MaxXMargin | NSViewResizingMask.MinYMargin | NSViewResizingMask.MaxYMargin;
                    multAppsInfo.AddSubview(imageView);
                    IUtils.LabelWithFrame(new CGRect(0, 0, 416, 38), Localize("TextBlock_MultipleAreRunning"), 18, Utils.Objc("AppTextColor"), multAppsInfo).Alignment = NSTextAlignment.Center;
                    View.AddSubview(multAppsInfo);
                }
            }
        }
    }
}
