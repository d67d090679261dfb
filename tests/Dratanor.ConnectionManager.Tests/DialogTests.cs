/*
 * Checks the program's dialogs: About, the update check against a local HTTP feed, the what's-new
 * notice across two starts, and the fatal error dialog that ends the program. Most tests drive a
 * ProgramRun in the test process through HeadlessConsole. The failing-command test instead starts
 * the program as a separate dotnet process. It drives that process by writing console commands to
 * its standard input and matching the listings it prints, through Listed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using AppKit;
using Foundation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The dialogs the native DialogProvider shows (About, notices, errors) and the IAlert "What's
    /// new", used from the program's menu and start.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class DialogTests
    {
        /// <summary>
        /// The application menu's prefix, prepended to HeadlessConsole.Menu paths.
        /// </summary>
        const string AppMenu = "Dratanor Connection Manager/";

        [Fact]
        public void AboutShowsTheBundleVersionAndCloses()
        {
            using var run = new ProgramRun();
            HeadlessConsole.Menu(AppMenu + "About Dratanor Connection Manager");
            // The label must start with the bundle's short version followed by " (", read here
            // from the same bundle the program runs with.
            var version = NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString").ToString();
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(control => control.Kind == "label" && control.Title.StartsWith(version + " ("))), HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("link", "Release Notes") >= 0, HeadlessConsole.Windows());

            HeadlessConsole.Click(HeadlessConsole.Find("button", "Close"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("link", "Release Notes") < 0 && !Mac.AppPresenter.DialogShown), HeadlessConsole.Windows());
        }

        [Fact]
        public void UpdateCheckNoticesANewVersionTheLatestVersionAndANetworkError()
        {
            // Binding port 0 lets the system pick a free loopback port; the listener is stopped at
            // once so the HttpListener can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var feedVersion = "99.1";
            using var server = new HttpListener { Prefixes = { $"http://127.0.0.1:{port}/" } };
            server.Start();
            // The feed server ends with the listener; its last wait is observed here, not reported by the app.
            _ = Task.Run(async () =>
            {
                while (server.IsListening)
                {
                    var waiting = server.GetContextAsync();
                    // A faulted or canceled wait, as when server.Stop ends GetContextAsync,
                    // becomes null, so the loop returns instead of throwing.
                    var context = await waiting.ContinueWith(task => task.Exception == null && task.IsCompletedSuccessfully ? task.Result : null);
                    if (context == null)
                    {
                        return;
                    }
                    // feedVersion is read at each request, so changing it between checks changes
                    // what the next check receives; every path gets the same body.
                    var feed = Encoding.UTF8.GetBytes($"<update><version>{feedVersion}</version><url>http://127.0.0.1:{port}/setup.dmg</url><changelog>Faster tree loading.</changelog></update>");
                    context.Response.OutputStream.Write(feed);
                    context.Response.Close();
                }
            });
            // The program's update URL setting points at the local feed server.
            using var run = new ProgramRun($"\"Env.UpdateUrl\": \"http://127.0.0.1:{port}/LatestVersionMacOS.xml\"");

            HeadlessConsole.Menu(AppMenu + "Check for Updates…");
            // With the feed's first version, the program offers the update: the changelog text
            // with a Download button.
            Assert.True(ProgramRun.WaitFor("label", "Faster tree loading.") >= 0, HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("button", "Download") >= 0);
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Skip"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Faster tree loading.") < 0), HeadlessConsole.Windows());

            // A feed version equal to the bundle's gives the latest-version message instead.
            feedVersion = NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleShortVersionString").ToString();
            HeadlessConsole.Menu(AppMenu + "Check for Updates…");
            Assert.True(ProgramRun.WaitFor("label", "You have the latest version.") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "You have the latest version.") < 0), HeadlessConsole.Windows());

            // With the server stopped, the next check fails, and its message starts with the
            // network-error text.
            server.Stop();
            HeadlessConsole.Menu(AppMenu + "Check for Updates…");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(control => control.Title.StartsWith("Unable to check for updates. Network error"))), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            Assert.True(HeadlessConsole.WaitFor(() => !Mac.AppPresenter.DialogShown), HeadlessConsole.Windows());
        }

        [Fact]
        public void WhatsNewShowsOnceAtTheFirstStartOfANewVersion()
        {
            string settings;
            // The seeded LastVersion differs from the running version, so this start counts as the
            // first of a new version.
            using (var run = new ProgramRun(prepare: dataFolder => File.WriteAllText(Path.Combine(dataFolder, "Settings.dat"), "{ \"LastVersion\": \"0.9\" }")))
            {
                Assert.True(ProgramRun.WaitFor("label", "Welcome to the new version") >= 0, HeadlessConsole.Windows());
                HeadlessConsole.Click(HeadlessConsole.Find("button", "Continue"));
                Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Welcome to the new version") < 0), HeadlessConsole.Windows());
                settings = File.ReadAllText(Path.Combine(run.DataFolder, "Settings.dat"));
            }
            // After Continue, the saved settings hold the running version as LastVersion.
            Assert.Equal(Mac.AppDelegate.AppVersion, (string)JObject.Parse(settings)["LastVersion"]);

            using (new ProgramRun(prepare: dataFolder => File.WriteAllText(Path.Combine(dataFolder, "Settings.dat"), settings)))
            {
                // WaitFor is expected to time out after 2000 ms: with LastVersion already
                // matching, the notice must not appear.
                Assert.False(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Welcome to the new version") >= 0, 2000), HeadlessConsole.Windows());
            }
        }

        /// <summary>
        /// A command that fails (a data folder under a file) shows the fatal error dialog, whose Close ends the
        /// program with its exit code: the program runs in a process of its own, driven through its console.
        /// </summary>
        [Fact]
        public void FailingCommandShowsTheErrorDialogAndTheProgramCloses()
        {
            var home = Path.Combine(Path.GetTempPath(), "cm-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            // A plain file named file sits in the temporary home, and a data location chosen
            // beneath it cannot be created, which the log later reports.
            File.WriteAllText(Path.Combine(home, "file"), string.Empty);
            // The preferences set the data location to the temporary home and turn off the
            // start-up update check.
            File.WriteAllText(Path.Combine(home, "Preferences.json"), "{ \"Env.DataLocation\": " + JsonConvert.ToString(home) + ", \"Env.CheckUpdateOnStartup\": 0 }");
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            start.ArgumentList.Add(typeof(Mac.AppDelegate).Assembly.Location);
            // HOME and the preferences variable point the separate process at the temporary
            // folder, where its log is read below.
            start.Environment["HOME"] = home;
            start.Environment["DRATANOR_PREFERENCES_FILE"] = Path.Combine(home, "Preferences.json");
            using var program = Process.Start(start);
            var output = new StringBuilder();
            // Output lines arrive on another thread, so every append and every read of output
            // takes its lock.
            program.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            program.BeginOutputReadLine();
            try
            {
                program.StandardInput.WriteLine("menu Dratanor Connection Manager/Select User Data Location…");
                // The path given lies under the plain file, which makes the save fail.
                program.StandardInput.WriteLine("file " + Path.Combine(home, "file", "data"));
                program.StandardInput.WriteLine("click " + Listed(program, output, "button", "Browse", string.Empty));
                program.StandardInput.WriteLine("click " + Listed(program, output, "button", "Save", string.Empty));
                // The Close button is the control listed right after the error label, hence the
                // +1; the after pattern requires the next line to mention Close.
                program.StandardInput.WriteLine("click " + (Listed(program, output, "label", "Unknown Exception occurred\nApplication will be closed", "\n.*\"Close\"") + 1));
                Assert.True(program.WaitForExit(20000), output.ToString());
                // Close ends the program with exit code 1.
                Assert.Equal(1, program.ExitCode);
                Assert.Contains("Could not find a part of the path", File.ReadAllText(Path.Combine(home, "ConnectionManager.log")));
            }
            finally
            {
                if (!program.HasExited)
                {
                    // The process is killed if it is still running, so the temporary home can be
                    // deleted whether or not the assertions passed.
                    program.Kill();
                }
                Directory.Delete(home, true);
            }
        }

        /// <summary>The index of an enabled control that the program's console lists (followed by what <paramref name="after"/> matches), asking until it does.</summary>
        static int Listed(Process program, StringBuilder output, string kind, string title, string after)
        {
            // Matches one listing line: the index, two spaces, the kind, the title as a JSON
            // string and a quoted value, followed by what after requires; Multiline lets ^ and $
            // match at each line.
            var control = new Regex(@"^ *(\d+)  " + kind + @" +" + Regex.Escape(JsonConvert.ToString(title)) + @"  value=""[^""]*""\r?$" + after, RegexOptions.Multiline);
            for (var tries = 0; tries < 100; tries++)
            {
                // Each try asks for a fresh listing and waits 200 ms, up to 100 tries or about 20
                // seconds, then searches all the output gathered so far.
                program.StandardInput.WriteLine("windows");
                Thread.Sleep(200);
                lock (output)
                {
                    var match = control.Match(output.ToString());
                    if (match.Success)
                    {
                        return int.Parse(match.Groups[1].Value);
                    }
                }
            }
            throw new TimeoutException($"no {kind} \"{title}\" listed:\n{output}");
        }
    }
}
