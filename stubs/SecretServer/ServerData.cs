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

        /// <summary>The SSH proxy that launchers with UseSshProxy go through (null: none).</summary>
        public SshProxyData SshProxy { get; set; }

        public List<TicketSystemData> TicketSystems { get; set; } = new List<TicketSystemData>();
    }

    public class TicketSystemData
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>"Optional", "Required" (a ticket number is needed) or "ChangeDescription" (and the comment describes the change).</summary>
        public string ForceRequireTicketNumber { get; set; }
    }

    /// <summary>What a user must do before reading a secret; every part is optional.</summary>
    public class AccessRuleData
    {
        /// <summary>A comment is asked first (with a ticket of the ticket systems when Ticket).</summary>
        public bool Comment { get; set; }

        public bool Ticket { get; set; }

        /// <summary>The secret must be checked out; one user at a time, for this many minutes.</summary>
        public int? CheckOutMinutes { get; set; }

        /// <summary>Users who approve access requests; others need an approved request.</summary>
        public List<string> Approvers { get; set; } = new List<string>();

        public string DoubleLockPassword { get; set; }

        /// <summary>A platform token from the step-up page (GET /stepup) must come with each read.</summary>
        public bool StepUpMfa { get; set; }
    }

    public class AccessRequestData
    {
        public int Id { get; set; }

        public int SecretId { get; set; }

        public string UserName { get; set; }

        public string Reason { get; set; }

        public string TicketNumber { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>"Pending", "Approved" or "Canceled".</summary>
        public string Status { get; set; }

        public string ApprovedBy { get; set; }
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

        /// <summary>The ways its secrets are launched (none: by the template's type).</summary>
        public List<LauncherData> Launchers { get; set; } = new List<LauncherData>();
    }

    public class LauncherData
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>"RDP", "SSH", "Web" or "Process".</summary>
        public string Kind { get; set; }

        /// <summary>Process: the application (a name or a path), the file it runs and its arguments, where $FIELD (a field's name in capitals) takes the secret's value.</summary>
        public string ProcessName { get; set; }

        public string FileToRun { get; set; }

        public string Arguments { get; set; }

        public bool UseSshProxy { get; set; }

        /// <summary>The field asked for before the launch (null: none).</summary>
        public PromptData Prompt { get; set; }
    }

    public class PromptData
    {
        /// <summary>The field the answer replaces (its label in the prompt).</summary>
        public string Field { get; set; }

        public List<string> Computers { get; set; } = new List<string>();

        public List<CategoryData> Categories { get; set; } = new List<CategoryData>();

        public List<string> AdSites { get; set; } = new List<string>();

        /// <summary>Only the computers listed may be chosen.</summary>
        public bool OnlyListed { get; set; }
    }

    public class CategoryData
    {
        public string Name { get; set; }

        public List<string> Computers { get; set; } = new List<string>();
    }

    public class SshProxyData
    {
        public string Host { get; set; }

        public int Port { get; set; } = 22;

        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>The MD5 fingerprint of its host key.</summary>
        public string Fingerprint { get; set; }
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

        /// <summary>The access rule; null: the secret is read freely.</summary>
        public AccessRuleData Access { get; set; }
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
