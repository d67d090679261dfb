/*
 * Shows an informational alert listing the chosen RDP files in a table, where each row has a
 * Remove action, plus a Browse link for adding more. The view model's RdpFiles collection is
 * mirrored into rdpFiles, and ReloadFiles rebuilds the table from it. Remove clicks and Browse
 * selections are sent back through RemoveCommand and AddFilesCommand, so the controller does not
 * edit the list directly.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using ObjCRuntime;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// Dialog for selecting RDP files to import.
    /// </summary>
    [Register("ImportRdpDialogController")]
    [MvxViewFor(typeof(ImportRdpDialogViewModel))]
    public class ImportRdpDialogController : DialogController<ImportRdpDialogController, ImportRdpDialogViewModel, DummyRequest, ImportRdpResponse>
    {
        /// <summary>
        /// Kept in step with the view model's RdpFiles by the binding context below; table row
        /// indices follow its order.
        /// </summary>
        public MvxObservableCollection<string> rdpFiles;
        private BindingContext<ImportRdpDialogController, ImportRdpDialogViewModel, string> RdpFiles;

        /// <summary>
        /// Default constructor of ImportRdpDialogController.
        /// </summary>
        public ImportRdpDialogController()
        {
            // The events must match the order of the buttons in the Storyboard
            Commands[0] = new ViewToModelCommand<ImportRdpDialogController, ImportRdpDialogViewModel>(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new ViewToModelCommand<ImportRdpDialogController, ImportRdpDialogViewModel>(this, viewModel => viewModel.FinishCommand);
            UpdateControlsInteraction = new ModelToViewInteraction<ImportRdpDialogController, ImportRdpDialogViewModel, Core.Interactions.UpdateCommandsRequest>(this, model => model.UpdateCommandsInteraction, UpdateCommandsAction);
            Alert = new IAlert(Localize("TextBlock_Header"), Localize("TextBlock_SelectRdp"),
                                        Localize("Button_Finish"), Localize("Button_Cancel"), 7f,
                                        (int)NSAlertStyle.Informational, this);
            Alert.AddTableView(1, 30, -50, 126);
            Alert.AddLink(Localize("Button_Browse"), null, 2, NSTextAlignment.Right, null, new CGRect(563, 90, 46, 16));

            // Binds rdpFiles to the view model's RdpFiles and passes ReloadFiles as the refresh
            // callback that redraws the table.
            RdpFiles = new BindingContext<ImportRdpDialogController, ImportRdpDialogViewModel, string>(this, v => v.rdpFiles, mv => mv.RdpFiles, ReloadFiles, null, null);
        }

        /// <summary>
        /// Rebuilds the whole table, one two-item row per file holding the path and the localized
        /// Remove label. With two files the content is two rows; with none it is empty.
        /// </summary>
        void ReloadFiles()
        {
            var count = rdpFiles.Count;
            var rows = new NSArray[count];

            for (var i = 0; i < count; i++)
            {
                var rdpFile = rdpFiles[i];

                rows[i] = NSArray.FromStrings(rdpFile.Objc(), Localize("Button_Remove"));
            }

            // Replaces the table content in one assignment rather than patching individual rows.
            Alert.TableContent = NSArray.FromObjects(rows);
        }

        /// <summary>
        /// idx is a table row, which maps to rdpFiles because ReloadFiles builds rows in the same
        /// order; the removal itself is left to the view model.
        /// </summary>
        public override void StateWasChanged(int idx, int type)
        {
            ViewModel.RemoveCommand.Execute(rdpFiles[idx]);
        }

        public override void ButtonWasClicked(int button)
        {
            // 2 is the identifier passed to AddLink for the Browse link; other values go to the
            // base class, which handles them through Commands.
            if (button == 2)
            {
                // Opens a file picker filtered to the rdp extension; a null result adds nothing.
                var dialog = new SelectFileDialogController(new[] { "rdp" }, null, null, false);
                var files = dialog.Open();

                if (files != null)
                {
                    ViewModel.AddFilesCommand.Execute(files);
                }
            }
            else
            {
                base.ButtonWasClicked(button);
            }
        }
    }
}
