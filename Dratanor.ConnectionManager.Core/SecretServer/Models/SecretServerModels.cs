using System;
using System.Collections.Generic;
using Dratanor.ConnectionManager.Common.Constants;
using Dratanor.ConnectionManager.SecureStrings;

namespace Dratanor.ConnectionManager.SecretServer.Models
{
    /// <summary>
    /// A configured Secret Server, as the settings keep it; the password only when StoreCredentials.
    /// </summary>
    public class SecretServerSettings
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();

        public string Name { get; set; }

        public string Url { get; set; }

        public SecretServerAuthType AuthType { get; set; } = SecretServerAuthType.Local;

        public string UserName { get; set; }

        public string Domain { get; set; }

        public SecStr Password { get; set; }

        public bool StoreCredentials { get; set; }

        public bool IsLaunchAutomatically { get; set; }

        /// <summary>
        /// The templates whose secrets are shown and can be created (empty: all).
        /// </summary>
        public List<int> TemplateIds { get; set; } = new List<int>();
    }

    public class SecretServerFolder
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int? ParentFolderId { get; set; }
    }

    public class SecretServerTemplate
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The kind of connection its secrets are: "RDP", "SSH", or another (web, password ...).
        /// </summary>
        public string Type { get; set; }

        public List<string> FieldNames { get; set; } = new List<string>();
    }

    public class SecretServerField
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool IsPassword { get; set; }
    }

    public class SecretServerSecret
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int TemplateId { get; set; }

        public string TemplateName { get; set; }

        public int? FolderId { get; set; }

        public DateTime? LastAccessed { get; set; }

        /// <summary>
        /// The server records the sessions launched from it.
        /// </summary>
        public bool Recorded { get; set; }

        /// <summary>
        /// Its fields; lists and searches give the fields without their password values.
        /// </summary>
        public List<SecretServerField> Fields { get; set; } = new List<SecretServerField>();

        /// <summary>
        /// In lists, its access state for the user (null: no access rule).
        /// </summary>
        public SecretServerAccessState Access { get; set; }
    }

    public class SecretServerPage<T>
    {
        public List<T> Items { get; set; } = new List<T>();

        /// <summary>
        /// All the items the query finds (Items holds one page of them).
        /// </summary>
        public int Total { get; set; }
    }
}
