namespace Dratanor.ConnectionManager.Common.Constants
{
    /// <summary>
    /// What an explorer pane shows. The values 0..7 index per-pane settings and column sets in the
    /// view, so the order is fixed.
    /// </summary>
    public enum ExplorerContentType
    {
        Favorites = 0,
        SharedWithMe = 1,
        LocalStorage = 2,
        RemoteRepository = 3,
        Loading = 4,
        Locked = 5,
        None = 6,
        Root = 7
    }

    /// <summary>
    /// How many rows of a grid are selected.
    /// </summary>
    public enum SelectionState
    {
        None = 0,
        Single = 1,
        Multiple = 2,
        All = 3
    }

    /// <summary>
    /// Which actions the command panel of an explorer offers for the selection (flags).
    /// </summary>
    [System.Flags]
    public enum CommandsVisibility
    {
        None = 0,
        Launch = 1,
        CreateGroup = 2,
        Edit = 4,
        Cut = 8,
        Copy = 16,
        Export = 32,
        Delete = 64,
        Hint = 128
    }
}
