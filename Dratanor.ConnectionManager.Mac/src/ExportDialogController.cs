/*
 * Builds an export form with a path field, a Browse link and an export-password checkbox, and
 * sends button 2 to a file picker. The generic class holds the shared layout. The concrete
 * ExportDialogController supplies its labels, rebinds two commands and copies form values into its
 * view model on each state change.
 */
using MvvmCross.ViewModels;
using Foundation;
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Mac.Native;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    public class ExportDialogController<TDialogController, TDialogModel, TRequest, TResponse> : DialogController<TDialogController, TDialogModel, TRequest, TResponse>
        where TDialogController : DialogController<TDialogController, TDialogModel, TRequest, TResponse>
        where TDialogModel : DialogViewModelBase<TRequest, TResponse>
        where TResponse : class
    {
        private string prompt;

        public ExportDialogController(int count, string text, string label, string value, string prompt)
        {
            Alert = new IAlert(
                Localize("TextBlock_Title"),
                null,
                null,
                Localize(text),
                Localize("Button_Cancel"),
                2,
                count,
                2,
                this
            );
            // The "disabled" entry is 0 when AppSettings.EditableUrls is set and 0.5 otherwise.
            Alert.AddTextField(Localize(label), new NSDictionary("value", value, "required", new NSNumber(true), "disabled", new NSNumber(AppSettings.EditableUrls ? 0d : 0.5)));
            Alert.AddLink(Localize("Button_Browse"), null, IAlert.Tag.LearnMore, NSTextAlignment.Center, null, new CGRect(563, 180, 46, 16));
            Alert.AddCheckboxes(Localize("TextBlock_ExportPassword"), 0, null, NSArray.FromStrings(new string[] { (string)Utils.Objc("") }), 0);
            this.prompt = (string)Localize(prompt);
        }

        public override void ButtonWasClicked(int button)
        {
            if (button == 2)
            {
                // The picker offers json and any extension. If prompt localizes to "Export", its
                // title reads "Export As:". Returning skips base.ButtonWasClicked for this button.
                new SelectFileDialogController(new string[] { "json", "*" }, prompt + " As:", prompt, true).Run(this, 1, null);
                return;
            }

            base.ButtonWasClicked(button);
        }
    }

    [MvxViewFor(typeof(ExportEntityDialogViewModel))]
    [Register("ExportDialogController")]
    public class ExportDialogController : ExportDialogController<ExportDialogController, ExportEntityDialogViewModel, ExportEntityRequest, ExportEntityResponse>
    {
        public ExportDialogController() : base(4, "Button_Export", "TextBlock_Path", "", "Button_Export")
        {
            // This overwrites the first two entries, so Commands must already have at least two
            // slots after the base constructors run.
            Commands[0] = new (this, (ExportEntityDialogViewModel m) => m.CancelCommand!);
            Commands[1] = new (this, (ExportEntityDialogViewModel m) => m.ExportCommand!);
        }

        /// <summary>
        /// Ignores idx and type and rereads the whole form: value 1 is the path and value 3 is the
        /// checkbox as an NSNumber. The view model is updated before UpdateCommandsAction so the
        /// commands see the new values.
        /// </summary>
        public override void StateWasChanged(int idx, int type)
        {
            ViewModel.ExportPath           = Alert.ValueAtIndex(1).ToString();
            ViewModel.IsExportPassword     = (bool)(NSNumber)Alert.ValueAtIndex(3);

            Alert.ShowError(ViewModel.IsExportPassword ? Localize("TextBlock_Warning") : null, null);
            UpdateCommandsAction(null);
        }
    }
}
