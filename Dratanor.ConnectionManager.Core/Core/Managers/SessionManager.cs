using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.LocalStorage;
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
        /// Opens a session of a local RDP or SSH connection: a start tab in its place, the launch in the
        /// recent history, then the session's tab; answers the session's tag (null when it cannot).
        /// </summary>
        Task<string> Launch(string secretId, string connectionSource);

        /// <summary>
        /// Whether Launch can open the connection.
        /// </summary>
        bool CanLaunch(string secretId);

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
            return !store.IsLocked && store.Find(secretId) is LocalSecret { Type: SecretType.RDP or SecretType.SSH };
        }

        public async Task<string> Launch(string secretId, string connectionSource)
        {
            if (!CanLaunch(secretId))
            {
                return null;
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
