/*
 * Unlocks the encrypted local storage with a typed password and counts failures on this dialog
 * instance. Start hands the password to the store's Unlock. Success closes the dialog with true;
 * failure raises the count and, at the limit, disables Start for good. Creating a new storage
 * opens the storage creation dialog and closes this one with true when that succeeds.
 */
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Utils;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// Opens the encrypted local storage with its password. A wrong password is refused with a
    /// message; after too many the dialog refuses to try again. "Create new local storage" replaces
    /// the storage with a new, empty one.
    /// </summary>
    public class LoginLocalStorageDialogViewModel : DialogViewModelBase<LoginLocalStorageDialogRequest, LoginLocalStorageDialogResponse>
    {
        /// <summary>
        /// Failures 1 to 4 show the wrong password message; the fifth shows the disabled message
        /// and leaves Start disabled.
        /// </summary>
        public const int MaximumAttempts = 5;

        private readonly ILocalRepositoryStore localRepositoryStore;
        private readonly IMvxNavigationService navigationService;
        private string password;
        /// <summary>
        /// Nothing resets this count, so the limit holds for the lifetime of this view model.
        /// </summary>
        private int failedAttempts;

        public LoginLocalStorageDialogViewModel(ILocalRepositoryStore localRepositoryStore, IMvxNavigationService navigationService)
        {
            this.localRepositoryStore = localRepositoryStore;
            this.navigationService = navigationService;
            StartCommand = new MvxCommand(Start, () => !string.IsNullOrEmpty(Password) && !IsLoginDisabled);
            ExitCommand = new MvxCommand(() => CloseWithResponse(new LoginLocalStorageDialogResponse(false)));
            CreateNewLocalStorageCommand = new MvxAsyncCommand(CreateNewLocalStorage);
        }

        public bool HasCancelButton => true;

        public bool IsLoginDisabled => failedAttempts >= MaximumAttempts;

        public string Password
        {
            get => password;
            set
            {
                // SetProperty reports whether the value really changed, so the Start button is
                // refreshed only when the text differs.
                if (SetProperty(ref password, value))
                {
                    StartCommand.RaiseCanExecuteChanged();
                    UpdateCommands();
                }
            }
        }

        public IMvxCommand StartCommand { get; }

        public IMvxCommand ExitCommand { get; }

        public IMvxCommand CreateNewLocalStorageCommand { get; }

        private void Start()
        {
            if (localRepositoryStore.Unlock(Password.ToSecureString()))
            {
                SetError(nameof(Password), null);
                CloseWithResponse(new LoginLocalStorageDialogResponse(true));
                return;
            }
            // The count is raised before the message is chosen, so the failure that reaches the
            // limit already gets the disabled message.
            failedAttempts++;
            SetError(nameof(Password), GetText(IsLoginDisabled ? "Error_LoginDisabled" : "Error_WrongPassword"));
            StartCommand.RaiseCanExecuteChanged();
            UpdateCommands();
        }

        private async System.Threading.Tasks.Task CreateNewLocalStorage()
        {
            // true asks for a new, empty storage; a null response or a false result leaves this
            // dialog open.
            var response = await navigationService.Navigate<CreateStorageDialogViewModel, bool, BoolDialogResponse>(true);
            if (response?.Result == true)
            {
                await CloseWithResponse(new LoginLocalStorageDialogResponse(true));
            }
        }
    }
}
