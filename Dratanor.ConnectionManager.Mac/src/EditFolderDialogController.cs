/*
 * Builds the native alert for editing an existing folder and keeps it in step with
 * EditFolderDialogViewModel. It follows the create dialog's layout and flow: commands and the
 * update interaction are wired first, then come a header, the folder-name field at index 1 and a
 * CredentialsController from index 3. Here the name field is pre-filled with the current name, the
 * parent comes from ParentFolder, and the confirm button is labelled Save.
 */
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Interactions;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [MvxViewFor(typeof(EditFolderDialogViewModel))]
	[Register(nameof(EditFolderDialogController))]
    public class EditFolderDialogController : DialogController<EditFolderDialogController, EditFolderDialogViewModel, EditFolderRequest, FolderDialogResponse>
    {
		CredentialsController<EditFolderRequest, FolderDialogResponse> Credentials;

        public EditFolderDialogController()
        {
			// Each entry ties one view-model command (cancel, confirm, select secret) to this
			// controller.
			Commands = new ViewToModelCommand<EditFolderDialogController, EditFolderDialogViewModel>[] { 
				new ViewToModelCommand<EditFolderDialogController, EditFolderDialogViewModel>(this, viewModel => viewModel.CancelCommand), 
				new ViewToModelCommand<EditFolderDialogController, EditFolderDialogViewModel>(this, viewModel => viewModel.ConfirmCommand), 
				new ViewToModelCommand<EditFolderDialogController, EditFolderDialogViewModel>(this, viewModel => viewModel.SelectSecretCommand), 
			};
			UpdateControlsInteraction = new ModelToViewInteraction<EditFolderDialogController, EditFolderDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

			Alert = new IAlert(Localize("TextBlock_EditFolder"), Localize("TextBox_Text"),
                Localize("Button_Save"), Localize("Button_Cancel"), 4.3, 10, this);
			Alert.AddTextField(Localize("TextBlock_GeneralInfo"), new NSDictionary("empty", new NSNumber(true), "shift", new NSNumber(45)));
			// Pre-filled with ViewModel.Name; the description and tooltip show the parent folder.
			Alert.AddTextField(Localize("TextBlock_FolderName"),  new NSDictionary("description", ViewModel.TextSource.GetText("TextBlock_ParentFolder") + ViewModel.ParentFolder, "tooltip", ViewModel.ParentFolder, "value", ViewModel.Name));
			// Shares the alert and view model. Credential controls start at index 3, and the view
			// model can disable storing credentials.
			Credentials = new CredentialsController<EditFolderRequest, FolderDialogResponse>(Alert, ViewModel, 3, 80, ViewModel.DisableStoreCredentials);
		}

		public override void StateWasChanged(int idx, int type)
        {
			// Copies the folder name back on every alert change, before the credentials block
			// handles the event.
			ViewModel.Name = Alert.ValueAtIndex(1).ToString();
			Credentials.StateWasChanged(idx, type);
		}

        protected override void ShowError()
        {
            // The error message is shown only when the view model reports errors.
            if (ViewModel.HasErrors)
                Utils.ShowError(Alert, ViewModel.ErrorMessage, ".");
        }
    }
}
