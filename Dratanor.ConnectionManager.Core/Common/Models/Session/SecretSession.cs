namespace Dratanor.ConnectionManager.Common.Models.Session
{
    /// <summary>
    /// The secret and launcher a Secret Server session was opened with.
    /// </summary>
    public class SecretSession
    {
        public SecretSession(SecretLauncher launcher)
        {
            Launcher = launcher;
        }

        public SecretLauncher Launcher { get; }
    }
}
