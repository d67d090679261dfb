/*
 * Keeps the configured Secret Servers in the configuration manager and, only in memory, one token
 * per signed-in server, with one lock guarding both. SignIn stores a token. Call runs a client
 * call with that token; when the call reports a lost session, it drops the token, waits for the
 * reconnecting dialog and retries. Every call that fails while the dialog is open shares that one
 * dialog. Save, Remove and SignIn raise ServersChanged after the lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.SecretServer.Models;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace Dratanor.ConnectionManager.SecretServer.Services
{
    /// <summary>
    /// Keeps the configured Secret Servers in the settings (Settings.dat; a password only when its
    /// credentials are stored) and the tokens of the sessions signed in to them in memory.
    /// </summary>
    public class SecretServerManager : ISecretServerManager
    {
        /// <summary>
        /// Guards tokens, reconnecting and the configuration's server list.
        /// </summary>
        private readonly object sync = new object();
        private readonly IConfigurationManager configurationManager;
        private readonly ISecretServerClient client;
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        /// <summary>
        /// Server id to the running reconnecting dialog, so calls that fail together await one
        /// dialog instead of opening several.
        /// </summary>
        private readonly Dictionary<string, Task<bool>> reconnecting = new Dictionary<string, Task<bool>>();
        private readonly ILogger logger = MvxLogHost.GetLog<SecretServerManager>();

        public SecretServerManager(IConfigurationManager configurationManager, ISecretServerClient client)
        {
            this.configurationManager = configurationManager;
            this.client = client;
        }

        public event EventHandler ServersChanged;

        public IReadOnlyList<SecretServerSettings> Servers
        {
            get
            {
                lock (sync)
                {
                    // Answers a copy of the list, so callers can enumerate it while Save or Remove
                    // change the stored one; the settings objects in it are the stored ones.
                    return (configurationManager.SecretServers ?? new List<SecretServerSettings>()).ToList();
                }
            }
        }

        public void Save(SecretServerSettings server)
        {
            // A new object is stored rather than the caller's, so later changes to the caller's
            // properties don't reach the settings; the password is kept only with
            // StoreCredentials, so turning that off drops a saved password.
            var stored = new SecretServerSettings
            {
                Id = server.Id,
                Name = server.Name,
                Url = server.Url,
                AuthType = server.AuthType,
                UserName = server.UserName,
                Domain = server.Domain,
                Password = server.StoreCredentials ? server.Password?.Copy() : null,
                StoreCredentials = server.StoreCredentials,
                IsLaunchAutomatically = server.IsLaunchAutomatically,
                TemplateIds = (server.TemplateIds ?? new List<int>()).ToList(),
                TemplateLaunchers = server.TemplateLaunchers ?? new Dictionary<int, string>()
            };
            lock (sync)
            {
                // Creates the list when the configuration has none; a matching Id replaces the
                // server at its position, any other is appended.
                var servers = configurationManager.SecretServers ??= new List<SecretServerSettings>();
                var index = servers.FindIndex(item => item.Id == stored.Id);
                if (index >= 0)
                {
                    // A changed address or user needs a new session.
                    if (servers[index].Url != stored.Url || servers[index].UserName != stored.UserName)
                    {
                        // Only address and user name count here; a changed domain or password
                        // keeps the current token until a call fails with it.
                        tokens.Remove(stored.Id);
                    }
                    servers[index] = stored;
                }
                else
                {
                    servers.Add(stored);
                }
                configurationManager.Save();
            }
            ServersChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Remove(string serverId)
        {
            lock (sync)
            {
                // An unknown id removes nothing but still saves and raises ServersChanged.
                configurationManager.SecretServers?.RemoveAll(item => item.Id == serverId);
                tokens.Remove(serverId);
                configurationManager.Save();
            }
            ServersChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool IsSignedIn(string serverId)
        {
            lock (sync)
            {
                // A null id answers false instead of reaching ContainsKey, which throws on a null
                // key.
                return serverId != null && tokens.ContainsKey(serverId);
            }
        }

        public async Task SignIn(string serverId, string password = null, string pinCode = null)
        {
            // Find throws for an unknown id; a password given here wins over the stored one, and
            // with neither the call fails before the server is contacted.
            var server = Find(serverId);
            password ??= server.Password?.GetPlainText();
            if (string.IsNullOrEmpty(password))
            {
                throw new SecretServerException($"No password is stored for {server.Name}.");
            }
            // An empty PIN goes as null; if the client throws, tokens is left unchanged. After
            // ConfigureAwait(false) the rest, ServersChanged handlers included, may run on a
            // thread-pool thread.
            var token = await client.SignIn(server.Url, server.UserName, password, server.Domain, string.IsNullOrEmpty(pinCode) ? null : pinCode).ConfigureAwait(false);
            lock (sync)
            {
                tokens[serverId] = token;
            }
            ServersChanged?.Invoke(this, EventArgs.Empty);
        }

        public async Task<T> Call<T>(string serverId, Func<ISecretServerClient, string, string, Task<T>> call)
        {
            while (true)
            {
                // Each pass finds the server again and reads the current token, so a retry uses
                // the token the dialog got and any address saved meanwhile; Find's failure is not
                // a lost session and leaves the loop.
                var server = Find(serverId);
                string token;
                lock (sync)
                {
                    tokens.TryGetValue(serverId, out token);
                }
                try
                {
                    if (token == null)
                    {
                        // A missing token takes the same path as an expired one, so a call made
                        // before signing in opens the reconnecting dialog.
                        throw new SecretServerException($"Not signed in to {server.Name}.", isSessionExpired: true);
                    }
                    return await call(client, server.Url, token).ConfigureAwait(false);
                }
                catch (SecretServerException exception) when (exception.IsSessionExpired)
                {
                    logger.LogWarning("Session of Secret Server {Name} lost: {Message}", server.Name, exception.Message);
                    lock (sync)
                    {
                        // Removed only if still the token this call used: if two calls fail with
                        // token A and another caller has already signed in with token B, B is
                        // kept.
                        if (tokens.TryGetValue(serverId, out var current) && current == token)
                        {
                            tokens.Remove(serverId);
                        }
                    }
                    // A declined dialog rethrows the original failure; a new sign-in sends the
                    // loop round again. Failures not marked as expired leave the loop at once.
                    if (!await Reconnect(serverId).ConfigureAwait(false))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the reconnecting dialog once for calls that fail together; true when it signed in again.
        /// </summary>
        private Task<bool> Reconnect(string serverId)
        {
            lock (sync)
            {
                // The first failing call starts the dialog; later ones get the same task until
                // ShowReconnecting's finally removes it.
                if (!reconnecting.TryGetValue(serverId, out var pending))
                {
                    pending = ShowReconnecting(serverId);
                    reconnecting[serverId] = pending;
                }
                return pending;
            }
        }

        private async Task<bool> ShowReconnecting(string serverId)
        {
            try
            {
                var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
                var response = await navigationService.Navigate<ReconnectingSecretServerDialogViewModel, ReconnectingSecretServerDialogRequest, ReconnectingSecretServerDialogResponse>(
                    new ReconnectingSecretServerDialogRequest(serverId)).ConfigureAwait(false);
                // A dialog closed without a response counts as not signed in.
                return response?.Reconnected == true;
            }
            finally
            {
                lock (sync)
                {
                    // Runs whether the dialog succeeded, was declined or threw, so the next
                    // failure opens a new dialog.
                    reconnecting.Remove(serverId);
                }
            }
        }

        private SecretServerSettings Find(string serverId)
        {
            // An unknown id throws a failure not marked as expired, which Call does not retry.
            return Servers.FirstOrDefault(item => item.Id == serverId) ?? throw new SecretServerException($"The Secret Server {serverId} is not configured.");
        }
    }
}
