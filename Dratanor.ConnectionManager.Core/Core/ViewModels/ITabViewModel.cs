using System.Collections.Generic;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
    /// <summary>
    /// Image of a tab; the order matches the view's image list.
    /// </summary>
    public enum TabImage
    {
        RecordingTab = 0,
        FavoritesTab = 1,
        ActiveSessionsTab = 2,
        RecentTab = 3,
        SharedSecretsTab = 4,
        ConnectionsTab = 5
    }

    /// <summary>
    /// Header colour of a tab; the order matches the view's colour list.
    /// </summary>
    public enum TabColor
    {
        First = 0,
        RDP = 1,
        SSH = 2,
        ExternalApp = 3
    }

    /// <summary>
    /// The secret a session was opened for.
    /// </summary>
    public interface ISessionSecret
    {
        string Id { get; }

        string Name { get; }
    }

    /// <summary>
    /// A group of sessions shown together (for example an SSH group); the master tab's Tag equals
    /// the group Id.
    /// </summary>
    public class TabGroup
    {
        public TabGroup(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public List<ISessionSecret> Secrets { get; } = new List<ISessionSecret>();
    }

    /// <summary>
    /// A view model shown as a tab in the detail area: a pane (Tag "" slot) or a session.
    /// </summary>
    public interface ITabViewModel : IMvxViewModel
    {
        /// <summary>
        /// Unique per session tab.
        /// </summary>
        string Tag { get; }

        string Text { get; }

        TabImage? Image { get; }

        TabColor Color { get; }

        /// <summary>
        /// Null unless the tab belongs to a group.
        /// </summary>
        TabGroup Group { get; }

        bool IsInWaitState { get; }

        /// <summary>
        /// The window the tab is in; never null ("MainWindow" at first).
        /// </summary>
        string WindowId { get; set; }

        bool Selected { get; set; }

        bool IsInFullScreen { get; set; }

        IMvxCommand ToggleFullScreenCommand { get; }

        IMvxCommand ReconnectCommand { get; }

        IMvxCommand CloseCommand { get; }

        /// <summary>
        /// Called when the tab is removed from the view.
        /// </summary>
        void Close();
    }

    /// <summary>
    /// A tab that shows a session.
    /// </summary>
    public interface ISessionViewModel : ITabViewModel
    {
        ISessionSecret Secret { get; }

        /// <summary>
        /// Set when the view dropped the tab (for example a group member shown in the group tab).
        /// </summary>
        bool RemovedFromView { get; set; }

        /// <summary>
        /// False while the session's window is minimised: the client may stop rendering.
        /// </summary>
        bool IsClientEnabled { get; set; }
    }
}
