/*
 * Always reports Information as the log level. SetLogLevel returns an already completed task and
 * changes nothing.
 */
using Dratanor.ConnectionManager.Common.Interfaces;
using Microsoft.Extensions.Logging;

namespace Dratanor.ConnectionManager.Mac.Services
{
    public class LogLevelManager : ILogLevelManager
    {
        public LogLevel GetCurrentLogLevel()
        {
            return LogLevel.Information;
        }

        public Task SetLogLevel(LogLevel newLogLevel)
        {
            return Task.CompletedTask;
        }
    }
}
