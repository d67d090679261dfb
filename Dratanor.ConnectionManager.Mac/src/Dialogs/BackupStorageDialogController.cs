/*
 * Drives a macOS alert bound to BackupStorageDialogViewModel, showing a destination field seeded
 * from the view model's BackupFolder plus Browse and Learn More links. The constructor wires the
 * exit, next and learn-more commands before building the alert. Field edits flow back into the
 * view model and refresh command state, while the Browse link's tag opens a file selector instead
 * of reaching the base handler.
 */
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac.Dialogs
{
    [Register("BackupStorageDialogController")]
    [MvxViewFor(typeof(BackupStorageDialogViewModel))]
    public class BackupStorageDialogController : DialogController<BackupStorageDialogController, BackupStorageDialogViewModel, DummyRequest, BoolDialogResponse>
    {
        public BackupStorageDialogController()
        {
            Commands = [
                new(this, viewModel => viewModel.ExitCommand),
                new(this, viewModel => viewModel.NextCommand),
                new(this, viewModel => viewModel.LearnMoreCommand),
            ];

            Alert = new(Localize("TextBlock_Title"), Localize("TextBlock_Message"), null, Localize("Button_Next"), Localize("Button_Exit"), 1, 3, 1, this);
            Alert.AddTextField(Localize("TextBlock_FileDestination"), new NSDictionary("value", ViewModel.BackupFolder, "disabled", new NSNumber(AppSettings.EditableUrls ? 0.0 : 0.5)));
            // Tag 3 here is the value ButtonWasClicked checks to intercept Browse.
            Alert.AddLink(Localize("Button_Browse"), null, 3, AppKit.NSTextAlignment.Right, null, new(563, 105, 46, 16));
            Alert.AddLink(Localize("Button_LearnMore"), null, IAlert.Tag.LearnMore, AppKit.NSTextAlignment.Left, null, new(30, 42, 86, 18));

            (Alert.Content.Subviews[0] as AppKit.NSTextField).Font = IUtils.FontWithType(IUtils.FontType.Bold, 18);
            // Runs after the alert and its field exist, so command state starts out matching the
            // seeded folder.
            UpdateCommandsAction(null);
        }

        public override void StateWasChanged(int idx, int type)
        {
            // Copies the value at index 1 back into the view model before refreshing, so commands
            // see the edited folder.
            ViewModel.BackupFolder = Alert.ValueAtIndex(1).ToString();
            UpdateCommandsAction(null);
        }

        public override void ButtonWasClicked(int button)
        {
            if (button == 3)
            {
                SelectFileDialogController.Run(this, 1, null, null);
            }
            else
            {
                // Every other tag, including Learn More, goes to the base handling.
                base.ButtonWasClicked(button);
            }
        }

        protected override void ShowError() => Utils.ShowError(Alert, ViewModel.ErrorMessage);
    }
}
