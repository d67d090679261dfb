/*
 * Builds the session-inactivity dialog. Both command slots point at one bridge to OkCommand, and
 * the alert shows the view model's message with a single localized OK button.
 */
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using MvvmCross.ViewModels;
using Foundation;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;

namespace Dratanor.ConnectionManager.Mac
{
    [Register("SessionInactivityController")]
    [MvxViewFor(typeof(SessionInactivityDialogViewModel))]
    public class SessionInactivityController : DialogController<SessionInactivityController, SessionInactivityDialogViewModel,
        SessionInactivityDialogRequest, BoolDialogResponse>
    {
        public SessionInactivityController() : base()
        {
            Commands[0] = Commands[1] = new ViewToModelCommand<SessionInactivityController, SessionInactivityDialogViewModel>(
                this, viewModel => viewModel.OkCommand);

            // ViewModel.Message is read here, so the view model must already be available when the
            // constructor runs.
            Alert = Utils.CreateAlert(ViewModel.Message, " ", null, null, Localize("Button_Ok"), null, this);
        }
    }
}
