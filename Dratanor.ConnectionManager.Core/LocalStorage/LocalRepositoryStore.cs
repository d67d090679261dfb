/*
 * Keeps the local repository as one in-memory LocalRepositoryData, read lazily from a JSON file in
 * the data folder and written back whole after each change. The file holds either the plain
 * document or an envelope with the document encrypted under a key kept in the app settings. A file
 * that cannot be read, or is encrypted without a matching key, leaves the store locked with an
 * empty document, and writes are refused until Unlock or a new Encrypt. Every change runs through
 * Change, which holds the lock, applies the edit, saves, rereads the file if anything throws and
 * raises Changed once the lock is released. Entries are found by recursive id searches, and copies
 * are made by a JSON round trip with fresh ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Interfaces.Security;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Encryption;
using Dratanor.ConnectionManager.Common.Models.Security;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Dratanor.ConnectionManager.LocalStorage
{
    /// <summary>
    /// Folders and connections of the local repository, kept in the local storage file of the data
    /// folder.
    /// </summary>
    public interface ILocalRepositoryStore
    {
        /// <summary>
        /// Raised after every change that was saved, and after a (re)load.
        /// </summary>
        event EventHandler Changed;

        string FilePath { get; }

        bool IsLoaded { get; }

        /// <summary>
        /// True when the storage file exists but cannot be read as the local repository document
        /// (for example an encrypted vault); nothing can be changed until it is read.
        /// </summary>
        bool IsLocked { get; }

        LocalRepositoryData Data { get; }

        /// <summary>
        /// The JSON form of the storage file (also the export and backup form, whose passwords are plain text).
        /// </summary>
        JsonSerializerSettings CreateSerializerSettings(bool plainPasswords = false);

        void Load();

        void Save();

        /// <summary>
        /// Writes the storage encrypted under a key derived from the password (an empty repository
        /// when a new one is asked for); it stays open.
        /// </summary>
        void Encrypt(SecureString password, bool newRepository);

        /// <summary>
        /// Writes the storage in plain form again.
        /// </summary>
        void Decrypt();

        /// <summary>
        /// Opens the encrypted storage with its password; false when the password does not open it.
        /// </summary>
        bool Unlock(SecureString password);

        LocalEntity Find(string id);

        /// <summary>
        /// Folder holding the entity; null when it lies at the root of the repository (or is unknown).
        /// </summary>
        LocalFolder FindParent(string id);

        /// <summary>
        /// Folders from the root down to the folder holding the entity.
        /// </summary>
        IList<LocalFolder> GetPath(string id);

        LocalFolder AddFolder(string parentFolderId, string name);

        LocalSecret AddSecret(string parentFolderId, LocalSecret secret);

        /// <summary>
        /// Replaces name, favourite flag, credentials and (for connections) type and model of the
        /// stored entity with the same id.
        /// </summary>
        void Update(LocalEntity entity);

        /// <summary>
        /// The entry whose credentials apply to the entity: itself with its own (local or mapped),
        /// when it inherits the first folder above that does not inherit in turn; null when that
        /// has none.
        /// </summary>
        LocalEntity ResolveCredentials(string id);

        void SetFavorite(IEnumerable<string> ids, bool favorite);

        int Delete(IEnumerable<string> ids);

        bool CanMove(string id, string targetFolderId);

        int Move(IEnumerable<string> ids, string targetFolderId);

        IList<LocalEntity> Copy(IEnumerable<string> ids, string targetFolderId);

        LocalEntity Duplicate(string id);

        void AddRecentConnection(RecentConnection connection);

        /// <summary>
        /// The entities (folders with everything below them) as a document of their own, in the
        /// storage form with new ids; passwords are left out unless asked for.
        /// </summary>
        LocalRepositoryData Export(IEnumerable<string> ids, bool withPasswords);

        /// <summary>
        /// Adds the folders and connections of a document, with new ids, to a folder (null: the
        /// root); answers how many entries were added.
        /// </summary>
        int Import(LocalRepositoryData document, string targetFolderId);
    }

    public class LocalRepositoryStore : ILocalRepositoryStore
    {
        /// <summary>
        /// Number of launches the history keeps.
        /// </summary>
        public const int RecentConnectionsLimit = 50;

        /// <summary>
        /// One lock guards data, loadedPath and IsLocked. A C# lock can be taken again by the
        /// thread that holds it, so Change can call Save, Load and CanMove while it holds the lock.
        /// </summary>
        private readonly object sync = new object();
        private readonly IAppSettings appSettings;
        private readonly IEncryptionAlgorythm encryption;
        private readonly IEncryptStringAlgorithm storageEncryption;
        private readonly ILogger logger = MvxLogHost.GetLog<LocalRepositoryStore>();
        /// <summary>
        /// Null until the first Load; each Load replaces it with a new object.
        /// </summary>
        private LocalRepositoryData data;
        /// <summary>
        /// The path the data was read from or last written to; it is compared with FilePath to tell
        /// whether data still belongs to the current data folder.
        /// </summary>
        private string loadedPath;

        public LocalRepositoryStore(IAppSettings appSettings, IEncryptionAlgorythm encryption, IEncryptStringAlgorithm storageEncryption)
        {
            this.appSettings = appSettings;
            this.encryption = encryption;
            this.storageEncryption = storageEncryption;
        }

        public event EventHandler Changed;

        /// <summary>
        /// Read from the settings on every access, so moving the data folder makes IsLoaded false
        /// and the next access reads the file in the new folder.
        /// </summary>
        public string FilePath => Path.Combine(appSettings.AppDataFolder ?? appSettings.DefaultAppDataFolder ?? string.Empty, appSettings.LocalStorageFileName);

        public bool IsLoaded => data != null && loadedPath == FilePath;

        public bool IsLocked { get; private set; }

        /// <summary>
        /// Loads on first use and returns the live document; edits made directly on it are only
        /// written by a later Save.
        /// </summary>
        public LocalRepositoryData Data
        {
            get
            {
                EnsureLoaded();
                return data;
            }
        }

        /// <summary>
        /// The JSON form set up by the application (JsonConvert.DefaultSettings; when it is not set
        /// up yet the same form), with passwords encrypted unless plain ones are asked for.
        /// </summary>
        public JsonSerializerSettings CreateSerializerSettings(bool plainPasswords = false)
        {
            // DefaultSettings is a factory that may be unset. The fallback writes enums as names,
            // dates in ISO form and type names on every object; the type names are what let the
            // object-typed Secret model be read back as its own type.
            var settings = JsonConvert.DefaultSettings?.Invoke();
            if (settings == null)
            {
                settings = new JsonSerializerSettings();
                settings.Converters = new List<JsonConverter> { new StringEnumConverter() };
                settings.DateFormatHandling = DateFormatHandling.IsoDateFormat;
                settings.TypeNameHandling = TypeNameHandling.All;
            }
            // A new converter list is built, so the list that came with the returned settings is
            // not added to. When plain passwords are asked for, the SecStr converter is given no
            // encryption.
            settings.Converters = new List<JsonConverter>(settings.Converters) { new SecStrJsonConverter(plainPasswords ? null : encryption) };
            settings.Formatting = Formatting.Indented;
            return settings;
        }

        public void Load()
        {
            lock (sync)
            {
                var path = FilePath;
                // Cleared first, so a successful read after a failed one ends the locked state.
                IsLocked = false;
                if (!File.Exists(path))
                {
                    // A first run starts with an empty repository; the file is written on the first save.
                    data = new LocalRepositoryData();
                }
                else
                {
                    try
                    {
                        var text = File.ReadAllText(path);
                        // ReadEnvelope gives null for the plain document, which is then read as it
                        // is.
                        var envelope = ReadEnvelope(text);
                        if (envelope != null)
                        {
                            var key = appSettings.LocalStorageKey;
                            // The stored key must be the one the file was written with, matched by
                            // salt and iteration count; a missing or different key means locked
                            // rather than unreadable.
                            if (key == null || Convert.ToBase64String(key.Salt) != envelope.Salt || key.Iterations != envelope.Iterations)
                            {
                                throw new LockedStorageException();
                            }
                            // The key's bytes, as Base64 text, are the password for the string
                            // encryption, the same form Save uses.
                            text = storageEncryption.DecryptWithPassword(envelope.Data, ToKeyPassword(key));
                        }
                        // A document that reads as null becomes an empty one, and lists the file
                        // leaves null are replaced so that later code can walk them.
                        data = JsonConvert.DeserializeObject<LocalRepositoryData>(text, CreateSerializerSettings()) ?? new LocalRepositoryData();
                        data.Folders ??= new List<LocalFolder>();
                        data.Secrets ??= new List<LocalSecret>();
                        data.RecentConnections ??= new List<RecentConnection>();
                        foreach (var folder in data.Folders)
                        {
                            Normalize(folder);
                        }
                    }
                    catch (LockedStorageException)
                    {
                        // Expected when the password has not been given yet, so it is logged as
                        // information and not as an error.
                        logger.LogInformation("Local storage {Path} is encrypted and waits for its password", path);
                        data = new LocalRepositoryData();
                        IsLocked = true;
                    }
                    catch (Exception exception)
                    {
                        // The file is kept as it is: saving an empty repository over it would lose it.
                        logger.LogError(exception, "Local storage {Path} cannot be read", path);
                        data = new LocalRepositoryData();
                        IsLocked = true;
                    }
                }
                // Set in every branch, the locked ones included, so IsLoaded becomes true and
                // EnsureLoaded does not reread a bad file on each access; only Load or Unlock
                // reads it again.
                loadedPath = path;
            }
            // Raised outside the lock, so handlers run without holding it.
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Save()
        {
            lock (sync)
            {
                // Refuses while locked, so the empty placeholder document is never written over a
                // file that could not be read.
                EnsureWritable();
                var path = FilePath;
                var directory = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // The text is written to the path plus ".tmp" and then moved over the storage
                // file, so a write that fails part way leaves the previous file as it was.
                var temporaryPath = path + ".tmp";
                var text = JsonConvert.SerializeObject(data, typeof(LocalRepositoryData), CreateSerializerSettings());
                var key = appSettings.LocalStorageKey;
                if (key != null)
                {
                    var envelope = new EncryptedStorage { Salt = Convert.ToBase64String(key.Salt), Iterations = key.Iterations, Data = storageEncryption.EncryptWithPassword(text, ToKeyPassword(key)) };
                    // The envelope itself is written without type names; its Format field is what
                    // ReadEnvelope looks for.
                    text = JsonConvert.SerializeObject(envelope, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.None, Formatting = Formatting.Indented });
                }
                File.WriteAllText(temporaryPath, text);
                File.Move(temporaryPath, path, true);
                // Marks data as belonging to this path, which matters when the file has just been
                // created.
                loadedPath = path;
            }
        }

        public void Encrypt(SecureString password, bool newRepository)
        {
            lock (sync)
            {
                // A new repository drops the current document, and the locked state with it, so an
                // unreadable file can be replaced by an empty encrypted one.
                if (newRepository)
                {
                    data = new LocalRepositoryData();
                    loadedPath = FilePath;
                    IsLocked = false;
                }
                EnsureWritable();
                // NetworkCredential turns the SecureString into plain text for key derivation. The
                // key is stored in the settings before Save runs, so Save writes the envelope with
                // it.
                appSettings.LocalStorageKey = PasswordDerivedKey.Create(new NetworkCredential(string.Empty, password).Password);
                Save();
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Decrypt()
        {
            lock (sync)
            {
                EnsureWritable();
                // With no key stored, Save writes the plain document.
                appSettings.LocalStorageKey = null;
                Save();
            }
        }

        public bool Unlock(SecureString password)
        {
            lock (sync)
            {
                // With no file, or a plain one, there is nothing to unlock, so the answer is
                // false.
                var envelope = File.Exists(FilePath) ? ReadEnvelope(File.ReadAllText(FilePath)) : null;
                if (envelope == null)
                {
                    return false;
                }
                // The key is derived again from the given password with the file's own salt and
                // iterations, so the right password yields the key the file was written with.
                var key = PasswordDerivedKey.Derive(new NetworkCredential(string.Empty, password).Password, Convert.FromBase64String(envelope.Salt), envelope.Iterations);
                try
                {
                    // Trial decryption only: its result is discarded, and a wrong key is expected
                    // to show as a CryptographicException.
                    storageEncryption.DecryptWithPassword(envelope.Data, ToKeyPassword(key));
                }
                catch (CryptographicException)
                {
                    logger.LogWarning("Local storage {Path}: wrong password", FilePath);
                    return false;
                }
                // The key is kept only once it has opened the file.
                appSettings.LocalStorageKey = key;
            }
            // Load runs after the lock is released and reads the file again. The answer comes from
            // IsLocked, because that read can still fail, for instance when the decrypted text is
            // not a valid document.
            Load();
            return !IsLocked;
        }

        public LocalEntity Find(string id)
        {
            lock (sync)
            {
                EnsureLoaded();
                return FindEntity(id, out _, out _);
            }
        }

        public LocalFolder FindParent(string id)
        {
            lock (sync)
            {
                EnsureLoaded();
                FindEntity(id, out var parent, out _);
                return parent;
            }
        }

        public IList<LocalFolder> GetPath(string id)
        {
            lock (sync)
            {
                EnsureLoaded();
                var path = new List<LocalFolder>();
                // FindPath searches with backtracking; an entity at the root, and an unknown id,
                // both give an empty list.
                return FindPath(data.Folders, data.Secrets, id, path) ? path : new List<LocalFolder>();
            }
        }

        public LocalFolder AddFolder(string parentFolderId, string name)
        {
            // The folder is built before the lock is taken; an unknown parent makes FoldersOf
            // throw inside Change, which rereads the file and passes the exception on.
            var now = DateTime.Now;
            var folder = new LocalFolder { Id = NewId(), Name = name, Created = now, Modified = now };
            Change(() =>
            {
                FoldersOf(parentFolderId).Add(folder);
            });
            return folder;
        }

        public LocalSecret AddSecret(string parentFolderId, LocalSecret secret)
        {
            Change(() =>
            {
                var list = SecretsOf(parentFolderId);
                // An id and creation time already on the connection are kept, otherwise new ones
                // are set; Modified is made equal to Created either way.
                secret.Id ??= NewId();
                if (secret.Created == default)
                {
                    secret.Created = DateTime.Now;
                }
                secret.Modified = secret.Created;
                list.Add(secret);
            });
            return secret;
        }

        public void Update(LocalEntity entity)
        {
            Change(() =>
            {
                // Only the listed fields are copied onto the stored object, so its id, creation
                // time, place and children stay; for connections the model object itself is taken
                // over by reference.
                var stored = FindEntity(entity.Id, out _, out _) ?? throw new ArgumentException($"No entry {entity.Id} in the local repository", nameof(entity));
                stored.Name = entity.Name;
                stored.IsFavorite = entity.IsFavorite;
                stored.CredentialsType = entity.CredentialsType;
                stored.UserName = entity.UserName;
                stored.Password = entity.Password;
                stored.SecretName = entity.SecretName;
                stored.SecretId = entity.SecretId;
                stored.Modified = DateTime.Now;
                if (stored is LocalSecret storedSecret && entity is LocalSecret secret)
                {
                    storedSecret.Type = secret.Type;
                    storedSecret.Secret = secret.Secret;
                }
            });
        }

        public LocalEntity ResolveCredentials(string id)
        {
            lock (sync)
            {
                EnsureLoaded();
                var entity = FindEntity(id, out _, out _);
                // Example: folder A (Local) holds folder B (Inherit), which holds connection C
                // (Inherit). The path for C is [A, B], reversed to [B, A], and the first folder
                // that does not inherit is A, which is returned. Had A been None, or had both
                // folders inherited, the answer would be null. An unknown id gives a null entity,
                // whose type is not Inherit, so it also gives null.
                if (entity?.CredentialsType != CredentialsType.Inherit)
                {
                    return entity?.CredentialsType is CredentialsType.Local or CredentialsType.Secret ? entity : null;
                }
                // Up the folders while they inherit in turn; a folder without credentials ends it.
                var path = new List<LocalFolder>();
                FindPath(data.Folders, data.Secrets, id, path);
                // Reversing puts the nearest folder first, so the closest folder with its own
                // credentials wins.
                var folder = path.AsEnumerable().Reverse().FirstOrDefault(above => above.CredentialsType != CredentialsType.Inherit);
                return folder?.CredentialsType is CredentialsType.Local or CredentialsType.Secret ? folder : null;
            }
        }

        public void SetFavorite(IEnumerable<string> ids, bool favorite)
        {
            Change(() =>
            {
                // Unknown ids are passed over, and all flags are written by one save.
                foreach (var id in ids)
                {
                    var entity = FindEntity(id, out _, out _);
                    if (entity != null)
                    {
                        entity.IsFavorite = favorite;
                    }
                }
            });
        }

        public int Delete(IEnumerable<string> ids)
        {
            var count = 0;
            Change(() =>
            {
                // The ids are copied first. Only entries actually removed are counted, and a
                // folder counts as one however much it holds; an id lying inside a folder removed
                // earlier in the same call is no longer found and is not counted.
                foreach (var id in ids.ToList())
                {
                    var entity = FindEntity(id, out var parent, out _);
                    if (entity != null && Detach(entity, parent))
                    {
                        count++;
                    }
                }
                // Runs after all removals, over the whole remaining tree, so history entries of
                // connections that were inside deleted folders go as well.
                var remaining = new HashSet<string>(AllSecrets().Select(secret => secret.Id));
                data.RecentConnections.RemoveAll(recent => !remaining.Contains(recent.SecretId));
            });
            return count;
        }

        public bool CanMove(string id, string targetFolderId)
        {
            lock (sync)
            {
                EnsureLoaded();
                var entity = FindEntity(id, out var parent, out _);
                // The target must be null (the root) or an existing folder; the id of a connection
                // as target gives false.
                if (entity == null || (targetFolderId != null && FindEntity(targetFolderId, out _, out _) is not LocalFolder))
                {
                    return false;
                }
                // Nothing moves onto its own place, and no folder into itself or below itself.
                if (parent?.Id == targetFolderId)
                {
                    return false;
                }
                // The target is searched for inside the folder's own subtree, so moving folder A
                // into A/B/C finds C there and is refused.
                return entity is not LocalFolder folder || targetFolderId == null || (folder.Id != targetFolderId && FindIn(folder.Folders, folder.Secrets, targetFolderId, out _) == null);
            }
        }

        public int Move(IEnumerable<string> ids, string targetFolderId)
        {
            var count = 0;
            Change(() =>
            {
                foreach (var id in ids.ToList())
                {
                    // Each id is checked against the tree as the earlier moves of this call left
                    // it; refused ids are skipped without a report.
                    if (!CanMove(id, targetFolderId))
                    {
                        continue;
                    }
                    var entity = FindEntity(id, out var parent, out _);
                    // Detaching and attaching the same object keeps its id and everything below
                    // it.
                    Detach(entity, parent);
                    Attach(entity, targetFolderId);
                    entity.Modified = DateTime.Now;
                    count++;
                }
            });
            return count;
        }

        public IList<LocalEntity> Copy(IEnumerable<string> ids, string targetFolderId)
        {
            var copies = new List<LocalEntity>();
            Change(() =>
            {
                // The target is checked before anything is copied, so a wrong target attaches
                // nothing.
                if (targetFolderId != null && FindEntity(targetFolderId, out _, out _) is not LocalFolder)
                {
                    throw new ArgumentException($"No folder {targetFolderId} in the local repository", nameof(targetFolderId));
                }
                foreach (var id in ids.ToList())
                {
                    var entity = FindEntity(id, out _, out _);
                    if (entity == null)
                    {
                        continue;
                    }
                    // Clone gives new ids throughout; copies keep their names, unlike Duplicate.
                    var copy = Clone(entity);
                    Attach(copy, targetFolderId);
                    copies.Add(copy);
                }
            });
            return copies;
        }

        public LocalEntity Duplicate(string id)
        {
            LocalEntity copy = null;
            Change(() =>
            {
                var entity = FindEntity(id, out var parent, out _) ?? throw new ArgumentException($"No entry {id} in the local repository", nameof(id));
                copy = Clone(entity);
                // The duplicate is placed beside the original under a numbered name.
                copy.Name = UniqueName(entity.Name, parent);
                Attach(copy, parent?.Id);
            });
            return copy;
        }

        public void AddRecentConnection(RecentConnection connection)
        {
            Change(() =>
            {
                // The history holds one entry per connection, so a repeated launch moves it to the
                // front. With 50 entries, a new connection makes 51 and the oldest is dropped;
                // relaunching one already listed keeps 50.
                data.RecentConnections.RemoveAll(recent => recent.SecretId == connection.SecretId);
                data.RecentConnections.Insert(0, connection);
                if (data.RecentConnections.Count > RecentConnectionsLimit)
                {
                    data.RecentConnections.RemoveRange(RecentConnectionsLimit, data.RecentConnections.Count - RecentConnectionsLimit);
                }
            });
        }

        public LocalRepositoryData Export(IEnumerable<string> ids, bool withPasswords)
        {
            var document = new LocalRepositoryData();
            lock (sync)
            {
                EnsureLoaded();
                // Works on clones, so clearing passwords touches only the copies; each clone and
                // everything below it gets new ids.
                foreach (var entity in ids.Select(id => FindEntity(id, out _, out _)).Where(entity => entity != null).Select(Clone))
                {
                    if (!withPasswords)
                    {
                        RemovePasswords(entity);
                    }
                    if (entity is LocalFolder folder)
                    {
                        document.Folders.Add(folder);
                    }
                    else
                    {
                        document.Secrets.Add((LocalSecret)entity);
                    }
                }
            }
            return document;
        }

        public int Import(LocalRepositoryData document, string targetFolderId)
        {
            var count = 0;
            Change(() =>
            {
                var now = DateTime.Now;
                // The document's own objects are attached, not copies, so the given document
                // becomes part of the repository. Folders are normalized first because an imported
                // text may leave lists null, and Renew replaces every id so that entries imported
                // twice do not clash.
                foreach (var entity in document.Folders.Cast<LocalEntity>().Concat(document.Secrets))
                {
                    if (entity is LocalFolder folder)
                    {
                        Normalize(folder);
                    }
                    Renew(entity, now);
                    Attach(entity, targetFolderId);
                    // The count includes everything below each imported folder.
                    count += Count(entity);
                }
            });
            return count;
        }

        private static int Count(LocalEntity entity)
        {
            // A folder holding one subfolder with two connections, plus one connection of its own,
            // counts 1 + (1 + 0 + 2) + 1 = 5.
            return entity is LocalFolder folder ? 1 + folder.Folders.Sum(Count) + folder.Secrets.Count : 1;
        }

        private static void RemovePasswords(LocalEntity entity)
        {
            // Beyond the entity password, model passwords are cleared here only for RDP and SSH
            // models; folders pass the clearing on to everything below them.
            entity.Password = null;
            switch (entity)
            {
                case LocalFolder folder:
                    foreach (var child in folder.Folders.Cast<LocalEntity>().Concat(folder.Secrets))
                    {
                        RemovePasswords(child);
                    }
                    break;
                case LocalSecret { Secret: RdpSecret rdp }:
                    rdp.Password = rdp.GatewayPassword = rdp.SshProxyPassword = null;
                    break;
                case LocalSecret { Secret: SshSecret ssh }:
                    ssh.Password = ssh.PrivateKeyPassphrase = null;
                    break;
            }
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The encrypted form of the storage file: the salt and iterations of the password's key, and
        /// the repository document encrypted under that key.
        /// </summary>
        private class EncryptedStorage
        {
            /// <summary>
            /// The marker that tells an envelope from a plain document; a new envelope carries it
            /// by default, so Save always writes it.
            /// </summary>
            public string Format { get; set; } = EncryptedFormat;

            public string Salt { get; set; }

            public int Iterations { get; set; }

            public string Data { get; set; }
        }

        private const string EncryptedFormat = "Encrypted";

        /// <summary>
        /// The storage is encrypted and its password was not given yet.
        /// </summary>
        private class LockedStorageException : Exception
        {
        }

        private static EncryptedStorage ReadEnvelope(string text)
        {
            // A plain document has no Format of that value and gives null; a top-level value that
            // is not an object also gives null. Text that is not JSON throws from JToken.Parse,
            // which Load reports as unreadable.
            var document = JToken.Parse(text) as JObject;
            return document?.Value<string>(nameof(EncryptedStorage.Format)) == EncryptedFormat ? document.ToObject<EncryptedStorage>() : null;
        }

        /// <summary>
        /// The Base64 text of the key bytes becomes the password for the string encryption, made
        /// read-only once filled.
        /// </summary>
        private static SecureString ToKeyPassword(PasswordDerivedKey key)
        {
            var password = new SecureString();
            foreach (var character in Convert.ToBase64String(key.Key))
            {
                password.AppendChar(character);
            }
            password.MakeReadOnly();
            return password;
        }

        private void EnsureLoaded()
        {
            // Reads the file when nothing is loaded yet, or when the data folder changed since the
            // last read or write.
            if (!IsLoaded)
            {
                Load();
            }
        }

        private void EnsureWritable()
        {
            EnsureLoaded();
            if (IsLocked)
            {
                throw new InvalidOperationException($"Local storage {FilePath} cannot be read, so it is not changed");
            }
        }

        /// <summary>
        /// Applies a change and saves it; a change that fails is undone by reading the file again.
        /// </summary>
        private void Change(Action change)
        {
            // EnsureWritable throws before the change runs. On a failure, Load discards the
            // in-memory edits by reading the file again (and raises Changed itself) before the
            // exception goes up; after a success, Changed is raised outside the lock.
            lock (sync)
            {
                EnsureWritable();
                try
                {
                    change();
                    Save();
                }
                catch
                {
                    Load();
                    throw;
                }
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        private static void Normalize(LocalFolder folder)
        {
            // Recurses so that every folder below also gets non-null lists.
            folder.Folders ??= new List<LocalFolder>();
            folder.Secrets ??= new List<LocalSecret>();
            foreach (var child in folder.Folders)
            {
                Normalize(child);
            }
        }

        private LocalEntity FindEntity(string id, out LocalFolder parent, out bool atRoot)
        {
            // A null id finds nothing; atRoot is true only when the entity lies directly at the
            // root.
            atRoot = false;
            parent = null;
            if (id == null)
            {
                return null;
            }
            var found = FindIn(data.Folders, data.Secrets, id, out parent);
            atRoot = found != null && parent == null;
            return found;
        }

        private static LocalEntity FindIn(List<LocalFolder> folders, List<LocalSecret> secrets, string id, out LocalFolder parent)
        {
            parent = null;
            // At each level connections are searched before folders, then each folder's subtree in
            // turn, so a match in a level's own lists is found before any deeper one.
            LocalEntity found = secrets.FirstOrDefault(secret => secret.Id == id) ?? (LocalEntity)folders.FirstOrDefault(folder => folder.Id == id);
            if (found != null)
            {
                return found;
            }
            foreach (var folder in folders)
            {
                found = FindIn(folder.Folders, folder.Secrets, id, out parent);
                if (found != null)
                {
                    // A match in a folder's own lists comes back with parent null, and the folder
                    // that was searched fills it in; a deeper match keeps the parent set lower
                    // down. For connection C in folder B inside A: the call on B's lists sets
                    // nothing, the call on A's lists sets B, and the top call keeps B.
                    parent ??= folder;
                    return found;
                }
            }
            return null;
        }

        private static bool FindPath(List<LocalFolder> folders, List<LocalSecret> secrets, string id, List<LocalFolder> path)
        {
            // path holds the folders entered so far; a folder is removed again when its branch
            // does not contain the id.
            if (secrets.Any(secret => secret.Id == id) || folders.Any(folder => folder.Id == id))
            {
                return true;
            }
            foreach (var folder in folders)
            {
                path.Add(folder);
                if (FindPath(folder.Folders, folder.Secrets, id, path))
                {
                    return true;
                }
                path.RemoveAt(path.Count - 1);
            }
            return false;
        }

        private IEnumerable<LocalSecret> AllSecrets()
        {
            // Root connections come first, then folders taken from a stack, so the order does not
            // follow the tree's display order.
            var pending = new Stack<LocalFolder>(data.Folders);
            foreach (var secret in data.Secrets)
            {
                yield return secret;
            }
            while (pending.Count > 0)
            {
                var folder = pending.Pop();
                foreach (var secret in folder.Secrets)
                {
                    yield return secret;
                }
                foreach (var child in folder.Folders)
                {
                    pending.Push(child);
                }
            }
        }

        private List<LocalFolder> FoldersOf(string folderId)
        {
            // Null means the root; the id of a connection, or an unknown id, throws
            // ArgumentException.
            return folderId == null ? data.Folders : ((FindEntity(folderId, out _, out _) as LocalFolder) ?? throw new ArgumentException($"No folder {folderId} in the local repository", nameof(folderId))).Folders;
        }

        private List<LocalSecret> SecretsOf(string folderId)
        {
            return folderId == null ? data.Secrets : ((FindEntity(folderId, out _, out _) as LocalFolder) ?? throw new ArgumentException($"No folder {folderId} in the local repository", nameof(folderId))).Secrets;
        }

        private bool Detach(LocalEntity entity, LocalFolder parent)
        {
            // True only when the entity was found in, and removed from, its parent's list or the
            // root list.
            return entity switch
            {
                LocalFolder folder => (parent?.Folders ?? data.Folders).Remove(folder),
                LocalSecret secret => (parent?.Secrets ?? data.Secrets).Remove(secret),
                _ => false
            };
        }

        private void Attach(LocalEntity entity, string folderId)
        {
            switch (entity)
            {
                case LocalFolder folder:
                    FoldersOf(folderId).Add(folder);
                    break;
                case LocalSecret secret:
                    SecretsOf(folderId).Add(secret);
                    break;
            }
        }

        /// <summary>
        /// Deep copy through the storage form, with new ids for the copy and everything below it.
        /// </summary>
        private LocalEntity Clone(LocalEntity entity)
        {
            // A JSON round trip with the storage settings copies the whole subtree, models and
            // passwords included, through the same SecStr converter the file uses; the type names
            // bring it back as a folder or a connection.
            var settings = CreateSerializerSettings();
            var copy = (LocalEntity)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(entity, typeof(LocalEntity), settings), typeof(LocalEntity), settings);
            var now = DateTime.Now;
            Renew(copy, now);
            return copy;
        }

        private static void Renew(LocalEntity entity, DateTime now)
        {
            entity.Id = NewId();
            // Copies get new ids and times, and connections lose their last launch time; folders
            // pass this on to everything below them.
            entity.Created = entity.Modified = now;
            if (entity is LocalSecret secret)
            {
                secret.LastAccessed = null;
            }
            if (entity is LocalFolder folder)
            {
                foreach (var child in folder.Folders.Cast<LocalEntity>().Concat(folder.Secrets))
                {
                    Renew(child, now);
                }
            }
        }

        /// <summary>
        /// "Name (2)", "Name (3)" ... the first one not used beside the original.
        /// </summary>
        private string UniqueName(string name, LocalFolder parent)
        {
            // Folder and connection names beside the original count alike. Numbering always starts
            // at 2: "Web" with a sibling "Web (2)" gives "Web (3)".
            var siblings = new HashSet<string>((parent?.Folders ?? data.Folders).Select(folder => folder.Name).Concat((parent?.Secrets ?? data.Secrets).Select(secret => secret.Name)));
            for (var number = 2; ; number++)
            {
                var candidate = $"{name} ({number})";
                if (!siblings.Contains(candidate))
                {
                    return candidate;
                }
            }
        }
    }
}
