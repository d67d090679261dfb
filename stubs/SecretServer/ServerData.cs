// Stands in for a Secret Server's store: the users, folders, secret templates and secrets it keeps
// (loaded from the data file given at its start, then changed in memory by the calls).
using System;
using System.Collections.Generic;

namespace SecretServer
{
    public class ServerData
    {
        public List<UserData> Users { get; set; } = new List<UserData>();

        public List<FolderData> Folders { get; set; } = new List<FolderData>();

        public List<TemplateData> Templates { get; set; } = new List<TemplateData>();

        public List<SecretData> Secrets { get; set; } = new List<SecretData>();
    }

    public class UserData
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>Null: a local user (signs in without a domain).</summary>
        public string Domain { get; set; }

        /// <summary>The second factor asked after the password; null: none.</summary>
        public string Pin { get; set; }
    }

    public class FolderData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int? ParentFolderId { get; set; }

        /// <summary>The users who may see the folder; null or empty: every user.</summary>
        public List<string> Users { get; set; }
    }

    public class TemplateData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>"RDP", "SSH" or another kind.</summary>
        public string Type { get; set; }

        public List<TemplateFieldData> Fields { get; set; } = new List<TemplateFieldData>();
    }

    public class TemplateFieldData
    {
        public string Name { get; set; }

        public bool IsPassword { get; set; }
    }

    public class SecretData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int TemplateId { get; set; }

        public int? FolderId { get; set; }

        /// <summary>The user who owns it; it is shown to the owner and to the users in SharedWith.</summary>
        public string Owner { get; set; }

        public List<string> SharedWith { get; set; } = new List<string>();

        public DateTime? LastAccessed { get; set; }

        /// <summary>Sessions launched from it are recorded: the app uploads their video segments.</summary>
        public bool Recorded { get; set; }

        public List<FieldData> Fields { get; set; } = new List<FieldData>();
    }

    /// <summary>A video segment of a recorded session, as uploaded (and as answered by GET /secrets/{id}/recordings).</summary>
    public class SegmentData
    {
        public int Order { get; set; }

        public long ElapsedMs { get; set; }

        public bool IsLast { get; set; }

        public int ImageDifferential { get; set; }

        /// <summary>The segment's bytes (base64 in JSON).</summary>
        public byte[] Content { get; set; }
    }

    public class FieldData
    {
        public string Name { get; set; }

        public string Value { get; set; }

        /// <summary>Only on the wire: the server takes it from the secret's template.</summary>
        public bool IsPassword { get; set; }
    }

    /// <summary>The body of a sign-in.</summary>
    public class SignInData
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }

        public string Pin { get; set; }
    }
}
