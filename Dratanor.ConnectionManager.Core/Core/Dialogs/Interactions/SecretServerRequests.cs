namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    // Requests and responses of the Secret Server dialogs. Their fields come with the Secret
    // Server job (see /work/plan/core-A-deferred.md); the types exist now because the native
    // dialog adapters name them.

    /// <summary>
    /// Opens a Secret Server connection dialog for an existing connection.
    /// </summary>
    public class SecretServerDialogRequest
    {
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
    }

    public class ReconnectingSecretServerDialogRequest
    {
    }

    public class ReconnectingSecretServerDialogResponse
    {
    }

    public class SelectSecretServerSecretResponse
    {
    }

    public class LauncherPromptFieldValueRequest
    {
    }

    public class LauncherPromptFieldValueResponse
    {
    }
}
