namespace Dratanor.ConnectionManager.Common.Models.Security
{
    /// <summary>
    /// Where the credentials of a folder or connection come from.
    /// </summary>
    public enum CredentialsType
    {
        None = 0,

        /// <summary>
        /// A user name and password kept with the entry.
        /// </summary>
        Local = 1,

        /// <summary>
        /// Those of the nearest folder above that has its own.
        /// </summary>
        Inherit = 2,

        /// <summary>
        /// Those of a mapped Secret Server secret.
        /// </summary>
        Secret = 3
    }
}
