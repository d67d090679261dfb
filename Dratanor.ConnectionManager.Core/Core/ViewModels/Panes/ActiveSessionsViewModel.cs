/*
 * Keeps a thumbnail item for each session the tracker reports, and refreshes the screenshots of
 * the visible ones on a timer. Initialize subscribes to SessionsChanged, builds the list once and
 * starts the timer. Close unsubscribes and disposes the timer, so the two calls must be paired.
 * The change handler and the timer callback both run their work on the main thread before touching
 * Sessions. The view reports which thumbnails are visible through UpdateObservingSessions. Only
 * those are captured, and after a capture UpdateScreenShotsInteraction tells the view to redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation.Activity;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The active sessions pane: a thumbnail per open session tab. The thumbnails the view shows
    /// (the observed sessions) are refreshed periodically; clicking one brings its tab forward.
    /// </summary>
    public class ActiveSessionsViewModel : PaneViewModelBase
    {
        /// <summary>
        /// Time between two screenshots of the observed sessions.
        /// </summary>
        public static readonly TimeSpan ScreenshotInterval = TimeSpan.FromSeconds(2);

        private readonly IActiveSessionsTracker tracker;
        private MvxObservableCollection<ActiveSessionViewModel> sessions = new MvxObservableCollection<ActiveSessionViewModel>();
        /// <summary>
        /// Replaced as a whole on each update rather than edited in place.
        /// </summary>
        private HashSet<string> observedSessions = new HashSet<string>();
        private Timer timer;

        public ActiveSessionsViewModel(IActiveSessionsTracker tracker)
        {
            this.tracker = tracker;
            // A null parameter passes CanExecute, but OpenSession then completes without
            // navigating.
            OpenSessionCommand = new MvxAsyncCommand<object>(OpenSession, item => item == null || item is ActiveSessionViewModel);
        }

        public override TabImage? Image => TabImage.ActiveSessionsTab;

        /// <summary>
        /// Replaced as a whole when sessions open or close (the view reads it when it is set).
        /// </summary>
        public MvxObservableCollection<ActiveSessionViewModel> Sessions
        {
            get => sessions;
            private set => SetProperty(ref sessions, value);
        }

        public MvxInteraction UpdateScreenShotsInteraction { get; } = new MvxInteraction();

        public IMvxCommand<object> OpenSessionCommand { get; }

        public override Task Initialize()
        {
            tracker.SessionsChanged += SessionsChanged;
            ShowSessions();
            // The first tick comes one interval (2 seconds) after start, then one every 2 seconds.
            // The callback runs on a pool thread, so it posts TakeScreenshots to the main thread.
            timer = new Timer(_ => InvokeOnMainThread(TakeScreenshots), null, ScreenshotInterval, ScreenshotInterval);
            return base.Initialize();
        }

        public override void Close()
        {
            tracker.SessionsChanged -= SessionsChanged;
            // Null-conditional, since Close can run when Initialize never created the timer.
            timer?.Dispose();
            timer = null;
            base.Close();
        }

        /// <summary>
        /// Sessions (by SessionId) whose thumbnails are visible; only those are refreshed.
        /// </summary>
        public void UpdateObservingSessions(List<string> sessionIds)
        {
            observedSessions = new HashSet<string>(sessionIds ?? new List<string>());
        }

        private void SessionsChanged(object sender, EventArgs e)
        {
            InvokeOnMainThread(ShowSessions);
        }

        private void ShowSessions()
        {
            // Keyed by Tag so that existing items, with their last screenshot, survive the
            // rebuild. Two items sharing a Tag would make ToDictionary throw.
            var previous = Sessions.ToDictionary(item => item.Tag);
            Sessions = new MvxObservableCollection<ActiveSessionViewModel>(tracker.Sessions.Select(session =>
            {
                // Example: A and B are shown and the tracker now reports A and C. A's item is
                // reused, C gets a new item with SessionId and Tag both set to its Tag, and B's
                // item is dropped.
                var item = previous.TryGetValue(session.Tag, out var existing) ? existing : new ActiveSessionViewModel { SessionId = session.Tag, Tag = session.Tag };
                item.Text = session.Text ?? string.Empty;
                return item;
            }));
        }

        private void TakeScreenshots()
        {
            var taken = false;
            foreach (var session in tracker.Sessions.OfType<IScreenshotSource>())
            {
                var tab = (ISessionViewModel)session;
                var item = Sessions.FirstOrDefault(entry => entry.Tag == tab.Tag);
                // Skipped when the session has no item yet or its thumbnail is not observed.
                if (item == null || !observedSessions.Contains(item.SessionId))
                {
                    continue;
                }
                try
                {
                    // A null screenshot keeps the previous image, yet still counts as taken.
                    item.ScreenShot = session.TakeScreenshot() ?? item.ScreenShot;
                    taken = true;
                }
                catch (Exception exception)
                {
                    // A failed capture is logged, and the loop goes on with the next session.
                    Logger.LogWarning(exception, "Screenshot of session {Tag} failed", tab.Tag);
                }
            }
            if (taken)
            {
                // Raised at most once per tick, and only if some capture returned without
                // throwing.
                UpdateScreenShotsInteraction.Raise();
            }
        }

        /// <summary>
        /// Navigating the thumbnail brings the session's tab forward.
        /// </summary>
        private Task OpenSession(object item)
        {
            // Anything other than a session item finishes at once.
            return item is ActiveSessionViewModel session ? NavigationService.Navigate(session) : Task.CompletedTask;
        }
    }
}
