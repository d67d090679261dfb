using System;
using System.Collections.Generic;
using System.Linq;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.LocalStorage;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;

namespace Dratanor.ConnectionManager.Core.Links
{
    /// <summary>
    /// Handles protocol links. A link names what to open with "secretid" (or "id") and, for a
    /// Secret Server secret, the server with "url" and the launcher with "launcherid". The request
    /// is checked here and handed to the launch handler of its kind.
    /// </summary>
    public class ExternalLauncherManager : IExternalLauncherManager
    {
        public const string SecretIdParameter = "secretid";
        public const string IdParameter = "id";
        public const string ServerUrlParameter = "url";
        public const string LauncherIdParameter = "launcherid";

        private readonly IAppSettings appSettings;
        private readonly ILocalRepositoryStore localRepositoryStore;
        private readonly ILogger logger = MvxLogHost.GetLog<ExternalLauncherManager>();

        public ExternalLauncherManager(IAppSettings appSettings, ILocalRepositoryStore localRepositoryStore)
        {
            this.appSettings = appSettings;
            this.localRepositoryStore = localRepositoryStore;
        }

        /// <summary>
        /// Launch of a local connection by its id; set by the session launcher.
        /// </summary>
        public Func<LocalSecret, bool> LocalLaunchHandler { get; set; }

        /// <summary>
        /// Launch of a Secret Server secret (server url, secret id, launcher id); set by the Secret
        /// Server integration.
        /// </summary>
        public Func<string, string, string, bool> SecretServerLaunchHandler { get; set; }

        public bool ProcessProtocolUrl(Dictionary<string, string> parameters)
        {
            if (parameters == null || parameters.Count == 0)
            {
                logger.LogWarning("Protocol Handler: no parameters");
                return false;
            }
            var normalized = parameters.ToDictionary(pair => pair.Key.ToLowerInvariant(), pair => pair.Value, StringComparer.Ordinal);
            normalized.TryGetValue(SecretIdParameter, out var secretId);
            if (string.IsNullOrEmpty(secretId))
            {
                normalized.TryGetValue(IdParameter, out secretId);
            }
            if (string.IsNullOrEmpty(secretId))
            {
                logger.LogWarning("Protocol Handler: the link names no secret");
                return false;
            }
            normalized.TryGetValue(ServerUrlParameter, out var serverUrl);
            normalized.TryGetValue(LauncherIdParameter, out var launcherId);
            if (!string.IsNullOrEmpty(serverUrl))
            {
                if (!IsAllowedServer(serverUrl))
                {
                    logger.LogWarning("Protocol Handler: server {Url} is not allowed", serverUrl);
                    return false;
                }
                if (SecretServerLaunchHandler == null)
                {
                    logger.LogWarning("Protocol Handler: Secret Server launches are not available");
                    return false;
                }
                return SecretServerLaunchHandler(serverUrl, secretId, launcherId);
            }
            if (!localRepositoryStore.IsLoaded && !localRepositoryStore.IsLocked)
            {
                localRepositoryStore.Load();
            }
            if (localRepositoryStore.Find(secretId) is not LocalSecret secret)
            {
                logger.LogWarning("Protocol Handler: no local connection {Id}", secretId);
                return false;
            }
            if (LocalLaunchHandler == null)
            {
                logger.LogWarning("Protocol Handler: local launches are not available");
                return false;
            }
            return LocalLaunchHandler(secret);
        }

        /// <summary>
        /// With a list of allowed domains, the server's host must be one of them (or below one).
        /// </summary>
        private bool IsAllowedServer(string serverUrl)
        {
            if (!Uri.TryCreate(serverUrl, UriKind.Absolute, out var uri))
            {
                return false;
            }
            var allowedDomains = appSettings.AllowedDomains;
            if (allowedDomains == null || allowedDomains.Count == 0)
            {
                return true;
            }
            return allowedDomains.Any(domain => uri.Host.Equals(domain, StringComparison.OrdinalIgnoreCase)
                || uri.Host.EndsWith("." + domain, StringComparison.OrdinalIgnoreCase));
        }
    }
}
