/*
 * Runs a two-step macOS dialog for importing connections from a CSV file, driven by
 * ImportCsvDialogViewModel. The constructor builds an IAlert: the first step asks for the file,
 * the connection type and the delimiter, and the second step holds a header checkbox and a table
 * that maps source properties to CSV columns. The view model pushes CurrentStep, TargetColumns and
 * Mappings through bindings, and their setters re-select the step or rebuild the table. User edits
 * come back through StateWasChanged, which reads control values by index and writes them to the
 * view model. The confirm button's enabled state follows the command at index currentStep.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;
using Foundation;
using CoreGraphics;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Localization;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    
    [Register(nameof(ImportCsvDialogController))]
    [MvvmCross.ViewModels.MvxViewFor(typeof(ImportCsvDialogViewModel))]
    public class ImportCsvDialogController : DialogController<ImportCsvDialogController, ImportCsvDialogViewModel, DummyRequest, ImportCsvResponse>
    {
        /// <summary>
        /// One-based step number set by the view model. Alert.Select gets currentStep - 1, while
        /// Commands is indexed directly, so step 1 checks NextCommand and step 2 checks
        /// FinishCommand.
        /// </summary>
        private int currentStep;

        /// <summary>
        /// Column names only, in the view model's TargetColumns order. They supply the items of
        /// every row's pop-up, and a selected pop-up index maps back to a column by this order.
        /// </summary>
        private List<string> targetColumns;

        private List<CsvPropertyMappingViewModel> mappings;

        public ImportCsvDialogController() : base()
        {
            // These bindings are applied before Alert exists. Values that arrive this early are
            // only stored, and the null checks in CurrentStep and Update cover that case.
            var set = this.CreateBindingSet<ImportCsvDialogController, ImportCsvDialogViewModel>();
            set.Bind(this).For(v => v.TargetColumns).To(mv => mv.TargetColumns);
            set.Bind(this).For(v => v.CurrentStep).To(mv => mv.CurrentStep);
            set.Bind(this).For(v => v.Mappings).To(mv => mv.Mappings);
            set.Apply();

            // The slot numbers match the button ids passed to AddLink below: 5 is "<" and 6 is
            // ">". Slot 4 stays empty because Browse is handled in ButtonWasClicked.
            Commands = new ViewToModelCommand<ImportCsvDialogController, ImportCsvDialogViewModel>[7];
            Commands[0] = new ViewToModelCommand<ImportCsvDialogController, ImportCsvDialogViewModel>(this, viewModel => viewModel.CancelCommand);
            Commands[1] = new ViewToModelCommand<ImportCsvDialogController, ImportCsvDialogViewModel>(this, viewModel => viewModel.NextCommand);
            Commands[2] = new ViewToModelCommand<ImportCsvDialogController, ImportCsvDialogViewModel>(this, viewModel => viewModel.FinishCommand);
            Commands[3] = new ViewToModelCommand<ImportCsvDialogController, ImportCsvDialogViewModel>(this, viewModel => viewModel.BackCommand);
            Commands[5] = new ViewToModelCommand<ImportCsvDialogController, ImportCsvDialogViewModel>(this, viewModel => viewModel.PreviousValueCommand);
            Commands[6] = new ViewToModelCommand<ImportCsvDialogController, ImportCsvDialogViewModel>(this, viewModel => viewModel.NextValueCommand);

            // When the view model raises UpdateCommandsInteraction, the confirm button's enabled
            // state is recomputed.
            UpdateControlsInteraction = new ModelToViewInteraction<ImportCsvDialogController, ImportCsvDialogViewModel, UpdateCommandsRequest>(this, viewModel => viewModel.UpdateCommandsInteraction, UpdateCommandsAction);

            Alert = new IAlert(Localize("TextBlock_Header"), Localize("TextBlock_Step1"), (NSString)null, Localize("Button_Next"), Localize("Button_Cancel"), 7, 12, 2, this);
            Alert.AddStep(Localize("TextBlock_Step1"), (NSString)null, Localize("Button_Next"));
            Alert.AddStep(Localize("TextBlock_Step2"), Localize("Button_Back"), Localize("Button_Finish"));

            // Switches to the first step before its controls are added. The later Select(1, true)
            // does the same for the second step.
            Alert.Select(0, true);
            Alert.Y = 386;
            // The value given under "disabled" is 0 when AppSettings.EditableUrls is true and 0.5
            // otherwise. StateWasChanged reads the file path at value index 5.
            Alert.AddTextField(Localize("TextBlock_CsvFile"), new NSDictionary("disabled", new NSNumber(AppSettings.EditableUrls ? 0d : 0.5)));
            Alert.AddLink(Localize("Button_Browse"), (NSString)null, 4, NSTextAlignment.Right, (NSString)null, new CGRect(563, 492, 46, 16));

            // Names are built in SecretTypes order, so the pop-up's selected index (value index 7)
            // can be used directly as an index into SecretTypes.
            var typeCount = ViewModel.SecretTypes.Length;
            var typeNames = new string[typeCount];
            var typeLocalization = Mvx.IoCProvider.GetSingleton<ILocalization>().GetEnumLocalization<SecretType>();

            for (int i = 0; i < typeCount; i++)
                typeNames[i] = typeLocalization.ValueToLocalizedString(ViewModel.SecretTypes[i]);

            Alert.AddPopUpButton(Localize("TextBlock_ConnectionType"), (NSString)null, NSArray.FromStrings(typeNames), 1, 0);
            // The options are comma, tab and semicolon. StateWasChanged checks only indexes 8 and
            // 9 and falls back to semicolon.
            Alert.AddCheckboxes(Localize("TextBlock_Delimeters"), 1, (NSString)null, NSArray.FromNSObjects(Localize("RadioButton_Comma"), Localize("RadioButton_Tab"), Localize("RadioButton_Semicolon")), 1);

            Alert.Select(1, true);
            Alert.X = 50;
            Alert.Y = 394;
            // The header checkbox is read at value index 11.
            Alert.AddCheckboxes(Localize("TextBlock_HasHeader"), 0, (NSString)null, NSArray.FromStrings(""), 1);
            Alert.AddLink((NSString)null, Localize("TextBlock_Parameter"), 0, NSTextAlignment.Left, (NSString)null, new CGRect(60, 500, 170, 24));
            Alert.AddLink((NSString)null, Localize("TextBlock_CsvField"), 0, NSTextAlignment.Left, (NSString)null, new CGRect(205, 500, 170, 24));
            // Button id 5 runs PreviousValueCommand and id 6 (">") runs NextValueCommand.
            // ButtonWasClicked then rebuilds the table so the example column shows the new sample
            // values.
            Alert.AddLink(Utils.Objc("<"), (NSString)null, 5, NSTextAlignment.Left, (NSString)null, new CGRect(454, 487, 14, 24));
            Alert.AddLink((NSString)null, Localize("TextBlock_Example"), 0, NSTextAlignment.Left, (NSString)null, new CGRect(480, 500, 170, 24));
            Alert.AddLink(Utils.Objc(">"), (NSString)null, 6, NSTextAlignment.Left, (NSString)null, new CGRect(554, 487, 14, 24));
            ((NSButton)Alert.Content.Subviews[0].Subviews[4]).Font = ((NSButton)Alert.Content.Subviews[0].Subviews[6]).Font = IUtils.FontWithType(IUtils.FontType.Bold, IUtils.FontSize.XLarge);
            // The pop-up for mapping row n is read back at value index n + 12.
            Alert.AddTableView(3, 30, 150, 10);
        }

        public int CurrentStep
        {
            get { return currentStep; }
            set
            {
                currentStep = value;

                if (Alert != null)
                {
                    // Changing step also clears the shown error and refreshes the confirm button.
                    Alert.Select(currentStep - 1, false);
                    Utils.ShowError(Alert, null, 5, "");
                    UpdateCommandsAction(null);
                }
            }
        }

        public List<CsvColumnViewModel> TargetColumns
        {
            // The getter returns the view model's list, not the name list cached by the setter.
            get { return ViewModel.TargetColumns; }
            set
            {
                targetColumns = value.Select(x => x.Name).ToList();
                Update();
            }
        }

        public List<CsvPropertyMappingViewModel> Mappings
        {
            get { return mappings; }
            set
            {
                mappings = value;
                Update();
            }
        }

        private void Update()
        {
            // Each row holds the display name (with "*" when required), a pop-up array (column
            // names, selected index, error flag), a validation flag and the sample value. The
            // selected index is 1 + IndexOf, so an unmatched name gives 0; a property named like
            // the column at position 2 gives 3.
            var tableContent = new NSMutableArray((nuint)(mappings != null ? mappings.Count : 0));

            if (mappings != null)
            {
                foreach (var mapping in mappings)
                {
                    tableContent.Add(NSArray.FromNSObjects(Utils.Objc(mapping.SourcePropertyDisplayName + (mapping.IsRequired ? "*" : "")),
                                               NSArray.FromNSObjects(NSArray.FromStrings(targetColumns.ToArray()),
                                                                     new NSNumber(1 + targetColumns.IndexOf(mapping.TargetProperty.Name)),
                                                                     new NSNumber(mapping.IsError ? 1 : 0)),
                                               new NSNumber(mapping.IsValidationError ? 1 : 0),
                                               Utils.Objc(mapping.SampleValue ?? "")));
                }
            }

            if (Alert != null)
                Alert.TableContent = tableContent;
        }

        public void UpdateCommandsAction(UpdateCommandsRequest request)
        {
            // Reads the command for the current step, so the enabled state depends on currentStep
            // matching a filled Commands slot.
            Alert.ConfirmButton.Enabled = Commands[currentStep].CanExecute();
        }

        public override void ButtonWasClicked(int button)
        {
            // Browse opens a file picker limited to "csv" and passes 5, the same index the file
            // path is later read from.
            if (button == 4)
                SelectFileDialogController.Run(this, 5, "csv");
            else
                base.ButtonWasClicked(button);

            // Runs after the base handler, so the previous and next value buttons rebuild the
            // table once their command has run.
            if (button > 4)
                Update();
        }

        public override void StateWasChanged(int idx, int type)
        {
            // Step one re-reads all of its controls whatever idx is. Step two treats idx as the
            // row of the mapping that changed.
            switch (currentStep) 
            {
                case 1:
                    base.ViewModel.File = Alert.ValueAtIndex(5).ToString();
                    base.ViewModel.SecretType = base.ViewModel.SecretTypes[(int)(NSNumber)Alert.ValueAtIndex(7)];
                    // Comma wins if index 8 is set, otherwise tab if index 9 is set, otherwise
                    // semicolon. The tab case stores the two-character text \t.
                    base.ViewModel.Delimeter = (bool)(NSNumber)Alert.ValueAtIndex(8) ? "," : (bool)(NSNumber)Alert.ValueAtIndex(9) ? "\\t" : ";";
                    break;

                case 2:
                    var hasHeaders = (bool)(NSNumber)Alert.ValueAtIndex(11);

                    // A change to the header checkbox is handled first. Only when the header value
                    // is unchanged is the event taken as a mapping pop-up edit.
                    if (base.ViewModel.HasHeaders != hasHeaders)
                    {
                        base.ViewModel.HasHeaders = hasHeaders;
                    }
                    else
                    {
                        // This undoes the +1 offset from Update. For row 3 with pop-up value 3,
                        // the value at index 15 gives propIndex 2, the third column.
                        var propIndex = (int)(NSNumber)Alert.ValueAtIndex(idx + 12) - 1;
                        mappings[idx].TargetProperty = base.ViewModel.TargetColumns[propIndex];
                        Update();
                    }

                    break;

                default:
                    break;
            }
        }

        protected override void ShowError()
        {
            if (ViewModel.HasErrors)
            {
                // The marker is "." when the File property has validation errors and empty
                // otherwise. It is passed with index 5, the file field.
                var fileErrorMarker = ViewModel.GetErrors(nameof(ImportCsvDialogViewModel.File)).GetEnumerator().MoveNext() ? "." : "";

                Utils.ShowError(Alert, ViewModel.ErrorMessage, 5, fileErrorMarker);
            }
        }
    }
}
