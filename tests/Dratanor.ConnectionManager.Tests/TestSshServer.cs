using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The test SSH server on this machine (tests/sshd/start-sshd.sh: Debian's sshd on 127.0.0.1 with
    /// the local user cmtest), started once per test process, and the details it wrote to its
    /// server.env.
    /// </summary>
    public static class TestSshServer
    {
        private static readonly object sync = new object();
        private static Dictionary<string, string> details;

        /// <summary>Runs the start script once per process; throws with its output when it fails.</summary>
        public static void EnsureRunning()
        {
            lock (sync)
            {
                if (details != null)
                {
                    return;
                }
                var script = Path.Combine(FindRoot(), "tests", "sshd", "start-sshd.sh");
                var start = new ProcessStartInfo("/bin/bash") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
                start.ArgumentList.Add(script);
                using var process = Process.Start(start);
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException($"{script} failed ({process.ExitCode}):\n{output}{error.Result}");
                }
                var environmentFile = output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Last().Trim();
                details = File.ReadAllLines(environmentFile)
                    .Where(line => line.Contains('='))
                    .ToDictionary(line => line.Substring(0, line.IndexOf('=')), line => line.Substring(line.IndexOf('=') + 1));
            }
        }

        public static string Host => Detail("HOST");

        public static int Port => int.Parse(Detail("PORT"));

        public static string UserName => Detail("USER");

        public static string Password => Detail("PASSWORD");

        public static string PrivateKeyPath => Detail("PRIVATE_KEY");

        /// <summary>The host key's MD5 fingerprint as lower-case colon hex ("aa:bb:…").</summary>
        public static string Md5Fingerprint => Detail("MD5_FINGERPRINT");

        private static string Detail(string key)
        {
            EnsureRunning();
            return details[key];
        }

        /// <summary>The repository root: the first folder up from the test assembly that holds tests/sshd.</summary>
        private static string FindRoot()
        {
            for (var folder = new DirectoryInfo(AppContext.BaseDirectory); folder != null; folder = folder.Parent)
            {
                if (File.Exists(Path.Combine(folder.FullName, "tests", "sshd", "start-sshd.sh")))
                {
                    return folder.FullName;
                }
            }
            throw new InvalidOperationException("tests/sshd/start-sshd.sh not found above " + AppContext.BaseDirectory);
        }
    }
}
