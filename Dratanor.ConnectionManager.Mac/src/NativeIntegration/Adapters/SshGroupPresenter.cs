/*
 * Presents an SSH group view model as a native view: the constructor creates an SshGroupAdapter,
 * handing it this presenter, and builds the NSView from that adapter. Edit commands forward
 * standard AppKit selectors through the shared application, and the remaining IViewPresenter
 * members return fixed values.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Presenters;
using Foundation;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
    public class SshGroupPresenter : NSObject, IViewPresenter
    {
        private readonly SshGroupViewModel viewModel;
        private readonly SshGroupAdapter adapter;

        private IMvxCommand pasteCommand;
        private IMvxCommand copyCommand;
        private IMvxCommand cutCommand;
        private IMvxCommand selectAllCommand;

        public SshGroupPresenter(SshGroupViewModel viewModel)
        {
            this.viewModel = viewModel;
            // Must come before CreateSSHGroupView, which receives the adapter; the adapter keeps
            // only a weak link back to this presenter.
            adapter = new SshGroupAdapter(viewModel, this);
            View = NativeViewProvider.CreateSSHGroupView(adapter);
        }

        public void OnClosed()
        {
            viewModel?.Close();
        }

        public NSView View { get; }

        /// <summary>
        /// Each command is built on first access and cached, so callers get the same instance every
        /// time. A null target makes SendAction deliver the selector along the responder chain,
        /// starting at the first responder.
        /// </summary>
        public IMvxCommand PasteCommand
            => pasteCommand ??= new MvxCommand(() =>
            {
                NSApplication.SharedApplication.SendAction(new ObjCRuntime.Selector("paste:"), null, null);
            });
        public IMvxCommand CopyCommand => copyCommand ??= new MvxCommand(
            () =>
            {
                NSApplication.SharedApplication.SendAction(new ObjCRuntime.Selector("copy:"), null, null);
            }
            );
        public IMvxCommand CutCommand => cutCommand ??= new MvxCommand(
            () =>
            {
                NSApplication.SharedApplication.SendAction(new ObjCRuntime.Selector("cut:"), null, null);
            }
            );
        public IMvxCommand SelectAllCommand => selectAllCommand ??= new MvxCommand(
            () =>
            {
                NSApplication.SharedApplication.SendAction(new ObjCRuntime.Selector("selectAll:"), null, null);
            }
            );

        public bool ShortcutsBlocked => false;

        public NSTextField Filter => null;

        public bool IsTranparent => false;

        public int Level => 1;

        public IMvxViewModel ViewModel => viewModel;

        public int ViewIndex => 1;

        /// <summary>
        /// Returns the same view whatever the controller, and ShowController has no effect.
        /// </summary>
        public NSView GetContentViewFor(IViewController controller)
        {
            return View;
        }

        public void ShowController(IViewController controller) { }
    }
}
