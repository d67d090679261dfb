/*
 * The notice formats its message from the request's session name and seconds, and its one command
 * closes the dialog with a true response.
 */
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Tells that a session was closed because it saw no activity.
    /// </summary>
    public class SessionInactivityDialogViewModel : DialogViewModelBase<SessionInactivityDialogRequest, BoolDialogResponse>
    {
        public SessionInactivityDialogViewModel()
        {
            OkCommand = new MvxCommand(() => CloseWithResponse(new BoolDialogResponse(true)));
        }

        /// <summary>
        /// The "Message" text is a format string: {0} takes the session name and {1} the seconds,
        /// read from Request on each get.
        /// </summary>
        public string Message => string.Format(TextSource.GetText("Message"), Request.SessionName, Request.Seconds);

        public IMvxCommand OkCommand { get; }
    }
}
