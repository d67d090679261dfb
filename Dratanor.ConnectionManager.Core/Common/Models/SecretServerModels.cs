namespace Dratanor.ConnectionManager.Common.Models
{
    /// <summary>
    /// Token returned in JSON by a platform (step-up MFA) sign-in page. Its fields come with the
    /// Secret Server job.
    /// </summary>
    public class PlatformToken
    {
    }
}
