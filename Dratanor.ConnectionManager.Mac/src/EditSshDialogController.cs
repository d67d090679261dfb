/*
 * Mac dialog for editing an existing SSH secret, tied to EditSshSecretDialogViewModel through the
 * shared SshDialogController base. It repeats the create dialog's wiring with edit types: two
 * one-way bindings, wrapped cancel, save and select-secret commands, and add and remove tunnel
 * commands. Its CreateAlert call passes Button_Save instead of Button_Create.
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
	/// MvvmCross uses MvxViewFor to match this controller to the edit view model, and Register
	/// gives it an Objective-C name.
	/// </summary>
	[Register("EditSshDialogController")]
	[MvxViewFor(typeof(EditSshSecretDialogViewModel))]
    public class EditSshDialogController : SshDialogController<EditSshDialogController, EditSshSecretDialogViewModel>
	{
		public EditSshDialogController() : base()
		{
			CreateBindingSet<EditSshDialogController, EditSshSecretDialogViewModel>()
				.Bind(this)
				.For(v => v.PresetColors)
				.To(mv => mv.PresetColors)
				.Bind(this)
				.For(v => v.TunnelsCount)
				.To(mv => mv.TunnelsCount)
				.Apply();

			// This array holds only the three general commands, while the tunnel commands are
			// stored in their own fields.
			Commands = new ViewToModelCommand<EditSshDialogController, EditSshSecretDialogViewModel>[]
			{
				new ViewToModelCommand<EditSshDialogController, EditSshSecretDialogViewModel>(
					this,
					viewModel => viewModel.CancelCommand),
				new ViewToModelCommand<EditSshDialogController, EditSshSecretDialogViewModel>(
					this,
					viewModel => viewModel.SaveCommand),
				new ViewToModelCommand<EditSshDialogController, EditSshSecretDialogViewModel>(
					this,
					viewModel => viewModel.SelectSecretCommand)
			};

			addTunnelCommand = new ViewToModelCommand<EditSshDialogController, EditSshSecretDialogViewModel>(
				this,
				viewModel => viewModel.AddTunnelCommand);

			removeTunnelCommand = new ViewToModelCommandWithArgument<EditSshDialogController, EditSshSecretDialogViewModel, Common.Models.SshTunnel>(
				this,
				viewModel => viewModel.RemoveTunnelCommand);

			// UpdateCommandsAction handles each UpdateCommandsRequest that the view model raises
			// through UpdateCommandsInteraction.
			UpdateControlsInteraction = new ModelToViewInteraction<EditSshDialogController, EditSshSecretDialogViewModel, UpdateCommandsRequest>(
				this,
				viewModel => viewModel.UpdateCommandsInteraction,
				UpdateCommandsAction);

			CreateAlert("Button_Save");
		}
	}
}
