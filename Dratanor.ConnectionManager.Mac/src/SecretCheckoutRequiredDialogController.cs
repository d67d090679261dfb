/*
 * Sets up the unlock-secret dialog controller. It fills the two command slots inherited from
 * DialogController with bridges to the view model's cancel and submit commands. It routes
 * UpdateCommandsInteraction to the inherited UpdateCommandsAction and builds the native alert from
 * localized header, description and button texts.
 */
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [Register("SecretCheckoutRequiredDialogController")]
    [MvxViewFor(typeof(SecretCheckoutRequiredDialogViewModel))]
    public class SecretCheckoutRequiredDialogController : DialogController<SecretCheckoutRequiredDialogController,
        SecretCheckoutRequiredDialogViewModel, UnlockSecretRequest, UnlockSecretResponse>
    {
        public SecretCheckoutRequiredDialogController() : base()
        {
            // Relies on the base constructor having created Commands with room for indexes 0 and
            // 1.
            Commands[0] = new ViewToModelCommand<SecretCheckoutRequiredDialogController, SecretCheckoutRequiredDialogViewModel>(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new ViewToModelCommand<SecretCheckoutRequiredDialogController, SecretCheckoutRequiredDialogViewModel>(this, viewModel => viewModel.SubmitCommand);
            // Whenever the view model raises UpdateCommandsInteraction, UpdateCommandsAction
            // receives its UpdateCommandsRequest.
            UpdateControlsInteraction = new ModelToViewInteraction<SecretCheckoutRequiredDialogController, SecretCheckoutRequiredDialogViewModel, UpdateCommandsRequest>(this,
                viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

            Alert = new IAlert(
                Localize("TextBlock_Header"),
                Localize("TextBlock_Description"),
                Localize("Button_Checkout"),
                Localize("Button_Cancel"), 390, 173, this);
        }
    }
}
