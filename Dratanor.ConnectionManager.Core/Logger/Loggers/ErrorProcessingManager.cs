/*
 * Both public methods log first, then start ShowError without awaiting it, so the caller returns
 * at once while MvvmCross navigation opens the error dialog. ShowError guards the dialog with an
 * integer flag that is changed only through Interlocked and shared by callers on any thread. A
 * fatal request calls Environment.Exit with FatalExitCode after navigation finishes or fails.
 */
using System;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Dialogs.Interactions;
using Dratanor.ConnectionManager.Core.Dialogs.ViewModels;
using Dratanor.ConnectionManager.Core.Managers;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;
using MvvmCross.Navigation;

namespace Dratanor.ConnectionManager.Logger.Loggers
{
    /// <summary>
    /// Logs errors nobody handled and shows them in the error dialog (one dialog at a time; errors
    /// raised while one is open are only logged). A fatal error closes the application after the
    /// dialog. Never throws.
    /// </summary>
    public class ErrorProcessingManager : IErrorProcessingManager
    {
        public const int FatalExitCode = 1;

        private readonly IMvxNavigationService navigationService;
        private readonly ILogger logger = MvxLogHost.GetLog<ErrorProcessingManager>();
        /// <summary>
        /// 0 when no error dialog is shown and 1 while one is; Interlocked ensures that only one of
        /// several concurrent reports wins.
        /// </summary>
        private int dialogOpen;

        public ErrorProcessingManager(IMvxNavigationService navigationService)
        {
            this.navigationService = navigationService;
        }

        public void ProcessUnhandledException(Exception exception)
        {
            try
            {
                logger.LogError(exception, "Unhandled exception");
                // A null exception gives a null message.
                _ = ShowError<ErrorDialogViewModel>(new ErrorDialogRequest(exception?.GetBaseException().Message, isUnhandledException: true));
            }
            catch (Exception reportingException)
            {
                logger.LogError(reportingException, "Reporting an unhandled exception failed");
            }
        }

        public void ProcessFatalError(string message)
        {
            try
            {
                logger.LogCritical("Fatal error: {Message}", message);
                _ = ShowError<ErrorDialogViewModel>(new ErrorDialogRequest(message, isUnhandledException: true, isFatal: true));
            }
            catch (Exception reportingException)
            {
                logger.LogError(reportingException, "Reporting a fatal error failed");
                Environment.Exit(FatalExitCode);
            }
        }

        private async Task ShowError<TViewModel>(ErrorDialogRequest request)
            where TViewModel : DialogViewModelBase<ErrorDialogRequest, BoolDialogResponse>
        {
            // Exchange sets the flag and returns the old value. An old value of 1 means another
            // dialog is open, so this report is dropped, except that a fatal one exits without
            // showing anything.
            if (System.Threading.Interlocked.Exchange(ref dialogOpen, 1) == 1)
            {
                if (request.IsFatal)
                {
                    Environment.Exit(FatalExitCode);
                }
                return;
            }
            try
            {
                // ConfigureAwait(false) lets the flag reset and any exit below run on a
                // thread-pool thread rather than on the UI context.
                await navigationService.Navigate<TViewModel, ErrorDialogRequest, BoolDialogResponse>(request).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                logger.LogError(exception, "The error dialog could not be shown");
            }
            finally
            {
                // The reset sits in finally so that a failed navigation does not block every later
                // dialog.
                System.Threading.Interlocked.Exchange(ref dialogOpen, 0);
            }
            if (request.IsFatal)
            {
                Environment.Exit(FatalExitCode);
            }
        }
    }
}
