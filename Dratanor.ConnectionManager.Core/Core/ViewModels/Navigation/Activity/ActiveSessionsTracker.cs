using System;
using System.Collections.Generic;
using System.Linq;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation.Activity
{
    /// <summary>
    /// The session tabs that are open, in the order they were opened.
    /// </summary>
    public interface IActiveSessionsTracker
    {
        event EventHandler SessionsChanged;

        IReadOnlyList<ISessionViewModel> Sessions { get; }

        void Add(ISessionViewModel session);

        void Remove(ISessionViewModel session);
    }

    /// <summary>
    /// A session that can give a picture of what it shows.
    /// </summary>
    public interface IScreenshotSource
    {
        /// <summary>
        /// The current picture of the session (as its view delivers it), or null when there is none.
        /// </summary>
        object TakeScreenshot();
    }

    public class ActiveSessionsTracker : IActiveSessionsTracker
    {
        private readonly object sync = new object();
        private List<ISessionViewModel> sessions = new List<ISessionViewModel>();

        public event EventHandler SessionsChanged;

        public IReadOnlyList<ISessionViewModel> Sessions => sessions;

        public void Add(ISessionViewModel session)
        {
            lock (sync)
            {
                if (session == null || sessions.Contains(session))
                {
                    return;
                }
                sessions = sessions.Append(session).ToList();
            }
            SessionsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Remove(ISessionViewModel session)
        {
            lock (sync)
            {
                if (!sessions.Contains(session))
                {
                    return;
                }
                sessions = sessions.Where(item => item != session).ToList();
            }
            SessionsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
