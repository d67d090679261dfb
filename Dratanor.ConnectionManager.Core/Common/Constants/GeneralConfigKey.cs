namespace Dratanor.ConnectionManager.Common.Constants
{
    /// <summary>
    /// Keys of the general configuration, set by an administrator or per user.
    /// </summary>
    public enum GeneralConfigKey
    {
        DisableClipboardClientToServer,
        DisableClipboardServerToClient
    }
}
