namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Input of the dialog that opens the encrypted local storage with its password.
    /// </summary>
    public class LoginLocalStorageDialogRequest
    {
    }

    /// <summary>
    /// Whether the local storage was opened.
    /// </summary>
    public class LoginLocalStorageDialogResponse
    {
        public LoginLocalStorageDialogResponse(bool isLoggedIn)
        {
            IsLoggedIn = isLoggedIn;
        }

        public bool IsLoggedIn { get; }
    }
}
