namespace Dratanor.ConnectionManager.WebPasswords.Common.Interfaces
{
    /// <summary>
    /// Brings a web browser to the front (to fill in a web password).
    /// </summary>
    public interface IWebBrowserManager
    {
        void SetForegroundBrowser(BrowserTypesEnum browser);
    }
}
