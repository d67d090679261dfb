using System.Collections.Generic;
using System.Linq;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Managers;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// The detail area: which tab is selected in each window, the session groups formed by
    /// dragging tabs onto each other, and whether the sessions of a window may render.
    /// </summary>
    public class DetailViewModel : ViewModelBase<DummyRequest>
    {
        public const string MainWindowId = "MainWindow";

        private readonly ISessionManager sessionManager;
        private readonly Dictionary<string, ITabViewModel> selectedTabs = new Dictionary<string, ITabViewModel>();
        private readonly Dictionary<string, List<ITabViewModel>> groups = new Dictionary<string, List<ITabViewModel>>();
        private readonly HashSet<string> disabledWindows = new HashSet<string>();

        public DetailViewModel(ISessionManager sessionManager)
        {
            this.sessionManager = sessionManager;
        }

        /// <summary>
        /// The window the user acts in: the one of the tab last selected or moved.
        /// </summary>
        public static string ActiveWindowId { get; private set; } = MainWindowId;

        /// <summary>
        /// The tab selected in the window.
        /// </summary>
        public ITabViewModel GetSelectedTab(string windowId)
        {
            return selectedTabs.TryGetValue(windowId ?? MainWindowId, out var tab) ? tab : null;
        }

        /// <summary>
        /// The members of a group (empty when there is no such group).
        /// </summary>
        public IReadOnlyList<ITabViewModel> GetGroup(string groupId)
        {
            return groups.TryGetValue(groupId, out var members) ? members.ToList() : new List<ITabViewModel>();
        }

        /// <summary>
        /// The view selected the tab in its window; a session selected in a window that is not
        /// minimised renders.
        /// </summary>
        public void SelectTabInWindow(ITabViewModel tab)
        {
            if (tab == null)
            {
                return;
            }
            var windowId = ActiveWindowId = tab.WindowId ?? MainWindowId;
            selectedTabs[windowId] = tab;
            if (tab is ISessionViewModel session)
            {
                session.IsClientEnabled = !disabledWindows.Contains(windowId);
            }
        }

        /// <summary>
        /// A window was minimised (false) or restored (true): its sessions stop or resume
        /// rendering.
        /// </summary>
        public void EnableClientsForWindow(string windowId, bool enable)
        {
            windowId ??= MainWindowId;
            if (enable)
            {
                disabledWindows.Remove(windowId);
            }
            else
            {
                disabledWindows.Add(windowId);
            }
            foreach (var session in sessionManager.GetSessionsInWindow(windowId))
            {
                session.IsClientEnabled = enable;
            }
        }

        /// <summary>
        /// The tab was dropped onto the group's tab: it leaves any other group and joins this one.
        /// </summary>
        public void AddSessionToGroup(ITabViewModel tab, string groupId)
        {
            if (tab == null || string.IsNullOrEmpty(groupId))
            {
                return;
            }
            RemoveSessionFromGroup(tab);
            if (!groups.TryGetValue(groupId, out var members))
            {
                groups[groupId] = members = new List<ITabViewModel>();
            }
            members.Add(tab);
        }

        /// <summary>
        /// The tab was dragged out of its group; an emptied group is dropped.
        /// </summary>
        public void RemoveSessionFromGroup(ITabViewModel tab)
        {
            foreach (var pair in groups.Where(pair => pair.Value.Contains(tab)).ToList())
            {
                pair.Value.Remove(tab);
                if (pair.Value.Count == 0)
                {
                    groups.Remove(pair.Key);
                }
            }
        }
    }
}
