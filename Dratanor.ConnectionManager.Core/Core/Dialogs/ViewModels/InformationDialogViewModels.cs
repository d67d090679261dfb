using MvvmCross.Commands;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    // Dialog view models of the dialogs job and the sessions job. They are declared (abstract, so
    // nothing registers or shows them yet) with the members the native adapters use; the later
    // jobs implement them (see /work/plan/core-A-deferred.md).

    /// <summary>
    /// An error with details and a help link.
    /// </summary>
    public abstract class ErrorSmartDialogViewModel : DialogViewModelBase<ErrorDialogRequest, BoolDialogResponse>
    {
        public abstract string Title { get; }

        public abstract string Message { get; }

        public abstract string Details { get; }

        public abstract string Link { get; }

        public abstract string LinkText { get; }

        public abstract IMvxCommand OkCommand { get; }
    }

    /// <summary>
    /// A web session's browser could not be used.
    /// </summary>
    public abstract class WebBrowserErrorDialogViewModel : DialogViewModelBase<NotificationRequest, NotificationResponse>, ISessionDialogViewModel
    {
        public abstract bool ShowInfo { get; }

        public abstract string Tag { get; set; }

        public abstract string Info { get; }

        public abstract string Title { get; }

        public abstract string Message { get; }

        public abstract string Link { get; }

        public abstract string LinkText { get; }

        public abstract bool DoNotShowMore { get; set; }

        public abstract IMvxCommand ConfirmCommand { get; }

        public abstract IMvxCommand CancelCommand { get; }
    }

    /// <summary>
    /// A usage tip shown over a session.
    /// </summary>
    public abstract class TrainingDialogViewModel : DialogViewModelBase<NotificationRequest, BoolDialogResponse>, ISessionDialogViewModel
    {
        public abstract string Tag { get; set; }

        public abstract string TipText { get; }

        public abstract string Link { get; }

        public abstract string Title { get; }

        public abstract string Message { get; }

        public abstract bool DoNotShowMore { get; set; }

        public abstract IMvxCommand ConfirmCommand { get; }
    }

    /// <summary>
    /// Asks for one line of text (e.g. a tab or group name).
    /// </summary>
    public abstract class EnterTextDialogViewModel : DialogViewModelBase<DummyRequest, BoolDialogResponse>
    {
        public abstract string CaptionText { get; }

        public abstract string LabelText { get; }

        public abstract string OkButtonText { get; }

        public abstract string Text { get; set; }

        public abstract IMvxCommand SaveCommand { get; }

        public abstract IMvxCommand CancelCommand { get; }
    }

    /// <summary>
    /// Creates (or re-creates) the encrypted local storage with a password.
    /// </summary>
    public abstract class CreateStorageDialogViewModel : DialogViewModelBase<bool, BoolDialogResponse>
    {
        public abstract bool CreateNew { get; }

        public abstract bool HasCancelButton { get; }

        public abstract bool EditableFolderPath { get; }

        public abstract string DataFolder { get; set; }

        public abstract string BackupFile { get; set; }

        public abstract string ErrorMessage { get; }

        public abstract bool HasErrors { get; }

        public abstract IMvxCommand<System.Security.SecureString> SetPasswordCommand { get; }

        public abstract IMvxCommand<System.Security.SecureString> SetConfirmPasswordCommand { get; }

        public abstract IMvxCommand CreateStorageCommand { get; }

        public abstract IMvxCommand CancelCommand { get; }
    }
}

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Asks for the user name and password of a session (sessions job).
    /// </summary>
    public abstract class ConfirmUsernamePasswordDialogViewModel : DialogViewModelBase<ConfirmUsernamePasswordRequest, ConfirmUsernamePasswordResponse>, ISessionDialogViewModel
    {
        public abstract string Tag { get; set; }

        public abstract string UserName { get; set; }

        public abstract string Password { get; set; }

        public abstract bool NeedPasswordForLogin { get; }

        public abstract MvvmCross.Commands.IMvxCommand ContinueCommand { get; }

        public abstract MvvmCross.Commands.IMvxCommand CancelCommand { get; }
    }
}
