/*
 * Drives the macOS dialog for editing several folders at once. The constructor binds the cancel,
 * save and secret-selection commands and a command-refresh interaction to the view model. It then
 * builds an alert showing the selected-folder count, a general-info field and credential controls
 * owned by a BulkCredentialsController. When the bit with value 4 of AppSettings.BulkEditType is
 * set, credential editing is switched on outright; otherwise a checkbox gates it. StateWasChanged
 * handles that checkbox itself and forwards every other control change, like the clear events
 * arriving through ControlTextDidClear, to the credentials controller.
 */
using System;
using CoreGraphics;
using AppKit;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.Helpers;
using Foundation;
using Dratanor.ConnectionManager.Mac.Native;
using MvvmCross.Plugin.ResourceLoader;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    [Register(nameof(BulkEditFoldersDialogController))]
    [MvxViewFor(typeof(BulkEditFoldersDialogViewModel))]
    public class BulkEditFoldersDialogController : DialogController<BulkEditFoldersDialogController, BulkEditFoldersDialogViewModel, EditFolderRequest, FolderDialogResponse>
    {
        readonly BulkCredentialsController<EditFolderRequest, FolderDialogResponse> credentials;
        bool restricted;
        public BulkEditFoldersDialogController()
        {
            Commands = new ViewToModelCommand<BulkEditFoldersDialogController, BulkEditFoldersDialogViewModel>[]
                {
                    new ViewToModelCommand<BulkEditFoldersDialogController, BulkEditFoldersDialogViewModel>(this, viewModel => viewModel.CancelCommand),
                    new ViewToModelCommand<BulkEditFoldersDialogController, BulkEditFoldersDialogViewModel>(this, viewModel => viewModel.SaveCommand),
                    new ViewToModelCommand<BulkEditFoldersDialogController, BulkEditFoldersDialogViewModel>(this, viewModel => viewModel.SelectSecretCommand)
                };
            UpdateControlsInteraction = new ModelToViewInteraction<BulkEditFoldersDialogController, BulkEditFoldersDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

            // Only the bit with value 4 matters: a type of 6 gives restricted, 3 does not.
            restricted = (AppSettings.BulkEditType & 4) != 0;
            Alert = new IAlert(Localize("TextBlock_EditFolders"), null, null, Localize("Button_Save"), Localize("Button_Cancel"), 3.3, restricted ? 11 : 12, 3, this);
            // Count and localized suffix are joined with no separator, so 5 folders yields "5"
            // directly followed by the suffix text.
            Alert.AddLink(default(NSString), Utils.Objc($"{ViewModel.FoldersCount}{ViewModel.TextSource.GetText("TextBlock_FoldersSelected")}"), 3, NSTextAlignment.Left, default(NSString), new CGRect(31, 445, 200, 20));
            Alert.AddTextField(Localize("TextBlock_GeneralInfo"), new NSDictionary("empty", new NSNumber(true), "shift", new NSNumber(45)));

            if (!restricted)
            {
                // The Edit, Field and Value headers share the row at y = 385, placed at x = 31, 81
                // and 258.
                Alert.AddLink(default(NSString), Localize("TextBlock_Edit"), 3, NSTextAlignment.Left, default(NSString), new CGRect(31, 385, 200, 20));
                Alert.AddLink(default(NSString), Localize("TextBlock_Field"), 3, NSTextAlignment.Left, default(NSString), new CGRect(81, 385, 200, 20));
                Alert.AddLink(default(NSString), Localize("TextBlock_Value"), 3, NSTextAlignment.Left, default(NSString), new CGRect(258, 385, 200, 20));
                Alert.X = 80;
            }
            // X is set to 80 before this controller adds its controls and changed to -147 before
            // the checkbox is added below.
            credentials = new BulkCredentialsController<EditFolderRequest, FolderDialogResponse>(Alert, ViewModel, 1, 68, ViewModel.DisableStoreCredentials);
            // Restricted mode adds no checkbox, so credential editing is forced on and the fields
            // are never disabled.
            if (restricted) ViewModel.EditCredentials = true;
            else
            {
                Alert.X = -147;
                // StateWasChanged reads this checkbox at index 11 and uses it to re-enable the
                // fields dimmed below.
                Alert.AddCheckboxes(Utils.Objc(""), 0, default(NSString), NSArray.FromStrings(""), 0);
                // disable all fields
                for (var i = 1; i < 11; i++)
                {
                    // Entries that are not NSControl are skipped and keep their state.
                    if (Alert.FieldAtIndex(i) is NSControl control)
                    {
                        control.Enabled = false;
                        control.AlphaValue = 0.5f;
                    }
                }
            }
        }

        public override void StateWasChanged(int idx, int type)
        {
            // Indices above 10 belong to the checkbox; lower indices are credential fields handled
            // by the credentials controller.
            if (idx > 10)
            {
                // action for checkboxes
                var value = (bool) (NSNumber) Alert.ValueAtIndex(idx);
                for (var i = 1; i < 11; i++)
                {
                    if (Alert.FieldAtIndex(i) is NSControl control)
                    {
                        // Ticked gives full alpha and enabled, unticked restores the constructor's
                        // 0.5 alpha and disabled state.
                        control.AlphaValue = (nfloat)(value ? 1f : 0.5f);
                        control.Enabled = value;
                    }
                }

                ViewModel.EditCredentials = (bool) (NSNumber) Alert.ValueAtIndex(11);
                // Refreshes command state once EditCredentials has changed, passing no request.
                UpdateCommandsAction(null);
            }
            else credentials.StateWasChanged(idx, type);
        }

        [Export("controlTextDidClear:")]
        public void ControlTextDidClear(NSButton sender)
        {
            // The button's Tag tells the credentials controller which field was cleared.
            this.credentials.ControlTextDidClear((int)sender.Tag);
        }
    }
}
