/*
 * Holds one fixed table of the secrets grid's columns and builds each pane's default column set by
 * looking names up in that table, so every set holds the same ColumnDefinition instances as
 * AllColumns.
 */
using System.Linq;
using Dratanor.ConnectionManager.Core.Constants;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.SecretServer.Services;
using SecretList;

namespace Dratanor.ConnectionManager.SecretServer.Managers
{
    public class SecretsGridMetadataProvider : ISecretsGridMetadataProvider
    {
        public SecretsGridMetadataProvider()
        {
            // AllColumns must be assigned before the Columns calls below, because they look names
            // up in it through GetColumn.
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
            // Each set follows the order of the names given here, not the order of AllColumns;
            // Created is in none of the sets.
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
            // Names are compared with ordinal, case-sensitive string equality and the first match
            // is answered; a name with no column gives null.
            return AllColumns.FirstOrDefault(column => column.UnequalName == unequalName);
        }

        private ColumnDefinition[] Columns(params string[] names)
        {
            // Maps each name through GetColumn, so an unmatched name leaves null at its place in
            // the array.
            return names.Select(GetColumn).ToArray();
        }
    }
}
