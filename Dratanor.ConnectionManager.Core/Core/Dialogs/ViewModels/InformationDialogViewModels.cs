/*
 * Backs six dialogs: an error report, a notice that a web browser could not be used, a usage tip,
 * a one-line text prompt, the creation of the encrypted local storage, and a user name and
 * password prompt. In each one, Prepare calls base.Prepare first and then turns the request's text
 * keys into display strings through GetText. Every command ends the dialog through
 * CloseWithResponse with that dialog's response type. The two "don't show again" switches read and
 * write the app settings directly and are not carried in the response. The storage dialog gathers
 * two SecureStrings through commands and touches the store and configuration only after both
 * password checks pass.
 */
using System.Net;
using System.Security;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// An error with details and a help link; OK closes it.
    /// </summary>
    public class ErrorSmartDialogViewModel : DialogViewModelBase<ErrorDialogRequest, BoolDialogResponse>
    {
        public ErrorSmartDialogViewModel()
        {
            // OK is the only command this class defines, and it always answers true.
            OkCommand = new MvxCommand(() => CloseWithResponse(new BoolDialogResponse(true)));
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public string Details { get; private set; }

        public string Link { get; private set; }

        public string LinkText { get; private set; }

        public IMvxCommand OkCommand { get; }

        public override void Prepare(ErrorDialogRequest parameter)
        {
            base.Prepare(parameter);
            // Only a null title falls back to the generic key; an empty title is still passed to
            // GetText.
            Title = GetText(parameter.Title ?? "Error_Title");
            // A null or empty message is replaced by the unknown error text instead of being
            // looked up.
            Message = string.IsNullOrEmpty(parameter.Message) ? GetText("UnknownError_Message") : GetText(parameter.Message);
            // Details and Link are shown as given, without lookup.
            Details = parameter.Details;
            Link = parameter.Link;
            // An empty caption becomes null instead of being looked up.
            LinkText = string.IsNullOrEmpty(parameter.LinkText) ? null : GetText(parameter.LinkText);
        }
    }

    /// <summary>
    /// A web session's browser could not be used. "Don't show again" is kept in the settings at once.
    /// </summary>
    public class WebBrowserErrorDialogViewModel : DialogViewModelBase<NotificationRequest, NotificationResponse>, ISessionDialogViewModel
    {
        private readonly IAppSettings appSettings;

        public WebBrowserErrorDialogViewModel(IAppSettings appSettings)
        {
            this.appSettings = appSettings;
            // Confirm and Cancel differ only in the first flag of the response; the tick box is
            // not part of the response.
            ConfirmCommand = new MvxCommand(() => CloseWithResponse(new NotificationResponse(true, false)));
            CancelCommand = new MvxCommand(() => CloseWithResponse(new NotificationResponse(false, false)));
        }

        /// <summary>
        /// True once Info holds text; a request without info leaves Info null and this false.
        /// </summary>
        public bool ShowInfo => !string.IsNullOrEmpty(Info);

        public string Tag { get; set; }

        public string Info { get; private set; }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public string Link { get; private set; }

        public string LinkText { get; private set; }

        /// <summary>
        /// Each get and set goes straight to the settings object, so a tick takes effect at once,
        /// even if the dialog is then cancelled.
        /// </summary>
        public bool DoNotShowMore
        {
            get => appSettings.DoNotShowWebBrowserError;
            set => appSettings.DoNotShowWebBrowserError = value;
        }

        public IMvxCommand ConfirmCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(NotificationRequest parameter)
        {
            base.Prepare(parameter);
            Tag = parameter.Tag;
            Title = GetText(parameter.Title ?? "WebBrowserError_Title");
            // Unlike the title, a null message has no fallback and stays null; an empty key is
            // still passed to GetText.
            Message = parameter.Message == null ? null : GetText(parameter.Message);
            Info = parameter.Info == null ? null : GetText(parameter.Info);
            // The link address is taken as given; only its caption is looked up.
            Link = parameter.LinkToOpen;
            LinkText = parameter.LinkButtonCaption == null ? null : GetText(parameter.LinkButtonCaption);
        }
    }

    /// <summary>
    /// A usage tip shown over a web launcher's session. "Don't show again" is kept in the settings at once.
    /// </summary>
    public class TrainingDialogViewModel : DialogViewModelBase<NotificationRequest, BoolDialogResponse>, ISessionDialogViewModel
    {
        private readonly IAppSettings appSettings;

        public TrainingDialogViewModel(IAppSettings appSettings)
        {
            this.appSettings = appSettings;
            // This class defines no cancel command; Confirm answers true.
            ConfirmCommand = new MvxCommand(() => CloseWithResponse(new BoolDialogResponse(true)));
        }

        public string Tag { get; set; }

        public string TipText { get; private set; }

        public string Link { get; private set; }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public bool DoNotShowMore
        {
            // Writes straight into the settings, as the web browser error dialog does, so the
            // choice stands however the dialog is closed.
            get => appSettings.TrainingDialogWebLauncherHide;
            set => appSettings.TrainingDialogWebLauncherHide = value;
        }

        public IMvxCommand ConfirmCommand { get; }

        /// <summary>
        /// The request's info is the tip.
        /// </summary>
        public override void Prepare(NotificationRequest parameter)
        {
            base.Prepare(parameter);
            Tag = parameter.Tag;
            Title = GetText(parameter.Title ?? "Training_Title");
            Message = parameter.Message == null ? null : GetText(parameter.Message);
            TipText = parameter.Info == null ? null : GetText(parameter.Info);
            // This dialog has no caption property for the link, unlike the error dialogs.
            Link = parameter.LinkToOpen;
        }
    }

    /// <summary>
    /// Asks for one line of text (e.g. a tab or group name); Save answers the text, Cancel null.
    /// </summary>
    public class EnterTextDialogViewModel : DialogViewModelBase<EnterTextRequest, EnterTextResponse>
    {
        public EnterTextDialogViewModel()
        {
            // Save is enabled only when the text has a non-space character, so "  " is refused.
            // The text is answered untrimmed, so " Work " comes back with its spaces.
            SaveCommand = new MvxCommand(() => CloseWithResponse(new EnterTextResponse(Text)), () => !string.IsNullOrWhiteSpace(Text));
            // Cancel closes with a null response rather than an EnterTextResponse.
            CancelCommand = new MvxCommand(() => CloseWithResponse(null));
        }

        public string CaptionText { get; private set; }

        public string LabelText { get; private set; }

        public string OkButtonText { get; private set; }

        public string Text { get; set; }

        public IMvxCommand SaveCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(EnterTextRequest parameter)
        {
            base.Prepare(parameter);
            CaptionText = GetText(parameter.CaptionText);
            LabelText = GetText(parameter.LabelText);
            OkButtonText = GetText(parameter.OkButtonText);
            // The current text is pre-filled as given; it is not looked up like the three
            // captions.
            Text = parameter.Text;
        }
    }

    /// <summary>
    /// Creates the encrypted local storage with a password typed twice: the request tells whether
    /// a new, empty storage is created (else the current data is encrypted). The storage mode is
    /// kept in the settings.
    /// </summary>
    public class CreateStorageDialogViewModel : DialogViewModelBase<bool, BoolDialogResponse>
    {
        /// <summary>
        /// Checked only when Create is pressed: a 7-character password is refused, while an
        /// 8-character one goes on to the match check.
        /// </summary>
        public const int MinimumPasswordLength = 8;

        private readonly IAppSettings appSettings;
        private readonly IConfigurationManager configurationManager;
        private readonly ILocalRepositoryStore localRepositoryStore;
        /// <summary>
        /// Both passwords arrive from the view as SecureStrings through the two set commands; the
        /// view model has no string properties for them.
        /// </summary>
        private SecureString password;
        private SecureString confirmPassword;

        public CreateStorageDialogViewModel(IAppSettings appSettings, IConfigurationManager configurationManager, ILocalRepositoryStore localRepositoryStore)
        {
            this.appSettings = appSettings;
            this.configurationManager = configurationManager;
            this.localRepositoryStore = localRepositoryStore;
            SetPasswordCommand = new MvxCommand<SecureString>(value => SetPassword(ref password, value));
            SetConfirmPasswordCommand = new MvxCommand<SecureString>(value => SetPassword(ref confirmPassword, value));
            // Create is enabled once both boxes hold at least one character. A null password makes
            // password?.Length null, so the test is false.
            CreateStorageCommand = new MvxCommand(CreateStorage, () => password?.Length > 0 && confirmPassword?.Length > 0);
            CancelCommand = new MvxCommand(() => CloseWithResponse(new BoolDialogResponse(false)));
            // The folder and backup path are read once from the settings, when the dialog is
            // built.
            DataFolder = appSettings.AppDataFolder;
            BackupFile = appSettings.StorageBackupFile;
        }

        public bool CreateNew { get; private set; }

        public bool HasCancelButton => true;

        /// <summary>
        /// The storage is written in the current data folder.
        /// </summary>
        public bool EditableFolderPath => false;

        public string DataFolder { get; set; }

        public string BackupFile { get; set; }

        public IMvxCommand<SecureString> SetPasswordCommand { get; }

        public IMvxCommand<SecureString> SetConfirmPasswordCommand { get; }

        public IMvxCommand CreateStorageCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public override void Prepare(bool parameter)
        {
            base.Prepare(parameter);
            CreateNew = parameter;
        }

        /// <summary>
        /// Changing either password clears the errors on both boxes, because a mismatch message may
        /// no longer apply. It also refreshes the Create button.
        /// </summary>
        private void SetPassword(ref SecureString field, SecureString value)
        {
            field = value;
            SetError("Password", null);
            SetError("ConfirmPassword", null);
            CreateStorageCommand.RaiseCanExecuteChanged();
            UpdateCommands();
        }

        /// <summary>
        /// The passwords must be long enough and the same; then the storage is written encrypted
        /// and the settings keep the encrypted mode.
        /// </summary>
        private void CreateStorage()
        {
            if (password == null || password.Length < MinimumPasswordLength)
            {
                SetError("Password", GetText("Error_PasswordRequirement"));
                return;
            }
            // The two SecureStrings are compared by their plain text, which NetworkCredential
            // recovers.
            if (new NetworkCredential(string.Empty, password).Password != new NetworkCredential(string.Empty, confirmPassword).Password)
            {
                SetError("ConfirmPassword", GetText("Error_PasswordsDoNotMatch"));
                return;
            }
            // The settings switch to the encrypted mode and are saved only after Encrypt returns.
            // If Encrypt throws, the mode is unchanged and the dialog stays open.
            localRepositoryStore.Encrypt(password, CreateNew);
            appSettings.StorageMode = DataFormatType.Encrypted;
            configurationManager.Save();
            CloseWithResponse(new BoolDialogResponse(true));
        }
    }
}

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Asks for the user name and password of a session before it signs in; Continue needs a user
    /// name, and a password when the sign-in needs one.
    /// </summary>
    public class ConfirmUsernamePasswordDialogViewModel : DialogViewModelBase<ConfirmUsernamePasswordRequest, ConfirmUsernamePasswordResponse>, ISessionDialogViewModel
    {
        public ConfirmUsernamePasswordDialogViewModel()
        {
            // For example, user "admin" with an empty password is accepted when
            // NeedPasswordForLogin is false and refused when it is true; a user name of spaces
            // alone never counts.
            ContinueCommand = new MvvmCross.Commands.MvxCommand(
                () => CloseWithResponse(new ConfirmUsernamePasswordResponse { Result = true, UserName = UserName, Password = Password }),
                () => !string.IsNullOrWhiteSpace(UserName) && (!NeedPasswordForLogin || !string.IsNullOrEmpty(Password)));
            // Cancel answers Result false, with no user name or password set.
            CancelCommand = new MvvmCross.Commands.MvxCommand(() => CloseWithResponse(new ConfirmUsernamePasswordResponse { Result = false }));
        }

        public string Tag { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Read through the request on each get; it is not copied in Prepare.
        /// </summary>
        public bool NeedPasswordForLogin => Request.NeedPasswordForLogin;

        public MvvmCross.Commands.IMvxCommand ContinueCommand { get; }

        public MvvmCross.Commands.IMvxCommand CancelCommand { get; }

        public override void Prepare(ConfirmUsernamePasswordRequest parameter)
        {
            base.Prepare(parameter);
            // A null user name becomes empty so the box starts blank; Prepare does not pre-fill
            // the password.
            UserName = parameter.UserName ?? string.Empty;
        }
    }
}
