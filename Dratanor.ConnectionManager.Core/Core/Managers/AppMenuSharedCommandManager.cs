/*
 * Builds the five shared menu commands once in the constructor and gates them on the locked mode
 * and the storage format held in the settings. Each command opens one or more dialogs through the
 * navigation service, applies the answer to the settings, the local store and the configuration
 * file, and then asks every command to re-evaluate CanExecute so that the menus follow the new
 * state. The enabled state is read from the settings at each check, so the commands keep no state
 * of their own. Changing the data folder reloads the local store from the new location before the
 * configuration is saved there.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Managers.Config;
using Dratanor.ConnectionManager.LocalStorage;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace Dratanor.ConnectionManager.Core.Managers
{
    /// <summary>
    /// Commands of the application menu that several views share: the encrypted local vault, the
    /// application mode, the data folder and signing in to the locked application.
    /// </summary>
    public interface IAppMenuSharedCommandManager
    {
        IMvxCommand EnableEncryptedModeCommand { get; }

        IMvxCommand DisableEncryptedModeCommand { get; }

        IMvxCommand SelectApplicationModeCommand { get; }

        IMvxCommand SelectUserDataLocationCommand { get; }

        IMvxCommand UnlockApplicationCommand { get; }

        /// <summary>
        /// Re-evaluates whether the commands can run (after a mode or storage change).
        /// </summary>
        void RaiseCanExecuteChanged();
    }

    public class AppMenuSharedCommandManager : IAppMenuSharedCommandManager
    {
        private readonly IAppSettings appSettings;
        private readonly IConfigurationManager configurationManager;
        private readonly ILocalRepositoryStore localRepositoryStore;
        private readonly IMvxNavigationService navigationService;
        private readonly ILogger logger = MvxLogHost.GetLog<AppMenuSharedCommandManager>();
        /// <summary>
        /// The commands are created once, and the properties below hand out these same instances,
        /// so a view bound to them sees the CanExecute changes raised by RaiseCanExecuteChanged.
        /// </summary>
        private readonly MvxAsyncCommand enableEncryptedModeCommand;
        private readonly MvxAsyncCommand disableEncryptedModeCommand;
        private readonly MvxAsyncCommand selectApplicationModeCommand;
        private readonly MvxAsyncCommand selectUserDataLocationCommand;
        private readonly MvxAsyncCommand unlockApplicationCommand;

        public AppMenuSharedCommandManager(IAppSettings appSettings, IConfigurationManager configurationManager, ILocalRepositoryStore localRepositoryStore, IMvxNavigationService navigationService)
        {
            this.appSettings = appSettings;
            this.configurationManager = configurationManager;
            this.localRepositoryStore = localRepositoryStore;
            this.navigationService = navigationService;
            // The can-execute delegates read the settings each time they are asked, so bound views
            // only pick up a mode or storage change after RaiseCanExecuteChanged tells them to ask
            // again.
            enableEncryptedModeCommand = new MvxAsyncCommand(EnableEncryptedMode, CanEnableEncryptedMode);
            disableEncryptedModeCommand = new MvxAsyncCommand(DisableEncryptedMode, CanDisableEncryptedMode);
            selectApplicationModeCommand = new MvxAsyncCommand(SelectApplicationMode, IsUnlocked);
            selectUserDataLocationCommand = new MvxAsyncCommand(SelectUserDataLocation, IsUnlocked);
            // This is the only command usable in locked mode; the other four all require
            // IsUnlocked.
            unlockApplicationCommand = new MvxAsyncCommand(UnlockApplication, () => appSettings.IsAppInLockedMode);
        }

        public IMvxCommand EnableEncryptedModeCommand => enableEncryptedModeCommand;

        public IMvxCommand DisableEncryptedModeCommand => disableEncryptedModeCommand;

        public IMvxCommand SelectApplicationModeCommand => selectApplicationModeCommand;

        public IMvxCommand SelectUserDataLocationCommand => selectUserDataLocationCommand;

        public IMvxCommand UnlockApplicationCommand => unlockApplicationCommand;

        /// <summary>
        /// Called at the end of the commands that change state, and open to other code after a mode
        /// or storage change.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            enableEncryptedModeCommand.RaiseCanExecuteChanged();
            disableEncryptedModeCommand.RaiseCanExecuteChanged();
            selectApplicationModeCommand.RaiseCanExecuteChanged();
            selectUserDataLocationCommand.RaiseCanExecuteChanged();
            unlockApplicationCommand.RaiseCanExecuteChanged();
        }

        private bool IsUnlocked()
        {
            return !appSettings.IsAppInLockedMode;
        }

        /// <summary>
        /// Encrypting is offered only from plain storage and decrypting only from encrypted
        /// storage, so at most one of the two is enabled at a time.
        /// </summary>
        private bool CanEnableEncryptedMode()
        {
            return IsUnlocked() && appSettings.StorageMode == DataFormatType.Plain;
        }

        private bool CanDisableEncryptedMode()
        {
            return IsUnlocked() && appSettings.StorageMode == DataFormatType.Encrypted;
        }

        /// <summary>
        /// After the confirmation the storage is encrypted with a new password (the storage dialog
        /// writes it and keeps the mode).
        /// </summary>
        private async Task EnableEncryptedMode()
        {
            var response = await navigationService.Navigate<EnableEncryptedModeDialogViewModel, DummyRequest, BoolDialogResponse>(new DummyRequest());
            // A null response from a dialog closed without a result fails the == true check and
            // counts as not confirmed.
            logger.LogInformation("Enable encrypted mode confirmed: {Confirmed}", response?.Result == true);
            // The storage is backed up before it is converted; Exit there leaves it as it is.
            if (response?.Result == true && (await navigationService.Navigate<BackupStorageDialogViewModel, DummyRequest, BoolDialogResponse>(new DummyRequest()))?.Result == true)
            {
                // Reached only when both the confirmation and the backup dialog returned true.
                var created = await navigationService.Navigate<CreateStorageDialogViewModel, bool, BoolDialogResponse>(false);
                logger.LogInformation("Encrypted mode enabled: {Enabled}", created?.Result == true);
            }
            // Runs whether the dialogs were confirmed or not, because the storage dialog may have
            // switched the storage format.
            RaiseCanExecuteChanged();
        }

        /// <summary>
        /// After the confirmation the storage is written plain again.
        /// </summary>
        private async Task DisableEncryptedMode()
        {
            var response = await navigationService.Navigate<DisableEncryptedModeDialogViewModel, DisableEncryptedModeRequest, BoolDialogResponse>(new DisableEncryptedModeRequest(true));
            logger.LogInformation("Disable encrypted mode confirmed: {Confirmed}", response?.Result == true);
            if (response?.Result == true)
            {
                // The data is decrypted before the mode flips to Plain and is saved. If Decrypt
                // throws, the later lines never run and the stored mode stays Encrypted.
                localRepositoryStore.Decrypt();
                appSettings.StorageMode = DataFormatType.Plain;
                configurationManager.Save();
            }
            RaiseCanExecuteChanged();
        }

        private async Task SelectApplicationMode()
        {
            var response = await navigationService.Navigate<SelectApplicationModeDialogViewModel, bool, SelectApplicationModeResponse>(false);
            // A null response means the dialog was cancelled, and nothing changes.
            if (response == null)
            {
                return;
            }
            // The backup dialog appears only when the mode really changes. Choosing the current
            // mode again can still move the data folder below.
            if (response.ApplicationMode != appSettings.ApplicationMode)
            {
                // The local connections may be backed up before the mode changes; no answer cancels the change.
                var backup = await navigationService.Navigate<BackupLocalConnectionsDialogViewModel, DummyRequest, BackupLocalConnectionsResponse>(new DummyRequest());
                if (backup == null)
                {
                    return;
                }
                // A non-null response with a null BackupFile still goes ahead; it is logged as
                // none.
                logger.LogInformation("Backup before the mode change: {File}", backup.BackupFile ?? "none");
            }
            appSettings.ApplicationMode = response.ApplicationMode;
            // An empty or unchanged folder leaves the data where it is. For example, choosing the
            // current folder again does no copy and no reload.
            if (!string.IsNullOrEmpty(response.DataFolder) && response.DataFolder != appSettings.AppDataFolder)
            {
                MoveDataFolder(response.DataFolder, response.Copy);
            }
            // Saved after the folder move, so the configuration goes to the settings file in the
            // new folder, whose path follows AppDataFolder.
            configurationManager.Save();
            RaiseCanExecuteChanged();
        }

        private async Task SelectUserDataLocation()
        {
            var response = await navigationService.Navigate<SelectUserDataLocationDialogViewModel, DummyRequest, SelectApplicationModeResponse>(new DummyRequest());
            // The same guard as in SelectApplicationMode: a cancelled dialog, an empty folder or
            // the current folder returns without saving.
            if (response == null || string.IsNullOrEmpty(response.DataFolder) || response.DataFolder == appSettings.AppDataFolder)
            {
                return;
            }
            MoveDataFolder(response.DataFolder, response.Copy);
            configurationManager.Save();
            RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Leaving the locked mode: the application goes back to the mode stored in the
        /// configuration once the local storage can be read.
        /// </summary>
        private async Task UnlockApplication()
        {
            // The store may not have been loaded while the application was locked, so it is loaded
            // before checking whether it needs a password.
            if (!localRepositoryStore.IsLoaded)
            {
                localRepositoryStore.Load();
            }
            if (localRepositoryStore.IsLocked)
            {
                var response = await navigationService.Navigate<LoginLocalStorageDialogViewModel, LoginLocalStorageDialogRequest, LoginLocalStorageDialogResponse>(new LoginLocalStorageDialogRequest());
                // A null response or a false IsLoggedIn keeps the application locked, and no
                // setting changes.
                if (response?.IsLoggedIn != true)
                {
                    logger.LogWarning("Sign in: the local storage is locked");
                    return;
                }
            }
            // The mode is taken from the settings file on disk, not from the running settings.
            appSettings.ApplicationMode = ReadStoredMode();
            RaiseCanExecuteChanged();
        }

        private ApplicationMode ReadStoredMode()
        {
            var path = appSettings.AppSettingsFilePath;
            if (!File.Exists(path))
            {
                // A missing settings file gives LocalStorage.
                return ApplicationMode.LocalStorage;
            }
            // TypeNameHandling.None keeps the JSON from choosing which .NET types are created.
            var data = Newtonsoft.Json.JsonConvert.DeserializeObject<ConfigurationManager.ConfigurationData>(File.ReadAllText(path), new Newtonsoft.Json.JsonSerializerSettings { TypeNameHandling = Newtonsoft.Json.TypeNameHandling.None });
            // A file holding a JSON null deserializes to null, which also falls back to
            // LocalStorage.
            var mode = data?.ApplicationMode ?? ApplicationMode.LocalStorage;
            // A stored LockedRoleApp is mapped to LocalStorage, so unlocking never restores
            // LockedRoleApp.
            return mode == ApplicationMode.LockedRoleApp ? ApplicationMode.LocalStorage : mode;
        }

        /// <summary>
        /// Points the application at another data folder, copying the data files there first when
        /// asked (existing files in the target are kept).
        /// </summary>
        private void MoveDataFolder(string folder, bool copy)
        {
            // Read before AppDataFolder is reassigned below. It serves as the copy source and
            // appears in the log.
            var oldFolder = appSettings.AppDataFolder;
            // CreateDirectory does nothing when the folder exists, so both a new and an existing
            // target work.
            Directory.CreateDirectory(folder);
            // When no old folder is set there is nothing to copy from, so only the folder setting
            // changes.
            if (copy && !string.IsNullOrEmpty(oldFolder))
            {
                foreach (var fileName in new[] { appSettings.LocalStorageFileName, appSettings.AppSettingsFileName })
                {
                    var source = Path.Combine(oldFolder, fileName);
                    var target = Path.Combine(folder, fileName);
                    // A file already in the target wins. For example, a settings file already
                    // there is used as it is, and the old one is not copied over it.
                    if (File.Exists(source) && !File.Exists(target))
                    {
                        File.Copy(source, target);
                    }
                }
            }
            // Setting the folder changes LocalStorageFilePath and AppSettingsFilePath, which the
            // reload below and the caller's Save then use.
            appSettings.AppDataFolder = folder;
            localRepositoryStore.Load();
            logger.LogInformation("Data folder changed from {Old} to {New}", oldFolder, folder);
        }
    }
}
