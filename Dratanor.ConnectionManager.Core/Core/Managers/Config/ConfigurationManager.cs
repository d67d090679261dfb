/*
 * Reads the settings file into the application settings and this manager's own properties, and
 * writes them back as indented JSON. Start loads once per settings path: it remembers the path it
 * loaded, so after the data folder changes IsStarted turns false and the next Start reads the new
 * file. Save builds the data from the current settings and properties and replaces the file
 * through a temporary file. SecStrJsonConverter with the injected encryption is used in both
 * directions. A missing file, or one that fails with a JSON or IO error, yields the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Interfaces.Security;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecretServer.Models;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;
using Newtonsoft.Json;

namespace Dratanor.ConnectionManager.Core.Managers.Config
{
    /// <summary>
    /// Keeps the application configuration in the settings file of the data folder (JSON): the
    /// application mode, the storage format, whether credentials of local secrets may be saved, the
    /// last version of the application started on it, the defaults for new connections and the
    /// configured Secret Servers (their stored passwords encrypted as those of the local data).
    /// </summary>
    public class ConfigurationManager : IConfigurationManager
    {
        private readonly IAppSettings appSettings;
        private readonly IEncryptionAlgorythm encryption;
        /// <summary>
        /// Serializes Start calls so that two concurrent starts do not both load. Save does not
        /// take it and uses its own lock.
        /// </summary>
        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
        private readonly ILogger logger = MvxLogHost.GetLog<ConfigurationManager>();
        /// <summary>
        /// The path of the file last loaded or saved; it is null until then.
        /// </summary>
        private string loadedPath;

        public ConfigurationManager(IAppSettings appSettings, IEncryptionAlgorythm encryption)
        {
            this.appSettings = appSettings;
            this.encryption = encryption;
        }

        /// <summary>
        /// The stored configuration.
        /// </summary>
        public class ConfigurationData
        {
            /// <summary>
            /// These initializers are the defaults for a missing or unreadable file, and for any
            /// property absent from the JSON: LocalStorage, Plain storage, and saving allowed.
            /// </summary>
            public ApplicationMode ApplicationMode { get; set; } = ApplicationMode.LocalStorage;

            public DataFormatType StorageMode { get; set; } = DataFormatType.Plain;

            public bool IsSavingCredentialsForLocalSecretsAllowed { get; set; } = true;

            public string LastVersion { get; set; }

            public UserSettings UserSettings { get; set; }

            public List<SecretServerSettings> SecretServers { get; set; }
        }

        public string LastVersion { get; set; }

        public UserSettings UserSettings { get; set; }

        public List<SecretServerSettings> SecretServers { get; set; } = new List<SecretServerSettings>();

        /// <summary>
        /// Compared with the current path, so a changed AppDataFolder makes IsStarted false again
        /// and the next Start reads the new folder's file.
        /// </summary>
        public bool IsStarted => loadedPath != null && loadedPath == appSettings.AppSettingsFilePath;

        public async Task Start()
        {
            await gate.WaitAsync().ConfigureAwait(false);
            try
            {
                if (IsStarted)
                {
                    return;
                }
                var path = appSettings.AppSettingsFilePath;
                var data = Read(path);
                // In locked mode the stored mode is not applied, and the running mode is kept. The
                // other values still load.
                if (!appSettings.IsAppInLockedMode)
                {
                    appSettings.ApplicationMode = data.ApplicationMode;
                }
                appSettings.StorageMode = data.StorageMode;
                appSettings.IsSavingCredentialsForLocalSecretsAllowed = data.IsSavingCredentialsForLocalSecretsAllowed;
                LastVersion = data.LastVersion;
                UserSettings = data.UserSettings;
                // A file without SecretServers gives an empty list, never null.
                SecretServers = data.SecretServers ?? new List<SecretServerSettings>();
                // Set only after every value is applied. If anything above throws, IsStarted stays
                // false and a later Start tries again.
                loadedPath = path;
                logger.LogInformation("Configuration loaded from {Path}", path);
            }
            finally
            {
                gate.Release();
            }
        }

        private readonly object saving = new object();

        public void Save()
        {
            var path = appSettings.AppSettingsFilePath;
            // In locked mode the mode already in the file is written back, so the running mode is
            // never stored. This reads the file first, and a missing file writes LocalStorage.
            var data = new ConfigurationData
            {
                ApplicationMode = appSettings.IsAppInLockedMode ? Read(path).ApplicationMode : appSettings.ApplicationMode,
                StorageMode = appSettings.StorageMode,
                IsSavingCredentialsForLocalSecretsAllowed = appSettings.IsSavingCredentialsForLocalSecretsAllowed,
                LastVersion = LastVersion,
                UserSettings = UserSettings,
                SecretServers = SecretServers
            };
            // Creates the settings folder if it does not exist yet, before the temporary file is
            // written beside the target.
            Directory.CreateDirectory(Path.GetDirectoryName(path) ?? ".");
            // The data is written to the temporary file and then moved over the settings file, so
            // the settings file is replaced in one step rather than rewritten in place.
            var temporaryPath = path + ".tmp";
            // Saves from the start and from a dialog may meet: one writes at a time.
            lock (saving)
            {
                File.WriteAllText(temporaryPath, JsonConvert.SerializeObject(data, Formatting.Indented, CreateSerializerSettings()));
                // The overwrite flag true lets the move replace an existing settings file.
                File.Move(temporaryPath, path, true);
            }
            // A save also marks its path as loaded, so a Start after saving into a new folder does
            // not read the file back.
            loadedPath = path;
        }

        private JsonSerializerSettings CreateSerializerSettings()
        {
            // Created on each call. The converter receives the injected encryption, and the same
            // settings serve both writing and reading.
            return new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None, Converters = { new SecStrJsonConverter(encryption) } };
        }

        private ConfigurationData Read(string path)
        {
            if (!File.Exists(path))
            {
                // A missing file gives defaults without a log entry.
                return new ConfigurationData();
            }
            try
            {
                // A file containing a JSON null yields defaults as well.
                return JsonConvert.DeserializeObject<ConfigurationData>(File.ReadAllText(path), CreateSerializerSettings()) ?? new ConfigurationData();
            }
            catch (Exception exception) when (exception is JsonException || exception is IOException)
            {
                // Only JSON and IO errors are caught here. Any other exception reaches the caller
                // of Start or Save.
                logger.LogError(exception, "Configuration file {Path} cannot be read; defaults are used", path);
                return new ConfigurationData();
            }
        }
    }
}
