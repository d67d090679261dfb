/*
 * Backs the dialogs that switch the application and storage modes and move the data folder. The
 * confirm dialogs share a base whose OK, Cancel and Help commands answer true, answer false, or
 * open the local vault page. The mode dialog and the data location dialog prefill from the app
 * settings and answer a SelectApplicationModeResponse, or null on cancel, leaving the caller to
 * apply it. Their Next and Save buttons are refreshed whenever the folder or mode changes.
 */
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Base of the small confirmation dialogs of the application menu: OK answers true, Cancel
    /// false, Help opens the documentation of the local vault.
    /// </summary>
    public abstract class ConfirmDialogViewModelBase<TRequest> : DialogViewModelBase<TRequest, BoolDialogResponse>
    {
        private readonly IBrowserManager browserManager;
        private readonly IAppSettings appSettings;

        /// <summary>
        /// Help reads the page address from the settings each time it runs.
        /// </summary>
        protected ConfirmDialogViewModelBase(IBrowserManager browserManager, IAppSettings appSettings)
        {
            this.browserManager = browserManager;
            this.appSettings = appSettings;
            OkCommand = new MvxCommand(Ok);
            CancelCommand = new MvxCommand(Cancel);
            HelpCommand = new MvxCommand(Help);
        }

        public IMvxCommand OkCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public IMvxCommand HelpCommand { get; }

        private void Ok()
        {
            CloseWithResponse(new BoolDialogResponse(true));
        }

        private void Cancel()
        {
            CloseWithResponse(new BoolDialogResponse(false));
        }

        private void Help()
        {
            browserManager.OpenUrl(appSettings.AboutLocalVaultUrl);
        }
    }

    /// <summary>
    /// Confirms turning the encrypted local vault on.
    /// </summary>
    public class EnableEncryptedModeDialogViewModel : ConfirmDialogViewModelBase<DummyRequest>
    {
        public EnableEncryptedModeDialogViewModel(IBrowserManager browserManager, IAppSettings appSettings) : base(browserManager, appSettings)
        {
        }
    }

    /// <summary>
    /// Confirms turning the encrypted local vault off. When the application requires it, the
    /// dialog only informs and its default button answers true.
    /// </summary>
    public class DisableEncryptedModeDialogViewModel : ConfirmDialogViewModelBase<DisableEncryptedModeRequest>
    {
        public DisableEncryptedModeDialogViewModel(IBrowserManager browserManager, IAppSettings appSettings) : base(browserManager, appSettings)
        {
            // The default button answers true, the same as OK, for the case where the dialog only
            // informs.
            DefaultCommand = new MvxCommand(AcceptDefault);
        }

        public bool IsRequestedByUser { get; private set; }

        public IMvxCommand DefaultCommand { get; }

        public override void Prepare(DisableEncryptedModeRequest parameter)
        {
            base.Prepare(parameter);
            // A null request counts as the user's own choice.
            IsRequestedByUser = parameter?.IsRequestedByUser ?? true;
        }

        private void AcceptDefault()
        {
            CloseWithResponse(new BoolDialogResponse(true));
        }
    }

    /// <summary>
    /// Chooses the application mode (and, in the advanced form, the storage format and data
    /// folder). The request tells whether the advanced form is shown.
    /// </summary>
    public class SelectApplicationModeDialogViewModel : DialogViewModelBase<bool, SelectApplicationModeResponse>
    {
        private readonly IBrowserManager browserManager;
        private readonly IAppSettings appSettings;
        private ApplicationMode applicationMode;
        private string dataFolder;

        public SelectApplicationModeDialogViewModel(IBrowserManager browserManager, IAppSettings appSettings)
        {
            this.browserManager = browserManager;
            this.appSettings = appSettings;
            // Next is checked against CanGoNext, and the setters of ApplicationMode and DataFolder
            // re-raise that check.
            NextCommand = new MvxCommand(Next, CanGoNext);
            CancelCommand = new MvxCommand(Cancel);
            HelpCommand = new MvxCommand(Help);
        }

        public bool Advanced { get; private set; }

        /// <summary>
        /// False on the first start, when a mode must be chosen.
        /// </summary>
        public bool HasCancelButton { get; private set; }

        public ApplicationMode ApplicationMode
        {
            get => applicationMode;
            set
            {
                if (SetProperty(ref applicationMode, value))
                {
                    NextCommand.RaiseCanExecuteChanged();
                    UpdateCommands();
                }
            }
        }

        public DataFormatType StorageMode { get; private set; }

        public string DataFolder
        {
            get => dataFolder;
            set
            {
                if (SetProperty(ref dataFolder, value))
                {
                    NextCommand.RaiseCanExecuteChanged();
                    UpdateCommands();
                }
            }
        }

        public IMvxCommand NextCommand { get; }

        public IMvxCommand CancelCommand { get; }

        public IMvxCommand HelpCommand { get; }

        public override void Prepare(bool parameter)
        {
            base.Prepare(parameter);
            Advanced = parameter;
            // Decided by whether the settings file exists; for example, when no file exists yet
            // there is no cancel button.
            HasCancelButton = System.IO.File.Exists(appSettings.AppSettingsFilePath);
            // Fields are set directly, bypassing the setters, so no change notice or command
            // refresh fires while preparing. In locked mode the choice starts at local storage,
            // whatever the saved mode is.
            applicationMode = appSettings.IsAppInLockedMode ? ApplicationMode.LocalStorage : appSettings.ApplicationMode;
            // The storage mode is copied from the settings; this dialog offers no way to change
            // it.
            StorageMode = appSettings.StorageMode;
            dataFolder = appSettings.AppDataFolder;
        }

        private bool CanGoNext()
        {
            // The simple form never requires a folder; in the advanced form a blank one such as "
            // " blocks Next.
            return !Advanced || !string.IsNullOrWhiteSpace(DataFolder);
        }

        private void Next()
        {
            // A blank folder falls back to the current data folder; any other is trimmed, so "
            // D:\Data " becomes "D:\Data".
            CloseWithResponse(new SelectApplicationModeResponse
            {
                ApplicationMode = ApplicationMode,
                StorageMode = StorageMode,
                DataFolder = string.IsNullOrWhiteSpace(DataFolder) ? appSettings.AppDataFolder : DataFolder.Trim()
            });
        }

        private void Cancel()
        {
            // Cancel answers null instead of a response.
            CloseWithResponse(null);
        }

        private void Help()
        {
            browserManager.OpenUrl(appSettings.AboutLocalVaultUrl);
        }
    }

    /// <summary>
    /// Chooses the folder of the user's data, optionally copying the current data there.
    /// </summary>
    public class SelectUserDataLocationDialogViewModel : DialogViewModelBase<DummyRequest, SelectApplicationModeResponse>
    {
        private readonly IAppSettings appSettings;
        /// <summary>
        /// Starts null, not at the current folder, so Save stays disabled until a folder is typed.
        /// </summary>
        private string dataFolder;

        public SelectUserDataLocationDialogViewModel(IAppSettings appSettings)
        {
            this.appSettings = appSettings;
            SaveCommand = new MvxCommand(Save, CanSave);
            CancelCommand = new MvxCommand(Cancel);
        }

        /// <summary>
        /// Read from the settings on each get; Save does not use it.
        /// </summary>
        public string CurrentDataFolder => appSettings.AppDataFolder;

        public string DataFolder
        {
            get => dataFolder;
            set
            {
                if (SetProperty(ref dataFolder, value))
                {
                    // Re-evaluates Save only when the folder text really changes.
                    SaveCommand.RaiseCanExecuteChanged();
                    UpdateCommands();
                }
            }
        }

        /// <summary>
        /// Passed through in the response; this dialog copies nothing itself.
        /// </summary>
        public bool Copy { get; set; }

        public IMvxCommand SaveCommand { get; }

        public IMvxCommand CancelCommand { get; }

        private bool CanSave()
        {
            return !string.IsNullOrWhiteSpace(DataFolder);
        }

        private void Save()
        {
            // The mode and storage format are carried over unchanged from the settings, so only
            // the folder and the Copy flag differ from the current state.
            CloseWithResponse(new SelectApplicationModeResponse
            {
                ApplicationMode = appSettings.ApplicationMode,
                StorageMode = appSettings.StorageMode,
                DataFolder = DataFolder.Trim(),
                Copy = Copy
            });
        }

        private void Cancel()
        {
            CloseWithResponse(null);
        }
    }
}
