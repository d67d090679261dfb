using System.Collections.Generic;
using Dratanor.ConnectionManager.Common.Models;

namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    // Requests and responses of the Secret Server dialogs.

    /// <summary>
    /// Opens a Secret Server connection dialog for an existing connection.
    /// </summary>
    public class SecretServerDialogRequest
    {
        public SecretServerDialogRequest(string serverId)
        {
            ServerId = serverId;
        }

        public string ServerId { get; }
    }

    /// <summary>
    /// Opens the wizard that adds a new Secret Server connection.
    /// </summary>
    public class CreateSecretServerRequest
    {
    }

    /// <summary>
    /// Answer of the Secret Server connection dialogs.
    /// </summary>
    public class SecretServerDialogResponse
    {
        public SecretServerDialogResponse(string serverId)
        {
            ServerId = serverId;
        }

        /// <summary>
        /// The server saved or signed in to.
        /// </summary>
        public string ServerId { get; }
    }

    /// <summary>
    /// Answer of the Secret Server connections list (closed).
    /// </summary>
    public class ConfigurationSecretServerResponse
    {
    }

    public class ReconnectingSecretServerDialogRequest
    {
        public ReconnectingSecretServerDialogRequest(string serverId)
        {
            ServerId = serverId;
        }

        public string ServerId { get; }
    }

    public class ReconnectingSecretServerDialogResponse
    {
        public ReconnectingSecretServerDialogResponse(bool reconnected)
        {
            Reconnected = reconnected;
        }

        /// <summary>
        /// True when the session was signed in again (the call is made again), false on cancel.
        /// </summary>
        public bool Reconnected { get; }
    }

    /// <summary>
    /// The secret picked on a Secret Server.
    /// </summary>
    public class SelectSecretServerSecretResponse
    {
        public SelectSecretServerSecretResponse(string secretId, string name)
        {
            SecretId = secretId;
            Name = name;
        }

        public string SecretId { get; }

        public string Name { get; }
    }

    /// <summary>
    /// Asks for the computer (and the AD site) a launcher connects to: those it offers, a name
    /// typed in unless OnlyListed.
    /// </summary>
    public class LauncherPromptFieldValueRequest
    {
        public string FieldName { get; init; }

        public IList<ViewModels.ComputerItem> Computers { get; init; } = new List<ViewModels.ComputerItem>();

        public IList<string> ADSiteNames { get; init; } = new List<string>();

        public bool OnlyListed { get; init; }
    }

    public class LauncherPromptFieldValueResponse
    {
        public LauncherPromptFieldValueResponse(string computerName, string adSite)
        {
            ComputerName = computerName;
            ADSite = adSite;
        }

        public string ComputerName { get; }

        public string ADSite { get; }
    }

    /// <summary>
    /// Asks which launcher of a secret's template to launch it with.
    /// </summary>
    public class SelectSecretLauncherRequest
    {
        public SelectSecretLauncherRequest(string secretName, IList<SecretLauncher> launchers, bool showCheckbox)
        {
            SecretName = secretName;
            Launchers = launchers;
            ShowCheckbox = showCheckbox;
        }

        public string SecretName { get; }

        public IList<SecretLauncher> Launchers { get; }

        /// <summary>
        /// The choice may be kept for the other secrets of the template.
        /// </summary>
        public bool ShowCheckbox { get; }
    }

    public class SelectSecretLauncherResponse
    {
        public SelectSecretLauncherResponse(SecretLauncher launcher, bool useLauncherForOtherSecrets)
        {
            Launcher = launcher;
            UseLauncherForOtherSecrets = useLauncherForOtherSecrets;
        }

        public SecretLauncher Launcher { get; }

        public bool UseLauncherForOtherSecrets { get; }
    }

    /// <summary>
    /// Asks to meet a secret's access rule: the dialog of its access error.
    /// </summary>
    public class UnlockSecretRequest
    {
        public string ServerId { get; set; }

        public int SecretId { get; set; }

        public string SecretName { get; set; }

        /// <summary>
        /// The user signed in to the server (shown as the requester).
        /// </summary>
        public string Email { get; set; }

        public SecretServer.Models.AccessSecretError Error { get; set; }

        public SecretServer.Models.SecretServerAccessState Access { get; set; }
    }

    public class UnlockSecretResponse
    {
        /// <summary>
        /// The secret may be read now.
        /// </summary>
        public bool Unlocked { get; set; }

        /// <summary>
        /// The access request was sent and waits for approval.
        /// </summary>
        public bool Pending { get; set; }

        /// <summary>
        /// The step-up MFA token to present when reading the secret.
        /// </summary>
        public Dratanor.ConnectionManager.Common.Models.PlatformToken Token { get; set; }
    }
}
