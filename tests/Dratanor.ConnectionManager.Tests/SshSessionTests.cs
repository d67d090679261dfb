/*
 * Drives SSH sessions against the test sshd through the headless console. Entry builds repository
 * entries and Start starts the program with them, after making sure the server runs. Each test
 * then selects Local Connections and opens entries by name. Passwords are set after loading
 * through the repository store, since stored ones are encrypted with the app's key. The tests
 * cover password and key sign-in, a wrong password retried at keyboard-interactive prompts, the
 * prompt for a missing user name and password, and an SSH group that sends one command to every
 * member and moves between window layouts.
 */
using System;
using System.Linq;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.Common.Utils;
using Dratanor.ConnectionManager.LocalStorage;
using Dratanor.ConnectionManager.SecureStrings;
using AppKit;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// SSH sessions against the test sshd: the terminal, the sign-in ways and the prompt for what is missing.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class SshSessionTests
    {
        /// <summary>
        /// With no user name the entry gets CredentialsType.None, so the app must ask for
        /// credentials; otherwise Local with that name. A null keyFile leaves sign-in to the
        /// password.
        /// </summary>
        internal static LocalSecret Entry(string name, string userName = null, string keyFile = null) => new LocalSecret
        {
            Id = Guid.NewGuid().ToString(),
            Name = name,
            Type = SecretType.SSH,
            Secret = new SshSecret { ComputerName = TestSshServer.Host, Port = TestSshServer.Port.ToString(), PrivateKeyFile = keyFile, CharacterSet = null },
            CredentialsType = userName == null ? CredentialsType.None : CredentialsType.Local,
            UserName = userName
        };

        /// <summary>
        /// The caller owns the returned ProgramRun and disposes it, as each test does with using.
        /// </summary>
        internal static ProgramRun Start(params LocalSecret[] entries)
        {
            TestSshServer.EnsureRunning();
            var data = new LocalRepositoryData();
            data.Secrets.AddRange(entries);
            return new ProgramRun(prepare: folder => ProgramRun.WriteRepository(folder, data));
        }

        static void Open(string name)
        {
            HeadlessConsole.Click(ProgramRun.WaitFor("row", name));
            HeadlessConsole.Type(ProgramRun.WaitFor("row", name), "open");
        }

        /// <summary>
        /// Index of the first terminal control, or -1 when none is shown.
        /// </summary>
        static int Terminal() => HeadlessConsole.Controls().FirstOrDefault(entry => entry.Kind == "terminal")?.Index ?? -1;

        /// <summary>
        /// Polls every terminal's text for the given string, with a limit of 20000 passed to
        /// WaitFor.
        /// </summary>
        static bool TerminalShows(string text) => HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Kind == "terminal" && entry.Value.Contains(text)), 20000);

        /// <summary>Gives a loaded entry its password (stored passwords are encrypted with the app's key).</summary>
        static void SetPassword(string id, string password)
        {
            // The running program's store, resolved from its MvvmCross container; Update writes
            // the change back so the next launch of the entry uses the password.
            var store = MvvmCross.Mvx.IoCProvider.Resolve<ILocalRepositoryStore>();
            var entry = (LocalSecret)store.Find(id);
            entry.Password = new SecStr(password);
            store.Update(entry);
        }

        [Fact]
        public void PasswordSessionRunsACommandAndAWrongPasswordShowsTheLoginError()
        {
            // Marked favorite so that, after its launch, it can be looked up in Favorites at the
            // end.
            var shell = Entry("Shell", TestSshServer.UserName);
            shell.IsFavorite = true;
            var wrong = Entry("Wrong", TestSshServer.UserName);
            using var run = Start(shell, wrong);
            SetPassword(shell.Id, TestSshServer.Password);
            // The "not-" prefix guarantees a password the server rejects.
            SetPassword(wrong.Id, "not-" + TestSshServer.Password);
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            // The USER NAME column shows the entry's own user name.
            var shellRow = ProgramRun.WaitFor("row", "Shell");
            // A row's Value joins its columns with " | ", so the user name must stand as a whole
            // cell.
            Assert.Contains("| " + TestSshServer.UserName + " |", HeadlessConsole.Controls().Single(entry => entry.Index == shellRow).Value);
            Open("Shell");
            Assert.True(TerminalShows("$"), HeadlessConsole.Windows());
            // The shell drops the empty quotes and prints "hello", text that the typed command
            // itself does not contain.
            HeadlessConsole.Type(Terminal(), "echo hel''lo");
            // Looking for a newline before "hello" matches the command's output line, not the
            // echoed input.
            Assert.True(TerminalShows("\nhello"), HeadlessConsole.Windows());
            HeadlessConsole.Menu("View/Close");

            // The server asks again (keyboard-interactive) until it gives up.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            Open("Wrong");
            // On each poll any terminal titled with "Password" is answered with another wrong
            // password, until the error label appears or 30000 runs out.
            Assert.True(HeadlessConsole.WaitFor(() =>
            {
                var prompt = HeadlessConsole.Controls().FirstOrDefault(entry => entry.Kind == "terminal" && entry.Title.Contains("Password"));
                if (prompt != null)
                {
                    HeadlessConsole.Type(prompt.Index, "still-wrong");
                }
                return HeadlessConsole.Find("label", "Unable to connect") >= 0;
            }, 30000), HeadlessConsole.Windows());
            // The error shown carries the server's refusal text.
            Assert.Contains("Permission denied", HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));

            // The launch is the entry's Last Accessed, which Favorites shows.
            var lastAccessed = ProgramRun.Repository.Secrets.Single(entry => entry.Id == shell.Id).LastAccessed;
            Assert.NotNull(lastAccessed);
            HeadlessConsole.Click(ProgramRun.WaitFor("item", "Favorites"));
            // Favorites must show the Shell row with its Last Accessed time rendered by
            // Description.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(entry => entry.Kind == "row" && entry.Title == "Shell" && entry.Value.Contains(lastAccessed.Value.Description()))), HeadlessConsole.Windows());
        }

        [Fact]
        public void AMissingUserNameAndPasswordAreAskedFor()
        {
            using var run = Start(Entry("Asks"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            Open("Asks");
            // The text field follows its label, so its index is the label's plus one; a missing
            // label gives -1 + 1 = 0 and fails the next check.
            var userName = ProgramRun.WaitFor("label", "User name") + 1;
            Assert.True(userName > 0, HeadlessConsole.Windows());
            // Continue stays disabled while the user name and password are still empty.
            Assert.Contains("disabled", HeadlessConsole.Controls().Single(entry => entry.Title == "Continue").ToString());
            HeadlessConsole.Type(userName, TestSshServer.UserName);
            // The first secure control is the password field.
            HeadlessConsole.Type(HeadlessConsole.Controls().First(entry => entry.Kind == "secure").Index, TestSshServer.Password);
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Continue"));
            Assert.True(TerminalShows("$"), HeadlessConsole.Windows());
        }

        [Fact]
        public void KeySessionRunsACommandInTheTerminal()
        {
            using var run = Start(Entry("Keyed", TestSshServer.UserName, TestSshServer.PrivateKeyPath));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            Open("Keyed");
            // Errors the program collected are added to the failure message, since a key sign-in
            // can fail without a visible error.
            Assert.True(TerminalShows("$"), HeadlessConsole.Windows() + string.Join("\n", HeadlessConsole.TakeErrors().Select(e => e.ToString())));
            HeadlessConsole.Type(Terminal(), "echo hel''lo");
            Assert.True(TerminalShows("\nhello"), HeadlessConsole.Windows());
        }

        /// <summary>The program with the entries Node A and Node B.</summary>
        static ProgramRun StartTwoNodes() => Start(Entry("Node A", TestSshServer.UserName, TestSshServer.PrivateKeyPath), Entry("Node B", TestSshServer.UserName, TestSshServer.PrivateKeyPath));

        /// <summary>Selects Node A and Node B and opens the New SSH Group dialog.</summary>
        static void OpenGroupDialog()
        {
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Node A"));
            // Typing "add" on Node B adds it to the selection, so Node A and Node B are both
            // selected.
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Node B"), "add");
            SessionTests.Menu("File/New SSH Group");
        }

        /// <summary>The group's members are signed in once their tabs stop loading.</summary>
        static bool MembersSignedIn() => HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Count(entry => entry.Kind == "tab" && entry.Title.StartsWith("Node") && !entry.Value.Contains("loading")) == 2, 20000);

        [Fact]
        public void AGroupSendsOneCommandToEverySessionAndOpensAMembersTab()
        {
            using var run = StartTwoNodes();
            OpenGroupDialog();
            // Confirming with the default name creates the group tab "SSH Group".
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "OK"));
            Assert.True(MembersSignedIn(), HeadlessConsole.Windows());
            HeadlessConsole.Click(ProgramRun.WaitFor("tab", "SSH Group"));
            Assert.True(ProgramRun.WaitFor("label", "SSH Group: 2 sessions") >= 0, HeadlessConsole.Windows());
            // The shell works out $((6*7)) itself, so "group-42" in a member's terminal shows the
            // command ran there, not just that the typed text was echoed.
            HeadlessConsole.Type(Terminal(), "echo group-$((6*7))");
            // The members tab has a button per member; Node A switches to that member's terminal.
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Node A"));
            Assert.True(TerminalShows("group-42"), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("tab", "Node B"));
            Assert.True(TerminalShows("group-42"), HeadlessConsole.Windows());
        }

        [Fact]
        public void ByGroupPutsAnSshGroupInAWindowOfItsOwnAndOneWindowBringsItBack()
        {
            using var run = StartTwoNodes();
            OpenGroupDialog();
            HeadlessConsole.Type(ProgramRun.WaitFor("textfield", "Text"), "Lab Servers");
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "OK"));
            Assert.True(MembersSignedIn(), HeadlessConsole.Windows());
            // Distinct window numbers holding tabs with any of the given titles.
            int[] WindowsOf(params string[] tabs) => HeadlessConsole.Controls().Where(entry => entry.Kind == "tab" && tabs.Contains(entry.Title)).Select(entry => entry.Window).Distinct().ToArray();

            SessionTests.Menu("Window/Tabs in Separate Windows");
            // Separate windows: the group and its two members each get their own window.
            Assert.True(HeadlessConsole.WaitFor(() => WindowsOf("Lab Servers", "Node A", "Node B").Length == 3), HeadlessConsole.Windows());
            SessionTests.Menu("Window/Tabs in Windows by Group");
            // By group: the group shares one window with its members, apart from the window with
            // the Connections tab.
            Assert.True(HeadlessConsole.WaitFor(() => WindowsOf("Lab Servers", "Node A", "Node B").Length == 1 && WindowsOf("Lab Servers", "Connections").Length == 2), HeadlessConsole.Windows());
            SessionTests.Menu("Window/Tabs in One Window");
            // One window: everything shares one window again, and the group tab is gone.
            Assert.True(HeadlessConsole.WaitFor(() => WindowsOf("Node A", "Node B", "Connections").Length == 1 && HeadlessConsole.Find("tab", "Lab Servers") < 0), HeadlessConsole.Windows());
        }
    }
}
