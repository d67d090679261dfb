/*
 * Builds the storage-creation dialog, whose fields depend on locked mode: data folder, password
 * and confirmation normally, or password, confirmation and backup file in locked mode. Every state
 * change pushes all field values into the view model. Cancel and Create occupy button slots 0 and
 * 1, and an update interaction enables the confirm button whenever the create command can run. A
 * browse link, reported as button 2, opens a picker that writes into the path field, and
 * validation errors are shown after each command.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Utils;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [Register(nameof(CreateStorageDialogController))]
    [MvxViewFor(typeof(CreateStorageDialogViewModel))]
    public class CreateStorageDialogController : DialogController<CreateStorageDialogController, CreateStorageDialogViewModel, bool, BoolDialogResponse>
    {
        public CreateStorageDialogController()
        {
            Commands[0] = new ViewToModelCommand<CreateStorageDialogController, CreateStorageDialogViewModel>(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new ViewToModelCommand<CreateStorageDialogController, CreateStorageDialogViewModel>(this, viewModel => viewModel.CreateStorageCommand);
            // Binds the view model's update interaction to UpdateCommandsAction, which enables the
            // confirm button from CreateStorageCommand's CanExecute.
            UpdateControlsInteraction = new ModelToViewInteraction<CreateStorageDialogController, CreateStorageDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

            // The confirm label is Create for a new storage and Next otherwise. The dismiss label
            // is Cancel or Exit, depending on HasCancelButton.
            Alert = new IAlert(Localize("TextBlockHeader_CreateNewStorage"), Utils.Objc(string.Format(Localize("TextBlock_LogoText"), "Dratanor Connection Manager", " ")), Localize(ViewModel.CreateNew ? "Button_Create" : "Button_Next"), Localize(ViewModel.HasCancelButton ? "Button_Cancel" : "Button_Exit"), 3, AppSettings.LockedModeEnabled ? 6 : 7, this);
            if (!AppSettings.LockedModeEnabled)
            {
                // The disabled value is 0 only when both the view model and the app settings allow
                // editing the path; otherwise it is 0.5.
                Alert.AddTextField(Localize("TextBlock_DataFolder"), new NSDictionary("value", ViewModel.DataFolder, "disabled", new NSNumber(ViewModel.EditableFolderPath && AppSettings.EditableUrls ? 0d : 0.5)));
            }
            Alert.AddTextField(Localize("TextBlock_Password"), new NSDictionary("secure", new NSNumber(true), "description", Localize("TextBlock_PasswordRequirement")));
            Alert.AddTextField(Localize("TextBlock_ConfirmPassword"), new NSDictionary("secure", new NSNumber(true)));
            if (AppSettings.LockedModeEnabled)
            {
                Alert.AddTextField(Localize("TextBlock_BackupFile"), new NSDictionary("value", ViewModel.BackupFile, "disabled", new NSNumber(AppSettings.EditableUrls ? 0d : 0.5)));
            }
            if (AppSettings.LockedModeEnabled || ViewModel.EditableFolderPath)
            {
                // Browse reports button 2. Its y position is 105 in locked mode and 254 otherwise,
                // following the different field layouts.
                Alert.AddLink(Localize("Button_Browse"), null, 2, NSTextAlignment.Right, null, new CGRect(563, AppSettings.LockedModeEnabled ? 105 : 254, 46, 16));
            }
        }

        /// <summary>
        /// Every field is read on each change, whichever one changed. Indices 1, 3 and 5 map to the
        /// first, second and third text fields added in the constructor. Reordering those
        /// AddTextField calls means updating these indices and the ones passed to the file pickers.
        /// </summary>
        public override void StateWasChanged(int idx, int type)
        {
            if (AppSettings.LockedModeEnabled)
            {
                ViewModel.SetConfirmPasswordCommand.Execute((Alert.ValueAtIndex(3)).ToString().ToSecureString());
                ViewModel.SetPasswordCommand.Execute((Alert.ValueAtIndex(1)).ToString().ToSecureString());
                ViewModel.BackupFile = (Alert.ValueAtIndex(5)).ToString();
            }
            else
            {
                ViewModel.SetConfirmPasswordCommand.Execute((Alert.ValueAtIndex(5)).ToString().ToSecureString());
                ViewModel.SetPasswordCommand.Execute((Alert.ValueAtIndex(3)).ToString().ToSecureString());
                ViewModel.DataFolder = (Alert.ValueAtIndex(1)).ToString();
            }
        }

        public override void ButtonWasClicked(int button)
        {
            if (button == 2 && AppSettings.LockedModeEnabled)
            {
                // In locked mode the picker offers json or any file and writes to index 5, the
                // backup file field. Otherwise the folder picker writes to index 1, the data
                // folder field.
                new SelectFileDialogController(["json", "*"], "Backup From:", "Backup").Run(this, 5);
            }
            else if (button == 2)
            {
                SelectFileDialogController.Run(this, 1);
            }
            else
            {
                // Buttons 0 and 1 fall through to the Cancel and Create commands in the base
                // class.
                base.ButtonWasClicked(button);
            }
        }

        protected override void ShowError()
        {
            if (this.ViewModel.HasErrors)
            {
                // Each marker is "." when that property has at least one error and empty
                // otherwise. MoveNext on a fresh enumerator returns true only for a non-empty
                // sequence.
                string passwordMarker = this.ViewModel.GetErrors("Password").GetEnumerator().MoveNext() ? "." : "";
                string confirmPasswordMarker = this.ViewModel.GetErrors("ConfirmPassword").GetEnumerator().MoveNext() ? "." : "";
                Utils.ShowError(Alert, this.ViewModel.ErrorMessage, passwordMarker, confirmPasswordMarker);
            }
        }
    }
}
