using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The Secret Server stand-in (stubs/SecretServer, built with the tests) run as a process of its own
    /// on a free port of 127.0.0.1 with the data given to Start.
    /// </summary>
    public sealed class TestSecretServer : IDisposable
    {
        /// <summary>
        /// stubs/SecretServer/sample-data.json: alice (Secret-Pass1, no PIN) and bob (Bob-Pass2, PIN 246810); folders
        /// Servers (1) and Linux (2, in 1); templates 6000 "Windows Account" (RDP) and 6010 "Unix Account (SSH)" (SSH);
        /// secrets Web01 and Db01 (RDP, in Servers), Jump and Build (SSH, in Linux), all alice's but Db01, which is
        /// bob's and shared with alice; Recorded01 (15, RDP, in Servers, 127.0.0.1:33892), which the server records.
        /// </summary>
        public static string SampleData => File.ReadAllText(Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(FindServer()))), "..", "sample-data.json"));

        private readonly string dataFile;
        private readonly StringBuilder output = new StringBuilder();
        private Process process;

        private TestSecretServer(string dataFile, int port)
        {
            this.dataFile = dataFile;
            Port = port;
        }

        public int Port { get; }

        public string Url => $"http://127.0.0.1:{Port}";

        /// <summary>Configures this server in the running program as "Vault" for alice and signs in to it.</summary>
        public void SignIn()
        {
            var manager = MvvmCross.Mvx.IoCProvider.Resolve<Dratanor.ConnectionManager.SecretServer.Services.ISecretServerManager>();
            var settings = new Dratanor.ConnectionManager.SecretServer.Models.SecretServerSettings { Name = "Vault", Url = Url, UserName = "alice" };
            // On the main thread, as the app saves it: saving reloads the panes.
            Foundation.MainThread.Invoke(() => manager.Save(settings));
            manager.SignIn(settings.Id, "Secret-Pass1").Wait();
        }

        /// <summary>What the stand-in printed (its "listening" line and a line per call).</summary>
        public string Output
        {
            get
            {
                lock (output)
                {
                    return output.ToString();
                }
            }
        }

        public static TestSecretServer Start(string dataJson)
        {
            var dataFile = Path.Combine(Path.GetTempPath(), $"dratanor-secret-server-{Guid.NewGuid():N}.json");
            File.WriteAllText(dataFile, dataJson);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new TestSecretServer(dataFile, port);
            server.Launch();
            return server;
        }

        /// <summary>Kills the stand-in (its sessions end with it).</summary>
        public void Stop()
        {
            if (process == null)
            {
                return;
            }
            try
            {
                process.Kill(true);
                process.WaitForExit(10000);
            }
            catch (InvalidOperationException)
            {
                // It has already ended.
            }
            process.Dispose();
            process = null;
        }

        /// <summary>Starts the stand-in again on the same port, from the data file it was first given.</summary>
        public void Restart()
        {
            Stop();
            Launch();
        }

        public void Dispose()
        {
            Stop();
            File.Delete(dataFile);
        }

        private void Launch()
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            start.ArgumentList.Add(FindServer());
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(dataFile);
            start.ArgumentList.Add("--port");
            start.ArgumentList.Add(Port.ToString());
            var listening = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            process = Process.Start(start);
            var started = process;
            Task.Run(() => Read(started.StandardOutput, listening));
            Task.Run(() => Read(started.StandardError, null));
            if (!listening.Task.Wait(TimeSpan.FromSeconds(30)) || !listening.Task.Result)
            {
                Stop();
                throw new InvalidOperationException($"The Secret Server stand-in did not start on port {Port}:\n{Output}");
            }
        }

        private void Read(StreamReader reader, TaskCompletionSource<bool> listening)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lock (output)
                {
                    output.AppendLine(line);
                }
                if (line.StartsWith("listening on "))
                {
                    listening?.TrySetResult(true);
                }
            }
            listening?.TrySetResult(false);
        }

        /// <summary>
        /// The stand-in's SecretServer.dll: stubs/SecretServer/bin/&lt;configuration&gt;/net10.0 of the repository above the test
        /// assembly, in the tests' configuration (else the newest one built).
        /// </summary>
        private static string FindServer()
        {
            var testFolder = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var configuration = testFolder.Parent?.Name;
            for (var folder = testFolder; folder != null; folder = folder.Parent)
            {
                var binFolder = Path.Combine(folder.FullName, "stubs", "SecretServer", "bin");
                if (!Directory.Exists(binFolder))
                {
                    continue;
                }
                var same = Path.Combine(binFolder, configuration ?? "", testFolder.Name, "SecretServer.dll");
                if (File.Exists(same))
                {
                    return same;
                }
                var newest = Directory.GetFiles(binFolder, "SecretServer.dll", SearchOption.AllDirectories)
                    .OrderByDescending(File.GetLastWriteTimeUtc)
                    .FirstOrDefault();
                if (newest != null)
                {
                    return newest;
                }
            }
            throw new InvalidOperationException("stubs/SecretServer/bin/.../SecretServer.dll not found above " + AppContext.BaseDirectory);
        }
    }
}
