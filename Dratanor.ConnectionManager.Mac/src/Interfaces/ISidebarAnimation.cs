using Dratanor.ConnectionManager.Mac.Native;

namespace Dratanor.ConnectionManager.Mac
{
    /// <summary>
    /// A controller that follows the sidebar while it is swiped open or closed.
    /// </summary>
    public interface ISidebarAnimation
    {
        void SwipeSidebar(IViewAnimator animator, bool expand, bool finished);
    }
}
