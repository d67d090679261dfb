namespace Dratanor.ConnectionManager.Core.Dialogs.Interactions
{
    /// <summary>
    /// Asks for the user name (and password) of a session before it signs in.
    /// </summary>
    public class ConfirmUsernamePasswordRequest
    {
        /// <summary>
        /// Tag of the session tab the dialog belongs to
        /// </summary>
        public string Tag { get; set; }

        public string UserName { get; set; }

        public bool NeedPasswordForLogin { get; set; }
    }

    public class ConfirmUsernamePasswordResponse
    {
        public bool Result { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
