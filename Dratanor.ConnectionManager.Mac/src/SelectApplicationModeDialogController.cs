/*
 * Runs a setup dialog where the user picks an application mode in a native alert, kept in step
 * with SelectApplicationModeDialogViewModel. The constructor builds the alert; only in Advanced
 * mode does it add a third mode checkbox, a data-folder field and a Browse link. StateWasChanged
 * pushes alert edits into the view model, and the StorageMode binding pushes view-model changes
 * back into the checkboxes. Browse opens a file dialog aimed at the folder field.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.Helpers;
using Dratanor.ConnectionManager.Mac.Native;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
#pragma warning disable CA1416
#pragma warning disable CA1422

namespace Dratanor.ConnectionManager.Mac;

[Register(nameof(SelectApplicationModeDialogController))]
[MvxViewFor(typeof(SelectApplicationModeDialogViewModel))]
public class SelectApplicationModeDialogController : DialogController<SelectApplicationModeDialogController, SelectApplicationModeDialogViewModel, bool, SelectApplicationModeResponse>
{
    [DynamicDependency("callback_73_Dratanor_ConnectionManager_Mac_SelectApplicationModeDialogController__ctor", typeof(__Registrar_Callbacks__))]
    public SelectApplicationModeDialogController()
    {
        // Entries forward to the view model's Cancel, Next and Help commands, in that order.
        Commands = new ViewToModelCommand<SelectApplicationModeDialogController, SelectApplicationModeDialogViewModel>[3]
        {
            new(this, viewModel => viewModel.CancelCommand),
            new(this, viewModel => viewModel.NextCommand),
            new(this, viewModel => viewModel.HelpCommand)
        };

        UpdateControlsInteraction = new ModelToViewInteraction<SelectApplicationModeDialogController, SelectApplicationModeDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

        // ViewModel is read here, so it must already be set when the constructor runs. The second
        // button reads Cancel or Exit depending on HasCancelButton, and the sixth argument is 1 in
        // basic mode and 3 in Advanced.
        Alert = new(Utils.Objc(String.Format(Localize("TextBlock_Title")!, "Dratanor Connection Manager")), default, default, Localize("Button_Next"),
                Localize(ViewModel.HasCancelButton ? "Button_Cancel" : "Button_Exit"), 1d + (ViewModel.Advanced ? 2 : 0), 5, ViewModel.Advanced ? 1 : 0, this)
        {
            X = -147,
            Y = ViewModel.Advanced ? 166 : 12
        };

        // The mode checkboxes take value indices 1 and 2, plus 3 for the third label in Advanced
        // mode; StateWasChanged and the StorageMode setter depend on this numbering.
        Alert.AddCheckboxes(Utils.Objc(""), 1, default, ViewModel.Advanced
            ? NSArray.FromStrings(Localize("TextBlock_LS_Mode")!, Localize("TextBlock_SS_Mode")!, Localize("TextBlock_PH_Mode")!)
            : NSArray.FromStrings(Localize("TextBlock_LS_Mode")!, Localize("TextBlock_SS_Mode")!), 1);

        if (ViewModel.Advanced)
        {
            Alert.X = 30;
            Alert.Y = 10;
            // StateWasChanged reads this field as value index 4. The disabled entry is 0 when
            // AppSettings.EditableUrls is set and 0.5 otherwise.
            Alert.AddTextField(Localize("TextBlock_Location")!, new NSDictionary("value", ViewModel.DataFolder, "disabled", new NSNumber(AppSettings.EditableUrls ? 0 : 0.5)));
            // Tag 3 is the value ButtonWasClicked checks to open the folder picker.
            Alert.AddLink(Localize("Button_Browse")!, default, 3, NSTextAlignment.Right, default, new CGRect(563, 115, 46, 16));
        }
        // After this link is added, the first content subview is cast to NSTextField to restyle
        // the title, so the cast throws if that subview is anything else.
        Alert.AddLink(Localize("Button_LearnMore")!, default, IAlert.Tag.LearnMore, NSTextAlignment.Left, default, new CGRect(30, 42, 86, 18));
        ((NSTextField)Alert.Content.Subviews[0]).Font = IUtils.FontWithType(IUtils.FontType.Bold, 18);

        // MvvmCross calls the StorageMode setter below when the view model's StorageMode is
        // applied.
        this.CreateBindingSet<SelectApplicationModeDialogController, SelectApplicationModeDialogViewModel>()
            .Bind(this).For(v => v.StorageMode).To(mv => mv.StorageMode)
            .Apply();
    }

    /// <summary>
    /// Serves as a binding target. The getter returns a fixed value, and the setter ignores the
    /// value it receives and rebuilds the checkbox state from ViewModel.
    /// </summary>
    public DataFormatType StorageMode
    {
        get => (DataFormatType)4;
        set
        {

            if (ViewModel.Advanced)
            {
                // In basic mode the setter does nothing. Here each checkbox is set true only if it
                // matches ApplicationMode.
                Alert.SetValue(new NSNumber(ViewModel.ApplicationMode == ApplicationMode.LocalStorage), 1);
                Alert.SetValue(new NSNumber(ViewModel.ApplicationMode == ApplicationMode.SecretServer), 2);
                Alert.SetValue(new NSNumber(ViewModel.ApplicationMode == ApplicationMode.PriviledgedAccess), 3);

                // Fields 2 and 3 are dimmed to half opacity and disabled whenever the view model's
                // StorageMode is Plain.
                if ((Alert.FieldAtIndex(2) is NSButton chk1) && (Alert.FieldAtIndex(3) is NSButton chk2))
                {
                    chk1.Enabled = chk2.Enabled = ViewModel.StorageMode != DataFormatType.Plain;
                    chk2.AlphaValue = chk1.AlphaValue = chk1.Enabled ? 1f : 0.5f;
                }
            }
        }
    }

    [DynamicDependency("callback_74_Dratanor_ConnectionManager_Mac_SelectApplicationModeDialogController_StateWasChanged", typeof(__Registrar_Callbacks__))]
    public override void StateWasChanged(int idx, int type)
    {
        if (ViewModel.Advanced)
        {
            // idx is the value index that changed. The folder field replaces DataFolder and leaves
            // ApplicationMode untouched.
            if (idx == 4)
            {
                ViewModel.DataFolder = $"{Alert.ValueAtIndex(4)}";
                return;
            }

            // The first checked box wins. If neither 1 nor 2 is checked, the result falls back to
            // PriviledgedAccess, or to SecretServer in basic mode.
            ViewModel.ApplicationMode = (bool)(NSNumber)Alert.ValueAtIndex(1) ? ApplicationMode.LocalStorage :
                                        (bool)(NSNumber)Alert.ValueAtIndex(2) ? ApplicationMode.SecretServer :
                                        ApplicationMode.PriviledgedAccess;
        }
        else
            ViewModel.ApplicationMode = (bool)(NSNumber)Alert.ValueAtIndex(1) ? ApplicationMode.LocalStorage : ApplicationMode.SecretServer;
    }

    [DynamicDependency("callback_75_Dratanor_ConnectionManager_Mac_SelectApplicationModeDialogController_ButtonWasClicked", typeof(__Registrar_Callbacks__))]
    public override void ButtonWasClicked(int button)
    {
        // The file dialog receives 4, the folder field's index.
        if (button == 3)
            SelectFileDialogController.Run(this, 4, default, default);
        else
            base.ButtonWasClicked(button);
    }
}
