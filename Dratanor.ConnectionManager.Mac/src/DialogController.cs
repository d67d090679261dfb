/*
 * Provides the shared base for modal dialogs that draw an IAlert in a plain view and bind its
 * buttons to a view model. Derived constructors fill the two-slot Commands array and assign Alert.
 * The alert calls back through the exported buttonWasClicked: and stateWasChanged: selectors; the
 * base runs the command at the clicked index and then lets the subclass show validation errors.
 * The copy, paste and filter members return null or false.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Platforms.Mac.Presenters.Attributes;
using MvvmCross.Platforms.Mac.Views;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Mac
{
    [MvxModalPresentation()]
    public class DialogController<TDialogController, TDialogModel, TRequest, TResponse> : MvxViewController<TDialogModel>, IDialogController, ICopyPasteController where TDialogController : DialogController<TDialogController, TDialogModel, TRequest, TResponse> where TDialogModel : DialogViewModelBase<TRequest, TResponse> where TResponse : class
    {
        public int Level { get { return 2; } }
        public IAlert Alert { get; set; }
        public MvvmCross.Commands.IMvxCommand CopyCommand => null;
        public MvvmCross.Commands.IMvxCommand CutCommand => null;
        public MvvmCross.Commands.IMvxCommand PasteCommand => null;
        public MvvmCross.Commands.IMvxCommand SelectAllCommand => null;
        public NSTextField Filter => null;
        public bool IsTranparent => false;
        public bool ShortcutsBlocked => false;
        /// <summary>
        /// Indexed by the alert's button number. Slot 1 also decides whether the confirm button is
        /// enabled.
        /// </summary>
        protected ViewToModelCommand<TDialogController, TDialogModel>[] Commands = new ViewToModelCommand<TDialogController, TDialogModel>[2];
        protected ModelToViewInteraction<TDialogController, TDialogModel, UpdateCommandsRequest> UpdateControlsInteraction;

        public DialogController()
        {
            Commands = new ViewToModelCommand<TDialogController, TDialogModel>[2];
            // Reading View triggers LoadView, so the plain NSView exists before its layer is
            // requested. The view model then hears that the view is appearing before the derived
            // constructor builds the alert.
            View.WantsLayer = true;
            ViewModel.ViewAppearing();
        }

        /// <summary>
        /// Skips all setup, leaving View and the view model untouched.
        /// </summary>
        public DialogController(bool ignore)
        {
        }

        public override void LoadView()
        {
            View = new NSView();
        }

        public void Show()
        {
        }

        protected NSString Localize(string text)
        {
            return new NSString(this.ViewModel.TextSource.GetText(text));
        }

        public void UpdateCommandsAction(UpdateCommandsRequest request)
        {
            // Posts the change to the main thread, where AppKit controls must be updated. It reads
            // slot 1, so that slot must be filled before any update request arrives.
            BeginInvokeOnMainThread(() => 
            {
                Alert.ConfirmButton.Enabled = Commands[1].CanExecute();
            });
        }

        [Export("buttonWasClicked:")]
        public virtual void ButtonWasClicked(int button)
        {
            // Only indices 0 and 1 are valid here, so subclasses handle higher numbers such as
            // link button 2 before calling this. ShowError runs afterwards so that errors raised
            // by the command are displayed.
            Commands[button].Execute();
            ShowError();
        }

        [Export("stateWasChanged:type:")]
        public virtual void StateWasChanged(int idx, int type)
        {
        }

        protected virtual void ShowError()
        {
        }
    }
}
