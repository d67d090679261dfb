// Stands in for Rebex.TerminalEmulation's virtual terminal and scripting API: the names the app
// uses. The screen itself is drawn by the app's own terminal view, so this terminal passes the
// shell's output on as text (DataReceived) and sends typed text and keys to the shell, over an
// SSH.NET shell stream (see Rebex.Net.ShellChannel).
using System;
using System.Collections.Generic;
using System.Text;
using Rebex.Net;
using Rebex.TerminalEmulation.Logging;

namespace Rebex.TerminalEmulation
{
    public enum TerminalType
    {
        XTerm = 0,
        Vt100 = 1,
        Ansi = 2
    }

    /// <summary>
    /// Result of one processing step.
    /// </summary>
    public enum TerminalState
    {
        NoData,
        DataReceived,
        Disconnected
    }

    public class TerminalOptions
    {
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public TerminalType TerminalType { get; set; }

        public int Columns { get; set; } = 80;

        public int Rows { get; set; } = 24;

        /// <summary>
        /// Name sent to the server for the pseudo terminal
        /// </summary>
        public string TerminalName => TerminalType switch
        {
            TerminalType.Vt100 => "vt100",
            TerminalType.Ansi => "ansi",
            _ => "xterm"
        };
    }

    public class DataReceivedEventArgs : EventArgs
    {
        public DataReceivedEventArgs(string rawData)
        {
            RawData = rawData;
        }

        /// <summary>
        /// The output as received, escape sequences included
        /// </summary>
        public string RawData { get; }
    }

    public class VirtualTerminal : IDisposable
    {
        private readonly object sync = new object();
        private ShellChannel channel;
        private Decoder decoder;
        private bool disconnectedRaised;

        public VirtualTerminal(int columns, int rows)
        {
            Options = new TerminalOptions { Columns = columns, Rows = rows };
            Scripting = new Scripting(this);
        }

        public TerminalOptions Options { get; set; }

        public Scripting Scripting { get; }

        public int ScreenWidth => Options.Columns;

        public int ScreenHeight => Options.Rows;

        public bool IsBound => channel != null;

        public event EventHandler<DataReceivedEventArgs> DataReceived;

        public event EventHandler Disconnected;

        /// <summary>
        /// Opens a shell channel of the terminal's size.
        /// </summary>
        public void Bind(IShellChannelFactory factory)
        {
            channel = factory.CreateShellChannel(Options, Options.Columns, Options.Rows);
            decoder = (Options.Encoding ?? Encoding.UTF8).GetDecoder();
            disconnectedRaised = false;
        }

        public void Unbind()
        {
            channel?.Close();
            channel = null;
        }

        public void SetScreenSize(int columns, int rows)
        {
            Options.Columns = columns;
            Options.Rows = rows;
            channel?.SetTerminalSize(columns, rows);
        }

        /// <summary>
        /// Reads what the shell sent (waiting at most timeout milliseconds for the first data) and
        /// raises DataReceived with it; Disconnected is raised once when the shell has closed.
        /// </summary>
        internal TerminalState Process(int timeout)
        {
            lock (sync)
            {
                if (channel == null || channel.IsClosed)
                {
                    RaiseDisconnected();
                    return TerminalState.Disconnected;
                }
                var waited = 0;
                while (!channel.DataAvailable && waited < timeout && !channel.IsClosed)
                {
                    System.Threading.Thread.Sleep(10);
                    waited += 10;
                }
                if (!channel.DataAvailable)
                {
                    if (channel.IsClosed)
                    {
                        RaiseDisconnected();
                        return TerminalState.Disconnected;
                    }
                    return TerminalState.NoData;
                }
                var buffer = new byte[16384];
                var text = new StringBuilder();
                while (channel.DataAvailable)
                {
                    var count = channel.Receive(buffer, 0, buffer.Length);
                    if (count <= 0)
                    {
                        break;
                    }
                    var chars = new char[decoder.GetCharCount(buffer, 0, count)];
                    decoder.GetChars(buffer, 0, count, chars, 0);
                    text.Append(chars);
                }
                if (text.Length > 0)
                {
                    TerminalTrace.Write("in", text.ToString());
                    DataReceived?.Invoke(this, new DataReceivedEventArgs(text.ToString()));
                }
                return TerminalState.DataReceived;
            }
        }

        internal void SendText(string text)
        {
            if (channel == null || string.IsNullOrEmpty(text))
            {
                return;
            }
            TerminalTrace.Write("out", text);
            var bytes = (Options.Encoding ?? Encoding.UTF8).GetBytes(text);
            channel.Send(bytes, 0, bytes.Length);
        }

        private void RaiseDisconnected()
        {
            if (!disconnectedRaised)
            {
                disconnectedRaised = true;
                Disconnected?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Dispose() => Unbind();
    }

    /// <summary>
    /// Sends input to the terminal's shell and processes its output.
    /// </summary>
    public class Scripting
    {
        private static readonly Dictionary<ConsoleKey, string> KeySequences = new Dictionary<ConsoleKey, string>
        {
            [ConsoleKey.Enter] = "\r",
            [ConsoleKey.Tab] = "\t",
            [ConsoleKey.Backspace] = "\x7f",
            [ConsoleKey.Escape] = "\x1b",
            [ConsoleKey.Spacebar] = " ",
            [ConsoleKey.UpArrow] = "\x1b[A",
            [ConsoleKey.DownArrow] = "\x1b[B",
            [ConsoleKey.RightArrow] = "\x1b[C",
            [ConsoleKey.LeftArrow] = "\x1b[D",
            [ConsoleKey.Home] = "\x1b[H",
            [ConsoleKey.End] = "\x1b[F",
            [ConsoleKey.Insert] = "\x1b[2~",
            [ConsoleKey.Delete] = "\x1b[3~",
            [ConsoleKey.PageUp] = "\x1b[5~",
            [ConsoleKey.PageDown] = "\x1b[6~",
            [ConsoleKey.F1] = "\x1bOP",
            [ConsoleKey.F2] = "\x1bOQ",
            [ConsoleKey.F3] = "\x1bOR",
            [ConsoleKey.F4] = "\x1bOS",
            [ConsoleKey.F5] = "\x1b[15~",
            [ConsoleKey.F6] = "\x1b[17~",
            [ConsoleKey.F7] = "\x1b[18~",
            [ConsoleKey.F8] = "\x1b[19~",
            [ConsoleKey.F9] = "\x1b[20~",
            [ConsoleKey.F10] = "\x1b[21~",
            [ConsoleKey.F11] = "\x1b[23~",
            [ConsoleKey.F12] = "\x1b[24~"
        };

        internal Scripting(VirtualTerminal terminal)
        {
            Terminal = terminal;
        }

        public VirtualTerminal Terminal { get; }

        public TerminalState Process(int timeout) => Terminal.Process(timeout);

        public void Send(string text) => Terminal.SendText(text);

        /// <summary>
        /// Sends a key: Control with a letter gives its control character, Alt prefixes ESC.
        /// </summary>
        public void Send(ConsoleKey key, ConsoleModifiers modifiers)
        {
            string sequence;
            if ((modifiers & ConsoleModifiers.Control) != 0 && key >= ConsoleKey.A && key <= ConsoleKey.Z)
            {
                sequence = ((char)(key - ConsoleKey.A + 1)).ToString();
            }
            else if (!KeySequences.TryGetValue(key, out sequence))
            {
                if (key >= ConsoleKey.A && key <= ConsoleKey.Z)
                {
                    var letter = (char)('a' + (key - ConsoleKey.A));
                    sequence = ((modifiers & ConsoleModifiers.Shift) != 0 ? char.ToUpperInvariant(letter) : letter).ToString();
                }
                else if (key >= ConsoleKey.D0 && key <= ConsoleKey.D9)
                {
                    sequence = ((char)('0' + (key - ConsoleKey.D0))).ToString();
                }
                else
                {
                    return;
                }
            }
            if ((modifiers & ConsoleModifiers.Alt) != 0)
            {
                sequence = "\x1b" + sequence;
            }
            Terminal.SendText(sequence);
        }
    }
}
