/*
 * Shows an import result as an alert whose message reports the success and failure counts, with
 * optional "view more" links that open the defaults or failed-items file. Standard buttons 0 and 1
 * both run the view model's OK command, and the links arrive in ButtonWasClicked as numbers 2 and
 * 3.
 */
using System;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;
using MvvmCross.Platforms.Mac.Views;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [Register (nameof(ImportNotifyDialogController))]
    [MvxViewFor(typeof(ImportNotifyDialogViewModel))]
    public class ImportNotifyDialogController : DialogController<ImportNotifyDialogController, ImportNotifyDialogViewModel, ImportNotifyDialogRequest, BoolDialogResponse>
    {
        public ImportNotifyDialogController ()
        {
            // Both slots share one command, so either standard button only acknowledges the
            // dialog.
            Commands[0] = Commands[1] = new ViewToModelCommand<ImportNotifyDialogController, ImportNotifyDialogViewModel>(this, viewModel => viewModel.OkCommand);
            var message = string.Format(Localize(ViewModel.FailedCount == 0 ? "import_success_summary" : "import_failed_summary"), ViewModel.SuccessCount, ViewModel.FailedCount);
            Alert = Utils.CreateAlert(message, null, null, null, Localize("Button_Ok"), null, this);
            if (ViewModel.PathToDefaults != null)
            {
                // Shifts the link right 10 points per extra digit in the count so it clears the
                // number in the message; 250 gives a Log of about 2.4, truncated to 2, so the
                // offset is 20.
                var offset = 10 * (int) Math.Log(ViewModel.SuccessCount, 10.0);
                // The defaults link's position depends on whether the failed link is shown too.
                var frame = ViewModel.PathToFailed != null ? new CGRect(274 + offset, 129f, 92f, 18f) : 
                    new CGRect(318 + offset, 107.5, 110, 21);
                // Tag 2 is what ButtonWasClicked maps to the defaults path.
                Alert.AddLink(Localize("Link_ViewMore"), null, 2, NSTextAlignment.Left, null, frame);
            }
            if (ViewModel.PathToFailed != null)
            {
                var offset = 10 * (int) Math.Log(ViewModel.FailedCount, 10.0);
                Alert.AddLink(Localize("Link_ViewMore"), null, 3, NSTextAlignment.Left, null, new CGRect(216 + offset, 106f, 92f, 18f));
            }
        }

        public override void ButtonWasClicked(int button)
        {
            // Numbers 2 and 3 are the links; 0 and 1 fall through to the base handling.
            if (button > 1)
            {
                AppKit.NSWorkspace.SharedWorkspace.OpenUrl(Foundation.NSUrl.FromFilename(button == 2 ? ViewModel.PathToDefaults : ViewModel.PathToFailed), 
                    NSWorkspaceLaunchOptions.Default, new NSDictionary(), out NSError _);
            }
            else
            {
                base.ButtonWasClicked(button);
            }
        }
    }
}
