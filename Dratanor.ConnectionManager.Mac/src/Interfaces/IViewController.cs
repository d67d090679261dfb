using AppKit;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// A controller that the presenter places into a window: it has a view and a view model, and
    /// it can host the views of child controllers.
    /// </summary>
    public interface IViewController
    {
        /// <summary>
        /// Root view of the controller
        /// </summary>
        NSView View { get; }

        /// <summary>
        /// View model shown by the controller
        /// </summary>
        IMvxViewModel ViewModel { get; }

        /// <summary>
        /// Navigation index: 1 places the view into the content area (and keys a tab by its
        /// model's tag), any other value into the sidebar area.
        /// </summary>
        int ViewIndex { get; }

        /// <summary>
        /// View that receives the view of the given child controller
        /// </summary>
        NSView GetContentViewFor(IViewController controller);

        /// <summary>
        /// Show the given child controller inside this one
        /// </summary>
        void ShowController(IViewController controller);
    }
}
