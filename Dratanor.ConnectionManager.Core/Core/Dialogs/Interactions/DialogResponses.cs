using Dratanor.ConnectionManager.Common.Constants;

namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Answer of a yes/no dialog.
    /// </summary>
    public class BoolDialogResponse
    {
        public BoolDialogResponse(bool result)
        {
            Result = result;
        }

        public bool Result { get; }
    }

    /// <summary>
    /// Input of the notification dialog. Title, info and button captions are text keys of the
    /// dialog's table (a key without a text is shown as it is); the message may be a key or plain
    /// text.
    /// </summary>
    public class NotificationRequest
    {
        public NotificationRequest(string title, string message = null, string info = null, string tag = null, string confirmButtonCaption = "ok_button", string abortButtonCaption = null, string alternateButtonCaption = null, NotifyDialogIcon icon = NotifyDialogIcon.Info, string linkToOpen = null, string linkButtonCaption = null)
        {
            Title = title;
            Message = message;
            Info = info;
            Tag = tag;
            ConfirmButtonCaption = confirmButtonCaption;
            AbortButtonCaption = abortButtonCaption;
            AlternateButtonCaption = alternateButtonCaption;
            Icon = icon;
            LinkToOpen = linkToOpen;
            LinkButtonCaption = linkButtonCaption;
        }

        public string Title { get; }

        public string Message { get; }

        public string Info { get; }

        /// <summary>
        /// Tag of the session tab the dialog belongs to (null for the application).
        /// </summary>
        public string Tag { get; }

        public string ConfirmButtonCaption { get; }

        public string AbortButtonCaption { get; }

        public string AlternateButtonCaption { get; }

        public NotifyDialogIcon Icon { get; }

        public string LinkToOpen { get; }

        public string LinkButtonCaption { get; }
    }

    /// <summary>
    /// Which button closed the notification dialog (neither: cancelled).
    /// </summary>
    public class NotificationResponse
    {
        public NotificationResponse(bool confirmButtonSelected, bool alternateButtonSelected)
        {
            ConfirmButtonSelected = confirmButtonSelected;
            AlternateButtonSelected = alternateButtonSelected;
        }

        public bool ConfirmButtonSelected { get; }

        public bool AlternateButtonSelected { get; }
    }

    /// <summary>
    /// Input of the error dialog.
    /// </summary>
    public class ErrorDialogRequest
    {
        public ErrorDialogRequest(string message, bool isUnhandledException = false, bool isFatal = false, string title = null, string details = null, string link = null, string linkText = null)
        {
            Message = message;
            IsUnhandledException = isUnhandledException;
            IsFatal = isFatal;
            Title = title;
            Details = details;
            Link = link;
            LinkText = linkText;
        }

        public string Message { get; }

        /// <summary>
        /// Title, details and help link of the detailed error dialog (text keys or plain text).
        /// </summary>
        public string Title { get; }

        public string Details { get; }

        public string Link { get; }

        public string LinkText { get; }

        public bool IsUnhandledException { get; }

        /// <summary>
        /// The application closes after the dialog.
        /// </summary>
        public bool IsFatal { get; }
    }

    /// <summary>
    /// Input of the text prompt: its caption, label and button (text keys or plain text) and the
    /// text it starts with.
    /// </summary>
    public class EnterTextRequest
    {
        public EnterTextRequest(string captionText, string labelText, string okButtonText = "ok_button", string text = null)
        {
            CaptionText = captionText;
            LabelText = labelText;
            OkButtonText = okButtonText;
            Text = text;
        }

        public string CaptionText { get; }

        public string LabelText { get; }

        public string OkButtonText { get; }

        public string Text { get; }
    }

    /// <summary>
    /// The text entered in the text prompt (a cancelled prompt answers null).
    /// </summary>
    public class EnterTextResponse
    {
        public EnterTextResponse(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    /// <summary>
    /// A session closed for inactivity: its name and the time it was idle, in seconds.
    /// </summary>
    public class SessionInactivityDialogRequest
    {
        public SessionInactivityDialogRequest(string sessionName, int seconds)
        {
            SessionName = sessionName;
            Seconds = seconds;
        }

        public string SessionName { get; }

        public int Seconds { get; }
    }
}
