// Stands in for MvvmCross.Logging.MvxLogHost: loggers from the ILoggerFactory that the setup registers.
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace MvvmCross.Logging
{
    public static class MvxLogHost
    {
        private static ILogger defaultLogger;

        /// <summary>
        /// The factory registered in Mvx.IoCProvider, or null before the setup has registered one.
        /// </summary>
        private static ILoggerFactory Factory
        {
            get
            {
                ILoggerFactory factory = null;
                return Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve(out factory) ? factory : null;
            }
        }

        public static ILogger Default
        {
            get
            {
                if (defaultLogger == null)
                {
                    var factory = Factory;
                    if (factory == null)
                    {
                        // With no logger factory registered, this stub returns NullLogger, which
                        // drops every message, where MvvmCross returns null.
                        return NullLogger.Instance;
                    }
                    defaultLogger = factory.CreateLogger("Default");
                }
                return defaultLogger;
            }
        }

        public static ILogger<T> GetLog<T>()
        {
            var factory = Factory;
            return factory == null ? NullLogger<T>.Instance : factory.CreateLogger<T>();
        }

        public static ILogger GetLog(string categoryName)
        {
            var factory = Factory;
            return factory == null ? NullLogger.Instance : factory.CreateLogger(categoryName);
        }
    }
}
