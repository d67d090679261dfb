using Dratanor.ConnectionManager.SecretServer.Models;
using Dratanor.ConnectionManager.SecretServer.Services;
using AppKit;
using MvvmCross;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// Connect on a Secret Server secret opens the session its fields describe.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SecretServerLaunchTests
    {
        [Fact]
        public void RdpSecretConnectsToTheMachineItNames()
        {
            using var host = new TestHost();
            var (listener, port) = (host.Listener, host.Port);
            // Replacing the address in SampleData points Web01 at the TestHost port.
            using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("127.0.0.1:33890", "127.0.0.1:" + port));
            using var run = new ProgramRun();
            server.SignIn();
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Vault"), "toggle");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "  Servers"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Web01"));
            // Typing "open" on the selected row launches it.
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Web01"), "open");
            // The windows text must report the session connected at the rewritten address.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Windows().Contains($"RDP Vault - Web01 127.0.0.1:{port}: connected")), HeadlessConsole.Windows());
            // The listener must accept a TCP connection within 5000 ms, which shows the program
            // really connected.
            Assert.True(listener.AcceptTcpClientAsync().Wait(5000));
        }

        [Fact]
        public void ProtocolLinkSignsInWithTheStoredPasswordAndOpensTheSecret()
        {
            using var host = new TestHost();
            var port = host.Port;
            using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("127.0.0.1:33890", "127.0.0.1:" + port));
            using var run = new ProgramRun();
            // No server.SignIn here: the saved settings with StoreCredentials let the link sign in
            // on its own.
            Mvx.IoCProvider.Resolve<ISecretServerManager>().Save(new SecretServerSettings { Name = "Vault", Url = server.Url, UserName = "alice", Password = new SecureStrings.SecStr("Secret-Pass1"), StoreCredentials = true });
            Assert.Contains("opened link", HeadlessConsole.Execute($"url dratanor://launch?url={server.Url}&secretid=1"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Windows().Contains($"RDP Vault - Web01 127.0.0.1:{port}: connected")), HeadlessConsole.Windows());
        }

        [Fact]
        public void ProtocolLinkToAMissingSecretShowsTheConnectionError()
        {
            using var server = TestSecretServer.Start(TestSecretServer.SampleData);
            using var run = new ProgramRun();
            server.SignIn();
            HeadlessConsole.Execute($"url dratanor://launch?url={server.Url}&secretid=999");
            Assert.True(ProgramRun.WaitFor("label", "Unable to connect") >= 0, HeadlessConsole.Windows());
            // The error dialog must carry the server's message for the unknown id 999.
            Assert.Contains("Secret 999 not found.", HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
        }

        [Fact]
        public void WebSecretShowsTheTipOnceAndOpensItsAddress()
        {
            var data = Newtonsoft.Json.Linq.JObject.Parse(TestSecretServer.SampleData);
            ((Newtonsoft.Json.Linq.JArray)data["secrets"]).Add(Newtonsoft.Json.Linq.JObject.Parse("{ \"id\": 9, \"name\": \"Portal\", \"templateId\": 6020, \"folderId\": 1, \"owner\": \"alice\", \"fields\": [ { \"name\": \"URL\", \"value\": \"https://portal.example.test/\" } ] }"));
            using var server = TestSecretServer.Start(data.ToString());
            using var run = new ProgramRun();
            Mvx.IoCProvider.Resolve<ISecretServerManager>().Save(new SecretServerSettings { Name = "Vault", Url = server.Url, UserName = "alice", Password = new SecureStrings.SecStr("Secret-Pass1"), StoreCredentials = true });
            // Opened counts the URLs handed to NSWorkspace that equal the portal address. Counting
            // from before makes earlier opens irrelevant.
            int Opened() => System.Linq.Enumerable.Count(NSWorkspace.SharedWorkspace.OpenedUrls, url => url.AbsoluteString == "https://portal.example.test/");
            var before = Opened();
            HeadlessConsole.Execute($"url dratanor://launch?url={server.Url}&secretid=9");
            Assert.True(ProgramRun.WaitFor("label", "The secret's page opens in your browser.") >= 0, HeadlessConsole.Windows());
            // The tip's checkbox is the last checkbox listed, and ticking it is what lets the
            // second launch skip the tip.
            HeadlessConsole.Click(System.Linq.Enumerable.Last(HeadlessConsole.Controls(), entry => entry.Kind == "checkbox").Index);
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Confirm"));
            Assert.True(HeadlessConsole.WaitFor(() => Opened() == before + 1), HeadlessConsole.Windows());
            // The secret also gets a tab named after the server and the secret.
            Assert.True(ProgramRun.WaitFor("tab", "Vault - Portal") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Execute($"url dratanor://launch?url={server.Url}&secretid=9");
            // The tip is not shown again.
            Assert.True(HeadlessConsole.WaitFor(() => Opened() == before + 2), HeadlessConsole.Windows());
        }

        [Fact]
        public void SshSecretOpensATerminalOnTheHostItNames()
        {
            TestSshServer.EnsureRunning();
            // The Replace calls edit the raw JSON text, so they only work while SampleData keeps
            // exactly this spelling. The doubled braces in the interpolated string produce literal
            // braces.
            using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("127.0.0.1:2222", $"{TestSshServer.Host}:{TestSshServer.Port}").Replace("\"cmtest\" }, { \"name\": \"Password\", \"value\": \"Jump-Pass\"", $"\"{TestSshServer.UserName}\" }}, {{ \"name\": \"Password\", \"value\": \"{TestSshServer.Password}\""));
            using var run = new ProgramRun();
            server.SignIn();
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Vault"), "toggle");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "  Servers"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Linux"));
            // The Linux folder is opened first so that its child row Jump is listed.
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Linux"), "open");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Jump"));
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Jump"), "open");
            // Waits for a terminal control whose text contains "$", allowing 20000 instead of the
            // default timeout.
            Assert.True(HeadlessConsole.WaitFor(() => System.Linq.Enumerable.Any(HeadlessConsole.Controls(), entry => entry.Kind == "terminal" && entry.Value.Contains("$")), 20000), HeadlessConsole.Windows());
        }
    }
}
