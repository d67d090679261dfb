/*
 * Sets up the Mac dialog for editing an RDP secret in the same way as the create dialog, differing
 * only in its view model type and in labelling the alert's button with the save resource.
 */
using System.Linq.Expressions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac;

/// <summary>
/// MvxViewFor makes MvvmCross use this controller whenever EditRdpSecretDialogViewModel is shown.
/// </summary>
[Register(nameof(EditRdpDialogController))]
[MvxViewFor(typeof(EditRdpSecretDialogViewModel))]
public class EditRdpDialogController : RdpDialogController<EditRdpDialogController, EditRdpSecretDialogViewModel>
{
    public EditRdpDialogController()
    {
        var set = this.CreateBindingSet<EditRdpDialogController, EditRdpSecretDialogViewModel>();
        set.Bind()
            .For(v => v.IsLocalDrivesEnabled)
            .To(mv => mv.IsLocalDrivesEnabled);

        // Applying the set activates the local-drives binding declared above.
        set.Apply();

        Commands = new ViewToModelCommand<EditRdpDialogController, EditRdpSecretDialogViewModel>[]
        {
            new(this, viewModel => viewModel.CancelCommand),
            new(this, viewModel => viewModel.SaveCommand),
            new(this, viewModel => viewModel.SelectSecretCommand)
        };

        // Each UpdateCommandsRequest raised by the view model's UpdateCommandsInteraction is
        // handled by the inherited UpdateCommandsAction.
        UpdateControlsInteraction =
            new ModelToViewInteraction<EditRdpDialogController, EditRdpSecretDialogViewModel, UpdateCommandsRequest>(
                this, static viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);
        CreateAlert(nameof(StringResources.Button_Save));
    }
}
