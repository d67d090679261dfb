/*
 * Shows a dialog for choosing a new user data folder, with a folder field, a Browse link and a
 * Copy checkbox, and mirrors every alert change into SelectUserDataLocationDialogViewModel. The
 * constructor fills the existing command slots and lays out the alert. StateWasChanged copies the
 * folder text and checkbox state to the view model, and Browse opens a file dialog targeting the
 * folder field.
 */
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.Helpers;
using Dratanor.ConnectionManager.Mac.Native;
using DryIoc;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Common.Constants;
using System.Diagnostics.CodeAnalysis;
#pragma warning disable CA1416
#pragma warning disable CA1422

namespace Dratanor.ConnectionManager.Mac;

[Register(nameof(SelectUserDataLocationDialogController))]
[MvxViewFor(typeof(SelectUserDataLocationDialogViewModel))]
public class SelectUserDataLocationDialogController : DialogController<SelectUserDataLocationDialogController, SelectUserDataLocationDialogViewModel, DummyRequest, SelectApplicationModeResponse>
{
    [DynamicDependency("callback_76_Dratanor_ConnectionManager_Mac_SelectUserDataLocationDialogController__ctor", typeof(__Registrar_Callbacks__))]
    public SelectUserDataLocationDialogController()
    {
        // Overwrites the first two slots of the existing Commands array, wiring them to Cancel and
        // Save.
        Commands[0] = new(this, viewModel => viewModel.CancelCommand);
        Commands[1] = new(this, viewModel => viewModel.SaveCommand);

        UpdateControlsInteraction = new ModelToViewInteraction<SelectUserDataLocationDialogController, SelectUserDataLocationDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

        Alert = new(Localize("TextBlock_Title")!, default, default, Localize("Button_Save"), Localize("Button_Cancel"), 1, 4, 0, this);

        // The placeholder and tooltip both show CurrentDataFolder. StateWasChanged reads this
        // field as value index 1.
        Alert.AddTextField(Localize("TextBlock_Location")!, new NSDictionary("placeholder", ViewModel.CurrentDataFolder, "tooltip", ViewModel.CurrentDataFolder, "disabled",
                                                                                                         new NSNumber(AppSettings.EditableUrls ? 0 : 0.5)));
        // Tag 2 is the value ButtonWasClicked checks for Browse.
        Alert.AddLink(Localize("Button_Browse")!, default, 2, NSTextAlignment.Right, default, new CGRect(563, 105, 46, 16));

        Alert.X = -147;
        Alert.Y = -100;
        // The checkbox has an empty label; its visible caption is the Copy link added next, and
        // its state is read as value index 3.
        Alert.AddCheckboxes(Utils.Objc(""), 0, default, NSArray.FromStrings(Utils.Objc("")), 0);
        Alert.AddLink(default, Localize("TextBlock_Copy"), 0, NSTextAlignment.Left, default, new CGRect(60, 53, 270, 24));
    }

    [DynamicDependency("callback_77_Dratanor_ConnectionManager_Mac_SelectUserDataLocationDialogController_StateWasChanged", typeof(__Registrar_Callbacks__))]
    public override void StateWasChanged(int idx, int type)
    {
        // Both values are refreshed on every change whatever idx is, so the view model always
        // holds the current folder text and Copy state.
        ViewModel.DataFolder = $"{Alert.ValueAtIndex(1)}";
        ViewModel.Copy = (bool)(NSNumber)Alert.ValueAtIndex(3);
    }

    [DynamicDependency("callback_78_Dratanor_ConnectionManager_Mac_SelectUserDataLocationDialogController_ButtonWasClicked", typeof(__Registrar_Callbacks__))]
    public override void ButtonWasClicked(int button)
    {
        // Passing 1 points the file dialog at the folder field. Other buttons go to the base
        // handling.
        if (button == 2) 
            SelectFileDialogController.Run(this, 1, default, default);
        else
            base.ButtonWasClicked(button);
    }
}
