/*
 * Checks that a Secret Server secret picked in the connection dialogs becomes the credentials of
 * local SSH entries. One test maps it through the bulk editor onto two entries, the other while
 * creating a new entry. Both use PickJump, which opens the picker, clicks Vault then Jump in the
 * highest-numbered window, confirms with Select, and waits for the dialog to show Jump. Each test
 * then opens a session and waits for a $ in the terminal, showing that the secret's credentials
 * signed in.
 */
using System.Linq;
using Dratanor.ConnectionManager.Common.Models.Security;
using AppKit;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The picker of the connection dialogs maps a Secret Server secret to a local entry, which connects with the secret's credentials.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SecretServerMapTests
    {
        /// <summary>Select Secret, then Jump of the server Vault in the picker.</summary>
        static void PickJump()
        {
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Select Secret"));
            // The picker is the last window; the server lists all its secrets.
            int Row(string title) => HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Title == title && entry.Window == HeadlessConsole.Controls().Max(other => other.Window))) ? HeadlessConsole.Controls().Last(entry => entry.Title == title).Index : -1;
            HeadlessConsole.Click(Row("Vault"));
            HeadlessConsole.Click(Row("Jump"));
            // Select is pressed only after it is reported enabled following the Jump click.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Title == "Select" && entry.Enabled)), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Select"));
            // After the picker closes, the dialog shows a button titled Jump, the mapped secret's
            // name.
            Assert.True(ProgramRun.WaitFor("button", "Jump") >= 0, HeadlessConsole.Windows());
        }

        [Fact]
        public void BulkSshEditMapsOneSecretOnTwoEntriesWhichThenSignInWithIt()
        {
            // Replaces the secret's password Jump-Pass with the test SSH server's, so signing in
            // with the secret succeeds.
            using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("Jump-Pass", TestSshServer.Password));
            // Starts the program with two SSH entries built by the SshSessionTests helpers.
            using var run = SshSessionTests.Start(SshSessionTests.Entry("Node A"), SshSessionTests.Entry("Node B"));
            server.SignIn();
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Node A"));
            // Typing add on Node B extends the selection to two entries, which the bulk dialog
            // reports.
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Node B"), "add");
            HeadlessConsole.Menu("Edit/Edit…");
            Assert.True(ProgramRun.WaitFor("label", "2 connections selected") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(HeadlessConsole.Find("popup", "General|Advanced"), "General");
            // Ticks the first checkbox listed on the General tab, marking its field to be applied
            // to both entries.
            HeadlessConsole.Click(HeadlessConsole.Controls().First(control => control.Kind == "checkbox").Index);
            HeadlessConsole.Type(HeadlessConsole.Controls().First(entry => entry.Kind == "popup" && entry.Title.Contains("Map Secret")).Index, "Map Secret");
            PickJump();
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "2 connections selected") < 0), HeadlessConsole.Windows());
            // Every stored entry must now use Secret credentials named Jump, with a secret id
            // ending in /secret/3.
            Assert.All(ProgramRun.Repository.Secrets, entry => Assert.Equal((CredentialsType.Secret, "Jump", true), (entry.CredentialsType, entry.SecretName, entry.SecretId.EndsWith("/secret/3"))));

            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Node B"), "open");
            // A terminal whose value contains $ within 20000 ms shows the shell prompt after
            // signing in.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Kind == "terminal" && entry.Value.Contains("$")), 20000), HeadlessConsole.Windows());
        }

        [Fact]
        public void PickedSecretBecomesTheCredentialsOfANewSshEntryWhoseSessionSignsInWithThem()
        {
            TestSshServer.EnsureRunning();
            using var server = TestSecretServer.Start(TestSecretServer.SampleData.Replace("Jump-Pass", TestSshServer.Password));
            using var run = new ProgramRun();
            server.SignIn();
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            // Retries the menu item up to 50 times at 100 ms while it is reported disabled.
            for (var tries = 0; HeadlessConsole.Menu("File/New SSH Connection").Contains("is disabled") && tries < 50; tries++)
            {
                System.Threading.Thread.Sleep(100);
            }
            // The field follows its caption, so the caption label's index plus one addresses the
            // text field.
            HeadlessConsole.Type(ProgramRun.WaitFor("label", "Connection name") + 1, "Mapped");
            HeadlessConsole.Type(HeadlessConsole.Find("label", "Computer name") + 1, TestSshServer.Host);
            HeadlessConsole.Type(HeadlessConsole.Find("label", "Port") + 1, TestSshServer.Port.ToString());
            HeadlessConsole.Type(HeadlessConsole.Controls().First(entry => entry.Kind == "popup" && entry.Title.Contains("Map Secret")).Index, "Map Secret");
            PickJump();
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            Assert.True(HeadlessConsole.WaitFor(() => ProgramRun.Repository.Secrets.Any(secret => secret.Name == "Mapped")), HeadlessConsole.Windows());
            var mapped = ProgramRun.Repository.Secrets.Single(secret => secret.Name == "Mapped");
            // The new entry stores Secret credentials named Jump and a null user name.
            Assert.Equal((CredentialsType.Secret, "Jump", null), (mapped.CredentialsType, mapped.SecretName, mapped.UserName));

            // The entry keeps no user name or password: the session signs in with the secret's, read from the server.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Mapped"));
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Mapped"), "open");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Kind == "terminal" && entry.Value.Contains("$")), 20000), HeadlessConsole.Windows());
        }
    }
}
