/*
 * Drives the running program through HeadlessConsole to create, edit and bulk edit RDP
 * connections, then reads the results back from the ILocalRepositoryStore resolved from the
 * MvvmCross container. Each test starts a ProgramRun, which can be seeded through WriteTwoEntries,
 * waits for the "Local Connections" row and selects it. It then works the dialogs with menu
 * commands, typed values and clicks on controls found by kind and title. Row, After, Secret and
 * RdpSecretOf turn titles into control indexes and names into saved entries. Every wait passes
 * HeadlessConsole.Windows() as its message, so a failed step shows what was on screen.
 */
using System;
using System.IO;
using System.Linq;
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.LocalStorage;
using Foundation;
using MvvmCross;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The RDP connection dialogs (create, edit, bulk edit, local drives), used from the program's
    /// menu on the local repository.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class RdpDialogTests
    {
        [Fact]
        public void RdpConnectionsAreCreatedEditedBulkEditedAndShareTheDrivesChosen()
        {
            // WriteTwoEntries receives the run's data folder, which is why Web 1 and Web 2 can be
            // waited for below.
            using var run = new ProgramRun(prepare: WriteTwoEntries);
            // The tree fills asynchronously and Row returns a negative index while a row is
            // absent, so clicking before this wait could target no row.
            Assert.True(HeadlessConsole.WaitFor(() => Row("Local Connections") >= 0), HeadlessConsole.Windows());
            HeadlessConsole.Click(Row("Local Connections"));
            Assert.True(HeadlessConsole.WaitFor(() => Row("Web 2") >= 0), HeadlessConsole.Windows());

            HeadlessConsole.Menu("File/New RDP Connection");
            Assert.True(ProgramRun.WaitFor("label", "New RDP Connection") >= 0, HeadlessConsole.Windows());
            // Fields are located by position: After takes the first textfield listed after the
            // label, not a control titled with the label.
            HeadlessConsole.Type(After("Connection name", "textfield"), "Build host");
            HeadlessConsole.Type(After("Computer name", "textfield"), "10.0.0.5");
            // The credentials popup is matched by a title containing its current choice, and the
            // choice is made by typing the item's text.
            HeadlessConsole.Type(HeadlessConsole.Controls().First(control => control.Kind == "popup" && control.Title.Contains("Local Credentials")).Index, "Local Credentials");
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "User Name"), "carol");
            HeadlessConsole.Type(HeadlessConsole.Find("secure", "Password"), "s3cret");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            // Both conditions are needed: the dialog closing alone does not show that the entry
            // reached the tree.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "New RDP Connection") < 0 && Row("Build host") >= 0), HeadlessConsole.Windows());
            var created = Secret("Build host");
            // No port was typed, so "3389" comes from the dialog itself. The five values are
            // compared as one tuple, so a failure shows all of them at once.
            Assert.Equal(("10.0.0.5", "3389", CredentialsType.Local, "carol", "s3cret"), (RdpSecretOf(created).ComputerName, RdpSecretOf(created).Port, created.CredentialsType, created.UserName, created.Password.GetPlainText()));
            // Finding the quoted name in ConnectionManager.dat shows the entry was written to
            // disk, not only held by the store.
            Assert.Contains("\"Build host\"", File.ReadAllText(Path.Combine(run.DataFolder, "ConnectionManager.dat")));

            // Edit: another host, and one drive of this computer shared ("some drives": the Drives box is mixed).
            HeadlessConsole.Click(Row("Build host"));
            // With a single row selected this opens the single-connection editor; with two rows
            // selected, the same command opens the bulk editor.
            HeadlessConsole.Menu("Edit/Edit…");
            Assert.True(ProgramRun.WaitFor("label", "Edit RDP Connection") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(After("Computer name", "textfield"), "10.0.0.9");
            // The tab popup is found by its title, which lists the tab names separated by "|".
            HeadlessConsole.Type(HeadlessConsole.Find("popup", "General|Display|Local Resources"), "Local Resources");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Choose drives"));
            Assert.True(ProgramRun.WaitFor("label", "Local Drives") >= 0, HeadlessConsole.Windows());
            // The drive is the first entry under /Volumes, so the test needs at least one mounted
            // volume; otherwise First throws.
            var drive = NSFileManager.DefaultManager.GetDirectoryContent("/Volumes/", out _).First();
            // A drive button's title is the drive name, two spaces and a trailing digit that
            // changes from 0 to 1 when the drive is ticked.
            HeadlessConsole.Click(HeadlessConsole.Find("button", drive + "  0"));
            Assert.True(ProgramRun.WaitFor("button", drive + "  1") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
            // Saving only after the Drives box reads "mixed" ensures that the Local Drives choice
            // was applied to the editor.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(control => control.Title == "Drives" && control.Value == "mixed")), HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Edit RDP Connection") < 0), HeadlessConsole.Windows());
            var edited = RdpSecretOf(Secret("Build host"));
            // Assert.Single inside the tuple requires exactly one saved drive, and it must be the
            // one clicked.
            Assert.Equal(("10.0.0.9", true, drive), (edited.ComputerName, edited.IsLocalDrivesEnabled, Assert.Single(edited.LocalDrives)));

            // Bulk edit: the user of both prepared connections, through the credentials' edit switch.
            HeadlessConsole.Click(Row("Web 1"));
            // Typing "add" on Web 2 adds it to the selection that Web 1 started, which gives the
            // two-connection bulk dialog.
            HeadlessConsole.Type(Row("Web 2"), "add");
            HeadlessConsole.Menu("Edit/Edit…");
            Assert.True(ProgramRun.WaitFor("label", "2 connections selected") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(HeadlessConsole.Find("popup", "General|Display|Local Resources"), "General");
            // The switch is found only by its empty title.
            HeadlessConsole.Click(HeadlessConsole.Find("checkbox", string.Empty));
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "User Name"), "bob");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "2 connections selected") < 0), HeadlessConsole.Windows());
            // Build host keeps carol, so the bulk edit changed only the two selected entries.
            Assert.Equal(new[] { "bob", "bob", "carol" }, new[] { "Web 1", "Web 2", "Build host" }.Select(name => Secret(name).UserName));
            // The computer name keeps the value WriteTwoEntries derived ("Web 2" without its
            // space), so fields that were not switched on stay as they were.
            Assert.Equal("Web2", RdpSecretOf(Secret("Web 2")).ComputerName);
            Assert.Empty(HeadlessConsole.TakeErrors());
        }

        [Fact]
        public void AConnectionWithoutHostOrWithAnInvalidPortIsRefusedAndTheDialogStaysOpen()
        {
            // No seeding, so the store starts empty, which the last assertion depends on.
            using var run = new ProgramRun();
            Assert.True(HeadlessConsole.WaitFor(() => Row("Local Connections") >= 0), HeadlessConsole.Windows());
            HeadlessConsole.Click(Row("Local Connections"));
            HeadlessConsole.Menu("File/New RDP Connection");
            Assert.True(ProgramRun.WaitFor("label", "New RDP Connection") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(After("Connection name", "textfield"), "Build host");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            // Create with only a name filled in is refused with this label.
            Assert.True(ProgramRun.WaitFor("label", "Enter the computer name or address.") >= 0, HeadlessConsole.Windows());

            HeadlessConsole.Type(After("Computer name", "textfield"), "10.0.0.5");
            // 70000 is above the 65535 limit named in the refusal.
            HeadlessConsole.Type(After("Port", "textfield"), "70000");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            Assert.True(ProgramRun.WaitFor("label", "Enter a port from 1 to 65535.") >= 0, HeadlessConsole.Windows());
            // After both refusals the dialog is still open.
            Assert.True(HeadlessConsole.Find("label", "New RDP Connection") >= 0);

            HeadlessConsole.Click(HeadlessConsole.Find("button", "Cancel"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "New RDP Connection") < 0), HeadlessConsole.Windows());
            // Cancel after the refusals leaves the store with no secrets at all.
            Assert.Empty(Mvx.IoCProvider.Resolve<ILocalRepositoryStore>().Data.Secrets);
        }

        [Fact]
        public void RestrictedBulkEditSavesTheShortcutMapping()
        {
            // This run is given the "Explorer.BulkEditType" text together with the same two seeded
            // entries.
            using var run = new ProgramRun("\"Explorer.BulkEditType\": 4", WriteTwoEntries);
            // ProgramRun.WaitFor returns the control's index, so the wait and the click are
            // combined.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Web 1"));
            HeadlessConsole.Type(Row("Web 2"), "add");
            HeadlessConsole.Menu("Edit/Edit…");
            Assert.True(ProgramRun.WaitFor("label", "2 connections selected") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Type(HeadlessConsole.Find("popup", "General|Display|Local Resources"), "Local Resources");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Map Mac shortcuts to Windows shortcuts"));
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "2 connections selected") < 0), HeadlessConsole.Windows());
            // Every selected entry must now have RemapMacShortcutsToWindows set.
            Assert.All(new[] { "Web 1", "Web 2" }, name => Assert.True(RdpSecretOf(Secret(name)).RemapMacShortcutsToWindows));
        }

        /// <summary>The RDP connections Web 1 and Web 2, both with alice's local credentials.</summary>
        static void WriteTwoEntries(string dataFolder)
        {
            var data = new LocalRepositoryData();
            foreach (var name in new[] { "Web 1", "Web 2" })
            {
                // Each entry gets a fresh Guid id, and ComputerName is the name with spaces
                // removed, so "Web 1" gives "Web1".
                data.Secrets.Add(new LocalSecret { Id = Guid.NewGuid().ToString(), Name = name, Type = SecretType.RDP, CredentialsType = CredentialsType.Local, UserName = "alice", Secret = new RdpSecret { ComputerName = name.Replace(" ", string.Empty), Port = "3389" } });
            }
            ProgramRun.WriteRepository(dataFolder, data);
        }

        /// <summary>
        /// Returns the row's index, or a negative value while no such row is listed.
        /// </summary>
        static int Row(string title) => HeadlessConsole.Find("row", title);

        /// <summary>The first control of that kind listed after the label.</summary>
        static int After(string label, string kind)
        {
            // If the label is missing, at is negative and the first control of that kind anywhere
            // is returned; First throws if there is none.
            var at = HeadlessConsole.Find("label", label);
            return HeadlessConsole.Controls().First(control => control.Index > at && control.Kind == kind).Index;
        }

        /// <summary>
        /// Single throws when the name is missing or shared by two entries, so the tests keep names
        /// unique.
        /// </summary>
        static LocalSecret Secret(string name) => Mvx.IoCProvider.Resolve<ILocalRepositoryStore>().Data.Secrets.Single(secret => secret.Name == name);

        /// <summary>
        /// The cast throws if the entry's Secret is not an RdpSecret.
        /// </summary>
        static RdpSecret RdpSecretOf(LocalSecret secret) => (RdpSecret)secret.Secret;
    }
}
