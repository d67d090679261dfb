namespace Dratanor.ConnectionManager.Common.Models
{
    /// <summary>
    /// Token returned in JSON by a platform (step-up MFA) sign-in page; presented when reading the secret.
    /// </summary>
    public class PlatformToken
    {
        public string AccessToken { get; set; }

        public int ExpiresIn { get; set; }
    }
}
