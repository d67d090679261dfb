using System;
using System.Collections.Generic;

namespace Dratanor.ConnectionManager.Core
{
    /// <summary>
    /// The application's own command line arguments:
    /// "-locked" starts the application in the locked role mode,
    /// "-lspath FOLDER" keeps the data in FOLDER,
    /// "-locale NAME" (or "-locale=NAME") picks the language of the texts.
    /// Arguments the system adds (such as "-psn_..." or "-NS... value") are skipped.
    /// </summary>
    public class CommandLineArguments
    {
        public const string LockedArgument = "-locked";
        public const string DataPathArgument = "-lspath";
        public const string LocaleArgument = "-locale";

        public CommandLineArguments(string[] arguments)
        {
            arguments ??= Array.Empty<string>();
            for (int i = 0; i < arguments.Length; i++)
            {
                var argument = arguments[i] ?? string.Empty;
                if (argument.Equals(LockedArgument, StringComparison.OrdinalIgnoreCase))
                {
                    Locked = true;
                }
                else if (argument.Equals(DataPathArgument, StringComparison.OrdinalIgnoreCase))
                {
                    DataPath = NextValue(arguments, ref i);
                }
                else if (argument.Equals(LocaleArgument, StringComparison.OrdinalIgnoreCase))
                {
                    Locale = NextValue(arguments, ref i);
                }
                else if (argument.StartsWith(LocaleArgument + "=", StringComparison.OrdinalIgnoreCase))
                {
                    Locale = argument.Substring(LocaleArgument.Length + 1);
                }
                else if (argument.StartsWith("-NS", StringComparison.Ordinal) || argument.StartsWith("-Apple", StringComparison.Ordinal))
                {
                    // A system option followed by its value.
                    NextValue(arguments, ref i);
                }
                else if (!argument.StartsWith("-psn_", StringComparison.Ordinal))
                {
                    Unknown.Add(argument);
                }
            }
        }

        public bool Locked { get; }

        public string DataPath { get; }

        public string Locale { get; }

        /// <summary>
        /// Arguments that are none of the above.
        /// </summary>
        public List<string> Unknown { get; } = new List<string>();

        private static string NextValue(string[] arguments, ref int index)
        {
            if (index + 1 < arguments.Length && !(arguments[index + 1] ?? string.Empty).StartsWith("-", StringComparison.Ordinal))
            {
                index++;
                return arguments[index];
            }
            return null;
        }
    }
}
