using System;
using System.Collections.Generic;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.SecureStrings;

namespace Dratanor.ConnectionManager.LocalStorage
{
    /// <summary>
    /// The document kept in the local storage file: the folder tree of the local repository, the
    /// connections at its root and the history of launched connections.
    /// </summary>
    public class LocalRepositoryData
    {
        public const int CurrentVersion = 1;

        public int Version { get; set; } = CurrentVersion;

        public List<LocalFolder> Folders { get; set; } = new List<LocalFolder>();

        public List<LocalSecret> Secrets { get; set; } = new List<LocalSecret>();

        public List<RecentConnection> RecentConnections { get; set; } = new List<RecentConnection>();
    }

    /// <summary>
    /// What folders and connections have in common.
    /// </summary>
    public abstract class LocalEntity
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool IsFavorite { get; set; }

        public CredentialsType CredentialsType { get; set; }

        public string UserName { get; set; }

        public SecStr Password { get; set; }

        /// <summary>
        /// Name of the mapped Secret Server secret (CredentialsType.Secret).
        /// </summary>
        public string SecretName { get; set; }

        /// <summary>
        /// The mapped secret's server and number, "server/secret/id" (CredentialsType.Secret).
        /// </summary>
        public string SecretId { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }
    }

    public class LocalFolder : LocalEntity
    {
        public List<LocalFolder> Folders { get; set; } = new List<LocalFolder>();

        public List<LocalSecret> Secrets { get; set; } = new List<LocalSecret>();
    }

    /// <summary>
    /// A connection of the local repository. Secret holds the connection model of its type
    /// (RdpSecret, SshSecret, SshGroupSecret, WebSecret, ExternalApplicationSecret); the
    /// serializer keeps its type name.
    /// </summary>
    public class LocalSecret : LocalEntity, Core.Models.Session.ISessionSecret
    {
        public SecretType Type { get; set; }

        public object Secret { get; set; }

        public DateTime? LastAccessed { get; set; }
    }

    /// <summary>
    /// One launch of a connection, newest first in the history.
    /// </summary>
    public class RecentConnection
    {
        public string SecretId { get; set; }

        public string Name { get; set; }

        public string ConnectionType { get; set; }

        public string ConnectionSource { get; set; }

        public DateTime ConnectedOn { get; set; }
    }
}
