/*
 * Shows a notification built entirely from its request, with up to three buttons that each end the
 * dialog through a NotificationResponse. Prepare runs every caption through Localize and copies
 * the link address and icon as given. The confirm, cancel and alternate buttons answer (true,
 * false), (false, false) and (false, true).
 */
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// A message with up to three buttons (confirm, cancel, alternate) and an optional link.
    /// </summary>
    public class NotifyDialogViewModel : DialogViewModelBase<NotificationRequest, NotificationResponse>, ISessionDialogViewModel
    {
        public NotifyDialogViewModel()
        {
            ConfirmCommand = new MvxCommand(Confirm);
            CancelCommand = new MvxCommand(Cancel);
            AlternateCommand = new MvxCommand(Alternate);
        }

        public string Tag { get; set; }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public string Info { get; private set; }

        /// <summary>
        /// True when Info holds text after localizing.
        /// </summary>
        public bool ShowInfo => !string.IsNullOrEmpty(Info);

        public string Link { get; private set; }

        public string LinkText { get; private set; }

        public string ConfirmButtonName { get; private set; }

        public string CancelButtonName { get; private set; }

        public string AlternateButtonName { get; private set; }

        public NotifyDialogIcon Icon { get; private set; }

        public IMvxCommand ConfirmCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public IMvxCommand AlternateCommand { get; }

        public override void Prepare(NotificationRequest parameter)
        {
            base.Prepare(parameter);
            Tag = parameter.Tag;
            // Missing captions stay null; for example, a request without AlternateButtonCaption
            // leaves AlternateButtonName null.
            Title = Localize(parameter.Title);
            Message = Localize(parameter.Message);
            Info = Localize(parameter.Info);
            // The address itself is not looked up.
            Link = parameter.LinkToOpen;
            LinkText = Localize(parameter.LinkButtonCaption);
            ConfirmButtonName = Localize(parameter.ConfirmButtonCaption);
            CancelButtonName = Localize(parameter.AbortButtonCaption);
            AlternateButtonName = Localize(parameter.AlternateButtonCaption);
            Icon = parameter.Icon;
        }

        /// <summary>
        /// The text of a key, or the value itself when the table has no such key.
        /// </summary>
        private string Localize(string keyOrText)
        {
            // Null and empty keys both become null without calling GetText.
            return string.IsNullOrEmpty(keyOrText) ? null : GetText(keyOrText);
        }

        private void Confirm()
        {
            CloseWithResponse(new NotificationResponse(true, false));
        }

        private void Cancel()
        {
            CloseWithResponse(new NotificationResponse(false, false));
        }

        private void Alternate()
        {
            // In this dialog, only the alternate answer sets the second flag, so callers can tell
            // it apart from cancel.
            CloseWithResponse(new NotificationResponse(false, true));
        }
    }
}
