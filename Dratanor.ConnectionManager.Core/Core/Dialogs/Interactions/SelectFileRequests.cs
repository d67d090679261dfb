using System.Collections.Generic;
using System.Linq;

namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Input of the file panel: the file types offered (none: a folder is picked), the label of
    /// the name field, the title of the action button, and whether a file is saved or opened.
    /// </summary>
    public class SelectFileRequest
    {
        public SelectFileRequest(IEnumerable<string> fileExtensions, string textFieldLabel = null, string actionButtonTitle = null, bool isFileSaveDialog = false)
        {
            FileExtensions = fileExtensions?.ToList();
            TextFieldLabel = textFieldLabel;
            ActionButtonTitle = actionButtonTitle;
            IsFileSaveDialog = isFileSaveDialog;
        }

        public List<string> FileExtensions { get; }

        public string TextFieldLabel { get; }

        public string ActionButtonTitle { get; }

        public bool IsFileSaveDialog { get; }
    }

    /// <summary>
    /// The paths chosen in the file panel.
    /// </summary>
    public class SelectFileResponse
    {
        public SelectFileResponse(IEnumerable<string> paths)
        {
            Paths = paths.ToList();
        }

        public IReadOnlyList<string> Paths { get; }
    }
}
