using SecretList;

namespace Dratanor.ConnectionManager.SecretServer.Services
{
    /// <summary>
    /// The columns of the secrets grid and the default set of each kind of pane.
    /// </summary>
    public interface ISecretsGridMetadataProvider
    {
        /// <summary>
        /// Every column; the view stores columns by their position here, so the order never
        /// changes (new columns go at the end).
        /// </summary>
        ColumnDefinition[] AllColumns { get; }

        ColumnDefinition[] FavoriteSecretsColumns { get; }

        ColumnDefinition[] LocalSecretsColumns { get; }

        ColumnDefinition[] SecretServerSecretsColumns { get; }

        ColumnDefinition[] RootColumns { get; }

        ColumnDefinition GetColumn(string unequalName);
    }
}
