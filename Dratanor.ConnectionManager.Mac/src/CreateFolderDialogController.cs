/*
 * Builds the native alert for creating a folder and keeps it in step with
 * CreateFolderDialogViewModel. The constructor first wires the view-model commands and the
 * command-update interaction. It then lays out the alert: a general-info header, the folder-name
 * field read back at index 1, and a CredentialsController block starting at index 3. Each state
 * change reaches StateWasChanged, which copies the name into the view model and then passes the
 * event to the credentials block.
 */
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Interactions;
using Foundation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [MvxViewFor(typeof(CreateFolderDialogViewModel))]
	[Register(nameof(CreateFolderDialogController))]
    public class CreateFolderDialogController : DialogController<CreateFolderDialogController, CreateFolderDialogViewModel, CreateFolderRequest, FolderDialogResponse>
    {
		CredentialsController<CreateFolderRequest, FolderDialogResponse> Credentials;

        public CreateFolderDialogController()
        {
			// Each entry ties one view-model command (cancel, confirm, select secret) to this
			// controller.
			Commands = new ViewToModelCommand<CreateFolderDialogController, CreateFolderDialogViewModel>[] { 
				new ViewToModelCommand<CreateFolderDialogController, CreateFolderDialogViewModel>(this, viewModel => viewModel.CancelCommand), 
				new ViewToModelCommand<CreateFolderDialogController, CreateFolderDialogViewModel>(this, viewModel => viewModel.ConfirmCommand), 
				new ViewToModelCommand<CreateFolderDialogController, CreateFolderDialogViewModel>(this, viewModel => viewModel.SelectSecretCommand), 
			};
			UpdateControlsInteraction = new ModelToViewInteraction<CreateFolderDialogController, CreateFolderDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

			Alert = new IAlert(Localize("TextBlock_CreateNewFolder"), Localize("TextBox_Text"),
                Localize("Button_Create"), Localize("Button_Cancel"), 4.3, 10, this);
			Alert.AddTextField(Localize("TextBlock_GeneralInfo"), new NSDictionary("empty", new NSNumber(true), "shift", new NSNumber(45)));
			// The folder-name field starts empty. Its description shows the parent path from
			// TargetPath, which also serves as the tooltip.
			Alert.AddTextField(Localize("TextBlock_FolderName"), new NSDictionary("description", ViewModel.TextSource.GetText("TextBlock_ParentFolder") + ViewModel.TargetPath, "tooltip", ViewModel.TargetPath));
            // Credential controls are added to the same alert from index 3 and share this view
            // model. The view model can disable storing credentials.
            Credentials = new CredentialsController<CreateFolderRequest, FolderDialogResponse>(Alert, ViewModel, 3, 80, ViewModel.DisableStoreCredentials);
		}

        public override void StateWasChanged(int idx, int type)
        {
			// The name is re-read from field 1 on every change, whichever control fired, so the
			// view model holds the current text.
			ViewModel.Name = Alert.ValueAtIndex(1).ToString();
			Credentials.StateWasChanged(idx, type);
		}

        protected override void ShowError()
        {
            // Nothing is shown when the view model reports no errors.
            if (ViewModel.HasErrors)
                Utils.ShowError(Alert, ViewModel.ErrorMessage, ".");
        }
    }
}
