using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.SecretServer.Models;

namespace Dratanor.ConnectionManager.Core.Managers
{
    /// <summary>
    /// Loads the configuration (the settings file in the data folder) before anything uses it.
    /// </summary>
    public interface IConfigurationManager
    {
        bool IsStarted { get; }

        /// <summary>
        /// The version of the application last started on this data folder (null before the first).
        /// </summary>
        string LastVersion { get; set; }

        /// <summary>
        /// The defaults for new connections saved in the global settings (null until they are).
        /// </summary>
        UserSettings UserSettings { get; set; }

        /// <summary>
        /// The configured Secret Servers (see ISecretServerManager).
        /// </summary>
        List<SecretServerSettings> SecretServers { get; set; }

        /// <summary>
        /// Loads the configuration once; later calls wait for the same load.
        /// </summary>
        Task Start();

        /// <summary>
        /// Writes the configuration back to the settings file.
        /// </summary>
        void Save();
    }

    /// <summary>
    /// Launches what a protocol link asks for.
    /// </summary>
    public interface IExternalLauncherManager
    {
        /// <summary>
        /// Handles the query parameters of a protocol link; safe to call from any thread.
        /// </summary>
        bool ProcessProtocolUrl(Dictionary<string, string> parameters);
    }

    /// <summary>
    /// Central reporting of errors nobody handled.
    /// </summary>
    public interface IErrorProcessingManager
    {
        void ProcessUnhandledException(Exception exception);

        /// <summary>
        /// Reports the error and closes the application.
        /// </summary>
        void ProcessFatalError(string message);
    }

    /// <summary>
    /// Starts and stops the watchdog process of the platform.
    /// </summary>
    public interface IWatchDogManager
    {
        Task Start();

        Task Stop(bool stopWatchDogProcess);
    }
}
