/*
 * Opens a browser of the requested kind. The cast maps BrowserTypesEnum to BrowserType by numeric
 * value, so matching members of the two enums must share values.
 */
using Dratanor.ConnectionManager.Mac.ConnectionManagerUIBinding;
using Dratanor.ConnectionManager.WebPasswords.Common;
using Dratanor.ConnectionManager.WebPasswords.Common.Interfaces;

namespace Dratanor.ConnectionManager.Mac.Services
{
    public class WebBrowserManager : IWebBrowserManager
    {
        public void SetForegroundBrowser(BrowserTypesEnum browser)
        {
            BrowserHelper.OpenBrowserWithType((BrowserType)browser);
        }
    }
}
