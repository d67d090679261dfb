using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Dratanor.ConnectionManager.Common.Interfaces
{
    /// <summary>
    /// Opens web pages and other applications of the platform.
    /// </summary>
    public interface IBrowserManager
    {
        void OpenUrl(string url);

        /// <summary>
        /// Opens a login page (for a protocol handler call when isPHCall).
        /// </summary>
        void OpenLoginUrl(string url, bool isPHCall = false);

        Task RunExternalApplication(string app, string args);
    }

    /// <summary>
    /// Lets the application read and write a file the user picked.
    /// </summary>
    public interface IFileAccessManager
    {
        void GrantFullFileAccess(string filePath);
    }

    /// <summary>
    /// Brings a window of this or another application to the front.
    /// </summary>
    public interface IForegroundWindowManager
    {
        void SetForegroundMainWindow();

        void SetForegroundWindow(string processName);
    }

    /// <summary>
    /// The level of the application's log.
    /// </summary>
    public interface ILogLevelManager
    {
        LogLevel GetCurrentLogLevel();

        Task SetLogLevel(LogLevel newLogLevel);
    }

    /// <summary>
    /// Client certificates for authentication.
    /// </summary>
    public interface IUserCertificateProvider
    {
        X509Certificate2 GetUserCertificate();

        X509Certificate2 GetCertByThumbprint(string thumbprint);
    }
}
