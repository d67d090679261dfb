using System.Collections.Generic;
using System.ComponentModel;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;

namespace Dratanor.ConnectionManager.Core.Interactions
{
    /// <summary>
    /// Asks the view to re-evaluate its commands (menus, buttons).
    /// </summary>
    public class UpdateCommandsRequest
    {
    }

    /// <summary>
    /// Tells the sidebar that an item of the repository tree was selected, so it clears its own
    /// selection.
    /// </summary>
    public class SelectRepositoryItemRequest
    {
    }

    /// <summary>
    /// Asks the tree view to expand the ancestors of a node. ParentModels holds the ancestors with
    /// the outermost on top.
    /// </summary>
    public class ExpandTreeViewNodeRequest
    {
        public RepositoryEntityViewModel NodeViewModel { get; set; }

        public Stack<object> ParentModels { get; set; }
    }

    /// <summary>
    /// Asks the tree view to select a node (after expanding its ancestors) or to clear its
    /// selection.
    /// </summary>
    public class SelectTreeViewNodeRequest
    {
        public RepositoryEntityViewModel NodeViewModel { get; set; }

        public Stack<object> ParentModels { get; set; }

        public bool ClearSelection { get; set; }

        /// <summary>
        /// Set when a sidebar node rather than a tree node is selected; the tree then shows no
        /// selection.
        /// </summary>
        public object SidebarNodeModel { get; set; }
    }

    /// <summary>
    /// Sorting chosen in a grid.
    /// </summary>
    public class UpdateModelSortingRequest
    {
        public string SortColumn { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// Asks a session view for a screenshot; the view fills Screenshot synchronously.
    /// </summary>
    public class TakeScreenshotRequest
    {
        public object Screenshot { get; set; }
    }

    /// <summary>
    /// Decision on closing a window: IsMainWindow tells whether the application window (and so the
    /// application) is closing.
    /// </summary>
    public class CloseWindowRequest
    {
        public CloseWindowRequest(bool isMainWindow)
        {
            IsMainWindow = isMainWindow;
        }

        public bool IsMainWindow { get; }
    }
}
