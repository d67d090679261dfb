/*
 * Two migration-time dialogs write the local repository to a backup file through
 * LocalRepositoryBackup.Write and then close with an answer. The first takes a full file path, may
 * include passwords, and can instead skip the backup; cancelling closes with no response. The
 * second takes only a folder, adds the configured backup file name, never exports passwords, and
 * records the written path in appSettings.StorageBackupFile. In both, Next is enabled only while a
 * target is filled in. An I/O or access failure becomes a field error and the dialog stays open.
 */
using System;
using System.IO;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross.Commands;

namespace Dratanor.ConnectionManager.Core.Dialogs.ViewModels
{
    /// <summary>
    /// The backup step of a migration: writes the local connections to a JSON file (passwords only
    /// when asked), or lets the migration continue without a backup.
    /// </summary>
    public class BackupLocalConnectionsDialogViewModel : DialogViewModelBase<DummyRequest, BackupLocalConnectionsResponse>
    {
        private readonly IAppSettings appSettings;
        private readonly ILocalRepositoryStore localRepositoryStore;
        /// <summary>
        /// Prepare fills this by assigning the field directly, so that default raises no property
        /// change and no CanExecute refresh.
        /// </summary>
        private string backupFile;
        private bool continueWithoutBackup;

        public BackupLocalConnectionsDialogViewModel(IAppSettings appSettings, ILocalRepositoryStore localRepositoryStore)
        {
            this.appSettings = appSettings;
            this.localRepositoryStore = localRepositoryStore;
            NextCommand = new MvxCommand(Next, CanGoNext);
            CancelCommand = new MvxCommand(Cancel);
        }

        public string BackupFile
        {
            get => backupFile;
            set
            {
                // SetProperty returns true only on a real change. Next's enabled state depends on
                // this value, so the command is re-queried then.
                if (SetProperty(ref backupFile, value))
                {
                    NextCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsExportPasswords { get; set; }

        public bool ContinueWithoutBackup
        {
            get => continueWithoutBackup;
            set
            {
                if (SetProperty(ref continueWithoutBackup, value))
                {
                    NextCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public IMvxCommand NextCommand { get; }

        public IMvxCommand CancelCommand { get; }

        /// <summary>
        /// The default target is the app data folder joined with the backup file name. For example,
        /// folder /data and name backup.json give /data/backup.json.
        /// </summary>
        public override void Prepare(DummyRequest parameter)
        {
            base.Prepare(parameter);
            backupFile = Path.Combine(appSettings.AppDataFolder, appSettings.BackupFileName);
        }

        private bool CanGoNext()
        {
            // A path of only spaces counts as empty, so Next stays disabled unless skipping is
            // chosen.
            return ContinueWithoutBackup || !string.IsNullOrWhiteSpace(BackupFile);
        }

        private void Next()
        {
            // Skipping wins even when a path is filled in. Nothing is written, and the response
            // carries a null file, which the caller can tell apart from a null response.
            if (ContinueWithoutBackup)
            {
                CloseWithResponse(new BackupLocalConnectionsResponse(null));
                return;
            }
            try
            {
                // The path is trimmed here and again in the response, so the reported file is the
                // one written. Passwords go into the file only when IsExportPasswords is set.
                LocalRepositoryBackup.Write(localRepositoryStore, null, BackupFile.Trim(), IsExportPasswords);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                // Only I/O and access errors are caught here. They are shown on the BackupFile
                // field, and any other exception propagates out of the command.
                SetError(nameof(BackupFile), exception.Message);
                return;
            }
            CloseWithResponse(new BackupLocalConnectionsResponse(BackupFile.Trim()));
        }

        private void Cancel()
        {
            CloseWithResponse(null);
        }
    }

    /// <summary>
    /// Offered before the storage is converted: writes a backup of the local connections (without
    /// passwords) into the chosen folder. Exit answers false.
    /// </summary>
    public class BackupStorageDialogViewModel : DialogViewModelBase<DummyRequest, BoolDialogResponse>
    {
        private readonly IBrowserManager browserManager;
        private readonly IAppSettings appSettings;
        private readonly ILocalRepositoryStore localRepositoryStore;
        private string backupFolder;

        public BackupStorageDialogViewModel(IBrowserManager browserManager, IAppSettings appSettings, ILocalRepositoryStore localRepositoryStore)
        {
            this.browserManager = browserManager;
            this.appSettings = appSettings;
            this.localRepositoryStore = localRepositoryStore;
            ExitCommand = new MvxCommand(Exit);
            NextCommand = new MvxCommand(Next, CanGoNext);
            LearnMoreCommand = new MvxCommand(LearnMore);
        }

        public string BackupFolder
        {
            get => backupFolder;
            set
            {
                if (SetProperty(ref backupFolder, value))
                {
                    NextCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public IMvxCommand ExitCommand { get; }

        public IMvxCommand NextCommand { get; }

        public IMvxCommand LearnMoreCommand { get; }

        public override void Prepare(DummyRequest parameter)
        {
            base.Prepare(parameter);
            // The folder starts at the app data folder and is assigned without notification, as in
            // the first dialog.
            backupFolder = appSettings.AppDataFolder;
        }

        private bool CanGoNext()
        {
            return !string.IsNullOrWhiteSpace(BackupFolder);
        }

        private void Next()
        {
            try
            {
                // Only the folder is chosen here; the file name always comes from settings. For
                // example, " /tmp " is trimmed to /tmp and then joined with the backup file name.
                var backupFile = Path.Combine(BackupFolder.Trim(), appSettings.BackupFileName);
                LocalRepositoryBackup.Write(localRepositoryStore, null, backupFile, false);
                // This is recorded only after Write returns, so a failed write leaves the
                // previously recorded path in place.
                appSettings.StorageBackupFile = backupFile;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                SetError(nameof(BackupFolder), exception.Message);
                return;
            }
            // This clears an error left by an earlier failed attempt before the dialog closes with
            // true.
            SetError(nameof(BackupFolder), null);
            CloseWithResponse(new BoolDialogResponse(true));
        }

        private void Exit()
        {
            CloseWithResponse(new BoolDialogResponse(false));
        }

        private void LearnMore()
        {
            browserManager.OpenUrl(appSettings.AboutLocalVaultUrl);
        }
    }
}
