using System;
using System.IO;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.SecureStrings;
using Newtonsoft.Json;

namespace Dratanor.ConnectionManager.LocalStorage
{
    /// <summary>
    /// Writes a backup of the local repository: the JSON form of the store, with the passwords in
    /// plain text or left out, which a JSON import reads back.
    /// </summary>
    public static class LocalRepositoryBackup
    {
        public static void Write(ILocalRepositoryStore store, IAppSettings appSettings, string path, bool withPasswords)
        {
            var settings = new LocalRepositoryStore(appSettings, null, null).CreateSerializerSettings();
            if (!withPasswords)
            {
                settings.Converters.Insert(0, new LeftOutSecStrJsonConverter());
            }
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(path, JsonConvert.SerializeObject(store.Data, typeof(LocalRepositoryData), settings));
        }

        private class LeftOutSecStrJsonConverter : JsonConverter<SecStr>
        {
            public override bool CanRead => false;

            public override void WriteJson(JsonWriter writer, SecStr value, JsonSerializer serializer)
            {
                writer.WriteNull();
            }

            public override SecStr ReadJson(JsonReader reader, Type objectType, SecStr existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                return existingValue;
            }
        }
    }
}
