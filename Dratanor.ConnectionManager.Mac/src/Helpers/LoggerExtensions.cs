/*
 * Logs a message inside a scope holding "noprefix" set to "true", for log sinks that read scope
 * state.
 */
using System.Collections.Generic;
using System.Threading;
using Microsoft.Extensions.Logging;

namespace Dratanor.ConnectionManager.Mac.Helpers;

public static class LoggerExtensions
{
    // The lock instance that controls thread-safe operation of the extension method
    private static readonly Lock @lock = new Lock();

    public static void LogRaw(this ILogger logger, LogLevel logLevel, string message, params object[] args)
    {
        // The lock is static, so only one raw entry is written at a time across all loggers and
        // threads.
        using (@lock.EnterScope())
        {
            using (logger.BeginScope(new[] { new KeyValuePair<string, object>("noprefix", "true") }))
            {
                logger.Log(logLevel, message, args);
            }
        }
    }
}
