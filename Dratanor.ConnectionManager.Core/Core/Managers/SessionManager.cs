using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecretServer.Services;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Managers
{
    /// <summary>
    /// The open session tabs, by tag, and the dialogs that belong to them.
    /// </summary>
    public interface ISessionManager
    {
        event EventHandler SessionsChanged;

        IReadOnlyList<ISessionViewModel> Sessions { get; }

        void Register(ISessionViewModel session);

        void Unregister(ISessionViewModel session);

        ISessionViewModel GetSession(string tag);

        /// <summary>
        /// Opens a session of a local RDP or SSH connection (a start tab in its place, the launch in the
        /// recent history, then the session's tab), or of a Secret Server RDP or SSH secret
        /// ("server/secret/id"); answers the session's tag (null when it cannot).
        /// </summary>
        Task<string> Launch(string secretId, string connectionSource);

        /// <summary>
        /// Whether Launch can open the connection.
        /// </summary>
        bool CanLaunch(string secretId);

        /// <summary>
        /// A Secret Server secret ("server/secret/id") read again: its kind and its connection
        /// (an RdpSecret or an SshSecret made from its fields; for other kinds its URL field, null without one),
        /// its name, and whether the server records its sessions.
        /// </summary>
        Task<(SecretType Type, object Model, string Name, bool IsRecorded)> ReadSecretServerConnection(string serverId, string secretId);

        IReadOnlyList<ISessionViewModel> GetSessionsInWindow(string windowId);

        /// <summary>
        /// Shows a dialog over the session's tab and waits for its response.
        /// </summary>
        Task<TResponse> SessionToUserInterraction<TViewModel, TRequest, TResponse>(string sessionId, TRequest request)
            where TViewModel : IMvxViewModel<TRequest, TResponse>;
    }

    public class SessionManager : ISessionManager
    {
        private readonly object sync = new object();
        private readonly List<ISessionViewModel> sessions = new List<ISessionViewModel>();
        private readonly IMvxNavigationService navigationService;
        private readonly IMvxIoCProvider iocProvider;
        private readonly ILocalRepositoryStore store;
        private readonly IWatchDogManager watchDog;

        public SessionManager(IMvxNavigationService navigationService, IMvxIoCProvider iocProvider, ILocalRepositoryStore store, IWatchDogManager watchDog)
        {
            this.navigationService = navigationService;
            this.iocProvider = iocProvider;
            this.store = store;
            this.watchDog = watchDog;
            if (iocProvider.CanResolve<IExternalLauncherManager>() && iocProvider.Resolve<IExternalLauncherManager>() is Links.ExternalLauncherManager links)
            {
                links.LocalLaunchHandler = secret => Launch(secret.Id, secret.Name) != null;
                links.SecretServerLaunchHandler = (url, secretId, launcherId) =>
                {
                    _ = LaunchLinked(url, secretId);
                    return true;
                };
            }
        }

        /// <summary>
        /// A link to a secret of a configured server: signs in first where needed (with the stored
        /// password, else through the sign-in dialog), then launches it.
        /// </summary>
        private async Task LaunchLinked(string url, string secretId)
        {
            var manager = iocProvider.Resolve<ISecretServerManager>();
            var server = manager.Servers.FirstOrDefault(candidate => string.Equals(candidate.Url?.TrimEnd('/'), url.TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
            if (server == null)
            {
                return;
            }
            if (!manager.IsSignedIn(server.Id))
            {
                try
                {
                    await manager.SignIn(server.Id).ConfigureAwait(true);
                }
                catch (SecretServerException)
                {
                    await navigationService.Navigate<ConnectSecretServerDialogViewModel, Dialogs.Interactions.SecretServerDialogRequest, Dialogs.Interactions.SecretServerDialogResponse>(new Dialogs.Interactions.SecretServerDialogRequest(server.Id)).ConfigureAwait(true);
                }
            }
            if (manager.IsSignedIn(server.Id))
            {
                await Launch($"{server.Id}/secret/{secretId}", server.Name).ConfigureAwait(true);
            }
        }

        public event EventHandler SessionsChanged;

        public IReadOnlyList<ISessionViewModel> Sessions
        {
            get
            {
                lock (sync)
                {
                    return sessions.ToList();
                }
            }
        }

        public void Register(ISessionViewModel session)
        {
            lock (sync)
            {
                if (sessions.Contains(session))
                {
                    return;
                }
                sessions.Add(session);
            }
            if (Sessions.Count == 1)
            {
                watchDog.Start();
            }
            SessionsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Unregister(ISessionViewModel session)
        {
            bool removed;
            lock (sync)
            {
                removed = sessions.Remove(session);
            }
            if (removed && Sessions.Count == 0)
            {
                watchDog.Stop(true);
            }
            if (removed)
            {
                SessionsChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ISessionViewModel GetSession(string tag)
        {
            lock (sync)
            {
                return sessions.FirstOrDefault(session => session.Tag == tag);
            }
        }

        public bool CanLaunch(string secretId)
        {
            if (SecretServerPlace(secretId) is { } place)
            {
                return iocProvider.Resolve<ISecretServerManager>().IsSignedIn(place.ServerId);
            }
            return !store.IsLocked && store.Find(secretId) is LocalSecret { Type: SecretType.RDP or SecretType.SSH };
        }

        /// <summary>
        /// The server and the secret's number of a Secret Server secret's id ("server/secret/id").
        /// </summary>
        private static (string ServerId, int SecretId)? SecretServerPlace(string secretId)
        {
            var parts = secretId?.Split("/secret/");
            return parts?.Length == 2 && int.TryParse(parts[1], out var number) ? (parts[0], number) : null;
        }

        public async Task<(SecretType Type, object Model, string Name, bool IsRecorded)> ReadSecretServerConnection(string serverId, string secretId)
        {
            var manager = iocProvider.Resolve<ISecretServerManager>();
            var number = SecretServerPlace(secretId).Value.SecretId;
            var secret = await manager.Call(serverId, (client, url, token) => client.GetSecret(url, token, number, SecretAccessWorkflow.PlatformToken(serverId, number))).ConfigureAwait(true);
            var templates = await manager.Call(serverId, (client, url, token) => client.GetTemplates(url, token)).ConfigureAwait(true);
            var type = Enum.TryParse<SecretType>(templates.FirstOrDefault(template => template.Id == secret.TemplateId)?.Type, true, out var kind) ? kind : SecretType.P;
            string Field(string name) => secret.Fields.FirstOrDefault(field => string.Equals(field.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;
            var machine = Field("Machine") ?? string.Empty;
            var colon = machine.LastIndexOf(':');
            var (host, port) = colon > 0 ? (machine[..colon], machine[(colon + 1)..]) : (machine, type == SecretType.SSH ? "22" : "3389");
            var password = string.IsNullOrEmpty(Field("Password")) ? null : new SecureStrings.SecStr(Field("Password"));
            object model = type switch
            {
                SecretType.RDP => new RdpSecret { ComputerName = host, Port = port, UserName = Field("Username"), Domain = Field("Domain"), Password = password, IsLocalClipboardEnabled = true },
                SecretType.SSH => new SshSecret { ComputerName = host, Port = port, UserName = Field("Username"), Password = password },
                _ => Field("URL")
            };
            return (type, model, secret.Name, secret.Recorded);
        }

        public async Task<string> Launch(string secretId, string connectionSource)
        {
            if (!CanLaunch(secretId))
            {
                return null;
            }
            if (SecretServerPlace(secretId) is { } place)
            {
                // A secret whose access rule is not met yet opens once its dialogs grant it.
                if (!await SecretAccessWorkflow.Grant(place.ServerId, place.SecretId).ConfigureAwait(true))
                {
                    return null;
                }
                var (type, model, name, recorded) = await ReadSecretServerConnection(place.ServerId, secretId).ConfigureAwait(true);
                if (model == null)
                {
                    return null;
                }
                var sessionTag = Guid.NewGuid().ToString();
                // The tab names the server too, before the secret or after it as the global settings say.
                var serverName = iocProvider.Resolve<ISecretServerManager>().Servers.FirstOrDefault(server => server.Id == place.ServerId)?.Name;
                var tabText = iocProvider.Resolve<IConfigurationManager>().UserSettings?.TabNamingSettings?.DisplayServerNameBeforeSecretName == false ? $"{name} - {serverName}" : $"{serverName} - {name}";
                await navigationService.Navigate<StartSessionViewModel, StartSessionRequest>(new StartSessionRequest(sessionTag, tabText)).ConfigureAwait(true);
                var sessionRequest = new CreateSecretServerSessionRequest(place.ServerId, new SecretServerSessionSecret(secretId, name), model, sessionTag) { Text = tabText, IsRecorded = recorded };
                await (type == SecretType.SSH ? navigationService.Navigate<SecretServerSshSessionViewModel, CreateSecretServerSessionRequest>(sessionRequest)
                    : type == SecretType.RDP ? navigationService.Navigate<SecretServerRdpSessionViewModel, CreateSecretServerSessionRequest>(sessionRequest)
                    : navigationService.Navigate<SecretServerWebSessionViewModel, CreateSecretServerSessionRequest>(sessionRequest)).ConfigureAwait(true);
                return sessionTag;
            }
            var secret = (LocalSecret)store.Find(secretId);
            var tag = Guid.NewGuid().ToString();
            await navigationService.Navigate<StartSessionViewModel, StartSessionRequest>(new StartSessionRequest(tag, secret.Name)).ConfigureAwait(true);
            store.AddRecentConnection(new RecentConnection { SecretId = secret.Id, Name = secret.Name, ConnectionType = secret.Type.ToString(), ConnectionSource = connectionSource, ConnectedOn = DateTime.Now });
            var request = new CreateLocalSessionRequest(secret.Id, tag);
            await (secret.Type == SecretType.SSH
                ? navigationService.Navigate<SshSessionViewModel, CreateLocalSessionRequest>(request)
                : navigationService.Navigate<RdpSessionViewModel, CreateLocalSessionRequest>(request)).ConfigureAwait(true);
            return tag;
        }

        public IReadOnlyList<ISessionViewModel> GetSessionsInWindow(string windowId)
        {
            lock (sync)
            {
                return sessions.Where(session => session.WindowId == windowId).ToList();
            }
        }

        public async Task<TResponse> SessionToUserInterraction<TViewModel, TRequest, TResponse>(string sessionId, TRequest request)
            where TViewModel : IMvxViewModel<TRequest, TResponse>
        {
            var dialog = (TViewModel)iocProvider.IoCConstruct(typeof(TViewModel));
            var session = GetSession(sessionId);
            if (dialog is ISessionDialogViewModel sessionDialog && session != null)
            {
                sessionDialog.Tag = session.Tag;
            }
            return await navigationService.Navigate<TRequest, TResponse>(dialog, request).ConfigureAwait(false);
        }
    }
}
