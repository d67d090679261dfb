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

    public class LauncherPromptFieldValueRequest
    {
    }

    public class LauncherPromptFieldValueResponse
    {
    }
}
