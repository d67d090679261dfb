/*
 * Shows a reconnecting prompt as a macOS alert whose Cancel and Reconnect buttons run the view
 * model's matching commands. The constructor builds the alert, precomputes four title variants and
 * starts UpdateWindow. UpdateWindow then runs as a loop on the main thread, stepping through the
 * variants to animate the title.
 */
using System.Threading.Tasks;
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [Register(nameof(ReconnectingDialogController))]
    [MvxViewFor(typeof(ReconnectingSecretServerDialogViewModel))]
    public class ReconnectingDialogController : DialogController<ReconnectingDialogController, ReconnectingSecretServerDialogViewModel
        , ReconnectingSecretServerDialogRequest, ReconnectingSecretServerDialogResponse>
    {
        public ReconnectingDialogController()
        {
            Commands[0] = new(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new(this, viewModel => viewModel.ReconnectCommand);

            Alert = Utils.CreateAlert(ViewModel.Title, Localize("Message"), button: Localize("Button_Reconnect"), cancelButton: Localize("Button_Cancel"), controller: this);

            // Title followed by zero to three dots; UpdateWindow cycles through these to animate
            // the prompt.
            texts = new[] { ViewModel.Title, $"{ViewModel.Title}.", $"{ViewModel.Title}..", $"{ViewModel.Title}..." };
            // Starts the loop before the alert is presented; shown stays false until then, so the
            // loop keeps going.
            UpdateWindow();
        }

        private int dots;
        /// <summary>
        /// Set once the alert is seen among the active alerts, so the loop can stop after it closes
        /// rather than before it opens.
        /// </summary>
        private bool shown;
        private readonly string[] texts;

        public void UpdateWindow()
        {
            // With dots at 0, the first pass shows "Title."; after "Title..." the index wraps from
            // 4 to 0 and shows the bare title.
            if (AppPresenter.ActiveAlerts.Contains(this))
                shown = true;
            else if (shown)
                return;
            ((NSTextField)Alert.ContentView.Subviews[0]).StringValue = texts[dots = ++dots % 4];
            // Reschedules itself every 320 ms on the main thread until the alert has been shown
            // and then closed.
            Task.Delay(320).ContinueWith(_ => this.BeginInvokeOnMainThread(() => UpdateWindow()));
        }
    }
}
