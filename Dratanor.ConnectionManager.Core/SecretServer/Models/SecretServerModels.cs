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

        /// <summary>
        /// The launcher used for the secrets of a template (template id, launcher id) when the user
        /// asked to use it for other secrets; they are not asked again.
        /// </summary>
        public Dictionary<int, string> TemplateLaunchers { get; set; } = new Dictionary<int, string>();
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

        /// <summary>
        /// The ways its secrets are launched; none: by its type.
        /// </summary>
        public List<SecretServerLauncher> Launchers { get; set; } = new List<SecretServerLauncher>();
    }

    /// <summary>
    /// A launcher of a template: an RDP or SSH session, a web page or a process on this computer.
    /// </summary>
    public class SecretServerLauncher
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// "RDP", "SSH", "Web" or "Process".
        /// </summary>
        public string Kind { get; set; }

        /// <summary>
        /// Process: the application (a name or a path), the file it runs (used where no application
        /// of the name is found) and its arguments, where $FIELD (the name of a field in capitals)
        /// stands for the secret's value of it.
        /// </summary>
        public string ProcessName { get; set; }

        public string FileToRun { get; set; }

        public string Arguments { get; set; }

        public bool UseSshProxy { get; set; }

        /// <summary>
        /// The proxy the server gives a launcher that uses one.
        /// </summary>
        public SecretServerSshProxy SshProxy { get; set; }

        /// <summary>
        /// The field asked for before the launch; null: none.
        /// </summary>
        public SecretServerLauncherPrompt Prompt { get; set; }
    }

    public class SecretServerLauncherPrompt
    {
        public string Field { get; set; }

        public List<string> Computers { get; set; } = new List<string>();

        public List<SecretServerComputerCategory> Categories { get; set; } = new List<SecretServerComputerCategory>();

        public List<string> AdSites { get; set; } = new List<string>();

        /// <summary>
        /// Only the computers listed may be chosen.
        /// </summary>
        public bool OnlyListed { get; set; }
    }

    public class SecretServerComputerCategory
    {
        public string Name { get; set; }

        public List<string> Computers { get; set; } = new List<string>();
    }

    public class SecretServerSshProxy
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string Fingerprint { get; set; }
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
