using System.Collections.Generic;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Picks files or a folder in the native file panel, or the file to save to.
    /// </summary>
    public class SelectFileDialogViewModel : DialogViewModelBase<SelectFileRequest, SelectFileResponse>
    {
        /// <summary>
        /// Text keys of the names the panel's format pop-up shows for the file types, by extension.
        /// </summary>
        public static readonly Dictionary<string, string> extensionDisplayNames = new Dictionary<string, string>
        {
            { "json", "format_json" },
            { "rdg", "format_rdg" },
            { "rdm", "format_rdm" },
            { "*", "format_all" }
        };

        public SelectFileDialogViewModel()
        {
            SelectFilesCommand = new MvxCommand<List<string>>(paths => CloseWithResponse(new SelectFileResponse(paths)));
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public List<string> FileExtensions { get; private set; }

        public string TextFieldLabel { get; private set; }

        public string ActionButtonTitle { get; private set; }

        public bool IsFileSaveDialog { get; private set; }

        public IMvxCommand<List<string>> SelectFilesCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(SelectFileRequest parameter)
        {
            base.Prepare(parameter);
            FileExtensions = parameter.FileExtensions;
            TextFieldLabel = parameter.TextFieldLabel;
            ActionButtonTitle = parameter.ActionButtonTitle;
            IsFileSaveDialog = parameter.IsFileSaveDialog;
        }
    }
}
