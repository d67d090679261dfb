using System.Linq;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;

namespace Dratanor.ConnectionManager.SecretServer.Services
{
    /// <summary>
    /// A column of the secrets grid. UnequalName is the key of the row's column values.
    /// </summary>
    public class ColumnDefinition
    {
        public ColumnDefinition(string unequalName, string displayName, int defaultColumnWidth)
        {
            UnequalName = unequalName;
            DisplayName = displayName;
            DefaultColumnWidth = defaultColumnWidth;
        }

        public string UnequalName { get; }

        public string DisplayName { get; }

        public int DefaultColumnWidth { get; }

        public override string ToString() => UnequalName;
    }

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

    public class SecretsGridMetadataProvider : ISecretsGridMetadataProvider
    {
        public SecretsGridMetadataProvider()
        {
            AllColumns = new[]
            {
                new ColumnDefinition(SecretColumns.Name, "Name", 240),
                new ColumnDefinition(SecretColumns.Type, "Type", 90),
                new ColumnDefinition(SecretColumns.Host, "Host", 180),
                new ColumnDefinition(SecretColumns.UserName, "User Name", 140),
                new ColumnDefinition(SecretColumns.Location, "Location", 200),
                new ColumnDefinition(SecretColumns.LastAccessed, "Last Accessed", 150),
                new ColumnDefinition(SecretColumns.Favorite, "Favorite", 70),
                new ColumnDefinition(SecretColumns.Created, "Created", 150),
                new ColumnDefinition(SecretColumns.Modified, "Modified", 150)
            };
            FavoriteSecretsColumns = Columns(SecretColumns.Name, SecretColumns.Type, SecretColumns.Host, SecretColumns.Location, SecretColumns.LastAccessed);
            LocalSecretsColumns = Columns(SecretColumns.Name, SecretColumns.Type, SecretColumns.Host, SecretColumns.UserName, SecretColumns.Favorite, SecretColumns.Modified);
            SecretServerSecretsColumns = Columns(SecretColumns.Name, SecretColumns.Type, SecretColumns.Location, SecretColumns.LastAccessed, SecretColumns.Favorite);
            RootColumns = Columns(SecretColumns.Name, SecretColumns.Type);
        }

        public ColumnDefinition[] AllColumns { get; }

        public ColumnDefinition[] FavoriteSecretsColumns { get; }

        public ColumnDefinition[] LocalSecretsColumns { get; }

        public ColumnDefinition[] SecretServerSecretsColumns { get; }

        public ColumnDefinition[] RootColumns { get; }

        public ColumnDefinition GetColumn(string unequalName)
        {
            return AllColumns.FirstOrDefault(column => column.UnequalName == unequalName);
        }

        private ColumnDefinition[] Columns(params string[] names)
        {
            return names.Select(GetColumn).ToArray();
        }
    }
}
