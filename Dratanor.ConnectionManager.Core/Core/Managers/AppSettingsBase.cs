/*
 * Abstract base for the platform settings. Every value that depends on the platform is abstract,
 * and the class itself only derives the two data file paths from the folder and the file names and
 * resolves configuration values between the administrator and the user. StorageBackupFile is the
 * one plain stored property it keeps itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Encryption;

namespace Dratanor.ConnectionManager.Core.Managers
{
    /// <summary>
    /// Platform-neutral part of the settings: the platform supplies the values, the base combines
    /// configuration values and builds the file paths.
    /// </summary>
    public abstract class AppSettingsBase : IAppSettings
    {
        public abstract string AppName { get; }

        public abstract bool IsMacApp { get; }

        public abstract int ApplicationProcessId { get; }

        public abstract string AppDataFolder { get; set; }

        public abstract string DefaultAppDataFolder { get; }

        public abstract string AppSharedDataFolder { get; }

        public abstract string LocalStorageFileName { get; }

        public abstract string AppSettingsFileName { get; }

        public abstract string BackupFileName { get; }

        /// <summary>
        /// This is the only setting held in this class rather than by the platform, and it starts
        /// as null.
        /// </summary>
        public string StorageBackupFile { get; set; }

        public abstract string PublicKeyFingerprintStorageFileName { get; }

        public abstract string TlsValidationBypassStorageFileName { get; }

        public abstract string ApprovedSsUrlStorageFileName { get; }

        public abstract bool DisableCheckCertificateRevocationList { get; }

        public abstract bool IsSavingCredentialsForLocalSecretsAllowed { get; set; }

        public abstract List<string> AllowedDomains { get; }

        public abstract int SSUrlVerificationType { get; }

        public abstract bool UseAltSelectAppModeUi { get; }

        public abstract bool FrequentScreenShots { get; }

        public abstract bool SSHttpsCheckEnabled { get; }

        public abstract bool MonitorProtocolHandlerFolder { get; }

        public abstract string AutoReauthenticate { get; set; }

        public abstract int TokenExpirationDelay { get; }

        public abstract int TokenExpirationWarningDelay { get; }

        public abstract int ScreenshotsQueueLimit { get; }

        public abstract bool AltOrOptionAsMetaKey { get; }

        public abstract int SSHConnectionTimeout { get; }

        public abstract int SessionInactivityTimeout { get; }

        public abstract bool ShowDisconnectMessage { get; }

        public abstract string AboutLocalVaultUrl { get; }

        public abstract string AdjustableScreenshotIntervalList { get; }

        public abstract int ScreenshotIntervalMilliseconds { get; }

        public abstract string PreferredAuthentications { get; }

        public abstract PasswordDerivedKey LocalStorageKey { get; set; }

        public abstract PasswordDerivedKey OfflineCacheKey { get; set; }

        public abstract bool SettingsAutoBackup { get; }

        public abstract string SettingsAutoBackupInterval { get; }

        public abstract bool DoNotShowWebBrowserError { get; set; }

        public abstract bool TrainingDialogWebLauncherHide { get; set; }

        public abstract string AppVersion { get; }

        public abstract ApplicationMode ApplicationMode { get; set; }

        public abstract bool IsAppInLockedMode { get; }

        public abstract DataFormatType StorageMode { get; set; }

        public abstract UserSettings DefaultUserSettings { get; }

        public abstract IList<string> ExternalLauncherFolders { get; }

        /// <summary>
        /// The folder falls back from AppDataFolder to DefaultAppDataFolder, then to an empty
        /// string. When both are null, Path.Combine("", name) yields the bare file name, a path
        /// relative to the process's current directory.
        /// </summary>
        public string LocalStorageFilePath => Path.Combine(AppDataFolder ?? DefaultAppDataFolder ?? string.Empty, LocalStorageFileName);

        /// <summary>
        /// Uses the same fallback as LocalStorageFilePath, so the settings file and the local
        /// storage file always resolve to the same folder.
        /// </summary>
        public string AppSettingsFilePath => Path.Combine(AppDataFolder ?? DefaultAppDataFolder ?? string.Empty, AppSettingsFileName);

        public abstract Task ActivateApplication();

        /// <summary>
        /// The administrator's value wins when set; otherwise the user's own value.
        /// </summary>
        public string GetConfigValue(GeneralConfigKey key)
        {
            // An empty administrator value counts as unset. For example, "" from the administrator
            // falls through to the user's value, while "0" wins.
            var adminValue = GetAdminConfigValue(key);
            if (!string.IsNullOrEmpty(adminValue))
            {
                return adminValue;
            }
            // Asks only for the user's own value, since the administrator's value was already
            // checked above.
            return GetConfigValueInternal(key, perUserOnly: true);
        }

        /// <summary>
        /// The stored value of the key (the user's own value when perUserOnly).
        /// </summary>
        protected abstract string GetConfigValueInternal(GeneralConfigKey key, bool perUserOnly = false);

        /// <summary>
        /// Only the per-user value can be written here. A nonempty administrator value still
        /// overrides it in GetConfigValue.
        /// </summary>
        public abstract bool SetConfigPerUserValue(GeneralConfigKey key, string value);

        public abstract string GetAdminConfigValue(GeneralConfigKey key);
    }
}
