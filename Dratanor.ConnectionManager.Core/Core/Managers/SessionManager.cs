using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Models.Session;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecretServer.Services;
using Microsoft.Extensions.Logging;
using MvvmCross.IoC;
using MvvmCross.Logging;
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
        /// recent history, then the session's tab), or of a Secret Server secret ("server/secret/id"):
        /// RDP, SSH, web or an application on this computer; answers the session's tag (null when it cannot).
        /// A local session may belong to a group (an SSH group's member).
        /// </summary>
        /// <remarks>
        /// A Secret Server secret whose template has launchers opens through the one given (its id),
        /// else its only one, the one kept for the template, or the one chosen in the select dialog;
        /// a launcher with a prompt asks for the computer first.
        /// </remarks>
        Task<string> Launch(string secretId, string connectionSource, string launcherId = null, TabGroup group = null);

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
        private readonly ILogger logger = MvxLogHost.GetLog<SessionManager>();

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
                    _ = LaunchLinked(url, secretId, launcherId);
                    return true;
                };
            }
        }

        /// <summary>
        /// A link to a secret of a configured server: signs in first where needed, then launches it.
        /// A link naming no configured server, or a secret the server does not give, is told in the
        /// connection error notice and logged.
        /// </summary>
        private async Task LaunchLinked(string url, string secretId, string launcherId)
        {
            var server = iocProvider.Resolve<ISecretServerManager>().Servers.FirstOrDefault(candidate => string.Equals(candidate.Url?.TrimEnd('/'), url.TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
            try
            {
                if (server == null)
                {
                    throw new SecretServerException("No Secret Server connection is configured for " + url + ".");
                }
                if (await SignIn(server.Id).ConfigureAwait(true))
                {
                    await Launch($"{server.Id}/secret/{secretId}", server.Name, string.IsNullOrEmpty(launcherId) ? null : launcherId).ConfigureAwait(true);
                }
            }
            catch (SecretServerException exception)
            {
                logger.LogWarning(exception, "Protocol Handler: secret {SecretId} of {Url} could not be launched: {Message}", secretId, url, exception.Message);
                await navigationService.Navigate<NotifyDialogViewModel, Dialogs.Interactions.NotificationRequest, Dialogs.Interactions.NotificationResponse>(
                    new Dialogs.Interactions.NotificationRequest("connection_error_title", exception.Message, icon: NotifyDialogIcon.Error)).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Whether the server is signed in to, after signing in where it was not (with the stored
        /// password, else through the sign-in dialog).
        /// </summary>
        private async Task<bool> SignIn(string serverId)
        {
            var manager = iocProvider.Resolve<ISecretServerManager>();
            if (!manager.IsSignedIn(serverId))
            {
                try
                {
                    await manager.SignIn(serverId).ConfigureAwait(true);
                }
                catch (SecretServerException)
                {
                    await navigationService.Navigate<ConnectSecretServerDialogViewModel, Dialogs.Interactions.SecretServerDialogRequest, Dialogs.Interactions.SecretServerDialogResponse>(new Dialogs.Interactions.SecretServerDialogRequest(serverId)).ConfigureAwait(true);
                }
            }
            return manager.IsSignedIn(serverId);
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
        internal static (string ServerId, int SecretId)? SecretServerPlace(string secretId)
        {
            var parts = secretId?.Split("/secret/");
            return parts?.Length == 2 && int.TryParse(parts[1], out var number) ? (parts[0], number) : null;
        }

        public async Task<(SecretType Type, object Model, string Name, bool IsRecorded)> ReadSecretServerConnection(string serverId, string secretId)
        {
            var (secret, template) = await ReadSecret(serverId, SecretServerPlace(secretId).Value.SecretId).ConfigureAwait(true);
            return Connection(secret, template?.Type);
        }

        private async Task<(SecretServer.Models.SecretServerSecret Secret, SecretServer.Models.SecretServerTemplate Template)> ReadSecret(string serverId, int number)
        {
            var secret = await iocProvider.Resolve<ISecretServerManager>().Call(serverId, (client, url, token) => client.GetSecret(url, token, number, SecretAccessWorkflow.PlatformToken(serverId, number))).ConfigureAwait(true);
            return (secret, await TemplateOf(serverId, secret).ConfigureAwait(true));
        }

        private async Task<SecretServer.Models.SecretServerTemplate> TemplateOf(string serverId, SecretServer.Models.SecretServerSecret secret)
        {
            var templates = await iocProvider.Resolve<ISecretServerManager>().Call(serverId, (client, url, token) => client.GetTemplates(url, token)).ConfigureAwait(true);
            return templates.FirstOrDefault(template => template.Id == secret.TemplateId);
        }

        /// <summary>
        /// The connection of a secret's fields as the kind (a template's type or a launcher's kind) says.
        /// </summary>
        private static (SecretType Type, object Model, string Name, bool IsRecorded) Connection(SecretServer.Models.SecretServerSecret secret, string kindName)
        {
            var type = Enum.TryParse<SecretType>(kindName, true, out var kind) ? kind : SecretType.P;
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

        public async Task<string> Launch(string secretId, string connectionSource, string launcherId = null, TabGroup group = null)
        {
            if (!CanLaunch(secretId))
            {
                return null;
            }
            if (SecretServerPlace(secretId) is { } place)
            {
                // A secret whose access rule is not met yet opens once its dialogs grant it.
                var read = await SecretAccessWorkflow.Grant(place.ServerId, place.SecretId).ConfigureAwait(true);
                if (read == null)
                {
                    return null;
                }
                var template = await TemplateOf(place.ServerId, read).ConfigureAwait(true);
                var launch = await ChooseLauncher(place.ServerId, read, template, launcherId).ConfigureAwait(true);
                if (launch.Cancelled)
                {
                    return null;
                }
                var (type, model, name, recorded) = Connection(read, launch.Launcher?.Kind ?? template?.Type);
                if (string.Equals(launch.Launcher?.Kind, "Process", StringComparison.OrdinalIgnoreCase))
                {
                    model = Application(read, launch.Launcher);
                }
                if (model == null)
                {
                    return null;
                }
                if (launch.Computer != null)
                {
                    UseComputer(model, launch.Computer, type);
                }
                var sessionTag = Guid.NewGuid().ToString();
                // The tab names the server too, before the secret or after it as the global settings say.
                var serverName = iocProvider.Resolve<ISecretServerManager>().Servers.FirstOrDefault(server => server.Id == place.ServerId)?.Name;
                var tabText = iocProvider.Resolve<IConfigurationManager>().UserSettings?.TabNamingSettings?.DisplayServerNameBeforeSecretName == false ? $"{name} - {serverName}" : $"{serverName} - {name}";
                await navigationService.Navigate<StartSessionViewModel, StartSessionRequest>(new StartSessionRequest(sessionTag, tabText)).ConfigureAwait(true);
                if (model is ExternalApplicationSecret application)
                {
                    await navigationService.Navigate<SecretServerExternalAppSessionViewModel, CreateSecretServerExternalAppSessionRequest>(new CreateSecretServerExternalAppSessionRequest(place.ServerId, new SecretServerSecret(secretId, name), application, sessionTag) { Text = tabText }).ConfigureAwait(true);
                    return sessionTag;
                }
                var sessionRequest = new CreateSecretServerSessionRequest(place.ServerId, new SecretServerSecret(secretId, name), model, sessionTag)
                {
                    Text = tabText, Launcher = launch.Launcher == null ? null : Launcher(launch.Launcher), Computer = launch.Computer, IsRecorded = recorded
                };
                await (type == SecretType.SSH ? navigationService.Navigate<SecretServerSshSessionViewModel, CreateSecretServerSessionRequest>(sessionRequest)
                    : type == SecretType.RDP ? navigationService.Navigate<SecretServerRdpSessionViewModel, CreateSecretServerSessionRequest>(sessionRequest)
                    : navigationService.Navigate<SecretServerWebSessionViewModel, CreateSecretServerSessionRequest>(sessionRequest)).ConfigureAwait(true);
                return sessionTag;
            }
            var secret = (LocalSecret)store.Find(secretId);
            // Credentials mapped to a secret are its user name, password and domain, read from its server now.
            object mapped = null;
            if (store.ResolveCredentials(secret.Id) is { CredentialsType: CredentialsType.Secret } credentials && SecretServerPlace(credentials.SecretId) is { } mappedPlace)
            {
                var read = await SignIn(mappedPlace.ServerId).ConfigureAwait(true) ? await SecretAccessWorkflow.Grant(mappedPlace.ServerId, mappedPlace.SecretId).ConfigureAwait(true) : null;
                if (read == null)
                {
                    return null;
                }
                mapped = Connection(read, secret.Type.ToString()).Model;
            }
            var tag = Guid.NewGuid().ToString();
            await navigationService.Navigate<StartSessionViewModel, StartSessionRequest>(new StartSessionRequest(tag, secret.Name)).ConfigureAwait(true);
            secret.LastAccessed = DateTime.Now;
            store.AddRecentConnection(new RecentConnection { SecretId = secret.Id, Name = secret.Name, ConnectionType = secret.Type.ToString(), ConnectionSource = connectionSource, ConnectedOn = secret.LastAccessed.Value });
            var request = new CreateLocalSessionRequest(secret.Id, tag) { Group = group, MappedCredentials = mapped };
            await (secret.Type == SecretType.SSH
                ? navigationService.Navigate<SshSessionViewModel, CreateLocalSessionRequest>(request)
                : navigationService.Navigate<RdpSessionViewModel, CreateLocalSessionRequest>(request)).ConfigureAwait(true);
            return tag;
        }

        /// <summary>
        /// A template's launcher as the dialogs and the properties panel show it.
        /// </summary>
        internal static SecretLauncher Launcher(SecretServer.Models.SecretServerLauncher launcher)
        {
            return new SecretLauncher { Id = launcher.Id, Name = launcher.Name };
        }

        /// <summary>
        /// The launcher of a secret's template to launch it with and the computer its prompt chose:
        /// none for a template without launchers; the one asked for, the template's only one, the
        /// one kept for the template, else the user's choice (kept when asked). Cancelled when the
        /// user cancelled a dialog.
        /// </summary>
        private async Task<(SecretServer.Models.SecretServerLauncher Launcher, string Computer, bool Cancelled)> ChooseLauncher(string serverId, SecretServer.Models.SecretServerSecret secret, SecretServer.Models.SecretServerTemplate template, string launcherId)
        {
            var launchers = template?.Launchers ?? new List<SecretServer.Models.SecretServerLauncher>();
            if (launchers.Count == 0)
            {
                return (null, null, false);
            }
            var server = iocProvider.Resolve<ISecretServerManager>().Servers.FirstOrDefault(candidate => candidate.Id == serverId);
            var kept = server?.TemplateLaunchers?.GetValueOrDefault(template.Id);
            var launcher = launchers.FirstOrDefault(candidate => candidate.Id == (launcherId ?? kept)) ?? (launchers.Count == 1 ? launchers[0] : null);
            if (launcher == null)
            {
                var choice = await navigationService.Navigate<SelectSecretLauncherDialogViewModel, Dialogs.Interactions.SelectSecretLauncherRequest, Dialogs.Interactions.SelectSecretLauncherResponse>(
                    new Dialogs.Interactions.SelectSecretLauncherRequest(secret.Name, launchers.Select(Launcher).ToList(), server != null)).ConfigureAwait(true);
                launcher = launchers.FirstOrDefault(candidate => candidate.Id == choice?.Launcher?.Id);
                if (launcher == null)
                {
                    return (null, null, true);
                }
                if (choice.UseLauncherForOtherSecrets)
                {
                    (server.TemplateLaunchers ??= new Dictionary<int, string>())[template.Id] = launcher.Id;
                    iocProvider.Resolve<IConfigurationManager>().Save();
                }
            }
            if (launcher.Prompt == null)
            {
                return (launcher, null, false);
            }
            var computers = launcher.Prompt.Computers.Select(name => new ComputerItem { Name = name })
                .Concat(launcher.Prompt.Categories.Select(category => new ComputerItem { Name = category.Name, IsCategory = true, ChildValues = category.Computers.Select(name => new ComputerItem { Name = name }).ToList() }));
            var prompt = await navigationService.Navigate<LauncherPromptFieldValueDialogViewModel, Dialogs.Interactions.LauncherPromptFieldValueRequest, Dialogs.Interactions.LauncherPromptFieldValueResponse>(new Dialogs.Interactions.LauncherPromptFieldValueRequest
            {
                FieldName = launcher.Prompt.Field, Computers = computers.ToList(), ADSiteNames = launcher.Prompt.AdSites, OnlyListed = launcher.Prompt.OnlyListed
            }).ConfigureAwait(true);
            return (launcher, prompt?.ComputerName, prompt == null);
        }

        /// <summary>
        /// The computer chosen ("host" or "host:port") in place of the connection's machine.
        /// </summary>
        private static void UseComputer(object model, string computer, SecretType type)
        {
            var colon = computer.LastIndexOf(':');
            var (host, port) = colon > 0 ? (computer[..colon], computer[(colon + 1)..]) : (computer, type == SecretType.SSH ? "22" : "3389");
            switch (model)
            {
                case RdpSecret rdp:
                    (rdp.ComputerName, rdp.Port) = (host, port);
                    break;
                case SshSecret ssh:
                    (ssh.ComputerName, ssh.Port) = (host, port);
                    break;
            }
        }

        /// <summary>
        /// The application of a Process launcher: its arguments with $FIELD (a field's name in
        /// capitals, without spaces) replaced by the secret's value of it, longer names first; with
        /// the SSH proxy the server gives, the tunnel goes to the secret's machine.
        /// </summary>
        private static ExternalApplicationSecret Application(SecretServer.Models.SecretServerSecret secret, SecretServer.Models.SecretServerLauncher launcher)
        {
            var arguments = launcher.Arguments ?? string.Empty;
            foreach (var field in secret.Fields.OrderByDescending(field => field.Name.Length))
            {
                arguments = arguments.Replace("$" + field.Name.Replace(" ", string.Empty).ToUpperInvariant(), field.Value ?? string.Empty);
            }
            var machine = secret.Fields.FirstOrDefault(field => string.Equals(field.Name, "Machine", StringComparison.OrdinalIgnoreCase))?.Value ?? string.Empty;
            var colon = machine.LastIndexOf(':');
            var proxy = launcher.SshProxy;
            return new ExternalApplicationSecret
            {
                MacProcessName = launcher.ProcessName,
                MacFileToRun = launcher.FileToRun ?? string.Empty,
                MacProcessArguments = arguments,
                UseSshProxy = launcher.UseSshProxy && proxy != null,
                SshProxyHost = proxy?.Host,
                SshProxyPort = proxy?.Port > 0 ? proxy.Port : 22,
                SshProxyUserName = proxy?.UserName,
                SshProxyPassword = string.IsNullOrEmpty(proxy?.Password) ? null : new SecureStrings.SecStr(proxy.Password),
                SshPublicKeyFingerPrint = proxy?.Fingerprint,
                TunnelRemoteHost = colon > 0 ? machine[..colon] : machine,
                TunnelRemotePort = colon > 0 && int.TryParse(machine[(colon + 1)..], out var port) ? port : 22
            };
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
