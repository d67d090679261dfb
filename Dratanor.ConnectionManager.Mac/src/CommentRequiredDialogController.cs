/*
 * Builds the native alert for a secret that requires a comment before it can be unlocked, and
 * keeps it in sync with SecretCommentRequiredDialogViewModel. The layout changes when a ticket
 * system is required: a ticket-system pop-up and a ticket-number field are inserted before the
 * reason field, which shifts every later alert index. StateWasChanged copies alert values into the
 * view model on each change. The view model's ErrorMessage reaches the alert through a binding
 * into this controller's ErrorMessage setter.
 */
using System.Security;

using AppKit;
using CoreGraphics;
using Foundation;

using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.SecretServer.Models;

namespace Dratanor.ConnectionManager.Mac;

[Register("CommentRequiredDialogController")]
[MvxViewFor(typeof(SecretCommentRequiredDialogViewModel))]
public class CommentRequiredDialogController : DialogController<CommentRequiredDialogController, SecretCommentRequiredDialogViewModel, UnlockSecretRequest, UnlockSecretResponse>, INSToolTipOwner {
    private string errorMessage;

    /// <summary>
    /// The constructor reads ViewModel, so the view model must be available once the base
    /// constructor has run.
    /// </summary>
    public CommentRequiredDialogController() : base()
    {
        Commands[0] = new ViewToModelCommand<CommentRequiredDialogController, SecretCommentRequiredDialogViewModel>(
            this,
            viewModel => viewModel.CancelCommand
        );
        Commands[1] = new ViewToModelCommand<CommentRequiredDialogController, SecretCommentRequiredDialogViewModel>(
            this,
            viewModel => viewModel.SaveCommand
        );

        UpdateControlsInteraction = new ModelToViewInteraction<CommentRequiredDialogController, SecretCommentRequiredDialogViewModel, Dratanor.ConnectionManager.Core.Interactions.UpdateCommandsRequest>(
            this,
            viewModel => viewModel.UpdateCommandsInteraction,
            UpdateCommandsAction
        );

        // Both numeric arguments are larger when a ticket system is required (5/10 instead of
        // 3/6), because that layout has two extra controls.
        Alert = new IAlert(
            Localize("TextBlock_Header"),
            null,
            Localize(ViewModel.IsCheckoutRequired ? "Button_CheckOut" : "Button_Save"),
            Localize("Button_Cancel"),
            ViewModel.IsTicketSystemRequired ? 5 : 3,
            ViewModel.IsTicketSystemRequired ? 10 : 6,
            this
        );
        Alert.AddTextField(Localize("TextBlock_SecretName"), new NSDictionary("value", ViewModel.SecretName, "disabled", new NSNumber(true)));
        Alert.AddTextField(Localize("TextBlock_Email"), new NSDictionary("value", ViewModel.Email, "disabled", new NSNumber(true)));
        if (ViewModel.IsTicketSystemRequired) {
            string[] ticketNames = new string[ViewModel.TicketSystems.Count];
            for (int i = 0; i < ticketNames.Length; i++) {
                ticketNames[i] = ViewModel.TicketSystems[i].Name;
            }
            NSArray ticketArray = NSArray.FromStrings(ticketNames);

            Alert.AddPopUpButton(Localize("TextBlock_TicketSystem"), null, ticketArray, 1, 0);
            Alert.AddTextField(Utils.Objc(ViewModel.TicketSystemFieldName), new NSDictionary("required", new NSNumber(true), "mutable", new NSNumber(true)));
            // The label at index 4 is truncated in the middle, and the tool tip shows the full
            // ticket field name through GetStringForToolTip.
            var ticketFieldLabel = (NSTextField)Alert.FieldAtIndex(4);
            ticketFieldLabel.LineBreakMode = NSLineBreakMode.TruncatingMiddle;
            ticketFieldLabel.AddToolTip(ticketFieldLabel.Bounds, this, (nint)0);
        }
        // The reason field is added last, so it sits at index 8 with ticket controls and at index
        // 4 without them.
        Alert.AddTextField(Utils.Objc(ViewModel.ReasonFieldName), new NSDictionary("wide", new NSNumber(true), "required", new NSNumber(true), "mutable", new NSNumber(true)));

        MvxFluentBindingDescriptionSet<CommentRequiredDialogController, SecretCommentRequiredDialogViewModel> set = this.CreateBindingSet<CommentRequiredDialogController, SecretCommentRequiredDialogViewModel>();

        set
            .Bind(this)
            .For(v => v.ErrorMessage)
            .To(mv => mv.ErrorMessage)
        ;

        set.Apply();
    }


    /// <summary>
    /// The binding fills this setter. The error is drawn only while the view model reports
    /// HasErrors, at index 5 or 4 depending on the layout.
    /// </summary>
    public string ErrorMessage {
        get { return errorMessage; }
        set { 
            errorMessage = value;
            if (ViewModel.HasErrors) Utils.ShowError(Alert, errorMessage, ViewModel.IsTicketSystemRequired ? 5 : 4, ".");
        }
    }


    public string GetStringForToolTip(NSView view, nint tag, CGPoint point, nint data)
    {
        return ViewModel.TicketSystemFieldName;
    }

    /// <summary>
    /// Runs on each alert change and copies the current values into the view model.
    /// </summary>
    public override void StateWasChanged(int idx, int type)
    {
        if (ViewModel.IsTicketSystemRequired)
        {
            // The pop-up value at index 3 is read as the selected position and used to index
            // TicketSystems.
            ViewModel.SelectedTicketSystem = ViewModel.TicketSystems[(int)(NSNumber)Alert.ValueAtIndex(3)];
            ViewModel.TicketSystemField = Alert.ValueAtIndex(5).ToString();
        }

        ViewModel.Comment = Alert.ValueAtIndex(ViewModel.IsTicketSystemRequired ? 8 : 4).ToString();

        if (ViewModel.IsTicketSystemRequired)
        {
            // Runs when the pop-up itself changed (idx 3), or when the selected system forces
            // ChangeDescription. The labels at 4 and 7 are then rewritten from the view model's
            // field names, after SelectedTicketSystem has been assigned above.
            if (idx == 3 || ViewModel.SelectedTicketSystem.ForceRequireTicketNumber == SecretServer.Models.SecretServer.ForceRequireTicketSystemOptions.ChangeDescription)
            {
                Alert.SetValue(Utils.Objc(ViewModel.TicketSystemFieldName), 4);
                Alert.SetValue(Utils.Objc(ViewModel.ReasonFieldName), 7);
            }
        }
    }

    /// <summary>
    /// Clears the error area at the same index the ErrorMessage setter uses, passing a null message
    /// and an empty marker.
    /// </summary>
    protected override void ShowError()
    {
        Utils.ShowError(Alert, null, ViewModel.IsTicketSystemRequired ? 5 : 4, "");
    }
}
