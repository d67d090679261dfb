namespace Dratanor.ConnectionManager.Common.Constants
{
    /// <summary>
    /// What the application works with: only the local storage, Secret Server, privileged access, or
    /// the locked role mode in which a user must sign in before using it.
    /// </summary>
    public enum ApplicationMode
    {
        LocalStorage = 0,
        SecretServer = 1,
        PriviledgedAccess = 2,
        LockedRoleApp = 3
    }
}
