/*
 * Drives the running program through the headless console against a test Secret Server, for
 * secrets whose template has launchers. Each test starts a TestHost listener when a machine must
 * be reached, then a TestSecretServer whose sample data is rewritten to point at it, then a
 * ProgramRun, and signs in before opening a secret. A secret is opened by a dratanor launch link
 * or from the properties panel. Open, Last, ChooseLauncher and Shows wrap the shared waits. Every
 * assertion passes the window dump as its message, so a failure shows what was on screen.
 */
using System;
using System.IO;
using System.Linq;
using AppKit;
using Dratanor.ConnectionManager.Core.Managers;
using MvvmCross;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// Secrets whose template has launchers: the choice of launcher (kept for the template when
    /// asked), the prompt for the computer, and an application started on this machine.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SecretServerLauncherTests
    {
        /// <summary>
        /// Waits for the server row Vault before opening the link, so the link is sent only once
        /// the signed-in server is listed. The link carries the server URL and the secret id, and
        /// the console's reply must contain "opened link".
        /// </summary>
        static void Open(TestSecretServer server, int secretId)
        {
            ProgramRun.WaitFor("row", "Vault");
            Assert.Contains("opened link", HeadlessConsole.Execute($"url dratanor://launch?url={server.Url}&secretid={secretId}"));
        }

        /// <summary>
        /// Index of the last listed control of the given kind. Last throws when none is listed,
        /// which fails the test.
        /// </summary>
        static int Last(string kind) => HeadlessConsole.Controls().Last(entry => entry.Kind == kind).Index;

        /// <summary>
        /// Fails with the window dump unless the Select Launcher label appears. It then types the
        /// launcher name into the last listed popup to choose it.
        /// </summary>
        static void ChooseLauncher(string name)
        {
            Assert.True(ProgramRun.WaitFor("label", "Select Launcher") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(Last("popup"), name);
        }

        /// <summary>
        /// True once the window dump contains the text within WaitFor's wait, false otherwise;
        /// callers assert the result.
        /// </summary>
        static bool Shows(string text) => HeadlessConsole.WaitFor(() => HeadlessConsole.Windows().Contains(text));

        [Fact]
        public void ChosenLauncherOpensItsSessionAndIsKeptForTheTemplate()
        {
            // Declared before the server and the program, so using var disposes it after them, in
            // reverse order, and the listener outlives the session.
            using var host = new TestHost();
            var port = host.Port;
            using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("127.0.0.1:33890", "127.0.0.1:" + port));
            using var run = new ProgramRun();
            server.SignIn();
            Open(server, 5);
            ChooseLauncher("Remote Desktop");
            // Ticks the last listed checkbox of the launcher dialog before launching; the
            // Settings.dat check below expects the choice to be stored.
            HeadlessConsole.Click(Last("checkbox"));
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Launch"));
            Assert.True(Shows($"RDP Vault - Win02 127.0.0.1:{port}: connected"), HeadlessConsole.Windows());
            // The stored choice is found as the pair "6001": "rdp" in the run's Settings.dat.
            Assert.Contains("\"6001\": \"rdp\"", File.ReadAllText(Path.Combine(run.DataFolder, "Settings.dat")));

            // The template's launcher is not asked again.
            Open(server, 5);
            // The session manager holding two sessions shows that the second open launched
            // directly.
            Assert.True(HeadlessConsole.WaitFor(() => Mvx.IoCProvider.Resolve<ISessionManager>().Sessions.Count == 2), HeadlessConsole.Windows());
            // Find answers a negative index when the label is absent, so this proves no launcher
            // chooser was shown the second time.
            Assert.True(HeadlessConsole.Find("label", "Select Launcher") < 0, HeadlessConsole.Windows());
        }

        [Fact]
        public void PromptedComputerIsRequiredAndReplacesTheMachine()
        {
            using var host = new TestHost();
            var (listener, port) = (host.Listener, host.Port);
            using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("127.0.0.1:33893", "127.0.0.1:" + port));
            using var run = new ProgramRun();
            server.SignIn();
            // The properties panel's launcher launches the selected secret with it, without asking which.
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Vault"), "toggle");
            // The leading spaces match the indented folder row shown once Vault is expanded by the
            // toggle above.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "  Servers"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Win02"));
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Remote Desktop (pick computer)"));
            // The prompt must list the launcher's computers, here the fixed lab address and the
            // rewritten one.
            Assert.True(ProgramRun.WaitFor("label", $"Computers: Lab: 127.0.0.1:33892, 127.0.0.1:{port}") >= 0, HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("label", "Ad Sites: Default-First-Site; Branch-Site") >= 0, HeadlessConsole.Windows());
            // Without a computer, and with one the launcher does not offer, Connect is refused.
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Continue"));
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "Computer"), "127.0.0.1:9");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Continue"));
            Assert.True(HeadlessConsole.Find("label", "Ad Sites: Default-First-Site; Branch-Site") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "Computer"), "127.0.0.1:" + port);
            // Types Branch-Site into the Selected Site field before the final Continue.
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "Selected Site"), "Branch-Site");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Continue"));
            Assert.True(Shows($"RDP Vault - Win02 127.0.0.1:{port}: connected"), HeadlessConsole.Windows());
            // A TCP connection accepted within 5000 ms proves the session dialled the prompted
            // computer.
            Assert.True(listener.AcceptTcpClientAsync().Wait(5000));
            // Reconnecting reads the secret again and keeps the computer the prompt chose.
            Assert.DoesNotContain("is disabled", HeadlessConsole.Menu("View/Reconnect"));
            // A second accept within 10000 ms, after Reconnect, shows that the reconnect dialled
            // the same computer.
            Assert.True(listener.AcceptTcpClientAsync().Wait(10000), HeadlessConsole.Windows());
        }

        [Fact]
        public void ExternalApplicationRunsWithTheSecretsValuesAndItsTabClosesWhenItEnds()
        {
            // The GUID in "N" format (32 hex digits, no dashes) gives each run its own output
            // file.
            var output = Path.Combine(Path.GetTempPath(), "dratanor-tool-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                // Points the tool's output at that file and appends sleep 1 to the command, so the
                // process lasts long enough for its tab to be seen before it ends.
                using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("/tmp/dratanor-tool.txt", output).Replace(">> $OUTPUT", ">> $OUTPUT; sleep 1"));
                using var run = new ProgramRun();
                server.SignIn();
                Open(server, 7);
                Assert.True(ProgramRun.WaitFor("tab", "Vault - Tool") >= 0, HeadlessConsole.Windows());
                Assert.True(HeadlessConsole.WaitFor(() => File.Exists(output)), HeadlessConsole.Windows());
                // The tab must vanish within 10000 ms, once the external process has ended.
                Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("tab", "Vault - Tool") < 0, 10000), HeadlessConsole.Windows());
                Assert.Equal("cmtest@127.0.0.1:2222", File.ReadAllText(output).Trim());
                // With its only tab closed, the session manager holds no session.
                Assert.Empty(Mvx.IoCProvider.Resolve<ISessionManager>().Sessions);
            }
            finally
            {
                // File.Delete does not throw when the file was never written, so this cleanup also
                // runs after an early failure.
                File.Delete(output);
            }
        }

        [Fact]
        public void ExternalApplicationReachesTheSecretsMachineThroughTheSshProxy()
        {
            // The SSH proxy set in the data below must be reachable before the program starts.
            TestSshServer.EnsureRunning();
            using var host = new TestHost();
            var data = Newtonsoft.Json.Linq.JObject.Parse(TestSecretServer.SampleData);
            // Secret 7's first field becomes the listener's address, so the tunnel's far end is
            // this host.
            data["secrets"].Single(secret => (int)secret["id"] == 7)["fields"][0]["value"] = $"127.0.0.1:{host.Port}";
            var launcher = data["templates"].Single(template => (int)template["id"] == 6030)["launchers"][0];
            (launcher["fileToRun"], launcher["useSshProxy"], launcher["arguments"]) = ("/bin/bash", true, "-c \"exec 3>/dev/tcp/[TunnelRemoteHost]/[TunnelRemotePort]; echo $USERNAME >&3; sleep 2\"");
            // Adds the sshProxy object with the test SSH server's host, port, credentials and MD5
            // fingerprint.
            data["sshProxy"] = Newtonsoft.Json.Linq.JObject.FromObject(new { host = TestSshServer.Host, port = TestSshServer.Port, userName = TestSshServer.UserName, password = TestSshServer.Password, fingerprint = TestSshServer.Md5Fingerprint });
            using var server = TestSecretServer.Start(data.ToString());
            using var run = new ProgramRun();
            server.SignIn();
            Open(server, 7);
            // The application is given the tunnel's local end, which the proxy carries to the secret's machine.
            var accepted = host.Listener.AcceptTcpClientAsync();
            // Waits up to 15000 ms, because the connection arrives only after the proxy tunnel is
            // up.
            Assert.True(accepted.Wait(15000), HeadlessConsole.Windows());
            using var reader = new StreamReader(accepted.Result.GetStream());
            // The first line received is the secret's user name, cmtest, carried through the
            // tunnel.
            Assert.Equal("cmtest", reader.ReadLine());
        }
    }
}
