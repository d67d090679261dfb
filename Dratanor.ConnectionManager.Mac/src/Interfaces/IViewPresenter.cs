using AppKit;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// A presenter that shows a session view model as a tab of the detail controller.
    /// </summary>
    public interface IViewPresenter : IViewController, ICopyPasteController
    {
        /// <summary>
        /// View placed into the tab
        /// </summary>
        new NSView View { get; }

        /// <summary>
        /// Called once the view model is closed
        /// </summary>
        void OnClosed();
    }
}
