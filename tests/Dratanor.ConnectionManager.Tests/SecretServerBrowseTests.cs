/*
 * Browses a test Secret Server that the program is signed in to: its folders and secrets in the
 * tree, a search across the whole server, the shared-secrets view, and creating a secret. Each
 * test starts the server with SampleData, then a ProgramRun, and then calls server.SignIn, so the
 * program has a session before any control is used. OpenServers expands the Vault row and selects
 * its Servers folder. Lists waits until every given name appears as a row.
 */
using System.Linq;
using Dratanor.ConnectionManager.SecretServer.Services;
using AppKit;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// A Secret Server signed in to: its folders and secrets in the tree and the explorer, the
    /// server's search, the secrets shared with the user, and a secret created from a template.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SecretServerBrowseTests
    {
        static void OpenServers()
        {
            // Typing "toggle" expands Vault, and the two leading spaces in "  Servers" match the
            // indented title of its child row.
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Vault"), "toggle");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "  Servers"));
        }

        /// <summary>
        /// Returns false if the wait times out; with no names it is true immediately.
        /// </summary>
        static bool Lists(params string[] names) => HeadlessConsole.WaitFor(() => names.All(name => HeadlessConsole.Find("row", name) >= 0));

        [Fact]
        public void FoldersAndSecretsListAndTheServerSearches()
        {
            using var server = TestSecretServer.Start(TestSecretServer.SampleData);
            using var run = new ProgramRun();
            server.SignIn();
            OpenServers();
            Assert.True(Lists("Linux", "Web01", "Db01"), HeadlessConsole.Windows());
            // The search box is the first textfield or search control. "web" must match Web01
            // despite the case and drop Db01.
            HeadlessConsole.Type(HeadlessConsole.Controls().First(entry => entry.Kind == "textfield" || entry.Kind == "search").Index, "web");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("row", "Db01") < 0 && HeadlessConsole.Find("row", "Web01") >= 0), HeadlessConsole.Windows());

            // After a local change, a search of the whole server still gives each secret its folder's path.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Menu("File/New Folder");
            var name = ProgramRun.WaitFor("label", "Folder name");
            HeadlessConsole.Type(HeadlessConsole.Controls().First(entry => entry.Index > name && entry.Kind == "textfield").Index, "Made");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            // Waiting on Repository.Folders ensures the local folder exists before the server
            // search is run.
            Assert.True(HeadlessConsole.WaitFor(() => ProgramRun.Repository.Folders.Any(folder => folder.Name == "Made")), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("row", "Vault"));
            HeadlessConsole.Type(HeadlessConsole.Controls().First(entry => entry.Kind == "textfield" || entry.Kind == "search").Index, "build");
            // The row's Value must hold the secret's folder path, with "\\" in C# giving a single
            // backslash between Servers and Linux.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Kind == "row" && entry.Title == "Build" && entry.Value.Contains("Servers\\Linux"))), HeadlessConsole.Windows());
        }

        [Fact]
        public void SharedSecretsListWhatOthersShared()
        {
            using var server = TestSecretServer.Start(TestSecretServer.SampleData);
            using var run = new ProgramRun();
            server.SignIn();
            HeadlessConsole.Click(ProgramRun.WaitFor("item", "Shared Secrets"));
            // Only Db01 is listed as shared, and Web01 must be absent.
            Assert.True(Lists("Db01"), HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("row", "Web01") < 0, HeadlessConsole.Windows());
        }

        [Fact]
        public void NewSecretIsKeptOnTheServer()
        {
            using var server = TestSecretServer.Start(TestSecretServer.SampleData);
            using var run = new ProgramRun();
            server.SignIn();
            OpenServers();
            Assert.True(Lists("Web01"), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("row", "Web01"));
            // The menu reports "is disabled" until the selection enables the command. The loop
            // retries up to 50 times at 100 ms, about five seconds, and then moves on, so the next
            // wait fails.
            for (var tries = 0; HeadlessConsole.Menu("File/New Secret").Contains("is disabled") && tries < 50; tries++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.True(ProgramRun.WaitFor("label", "Secret name") >= 0, HeadlessConsole.Windows());
            // The name field is the last textfield in the dialog.
            HeadlessConsole.Type(HeadlessConsole.Controls().Last(entry => entry.Kind == "textfield").Index, "Print01");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            // server.Output is added to the failure message, so the server's side is shown as
            // well.
            Assert.True(Lists("Print01"), server.Output + HeadlessConsole.Windows());
            var client = new SecretServerClient();
            var token = client.SignIn(server.Url, "alice", "Secret-Pass1", null, null).Result;
            // A separate client searches folder 1 for the new name. Single requires exactly one
            // match, and the secret must have template 6000.
            var found = client.GetSecrets(server.Url, token, 1, "Print01", 0, 10).Result.Items.Single();
            Assert.Equal(6000, found.TemplateId);
        }
    }
}
