using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.Common.Models.Session;
using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Interactions;
using Dratanor.ConnectionManager.Core.Models.Session;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation.Activity;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Dratanor.ConnectionManager.Core.ViewModels.Sessions
{
    // Session view models. The SSH and Secret Server ones are declared with the members that the
    // session presenters and adapters use; they stay abstract, so nothing registers, navigates or
    // shows them until their jobs implement them.

    /// <summary>
    /// What every session tab offers to its native view.
    /// </summary>
    public interface ISessionTabViewModel : ISessionViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Identifies the running session (screenshots, active sessions pane)
        /// </summary>
        string SessionId { get; }

        bool IsReconnecting { get; }

        /// <summary>
        /// Raised when the view must close the running session
        /// </summary>
        IMvxInteraction CloseSessionInteraction { get; }

        IMvxInteraction<TakeScreenshotRequest> TakeScreenshotInteraction { get; }

        /// <summary>
        /// Parameter: bool, the session view is busy
        /// </summary>
        IMvxCommand SetWaitStateCommand { get; }

        IMvxCommand ConnectionSuccededCommand { get; }

        IMvxCommand ConnectionLostCommand { get; }

        /// <summary>
        /// Parameter: string, the error the client reported
        /// </summary>
        IMvxCommand ConnectionErrorCommand { get; }
    }

    /// <summary>
    /// A session opened from a Secret Server secret, which the server may record.
    /// </summary>
    public interface ISecretSessionViewModel
    {
        bool IsVideoRecording { get; }
    }

    public interface IRdpSessionViewModel : ISessionTabViewModel
    {
        RdpSecret RdpSecret { get; }
    }

    public interface ISshSessionViewModel : ISessionTabViewModel
    {
        SshSecret SshSecret { get; }
    }

    /// <summary>
    /// Opens a session of a local connection in the tab of the given tag (the start-session tab
    /// that stands in its place until then).
    /// </summary>
    public class CreateLocalSessionRequest
    {
        public CreateLocalSessionRequest(string secretId, string tag)
        {
            SecretId = secretId;
            Tag = tag;
        }

        public string SecretId { get; }

        public string Tag { get; }

        /// <summary>
        /// The group the session belongs to (an SSH group's member); null for a session of its own.
        /// </summary>
        public TabGroup Group { get; init; }

        /// <summary>
        /// The user name, password and domain of the secret its credentials are mapped to, read at
        /// launch: an RdpSecret or an SshSecret (null: not mapped).
        /// </summary>
        public object MappedCredentials { get; init; }
    }

    public class StartSessionRequest
    {
        public StartSessionRequest(string tag, string name)
        {
            Tag = tag;
            Name = name;
        }

        public string Tag { get; }

        public string Name { get; }
    }

    /// <summary>
    /// The tab of a session while the session is prepared; the session's tab, of the same tag,
    /// takes its place.
    /// </summary>
    public class StartSessionViewModel : TabViewModelBase<StartSessionRequest>
    {
        private string tag;

        public override string Tag => tag;

        public override void Prepare(StartSessionRequest parameter)
        {
            tag = parameter.Tag;
            Text = parameter.Name;
        }
    }

    public enum SessionState
    {
        Waiting,
        Connected,
        Error,
        Lost,
        Reconnecting,
        Closed
    }

    /// <summary>
    /// A session tab: its connection state as the session's view reports it (wait, connected,
    /// error, lost, reconnecting, closed), full screen, reconnect and close, its screenshots, and
    /// its place among the open sessions. A connected session that sees no activity (selecting its
    /// tab, full screen, reconnect) for the inactivity time of the settings is closed with a notice.
    /// A session of a secret the Secret Server records is recorded while it runs (SessionRecorder).
    /// </summary>
    public abstract class SessionViewModelBase<TRequest, TSecret> : TabViewModelBase<TRequest>, ISessionTabViewModel, IScreenshotSource
        where TSecret : class, ISessionSecret
    {
        private readonly MvxInteraction closeSessionInteraction = new MvxInteraction();
        private readonly MvxInteraction<TakeScreenshotRequest> takeScreenshotInteraction = new MvxInteraction<TakeScreenshotRequest>();
        private SessionState state;
        private bool isReconnecting;
        private DateTime lastActivity = DateTime.UtcNow;
        private System.Threading.Timer inactivityTimer;
        private SessionRecorder recorder;

        protected SessionViewModelBase()
        {
            SetWaitStateCommand = new MvxCommand<bool>(wait => IsInWaitState = wait);
            ConnectionSuccededCommand = new MvxCommand(() => SetState(SessionState.Connected));
            ConnectionLostCommand = new MvxCommand(() => SetState(SessionState.Lost));
            ConnectionErrorCommand = new MvxCommand<string>(ConnectionError);
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Selected) && Selected)
                {
                    lastActivity = DateTime.UtcNow;
                }
            };
        }

        protected ISessionManager SessionManager => Mvx.IoCProvider.Resolve<ISessionManager>();

        protected IActiveSessionsTracker Tracker => Mvx.IoCProvider.Resolve<IActiveSessionsTracker>();

        public override string Tag => SessionId;

        public string SessionId { get; protected set; }

        public TSecret Secret { get; protected set; }

        ISessionSecret ISessionViewModel.Secret => Secret;

        public SessionState State
        {
            get => state;
            private set => SetProperty(ref state, value);
        }

        public bool IsReconnecting
        {
            get => isReconnecting;
            protected set => SetProperty(ref isReconnecting, value);
        }

        public virtual bool IsVideoRecording => false;

        public bool RemovedFromView { get; set; }

        public bool IsClientEnabled { get; set; } = true;

        public IMvxInteraction CloseSessionInteraction => closeSessionInteraction;

        public IMvxInteraction<TakeScreenshotRequest> TakeScreenshotInteraction => takeScreenshotInteraction;

        public IMvxCommand SetWaitStateCommand { get; }

        public IMvxCommand ConnectionSuccededCommand { get; }

        public IMvxCommand ConnectionLostCommand { get; }

        public IMvxCommand ConnectionErrorCommand { get; }

        protected override bool CanToggleFullScreen => State == SessionState.Connected;

        protected override bool CanReconnect => State != SessionState.Closed && !IsReconnecting;

        /// <summary>
        /// The session joins the open sessions; its view connects it.
        /// </summary>
        public override Task Initialize()
        {
            IsInWaitState = true;
            SessionManager.Register(this);
            Tracker.Add(this);
            var timeout = Mvx.IoCProvider.Resolve<IAppSettings>().SessionInactivityTimeout;
            if (timeout > 0)
            {
                inactivityTimer = new System.Threading.Timer(_ => CheckActivity(timeout), null, 1000, 1000);
            }
            if (IsVideoRecording && (object)Request is CreateSecretServerSessionRequest request)
            {
                recorder = new SessionRecorder(request.ServerId, Secret.Id, SessionId, TakeScreenshot, () => State == SessionState.Connected, action => InvokeOnMainThread(action));
            }
            return base.Initialize();
        }

        public object TakeScreenshot()
        {
            var request = new TakeScreenshotRequest();
            takeScreenshotInteraction.Raise(request);
            return request.Screenshot;
        }

        /// <summary>
        /// The tab was removed: the view closes the session, which leaves the open sessions.
        /// </summary>
        public override void Close()
        {
            if (State == SessionState.Closed)
            {
                return;
            }
            inactivityTimer?.Dispose();
            recorder?.Stop();
            IsReconnecting = false;
            State = SessionState.Closed;
            closeSessionInteraction.Raise();
            SessionManager.Unregister(this);
            Tracker.Remove(this);
            base.Close();
        }

        protected override void ToggleFullScreen()
        {
            lastActivity = DateTime.UtcNow;
            IsInFullScreen = !IsInFullScreen;
        }

        protected override void Reconnect()
        {
            lastActivity = DateTime.UtcNow;
            IsReconnecting = true;
            State = SessionState.Reconnecting;
            Recreate();
        }

        /// <summary>
        /// Hands the view the connection again (read anew) so that it reconnects.
        /// </summary>
        protected abstract void Recreate();

        private void SetState(SessionState newState)
        {
            IsReconnecting = false;
            lastActivity = DateTime.UtcNow;
            State = newState;
            ReconnectCommand.RaiseCanExecuteChanged();
            ToggleFullScreenCommand.RaiseCanExecuteChanged();
        }

        private void ConnectionError(string error)
        {
            SetState(SessionState.Error);
            InvokeOnMainThread(() => NavigationService.Navigate<NotifyDialogViewModel, NotificationRequest, NotificationResponse>(
                new NotificationRequest("connection_error_title", error, tag: Tag, icon: NotifyDialogIcon.Error)));
        }

        private void CheckActivity(int timeout)
        {
            if (State != SessionState.Connected || DateTime.UtcNow - lastActivity < TimeSpan.FromSeconds(timeout))
            {
                return;
            }
            inactivityTimer?.Dispose();
            InvokeOnMainThread(async () =>
            {
                await NavigationService.Close(this);
                await NavigationService.Navigate<SessionInactivityDialogViewModel, SessionInactivityDialogRequest, BoolDialogResponse>(new SessionInactivityDialogRequest(Text, timeout));
            });
        }
    }

    /// <summary>
    /// An RDP session of a local connection, with the credentials that apply to it.
    /// </summary>
    public class RdpSessionViewModel : SessionViewModelBase<CreateLocalSessionRequest, LocalSecret>, IRdpSessionViewModel
    {
        private readonly ILocalRepositoryStore store;
        private readonly MvxInteraction<RdpSecret> recreateSessionInteraction = new MvxInteraction<RdpSecret>();

        public RdpSessionViewModel(ILocalRepositoryStore store)
        {
            this.store = store;
        }

        public RdpSecret RdpSecret { get; private set; }

        /// <summary>
        /// Raised with the connection's secret when the session must be created again
        /// </summary>
        public IMvxInteraction<RdpSecret> RecreateSessionInteraction => recreateSessionInteraction;

        public override TabColor Color => TabColor.RDP;

        public override void Prepare(CreateLocalSessionRequest parameter)
        {
            base.Prepare(parameter);
            SessionId = parameter.Tag ?? Guid.NewGuid().ToString();
            Secret = (LocalSecret)store.Find(parameter.SecretId);
            Text = Secret.Name;
            RdpSecret = Read();
        }

        protected override void Recreate()
        {
            recreateSessionInteraction.Raise(RdpSecret = Read());
        }

        /// <summary>
        /// The stored connection with the user name, domain and password that apply to it.
        /// </summary>
        private RdpSecret Read()
        {
            var stored = (LocalSecret)store.Find(Secret.Id) ?? Secret;
            var rdp = JsonConvert.DeserializeObject<RdpSecret>(JsonConvert.SerializeObject(stored.Secret, store.CreateSerializerSettings()), store.CreateSerializerSettings());
            var credentials = store.ResolveCredentials(stored.Id);
            if (credentials?.CredentialsType == CredentialsType.Local)
            {
                var userName = credentials.UserName ?? string.Empty;
                var slash = userName.IndexOf('\\');
                (rdp.Domain, rdp.UserName) = slash > 0 ? (userName[..slash], userName[(slash + 1)..]) : (rdp.Domain, userName);
                rdp.Password = credentials.Password;
            }
            else if (Request.MappedCredentials is RdpSecret mapped)
            {
                (rdp.UserName, rdp.Domain, rdp.Password) = (mapped.UserName, mapped.Domain ?? rdp.Domain, mapped.Password);
            }
            return rdp;
        }
    }

    /// <summary>
    /// Opens a session of a Secret Server secret (its connection read from the secret's fields)
    /// in the tab of the given tag.
    /// </summary>
    public class CreateSecretServerSessionRequest
    {
        public CreateSecretServerSessionRequest(string serverId, ISessionSecret secret, object model, string tag)
        {
            ServerId = serverId;
            Secret = secret;
            Model = model;
            Tag = tag;
        }

        public string ServerId { get; }

        public ISessionSecret Secret { get; }

        /// <summary>
        /// The tab's text (the secret's and the server's names).
        /// </summary>
        public string Text { get; init; }

        /// <summary>
        /// The connection: an RdpSecret or an SshSecret.
        /// </summary>
        public object Model { get; }

        public string Tag { get; }

        /// <summary>
        /// The server records the secret's sessions.
        /// </summary>
        public bool IsRecorded { get; init; }

        /// <summary>
        /// The launcher chosen (null: the template's type decides).
        /// </summary>
        public SecretLauncher Launcher { get; init; }

        /// <summary>
        /// The computer the launcher's prompt chose instead of the secret's machine (null: none asked).
        /// </summary>
        public string Computer { get; init; }
    }

    /// <summary>
    /// A Secret Server secret as a session knows it: "server/secret/id" and its name.
    /// </summary>
    public class SecretServerSecret : ISessionSecret
    {
        public SecretServerSecret(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }

        public string Name { get; }
    }

    /// <summary>
    /// A session of a Secret Server secret through a launcher: its connection (an RdpSecret or an
    /// SshSecret) is made from the secret's fields at launch and read again when the session is
    /// created anew, keeping the computer that a launcher's prompt chose.
    /// </summary>
    public abstract class SecretServerSessionViewModel<TConnection> : SessionViewModelBase<CreateSecretServerSessionRequest, ISessionSecret>, ISecretSessionViewModel
        where TConnection : class
    {
        private readonly MvxInteraction<TConnection> recreateSecretSessionInteraction = new MvxInteraction<TConnection>();

        public SecretSession SecretSession { get; private set; }

        public override bool IsVideoRecording => Request?.IsRecorded == true;

        /// <summary>
        /// Raised with a freshly fetched secret when the session must be created again
        /// </summary>
        public IMvxInteraction<TConnection> RecreateSecretSessionInteraction => recreateSecretSessionInteraction;

        protected TConnection Connection { get; private set; }

        /// <summary>
        /// The launcher named when none was chosen (the secret's template has none).
        /// </summary>
        protected abstract string DefaultLauncherName { get; }

        /// <summary>
        /// The connection of the model read; previous is the session's connection before a reconnect (else null).
        /// </summary>
        protected abstract TConnection ConnectionOf(object model, TConnection previous);

        public override void Prepare(CreateSecretServerSessionRequest parameter)
        {
            base.Prepare(parameter);
            SessionId = parameter.Tag;
            Secret = parameter.Secret;
            Text = parameter.Text ?? parameter.Secret.Name;
            Connection = ConnectionOf(parameter.Model, null);
            SecretSession = new SecretSession(parameter.Launcher ?? new SecretLauncher { Name = DefaultLauncherName });
            SecretSession.Launcher.ShowRecordingIndicator = parameter.IsRecorded;
        }

        protected override async void Recreate()
        {
            try
            {
                Connection = ConnectionOf((await SessionManager.ReadSecretServerConnection(Request.ServerId, Secret.Id).ConfigureAwait(true)).Model, Connection);
            }
            catch (SecretServer.Services.SecretServerException exception)
            {
                ConnectionErrorCommand.Execute(exception.Message);
                return;
            }
            recreateSecretSessionInteraction.Raise(Connection);
        }
    }

    /// <summary>
    /// An RDP session of a Secret Server secret; reconnecting reads the secret again.
    /// </summary>
    public class SecretServerRdpSessionViewModel : SecretServerSessionViewModel<RdpSecret>, IRdpSessionViewModel
    {
        public RdpSecret RdpSecret => Connection;

        public override TabColor Color => TabColor.RDP;

        protected override string DefaultLauncherName => "Remote Desktop";

        protected override RdpSecret ConnectionOf(object model, RdpSecret previous)
        {
            var rdp = (RdpSecret)model;
            (rdp.ComputerName, rdp.Port) = Request.Computer == null || previous == null ? (rdp.ComputerName, rdp.Port) : (previous.ComputerName, previous.Port);
            return rdp;
        }
    }

    /// <summary>
    /// An SSH session of a local connection in a terminal tab, with the credentials that apply to
    /// it; commands and Ctrl keys can be sent to its terminal.
    /// </summary>
    public class SshSessionViewModel : SessionViewModelBase<CreateLocalSessionRequest, LocalSecret>, ISshSessionViewModel
    {
        private readonly ILocalRepositoryStore store;
        private readonly MvxInteraction<SshSecret> recreateSessionInteraction = new MvxInteraction<SshSecret>();
        private readonly MvxInteraction<string[]> executeCommandInteraction = new MvxInteraction<string[]>();
        private readonly MvxInteraction<ConsoleKey> executeConsoleKeyInteraction = new MvxInteraction<ConsoleKey>();

        public SshSessionViewModel(ILocalRepositoryStore store)
        {
            this.store = store;
        }

        public SshSecret SshSecret { get; private set; }

        public IMvxInteraction<SshSecret> RecreateSessionInteraction => recreateSessionInteraction;

        /// <summary>
        /// Raised with command lines to send to the terminal
        /// </summary>
        public IMvxInteraction<string[]> ExecuteCommandInteraction => executeCommandInteraction;

        /// <summary>
        /// Raised with a console key to send to the terminal as a Ctrl shortcut
        /// </summary>
        public IMvxInteraction<ConsoleKey> ExecuteConsoleKeyInteraction => executeConsoleKeyInteraction;

        public override TabColor Color => TabColor.SSH;

        public override TabGroup Group => Request?.Group;

        public override void Prepare(CreateLocalSessionRequest parameter)
        {
            base.Prepare(parameter);
            SessionId = parameter.Tag ?? Guid.NewGuid().ToString();
            Secret = (LocalSecret)store.Find(parameter.SecretId);
            Text = Secret.Name;
            SshSecret = Read();
        }

        public void ExecuteCommands(string[] commands)
        {
            executeCommandInteraction.Raise(commands);
        }

        public void SendConsoleKey(ConsoleKey key)
        {
            executeConsoleKeyInteraction.Raise(key);
        }

        protected override void Recreate()
        {
            recreateSessionInteraction.Raise(SshSecret = Read());
        }

        /// <summary>
        /// The terminal settings a connection has none of (character set, font, colours) from the
        /// defaults of the global settings.
        /// </summary>
        internal static SshSecret WithDefaults(SshSecret ssh)
        {
            var defaults = (Mvx.IoCProvider.Resolve<IConfigurationManager>().UserSettings ?? Mvx.IoCProvider.Resolve<IAppSettings>().DefaultUserSettings)?.SshSettings;
            (ssh.CharacterSet, ssh.Font, ssh.TerminalColors) = (ssh.CharacterSet ?? defaults?.CharacterSet, ssh.Font ?? defaults?.Font, ssh.TerminalColors ?? defaults?.TerminalColors);
            ssh.FontSize = ssh.FontSize > 0 ? ssh.FontSize : defaults?.FontSize ?? 0;
            return ssh;
        }

        /// <summary>
        /// The stored connection with the user name and password that apply to it; the terminal
        /// settings it has none of come from the defaults of the global settings.
        /// </summary>
        private SshSecret Read()
        {
            var stored = (LocalSecret)store.Find(Secret.Id) ?? Secret;
            var ssh = JsonConvert.DeserializeObject<SshSecret>(JsonConvert.SerializeObject(stored.Secret, store.CreateSerializerSettings()), store.CreateSerializerSettings());
            WithDefaults(ssh);
            var credentials = store.ResolveCredentials(stored.Id);
            if (credentials?.CredentialsType == CredentialsType.Local)
            {
                (ssh.UserName, ssh.Password) = (credentials.UserName, credentials.Password);
            }
            else if (Request.MappedCredentials is SshSecret mapped)
            {
                (ssh.UserName, ssh.Password) = (mapped.UserName, mapped.Password);
            }
            return ssh;
        }
    }

    /// <summary>
    /// An SSH session of a Secret Server secret; reconnecting reads the secret again.
    /// </summary>
    public class SecretServerSshSessionViewModel : SecretServerSessionViewModel<SshSecret>, ISshSessionViewModel
    {
        private readonly MvxInteraction<string[]> executeCommandInteraction = new MvxInteraction<string[]>();
        private readonly MvxInteraction<ConsoleKey> executeConsoleKeyInteraction = new MvxInteraction<ConsoleKey>();

        public SshSecret SshSecret => Connection;

        public IMvxInteraction<string[]> ExecuteCommandInteraction => executeCommandInteraction;

        public IMvxInteraction<ConsoleKey> ExecuteConsoleKeyInteraction => executeConsoleKeyInteraction;

        public override TabColor Color => TabColor.SSH;

        protected override string DefaultLauncherName => "SSH";

        protected override SshSecret ConnectionOf(object model, SshSecret previous)
        {
            var ssh = SshSessionViewModel.WithDefaults((SshSecret)model);
            (ssh.ComputerName, ssh.Port) = Request.Computer == null || previous == null ? (ssh.ComputerName, ssh.Port) : (previous.ComputerName, previous.Port);
            return ssh;
        }
    }

    /// <summary>
    /// A web launcher session of a Secret Server secret.
    /// </summary>
    public class SecretServerWebSessionViewModel : TabViewModelBase<CreateSecretServerSessionRequest>, ISessionViewModel, ISecretSessionViewModel
    {
        private string tag;

        public bool IsVideoRecording => false;

        public ISessionSecret Secret { get; private set; }

        public bool RemovedFromView { get; set; }

        public bool IsClientEnabled { get; set; } = true;

        public override string Tag => tag;

        public override void Prepare(CreateSecretServerSessionRequest parameter)
        {
            base.Prepare(parameter);
            (tag, Secret, Text) = (parameter.Tag, parameter.Secret, parameter.Text ?? parameter.Secret.Name);
        }

        /// <summary>
        /// Opens the secret's address in the browser, after the tip unless the user asked not to see it again.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize().ConfigureAwait(true);
            Mvx.IoCProvider.Resolve<ISessionManager>().Register(this);
            Mvx.IoCProvider.Resolve<IActiveSessionsTracker>().Add(this);
            if (!Mvx.IoCProvider.Resolve<IAppSettings>().TrainingDialogWebLauncherHide)
            {
                await NavigationService.Navigate<TrainingDialogViewModel, NotificationRequest, BoolDialogResponse>(new NotificationRequest("Training_Title", info: "Training_WebLauncher", tag: Tag)).ConfigureAwait(true);
            }
            Mvx.IoCProvider.Resolve<IBrowserManager>().OpenUrl((string)Request.Model);
        }

        public override void Close()
        {
            Mvx.IoCProvider.Resolve<ISessionManager>().Unregister(this);
            Mvx.IoCProvider.Resolve<IActiveSessionsTracker>().Remove(this);
            base.Close();
        }
    }

    /// <summary>
    /// Opens a Secret Server secret in an application on this computer, in the tab of the given tag.
    /// </summary>
    public class CreateSecretServerExternalAppSessionRequest
    {
        public CreateSecretServerExternalAppSessionRequest(string serverId, SecretServerSecret secret, ExternalApplicationSecret application, string tag)
        {
            (ServerId, Secret, ExternalApplicationSecret, Tag) = (serverId, secret, application, tag);
        }

        public string ServerId { get; }

        public SecretServerSecret Secret { get; }

        /// <summary>
        /// The application, its arguments (the secret's values in place) and its SSH proxy.
        /// </summary>
        public ExternalApplicationSecret ExternalApplicationSecret { get; }

        public string Tag { get; }

        public string Text { get; init; }
    }

    /// <summary>
    /// An external application session of a Secret Server secret: its view starts the application;
    /// the tab closes when the application has ended. It cannot be reconnected.
    /// </summary>
    public class SecretServerExternalAppSessionViewModel : SessionViewModelBase<CreateSecretServerExternalAppSessionRequest, SecretServerSecret>, ISecretSessionViewModel
    {
        private readonly MvxInteraction toggleFullScreenInteraction = new MvxInteraction();

        public SecretServerExternalAppSessionViewModel()
        {
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(State) && State == SessionState.Lost)
                {
                    InvokeOnMainThread(() => NavigationService.Close(this));
                }
            };
        }

        /// <summary>
        /// Bring the external application to the front when its tab is selected
        /// </summary>
        public bool OpenInForeground { get; set; } = true;

        public ExternalApplicationSecret ExternalApplicationSecret { get; private set; }

        /// <summary>
        /// Raised when the user asks for full screen: the application comes to the front.
        /// </summary>
        public IMvxInteraction ToggleFullScreenInteraction => toggleFullScreenInteraction;

        public override TabColor Color => TabColor.ExternalApp;

        public override void Prepare(CreateSecretServerExternalAppSessionRequest parameter)
        {
            base.Prepare(parameter);
            (SessionId, Secret, ExternalApplicationSecret) = (parameter.Tag, parameter.Secret, parameter.ExternalApplicationSecret);
            Text = parameter.Text ?? parameter.Secret.Name;
        }

        protected override bool CanReconnect => false;

        protected override void ToggleFullScreen()
        {
            toggleFullScreenInteraction.Raise();
        }

        /// <summary>
        /// Never asked: the application runs on its own and the session cannot reconnect it.
        /// </summary>
        protected override void Recreate()
        {
        }
    }

    public class SshGroupRequest
    {
        public SshGroupRequest(string name, IEnumerable<string> secretIds)
        {
            Name = name;
            SecretIds = secretIds.ToList();
        }

        public string Name { get; }

        public IReadOnlyList<string> SecretIds { get; }
    }

    /// <summary>
    /// A tab that shows the SSH sessions of a group side by side and sends input to all of them:
    /// it opens a session of each connection of the group, keeps their screenshots and brings a
    /// member's tab forward.
    /// </summary>
    public class SshGroupViewModel : TabViewModelBase<SshGroupRequest>
    {
        private readonly ISessionManager sessionManager;
        private readonly MvxInteraction updateScreenShotsInteraction = new MvxInteraction();
        private readonly ILocalRepositoryStore store;
        private readonly string tag = Guid.NewGuid().ToString();
        private TabGroup group;
        private HashSet<string> observedSessions = new HashSet<string>();
        private System.Threading.Timer timer;

        public SshGroupViewModel(ISessionManager sessionManager, ILocalRepositoryStore store)
        {
            this.sessionManager = sessionManager;
            this.store = store;
            ExecuteCommandsCommand = new MvxCommand<string[]>(commands => Members.ForEach(member => member.ExecuteCommands(commands)));
            SendConsoleKeyCommand = new MvxCommand<(ConsoleKey Key, string Name)>(key => Members.ForEach(member => member.SendConsoleKey(key.Key)));
            OpenSessionCommand = new MvxAsyncCommand<ActiveSessionViewModel>(session => NavigationService.Navigate(session), session => session != null);
        }

        public override string Tag => tag;

        public override TabColor Color => TabColor.SSH;

        /// <summary>
        /// The group's tab and its members' sessions form one group, of the tab's tag.
        /// </summary>
        public override TabGroup Group => group;

        /// <summary>
        /// The group's tab title; the user may rename it
        /// </summary>
        public new string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        public MvxObservableCollection<ActiveSessionViewModel> Sessions { get; } = new MvxObservableCollection<ActiveSessionViewModel>();

        public int SessionsCount => Sessions.Count;

        public string SessionsCountText => $"{SessionsCount} sessions";

        public IMvxInteraction UpdateScreenShotsInteraction => updateScreenShotsInteraction;

        /// <summary>
        /// Parameter: string[], command lines to send to every session of the group
        /// </summary>
        public IMvxCommand ExecuteCommandsCommand { get; }

        /// <summary>
        /// Parameter: (ConsoleKey, string), a console key to send to every session of the group
        /// </summary>
        public IMvxCommand SendConsoleKeyCommand { get; }

        /// <summary>
        /// Parameter: ActiveSessionViewModel, the session to bring forward
        /// </summary>
        public IMvxCommand OpenSessionCommand { get; }

        private List<SshSessionViewModel> Members => Sessions.Select(session => sessionManager.GetSession(session.Tag)).OfType<SshSessionViewModel>().ToList();

        public override void Prepare(SshGroupRequest parameter)
        {
            base.Prepare(parameter);
            Text = parameter.Name;
            group = new TabGroup(tag);
            group.Secrets.AddRange(parameter.SecretIds.Select(store.Find).OfType<LocalSecret>());
        }

        /// <summary>
        /// Opens the members' sessions once the group's tab is shown (they join its window), then
        /// lists them in the group and takes their screenshots.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize().ConfigureAwait(true);
            await Task.Yield();
            foreach (var id in Request.SecretIds)
            {
                var sessionTag = await sessionManager.Launch(id, Text, group: group).ConfigureAwait(true);
                if (sessionTag != null)
                {
                    Sessions.Add(new ActiveSessionViewModel { SessionId = sessionTag, Tag = sessionTag, Text = sessionManager.GetSession(sessionTag)?.Text });
                }
            }
            RaisePropertyChanged(nameof(SessionsCount));
            RaisePropertyChanged(nameof(SessionsCountText));
            timer = new System.Threading.Timer(_ => InvokeOnMainThread(TakeScreenshots), null, TimeSpan.Zero, ActiveSessionsViewModel.ScreenshotInterval);
        }

        public void UpdateObservingSessions(List<string> sessionIds)
        {
            observedSessions = new HashSet<string>(sessionIds ?? new List<string>());
        }

        public override void Close()
        {
            timer?.Dispose();
            base.Close();
        }

        private void TakeScreenshots()
        {
            foreach (var session in Sessions.Where(session => observedSessions.Contains(session.SessionId)))
            {
                session.ScreenShot = (sessionManager.GetSession(session.Tag) as IScreenshotSource)?.TakeScreenshot() ?? session.ScreenShot;
            }
            updateScreenShotsInteraction.Raise();
        }
    }
}
