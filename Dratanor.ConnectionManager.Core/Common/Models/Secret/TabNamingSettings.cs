namespace Dratanor.ConnectionManager.Common.Models.Secret
{
    /// <summary>
    /// How session tabs are named.
    /// </summary>
    public class TabNamingSettings
    {
        public bool DisplayServerNameBeforeSecretName { get; set; }

        public bool ReplaceLocalSecretNameWithMapped { get; set; }
    }
}
