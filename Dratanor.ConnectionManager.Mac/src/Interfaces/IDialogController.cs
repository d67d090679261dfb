using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Mac.Native;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// A modal dialog controller: its native alert (if it has one) and its view model.
    /// </summary>
    public interface IDialogController
    {
        IMvxViewModel ViewModel { get; }

        IAlert Alert { get; }

        /// <summary>
        /// Refresh the enabled state of the dialog's buttons from the view model's commands
        /// </summary>
        void UpdateCommandsAction(UpdateCommandsRequest request);

        /// <summary>
        /// A field of the alert changed (idx: its index, type: the kind of change)
        /// </summary>
        void StateWasChanged(int idx, int type);

        /// <summary>
        /// Show a dialog that has no native alert
        /// </summary>
        void Show();
    }
}
