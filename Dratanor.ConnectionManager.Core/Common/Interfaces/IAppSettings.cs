using System.Collections.Generic;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Encryption;

namespace Dratanor.ConnectionManager.Common.Interfaces
{
    /// <summary>
    /// Settings of the application that the platform supplies: file names and folders, timeouts,
    /// defaults for new connections, flags and the configuration values.
    /// </summary>
    public interface IAppSettings
    {
        string AppName { get; }

        bool IsMacApp { get; }

        int ApplicationProcessId { get; }

        string AppDataFolder { get; set; }

        string DefaultAppDataFolder { get; }

        string AppSharedDataFolder { get; }

        string LocalStorageFileName { get; }

        string AppSettingsFileName { get; }

        string BackupFileName { get; }

        /// <summary>
        /// The file the storage backup step wrote last (null before one).
        /// </summary>
        string StorageBackupFile { get; set; }

        string PublicKeyFingerprintStorageFileName { get; }

        string TlsValidationBypassStorageFileName { get; }

        string ApprovedSsUrlStorageFileName { get; }

        bool DisableCheckCertificateRevocationList { get; }

        bool IsSavingCredentialsForLocalSecretsAllowed { get; set; }

        List<string> AllowedDomains { get; }

        int SSUrlVerificationType { get; }

        bool UseAltSelectAppModeUi { get; }

        bool FrequentScreenShots { get; }

        bool SSHttpsCheckEnabled { get; }

        bool MonitorProtocolHandlerFolder { get; }

        string AutoReauthenticate { get; set; }

        int TokenExpirationDelay { get; }

        int TokenExpirationWarningDelay { get; }

        int ScreenshotsQueueLimit { get; }

        bool AltOrOptionAsMetaKey { get; }

        int SSHConnectionTimeout { get; }

        /// <summary>
        /// Seconds without activity after which a connected session is closed (0: never).
        /// </summary>
        int SessionInactivityTimeout { get; }

        bool ShowDisconnectMessage { get; }

        string AboutLocalVaultUrl { get; }

        string AdjustableScreenshotIntervalList { get; }

        int ScreenshotIntervalMilliseconds { get; }

        string PreferredAuthentications { get; }

        PasswordDerivedKey LocalStorageKey { get; set; }

        PasswordDerivedKey OfflineCacheKey { get; set; }

        bool SettingsAutoBackup { get; }

        string SettingsAutoBackupInterval { get; }

        bool DoNotShowWebBrowserError { get; set; }

        bool TrainingDialogWebLauncherHide { get; set; }

        /// <summary>
        /// The application's version as its bundle gives it ("1.2-345").
        /// </summary>
        string AppVersion { get; }

        ApplicationMode ApplicationMode { get; set; }

        bool IsAppInLockedMode { get; }

        DataFormatType StorageMode { get; set; }

        UserSettings DefaultUserSettings { get; }

        IList<string> ExternalLauncherFolders { get; }

        /// <summary>
        /// Full path of the local storage file.
        /// </summary>
        string LocalStorageFilePath { get; }

        /// <summary>
        /// Full path of the settings file.
        /// </summary>
        string AppSettingsFilePath { get; }

        Task ActivateApplication();

        /// <summary>
        /// The value in force: the administrator's value when one is set, else the user's own.
        /// </summary>
        string GetConfigValue(GeneralConfigKey key);

        string GetAdminConfigValue(GeneralConfigKey key);

        bool SetConfigPerUserValue(GeneralConfigKey key, string value);
    }
}
