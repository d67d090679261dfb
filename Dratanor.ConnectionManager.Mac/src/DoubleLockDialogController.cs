/*
 * Builds the native password prompt for double-lock access to a secret and connects it to
 * SecretDoubleLockAccessDialogViewModel. Command slot 0 runs Cancel and slot 1 runs Continue.
 * Every alert change copies the password into the view model, and the view model's ErrorMessage
 * comes back through a binding.
 */
using System.Security;

using AppKit;
using CoreGraphics;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac;

[Register("DoubleLockDialogController")]
[MvxViewFor(typeof(SecretDoubleLockAccessDialogViewModel))]
public class DoubleLockDialogController : DialogController<DoubleLockDialogController, SecretDoubleLockAccessDialogViewModel, UnlockSecretRequest, UnlockSecretResponse> {
    private string errorMessage;

    public DoubleLockDialogController() : base()
    {
        Commands[0] = new ViewToModelCommand<DoubleLockDialogController, SecretDoubleLockAccessDialogViewModel>(
            this,
            viewModel => viewModel.CancelCommand
        );
        Commands[1] = new ViewToModelCommand<DoubleLockDialogController, SecretDoubleLockAccessDialogViewModel>(
            this,
            viewModel => viewModel.ContinueCommand
        );

        UpdateControlsInteraction = new ModelToViewInteraction<DoubleLockDialogController, SecretDoubleLockAccessDialogViewModel, Dratanor.ConnectionManager.Core.Interactions.UpdateCommandsRequest>(
            this,
            viewModel => viewModel.UpdateCommandsInteraction,
            UpdateCommandsAction
        );

        Alert = new IAlert(
            Localize("TextBlock_Header"),
            Localize("TextBlock_Description"),
            Localize("Button_Continue"),
            Localize("Button_Cancel"),
            1,
            3,
            this
        );
        // There is only one input, a secure required field, and its value is read back at index 1.
        Alert.AddTextField(Localize("TextBlock_Password"), new NSDictionary("secure", new NSNumber(true), "required", new NSNumber(true)));


        MvxFluentBindingDescriptionSet<DoubleLockDialogController, SecretDoubleLockAccessDialogViewModel> set = this.CreateBindingSet<DoubleLockDialogController, SecretDoubleLockAccessDialogViewModel>();

        set
            .Bind(this)
            .For(v => v.ErrorMessage)
            .To(mv => mv.ErrorMessage)
        ;

        set.Apply();
    }


    public string ErrorMessage {
        get { return errorMessage; }
        set { 
            errorMessage = value;
            // Shows the view model's ErrorMessage rather than the incoming value, and only while
            // HasErrors is true.
            if (ViewModel.HasErrors) Utils.ShowError(Alert, ViewModel.ErrorMessage, "*");
        }
    }

    public override void StateWasChanged(int idx, int type)
    {
        // Runs on every change, so Password always holds the field's current text.
        ViewModel.Password = Alert.ValueAtIndex(1).ToString();
    }

    protected override void ShowError()
    {
        // Clears the error with a null message and an empty marker.
        Utils.ShowError(Alert, null, "");
    }
}
