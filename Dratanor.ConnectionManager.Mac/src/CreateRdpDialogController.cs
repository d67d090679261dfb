/*
 * Sets up the Mac dialog for creating an RDP secret, all in its constructor: it binds the
 * controller's IsLocalDrivesEnabled to the view model's, wraps the view model's cancel, save and
 * select-secret commands, routes the view model's update-commands requests to
 * UpdateCommandsAction, and builds the alert with a create button.
 */
using System.Linq.Expressions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac;

/// <summary>
/// Register exposes the class to the Objective-C runtime under its own name, and MvxViewFor tells
/// MvvmCross to pair it with CreateRdpSecretDialogViewModel.
/// </summary>
[Register(nameof(CreateRdpDialogController))]
[MvxViewFor(typeof(CreateRdpSecretDialogViewModel))]
public class CreateRdpDialogController : RdpDialogController<CreateRdpDialogController, CreateRdpSecretDialogViewModel>
{
    public CreateRdpDialogController()
    {
        var set = this.CreateBindingSet<CreateRdpDialogController, CreateRdpSecretDialogViewModel>();
        set.Bind()
            .For(v => v.IsLocalDrivesEnabled)
            .To(mv => mv.IsLocalDrivesEnabled);

        // The binding described above takes effect only once the set is applied.
        set.Apply();

        Commands = new ViewToModelCommand<CreateRdpDialogController, CreateRdpSecretDialogViewModel>[]
        {
            new(this, viewModel => viewModel.CancelCommand),
            new(this, viewModel => viewModel.SaveCommand),
            new(this, viewModel => viewModel.SelectSecretCommand)
        };

        UpdateControlsInteraction =
            new ModelToViewInteraction<CreateRdpDialogController, CreateRdpSecretDialogViewModel, UpdateCommandsRequest>(
                this, static viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

        // nameof passes the resource key as a string, not the localized button text.
        CreateAlert(nameof(StringResources.Button_Create));
    }
}
