/*
 * Shows an error view model as a macOS alert, with both alert buttons bound to the view model's OK
 * command and the alert built from the view model's message, an error image and a localized button
 * label.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [Register(nameof(ErrorDialogController))]
    [MvxViewFor(typeof(ErrorDialogViewModel))]
    public class ErrorDialogController : DialogController<ErrorDialogController, ErrorDialogViewModel
        , ErrorDialogRequest, BoolDialogResponse>
    {
        public ErrorDialogController()
        {
            // Both buttons run OkCommand, so dismissing the alert either way has the same result.
            Commands[0] = Commands[1] = new(this, viewModel => viewModel.OkCommand);

            // ViewModel is read while the constructor runs, so the view model has to be set by
            // then.
            Alert = Utils.CreateAlert(ViewModel.Message
                , image: Utils.Objc("Error90x90"), button: Localize("Button_Text"), controller: this);
        }
    }
}
