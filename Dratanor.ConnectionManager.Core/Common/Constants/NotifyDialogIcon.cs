/*
 * Names the icon that a notification dialog shows, if any.
 */
namespace Dratanor.ConnectionManager.Common.Constants
{
    public enum NotifyDialogIcon
    {
        None = 0,
        Info = 1,
        Warning = 2,
        Error = 3
    }
}
