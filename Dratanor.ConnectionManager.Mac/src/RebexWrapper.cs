/*
 * Connects an SSH session to an on-screen terminal control through a Rebex virtual terminal. Bind
 * sizes the terminal from the view frame and the font cell size, then opens the shell channel. It
 * forwards every chunk of received data to the control and turns a failed first connection into a
 * status message. A background task polls the terminal until it disconnects or Unbind cancels it.
 * Put sends keys or text typed by the user. Disconnect and error events are raised on the main
 * thread.
 */
using AppKit;
using CoreGraphics;
using Dratanor.ConnectionManager.Core.Localization;
using Dratanor.ConnectionManager.Core.Constants;
using Foundation;
using MvvmCross;
using MvvmCross.Logging;
using Rebex.Net;
using Rebex.TerminalEmulation;
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

namespace Dratanor.ConnectionManager.Mac
{
    internal class RebexWrapper : NSObject
    {
        /// <summary>
        /// Unbind cancels this source, which is how the polling task in Bind is told to stop.
        /// </summary>
        private CancellationTokenSource CancelTokenSource = new CancellationTokenSource();
        private readonly ILogger<RebexWrapper> Log = MvxLogHost.GetLog<RebexWrapper>();
        public EncodingInfo Encoding;
        public Scripting Scripting;
        public event EventHandler<string> OnStatusChanged;
        public event EventHandler Disconnected;
        /// <summary>
        /// Reset in Bind so that only the first data chunk of each binding is checked for a
        /// connection failure.
        /// </summary>
        private bool firstDataReceived;
        private VirtualTerminal terminal;
        private Task CommunicationWithServer;
        private ILocalization Localization { get; } = Mvx.IoCProvider.GetSingleton<ILocalization>();

        public void Bind(Ssh ssh, TerminalControl control, CGRect frame, TerminalAssistant assistant)
        {
            int cellWidth = assistant.CellWidth;
            int cellHeight = assistant.CellHeight;
            // Example: width 810 with cell width 8 gives (810 - 10) / 8 = 100 columns.
            var rows = (int)frame.Height / cellHeight;
            // Integer division drops partial cells: a height of 600 with cell height 16 gives 37
            // rows, not 37.5.
            var columns = (int)(frame.Width - 10) / cellWidth;
            terminal = new VirtualTerminal(columns, rows);

            var channel = new ShellChannelFactoryWrapper(ssh);
            terminal.Options = new TerminalOptions
            {
                Encoding = Encoding.GetEncoding(),
                TerminalType = default(TerminalType),
                Columns = columns,
                Rows = rows
            };
            // The wrapper factory lets the virtual terminal open its shell channel on the given
            // Ssh session.
            terminal.Bind(channel);
            Scripting = terminal.Scripting;
            // Rebex raises this off the UI thread, so the event is re-raised on the main thread
            // for AppKit listeners.
            terminal.Disconnected += (s, e) => BeginInvokeOnMainThread(() => Disconnected?.Invoke(this, e));
            firstDataReceived = false;

            terminal.DataReceived += (sender, args) =>
            {
                // Every chunk reaches the control, including the one that reports a failure.
                control.DataReceived(args.RawData);

                if (firstDataReceived)
                    return;

                firstDataReceived = true;
                var rawData = args.RawData;

                // The check ignores surrounding whitespace and case, so any first chunk starting
                // with "Unable to connect" counts as a failure.
                if (!rawData.Trim().ToLower().StartsWith("unable to connect"))
                    return;

                var readableError = rawData;
                // Only this known code is replaced by localized text; any other failure is shown
                // as the raw server text.
                if (readableError.Contains("ERROR_SSH_NO_MORE_AUTH_METHODS_AVAILABLE"))
                    readableError = Localization.GetErrorMessageText("ssh_auth_failed");

                BeginInvokeOnMainThread(() => OnStatusChanged?.Invoke(this, readableError));
            };

            CommunicationWithServer = Task.Run(async() =>
            {
                do
                {
                    try
                    {
                        // Process(0) handles whatever is pending without waiting and returns the
                        // terminal state; the loop ends when it reports Disconnected.
                        while (Scripting.Process(0) != TerminalState.Disconnected)
                        {
                            // The token makes this delay throw as soon as Unbind cancels, so
                            // shutdown takes effect within the current poll rather than after it.
                            await Task.Delay(100, CancelTokenSource.Token).ConfigureAwait(false);
                        }
                        // A normal disconnect ends the task without checking the token.
                        return;
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    catch (Exception ex)
                    {
                        // After an error is logged, the outer loop starts polling again unless
                        // cancellation has been requested.
                        Log.LogError(ex, "Failed to communicate with Ssh server");
                    }
                }
                while (!CancelTokenSource.IsCancellationRequested);
            });

            StatusChanged(new NSString(string.Empty));
        }

        public void Resize(int columns, int rows)
        {
            // Scripting is set only in Bind, so this must not be called before Bind.
            Scripting.Terminal.SetScreenSize(columns, rows);
        }

        public void Unbind()
        {
            CancelTokenSource.Cancel();
            // Blocks the caller until the polling task has exited, so no poll runs after Unbind
            // returns.
            CommunicationWithServer?.Wait();
        }

        public void StatusChanged(string message)
        {
            OnStatusChanged?.Invoke(this, message);
        }

        public void Put(string text, ConsoleKey? key = null, ConsoleModifiers modifiers = 0)
        {
            try
            {
                // A key takes precedence over text; before Bind, Scripting is null and nothing is
                // sent.
                if (key != null)
                    Scripting?.Send(key.Value, modifiers);
                else if (text != null)
                    Scripting?.Send(text);
            }
            catch (Exception e)
            {
                // Send failures are logged and not rethrown, so typing into a broken session does
                // not crash the UI.
                Log.LogError(e, "Failed to communicate with Ssh server");
            }
        }

        public RebexWrapper()
        {

        }

        public static bool ProcessUnhandledRebexException(Exception ex)
        {
            var innerException = ex?.InnerException;
            // Returns false for a null exception or any inner exception other than SshException;
            // only SSH errors are reported as handled.
            if (!(innerException is SshException))
                return false;

            var log = MvxLogHost.GetLog<RebexWrapper>();
            log?.LogDebug(ex, $"Rebex exception ({innerException.Source}): {innerException.Message}");
            return true;
        }
    }
}
