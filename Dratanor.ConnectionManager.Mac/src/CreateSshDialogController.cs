/*
 * Mac dialog for creating an SSH secret, tied to CreateSshSecretDialogViewModel through the shared
 * SshDialogController base. The constructor does all the wiring: it binds two view-model values
 * into the view, wraps the cancel, save and select-secret commands, the add and remove tunnel
 * commands, and the interaction that updates commands.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Structures;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using Dratanor.ConnectionManager.Mac.Helpers;

namespace Dratanor.ConnectionManager.Mac
{
	/// <summary>
	/// Register exposes the class to the Objective-C runtime under this name, and MvxViewFor lets
	/// MvvmCross pick this view for the create view model.
	/// </summary>
	[Register("CreateSshDialogController")]
	[MvxViewFor(typeof(CreateSshSecretDialogViewModel))]
    public class CreateSshDialogController : SshDialogController<CreateSshDialogController, CreateSshSecretDialogViewModel>
    {
		public CreateSshDialogController() : base()
		{
			// Both bindings run one way, from view model to controller, and take effect once Apply
			// is called.
			CreateBindingSet<CreateSshDialogController, CreateSshSecretDialogViewModel>()
				.Bind(this)
				.For(v => v.PresetColors)
				.To(mv => mv.PresetColors)
				.Bind(this)
				.For(v => v.TunnelsCount)
				.To(mv => mv.TunnelsCount)
				.Apply();

			Commands = new ViewToModelCommand<CreateSshDialogController, CreateSshSecretDialogViewModel>[]
			{
				new ViewToModelCommand<CreateSshDialogController, CreateSshSecretDialogViewModel>(
					this,
					viewModel => viewModel.CancelCommand),
				new ViewToModelCommand<CreateSshDialogController, CreateSshSecretDialogViewModel>(
					this,
					viewModel => viewModel.SaveCommand),
				new ViewToModelCommand<CreateSshDialogController, CreateSshSecretDialogViewModel>(
					this,
					viewModel => viewModel.SelectSecretCommand)
			};

			addTunnelCommand = new ViewToModelCommand<CreateSshDialogController, CreateSshSecretDialogViewModel>(
				this,
				viewModel => viewModel.AddTunnelCommand);

			// Removing a tunnel needs to know which one, so this command carries an SshTunnel
			// argument.
			removeTunnelCommand = new ViewToModelCommandWithArgument<CreateSshDialogController, CreateSshSecretDialogViewModel, Common.Models.SshTunnel>(
				this,
				viewModel => viewModel.RemoveTunnelCommand);

			UpdateControlsInteraction = new ModelToViewInteraction<CreateSshDialogController, CreateSshSecretDialogViewModel, UpdateCommandsRequest>(
				this,
				viewModel => viewModel.UpdateCommandsInteraction,
				UpdateCommandsAction);

			// This key is the only value that differs from the edit dialog.
			CreateAlert("Button_Create");
		}
	}
}
