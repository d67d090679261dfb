/*
 * Bridges an SshGroupViewModel to a native SSH group view through ISSHGroupAdapter. The
 * constructor hooks the view model's property changes and its screenshot-update request, then
 * starts watching Sessions so the view model gets the current session ids. Property changes other
 * than Sessions reach Interactor as DataChanged, and screenshot requests rebuild ActiveSessions.
 * Actions from the view, such as renaming, commands, Ctrl shortcuts and selection, are routed back
 * into view model commands.
 */
using AppKit;
using CoreFoundation;
using CoreGraphics;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.ViewModels;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Core.ViewModels.Sessions;
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.Mac.NativeIntegration.Presenters;
using Foundation;
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Dratanor.ConnectionManager.Mac.NativeIntegration.Adapters
{
    public class SshGroupAdapter : NSObject, ISSHGroupAdapter
    {
        private readonly SshGroupViewModel viewModel;
        /// <summary>
        /// Held weakly so the adapter does not keep its presenter alive; the presenter in turn owns
        /// this adapter strongly.
        /// </summary>
        private readonly WeakReference<SshGroupPresenter> presenter;
        /// <summary>
        /// Kept together with observedSessionsCollection so the handler can be detached from the
        /// exact collection it was attached to once Sessions is replaced.
        /// </summary>
        private NotifyCollectionChangedEventHandler sessionsCollectionChangedHandler;
        private INotifyCollectionChanged observedSessionsCollection;

        public SshGroupAdapter(SshGroupViewModel viewModel, SshGroupPresenter presenter)
        {
            this.viewModel = viewModel;
            this.presenter = new WeakReference<SshGroupPresenter>(presenter);
            this.viewModel.PropertyChanged += ViewModelOnPropertyChanged;
            this.viewModel.UpdateScreenShotsInteraction.Requested += UpdateScreenShotsInteractionOnRequested;
            ObserveSessions();
        }

        /// <summary>
        /// A Sessions replacement rewires the collection watch instead of raising DataChanged;
        /// every other property change goes to the interactor.
        /// </summary>
        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(viewModel.Sessions))
            {
                ObserveSessions();
            }
            else
            {
                Interactor?.DataChanged();
            }
        }

        private void ObserveSessions()
        {
            // Runs before the rewiring, so the view model is told about the new collection even
            // when Sessions became null, in which case it receives null rather than an empty list.
            UpdateObservingSessions();
            if (observedSessionsCollection != null && sessionsCollectionChangedHandler != null)
            {
                // Detaching before attaching keeps repeated Sessions changes from stacking
                // handlers on a collection.
                observedSessionsCollection.CollectionChanged -= sessionsCollectionChangedHandler;
            }
            if (viewModel?.Sessions is { } sessions)
            {
                observedSessionsCollection = sessions;
                // Any add, remove, move, replace or reset resends the full id list instead of
                // applying the change's delta.
                sessionsCollectionChangedHandler = (_, _) =>
                {
                    UpdateObservingSessions();
                };
                sessions.CollectionChanged += sessionsCollectionChangedHandler;
            }
        }

        private void UpdateObservingSessions()
        {
            viewModel.UpdateObservingSessions(viewModel?.Sessions?.Select(s => s.SessionId)?.ToList());
        }

        /// <summary>
        /// Rebuilds ActiveSessions from sessions that carry an ImagesData image, in Sessions order,
        /// reusing earlier ActiveSession objects by SessionId and refreshing their screenshot. For
        /// example, with sessions A (image), B (none), C (image) and earlier entries A and B, A is
        /// reused, B dropped and C created, giving [A, C].
        /// </summary>
        private void UpdateScreenShotsInteractionOnRequested(object sender, EventArgs e)
        {
            if (viewModel?.Sessions is not { } sessions)
            {
                ActiveSessions = [];
                Interactor?.ActiveSessionsChanged();
                return;
            }

            var currentSessionIds = sessions.Where(s => (s.ScreenShot as ImagesData)?.Image != null).Select(s => s.SessionId).ToHashSet();
            // Earlier entries must have distinct SessionIds, since ToDictionary throws on a
            // repeated key.
            var existingActiveSessionsById = ActiveSessions.Where(a => currentSessionIds.Contains(a.SessionId))
                .ToDictionary(a => a.SessionId);

            var activeSessions = new List<ActiveSession>();

            foreach (var session in sessions)
            {
                if ((session.ScreenShot as ImagesData)?.Image is { } newScreenshot)
                {
                    if (existingActiveSessionsById.TryGetValue(session.SessionId, out var managedActiveSession))
                    {
                        managedActiveSession.Screenshot = newScreenshot;
                        activeSessions.Add(managedActiveSession);
                    }
                    else
                    {
                        activeSessions.Add(new ActiveSession(session.SessionId, session.Text, newScreenshot));
                    }
                }
            }

            ActiveSessions = [.. activeSessions];
            Interactor?.ActiveSessionsChanged();
        }

        public ISSHGroupInteractor Interactor { get; set; }
        public string Title => viewModel.Text;
        public nint SessionsCount => viewModel.SessionsCount;
        public string SessionsCountText => viewModel.SessionsCountText;
        public ActiveSession[] ActiveSessions { get; set; } = [];

        public void UpdateTitle(string title)
        {
            viewModel.Text = title;
            // The tab is renamed only while the presenter is still alive; otherwise only the view
            // model text changes.
            if (presenter?.TryGetTarget(out var target) == true)
            {
                AppDelegate.DetailController.SetTabName(target);
            }
        }

        public void SendCommand(string command)
        {
            viewModel?.ExecuteCommandsCommand?.Execute(new[] { command });
        }

        public void SendCtrlShortcut(byte character)
        {
            // The byte is cast to ConsoleKey by its numeric value and also used as an upper-cased
            // character, so 97 ('a') gives ConsoleKey 97 and the text "A".
            viewModel?.SendConsoleKeyCommand?.Execute(((ConsoleKey)character, ((char)character).ToString().ToUpper()));
        }

        public void SessionSelected(string sessionId)
        {
            // An unknown id, or null Sessions, passes null to OpenSessionCommand.
            viewModel?.OpenSessionCommand?.Execute(viewModel.Sessions?.FirstOrDefault(s => s.SessionId == sessionId));
        }
    }
}
