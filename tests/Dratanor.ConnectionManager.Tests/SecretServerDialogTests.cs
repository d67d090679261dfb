/*
 * Tests the Secret Server connections through the program: adding one with the sidebar wizard, and
 * the reconnect dialog shown when a call finds its server gone. The first test moves the wizard
 * step by step and checks each "Current Step" label before acting. It then checks what reached
 * Settings.dat and the ISecretServerManager. The second saves settings and signs in through the
 * manager, stops the server, and answers the dialog from the test thread while the call waits on
 * another thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AppKit;
using Dratanor.ConnectionManager.SecretServer.Models;
using Dratanor.ConnectionManager.SecretServer.Services;
using Dratanor.ConnectionManager.SecureStrings;
using MvvmCross;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The Secret Server connections: the wizard that adds one (through the sidebar) and the
    /// reconnecting dialog of a call whose server went away.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SecretServerDialogTests
    {
        [Fact]
        public void AddedServerIsListedAndKeptInTheSettings()
        {
            using var server = TestSecretServer.Start(TestSecretServer.SampleData);
            using var run = new ProgramRun();
            Assert.True(ProgramRun.WaitFor("item", "Configurations") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("item", "Configurations"));
            // The path runs from the Configurations item to Secret Server Connections and then to
            // Add Connection.
            HeadlessConsole.Click(ProgramRun.WaitFor("item", "Secret Server Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Add Connection"));
            Assert.True(ProgramRun.WaitFor("label", "Add Secret Server Connection") >= 0, HeadlessConsole.Windows());

            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "Connection Name"), "Lab Server");
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "Connection Url"), server.Url);
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Next"));
            Assert.True(ProgramRun.WaitFor("label", "Current Step: Select Auth") >= 0, HeadlessConsole.Windows());
            // The Select Auth step is passed without changing its default.
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Next"));
            Assert.True(ProgramRun.WaitFor("label", "Current Step: Enter Credentials") >= 0, HeadlessConsole.Windows());

            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "Username"), "alice");
            HeadlessConsole.Type(HeadlessConsole.Find("secure", "Password"), "wrong-password");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Connect"));
            // The server's refusal shows as the error label; the step stays.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().SkipWhile(control => control.Title != "Is Launch Automatically").Skip(1).First().Kind == "label"), HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("label", "Current Step: Enter Credentials") >= 0, HeadlessConsole.Windows());

            HeadlessConsole.Type(HeadlessConsole.Find("secure", "Password"), "Secret-Pass1");
            // Store Credentials is ticked before the second Connect.
            HeadlessConsole.Click(HeadlessConsole.Find("checkbox", "Store Credentials"));
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Connect"));
            Assert.True(ProgramRun.WaitFor("label", "Current Step: Select Templates") >= 0, HeadlessConsole.Windows());
            // The template entries are the controls between the list and "Is Auto Close Browser
            // Login". All of them must start ticked.
            var templates = HeadlessConsole.Controls().SkipWhile(control => control.Kind != "list").Skip(1).TakeWhile(control => control.Title != "Is Auto Close Browser Login").ToList();
            Assert.NotEmpty(templates);
            Assert.All(templates, template => Assert.Equal("on", template.Value));

            HeadlessConsole.Click(HeadlessConsole.Find("button", "Finish"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Add Secret Server Connection") < 0), HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(control => control.Title.Contains("Lab Server") && control.Title.Contains("alice"))), HeadlessConsole.Windows());
            var settings = File.ReadAllText(Path.Combine(run.DataFolder, "Settings.dat"));
            Assert.Contains(server.Url, settings);
            Assert.Contains("\"UserName\": \"alice\"", settings);
            // Even with Store Credentials ticked, the password text must not appear in
            // Settings.dat.
            Assert.DoesNotContain("Secret-Pass1", settings);
            // Single requires exactly one configured server, and the manager must report it signed
            // in.
            Assert.True(Mvx.IoCProvider.Resolve<ISecretServerManager>().IsSignedIn(Mvx.IoCProvider.Resolve<ISecretServerManager>().Servers.Single().Id));
            HeadlessConsole.Click(HeadlessConsole.Controls().Last(control => control.Title == "Close").Index);
            // Clicking the last "Close" control must end with AppPresenter showing no dialog.
            Assert.True(HeadlessConsole.WaitFor(() => !Mac.AppPresenter.DialogShown), HeadlessConsole.Windows());
        }

        [Fact]
        public async Task CallWhileTheServerIsAwayAsksToReconnect()
        {
            using var server = TestSecretServer.Start(TestSecretServer.SampleData);
            using var run = new ProgramRun();
            var manager = Mvx.IoCProvider.Resolve<ISecretServerManager>();
            // The password is converted with ToSecStr. Save followed by SignIn gives the manager a
            // live session before the server is stopped.
            var settings = new SecretServerSettings { Name = "Lab Server", Url = server.Url, UserName = "alice", Password = "Secret-Pass1".ToSecStr(), StoreCredentials = true };
            manager.Save(settings);
            await manager.SignIn(settings.Id);
            server.Stop();

            // Cancel gives the call's failure.
            var cancelled = Task.Run(() => manager.Call(settings.Id, (client, url, token) => client.GetFolders(url, token)));
            Assert.True(ProgramRun.WaitFor("label", "Reconnecting to Lab Server") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Cancel"));
            // Cancel ends the call with a SecretServerException.
            await Assert.ThrowsAsync<SecretServerException>(() => cancelled);

            // Reconnect stays while the server is away, then signs in again and makes the call again.
            var call = Task.Run(() => manager.Call(settings.Id, (client, url, token) => client.GetFolders(url, token)));
            Assert.True(ProgramRun.WaitFor("label", "Reconnecting to Lab Server") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Reconnect"));
            // WaitForIdle lets the reconnect attempt finish. With the server still stopped, the
            // dialog stays up and the call stays pending.
            Assert.True(HeadlessConsole.WaitForIdle(), HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("label", "Reconnecting to Lab Server") >= 0, HeadlessConsole.Windows());
            Assert.False(call.IsCompleted);
            server.Restart();
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Reconnect"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Reconnecting to Lab Server") < 0), HeadlessConsole.Windows());
            // After the restart, Reconnect closes the dialog and the call is run again, returning
            // folders within the 10-second limit.
            Assert.NotEmpty(await call.WaitAsync(TimeSpan.FromSeconds(10)));
            Assert.True(manager.IsSignedIn(settings.Id));
        }
    }
}
