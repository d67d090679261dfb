namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Answer of the backup step of a migration: the backup file written, or none when the user
    /// continued without a backup. No answer (null) cancels the migration.
    /// </summary>
    public class BackupLocalConnectionsResponse
    {
        public BackupLocalConnectionsResponse(string backupFile)
        {
            BackupFile = backupFile;
        }

        public string BackupFile { get; }
    }
}
