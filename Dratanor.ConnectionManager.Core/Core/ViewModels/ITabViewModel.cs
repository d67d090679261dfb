using Dratanor.ConnectionManager.Core.Common;
using Dratanor.ConnectionManager.Core.Models.Session;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.ViewModels
{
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
