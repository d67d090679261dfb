/*
 * Builds a dialog that asks for a user name and password, bridging slots 0 and 1 to the view
 * model's Cancel and Continue commands. The alert gets two text fields, and StateWasChanged copies
 * their values back into the view model and refreshes the commands.
 */
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.ViewModels;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;

namespace Dratanor.ConnectionManager.Mac
{
    [Register("UsernamePasswordDialogController")]
    [MvxViewFor(typeof(ConfirmUsernamePasswordDialogViewModel))]
    public class UsernamePasswordDialogController : DialogController<UsernamePasswordDialogController,
        ConfirmUsernamePasswordDialogViewModel, ConfirmUsernamePasswordRequest, ConfirmUsernamePasswordResponse>
    {
        public UsernamePasswordDialogController() : base()
        {
            Commands[0] = new ViewToModelCommand<UsernamePasswordDialogController, ConfirmUsernamePasswordDialogViewModel>(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new ViewToModelCommand<UsernamePasswordDialogController, ConfirmUsernamePasswordDialogViewModel>(this, viewModel => viewModel.ContinueCommand);
            Alert = new IAlert(
                Localize("TextBlock_Header"),
                null,
                null,
                Localize("Button_Continue"),
                Localize("Button_Cancel"), 400, 165, 1, this);
            // The current user name is passed as the field's initial value unless it equals the
            // empty string; otherwise no options dictionary is given.
            Alert.AddTextField(Localize("TextBlock_UserName"), ViewModel.UserName != ""
                ? new NSDictionary("value", Utils.Objc(ViewModel.UserName)) : null);
            // Only the label text changes with NeedPasswordForLogin; the password field always
            // gets the secure option.
            Alert.AddTextField(Localize(ViewModel.NeedPasswordForLogin ? "TextBlock_Password_Required"
                : "TextBlock_Password"), new NSDictionary("secure", new NSNumber(true)));
        }

        /// <summary>
        /// Exported under this selector so native code can call it. idx and type are ignored, so
        /// every change rereads both values before UpdateCommandsAction(null) refreshes the
        /// commands.
        /// </summary>
        [Export("stateWasChanged:type:")]
        public override void StateWasChanged(int idx, int type)
        {
            ViewModel.UserName = Alert.ValueAtIndex(1).ToString();
            ViewModel.Password = Alert.ValueAtIndex(3).ToString();
            UpdateCommandsAction(null);
        }
    }
}
