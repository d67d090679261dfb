using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Dratanor.ConnectionManager.LocalStorage
{
    /// <summary>
    /// Writes folders and connections of the local repository to a file in the export and backup
    /// form (the store's JSON form, passwords only when asked and then as plain text), which the JSON
    /// import reads back on any machine.
    /// </summary>
    public static class LocalRepositoryBackup
    {
        /// <summary>
        /// Writes the entities (folders with everything below them); null writes the whole repository.
        /// </summary>
        public static void Write(ILocalRepositoryStore store, IEnumerable<string> ids, string path, bool withPasswords)
        {
            ids ??= store.Data.Folders.Select(folder => folder.Id).Concat(store.Data.Secrets.Select(secret => secret.Id)).ToList();
            var document = store.Export(ids, withPasswords);
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(path, JsonConvert.SerializeObject(document, typeof(LocalRepositoryData), store.CreateSerializerSettings(plainPasswords: true)));
        }
    }
}
