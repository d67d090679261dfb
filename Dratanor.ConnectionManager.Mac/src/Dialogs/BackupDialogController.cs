/*
 * Sets up the backup step of the export flow for BackupLocalConnectionsDialogViewModel on top of
 * ExportDialogController. The constructor binds the two dialog commands, places the alert, adds a
 * checkbox and a localized link, then evaluates the commands once. Each alert state change copies
 * the file path and the two checkbox values into the view model and refreshes the commands.
 */
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;
using MvvmCross.ViewModels;
using ObjCRuntime;

namespace Dratanor.ConnectionManager.Mac.Dialogs;

[Register("BackupDialogController")]
[MvxViewFor(typeof(BackupLocalConnectionsDialogViewModel))]
public class BackupDialogController : ExportDialogController<BackupDialogController, BackupLocalConnectionsDialogViewModel, DummyRequest, BackupLocalConnectionsResponse>
{
    public BackupDialogController() : base(5, "Button_Next", "TextBlock_FileDestination", $"{AppSettings.DataFolder}/Dratanor Connection Manager.backup.json", "TextBlock_Backup")
    {
        // Slot 0 runs CancelCommand and slot 1 runs NextCommand of the bound view model.
        Commands[0] = new(this, viewModel => viewModel.CancelCommand);
        Commands[1] = new(this, viewModel => viewModel.NextCommand);

        Alert.X = -147;
        Alert.Y = -100;

        Alert.AddCheckboxes(Utils.Objc(""), 0, null, NSArray.FromStrings(Utils.Objc("")), 0);
		Alert.AddLink(null, Localize("TextBlock_ContinueWithout"), 0, NSTextAlignment.Left, null, new CoreGraphics.CGRect(60, 53, 200, 24));

        UpdateCommandsAction(null);
    }

    [Export("StateWasChanged:type:")]
    public override void StateWasChanged(int idx, int type)
    {
        ViewModel.BackupFile = Alert.ValueAtIndex(1).ToString();
        // The cast assumes the value at index 3 is an NSNumber.
        ViewModel.IsExportPasswords = (bool)(NSNumber)Alert.ValueAtIndex(3);
        ViewModel.ContinueWithoutBackup = (bool)(NSNumber)Alert.ValueAtIndex(4);

        // Warning text is passed only while exporting passwords is on, otherwise null.
        Alert.ShowError(ViewModel.IsExportPasswords ? Localize("TextBlock_Warning") : null, null);

        // Runs after the three assignments so the commands see the new values.
        UpdateCommandsAction(null);
    }
}
