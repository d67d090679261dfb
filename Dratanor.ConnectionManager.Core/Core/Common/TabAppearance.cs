namespace Dratanor.ConnectionManager.Core.Common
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
}
