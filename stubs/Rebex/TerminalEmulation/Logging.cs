// Stands in for Rebex.TerminalEmulation.Logging: a trace of the terminal's traffic, written to
// standard error when DRATANOR_TRACE=1 (the app imports the namespace; VirtualTerminal logs here).
using System;

namespace Rebex.TerminalEmulation.Logging
{
    public static class TerminalTrace
    {
        public static bool Enabled { get; } = Environment.GetEnvironmentVariable("DRATANOR_TRACE") == "1";

        public static void Write(string direction, string text)
        {
            if (Enabled)
            {
                Console.Error.WriteLine($"[terminal {direction}] {text?.Length ?? 0} chars");
            }
        }
    }
}
