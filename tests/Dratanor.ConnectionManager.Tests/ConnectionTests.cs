/*
 * Drives the running program through HeadlessConsole to create, rename, bulk-edit, copy, cut,
 * duplicate, delete and star local folders and connections, then checks both the listed controls
 * and ProgramRun.Repository. Each test starts a ProgramRun in a using declaration, which is
 * disposed when the test ends. Most tests seed the data folder with a repository built by the
 * Repository, Folder and Rdp helpers, so they begin from known data. Controls are addressed by
 * index: Find and WaitFor return one, or a negative number when it is absent, and After picks one
 * by its position after a titled control. The class shares ProgramCollection, so xUnit does not
 * run its tests in parallel with the collection's other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Security;
using Dratanor.ConnectionManager.LocalStorage;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// Folders and the explorer's operations on the local repository, used from the program's
    /// menus, tree and Connections pane.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class ConnectionTests
    {
        [Fact]
        public void NewFolderWithItsCredentialsIsStoredAndShownThenRenamed()
        {
            // No repository is prepared here, and the Single call below requires exactly one
            // folder afterwards.
            using var run = new ProgramRun();
            // New Folder acts on the selected repository node, and the result is expected among
            // the repository's top-level folders.
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Menu("File/New Folder");
            Assert.True(ProgramRun.WaitFor("label", "Folder name") >= 0, HeadlessConsole.Windows());
            // The dialog's inputs are reached by position: After returns the first text field, and
            // then the first popup, listed after the last control titled Folder name.
            HeadlessConsole.Type(After("Folder name", "textfield"), "Servers");
            // Typing into a popup chooses the item with that title; the User Name field is then
            // found by its own title.
            HeadlessConsole.Type(After("Folder name", "popup"), "Local Credentials");
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "User Name"), "admin");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            // The tree row is awaited before the repository is read, so the assertion sees the
            // folder once it is saved.
            Assert.True(ProgramRun.WaitFor("row", "Servers") >= 0, HeadlessConsole.Windows());
            var folder = ProgramRun.Repository.Folders.Single();
            Assert.Equal(("Servers", CredentialsType.Local, "admin"), (folder.Name, folder.CredentialsType, folder.UserName));

            HeadlessConsole.Click(HeadlessConsole.Find("row", "Servers"));
            // With one folder selected, Edit/Edit opens the Edit Folder dialog, not the bulk
            // dialog that OpenBulkEdit reaches with two selected.
            HeadlessConsole.Menu("Edit/Edit");
            Assert.True(ProgramRun.WaitFor("label", "Edit Folder") >= 0, HeadlessConsole.Windows());
            // Save must rename the folder in place: the repository still holds a single folder.
            HeadlessConsole.Type(After("Folder name", "textfield"), "Production");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            Assert.True(ProgramRun.WaitFor("row", "Production") >= 0, HeadlessConsole.Windows());
            Assert.Equal("Production", ProgramRun.Repository.Folders.Single().Name);
        }

        /// <summary>Opens the bulk edit dialog of the two local folders (the first named Alpha) and ticks its credentials box.</summary>
        static void OpenBulkEdit()
        {
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Alpha"));
            // Select All after clicking Alpha selects both seeded top-level folders, and the label
            // awaited next confirms the count.
            HeadlessConsole.Menu("Edit/Select All");
            HeadlessConsole.Menu("Edit/Edit");
            Assert.True(ProgramRun.WaitFor("label", "2 folders selected") >= 0, HeadlessConsole.Windows());
            // The credentials box has an empty title, so an empty title is what Find searches for.
            HeadlessConsole.Click(HeadlessConsole.Find("checkbox", ""));
        }

        [Fact]
        public void BulkEditGivesTheSelectedFoldersOneUser()
        {
            // Both folders start with Local credentials but different users, so after Save every
            // folder must carry the one user typed.
            using var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository(Folder("Alpha", CredentialsType.Local, "alice"), Folder("Beta", CredentialsType.Local, "bert"))));
            OpenBulkEdit();
            HeadlessConsole.Type(HeadlessConsole.Find("textfield", "User Name"), "bob");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            // The bulk dialog's label disappearing marks the save as finished before the
            // repository is read.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "2 folders selected") < 0), HeadlessConsole.Windows());
            Assert.All(ProgramRun.Repository.Folders, folder => Assert.Equal((CredentialsType.Local, "bob"), (folder.CredentialsType, folder.UserName)));
        }

        [Fact]
        public void BulkEditGivesFoldersOfDifferentCredentialTypesTheTypeChosen()
        {
            using var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository(Folder("Alpha", CredentialsType.Local, "alice"), Folder("Beta", CredentialsType.None))));
            OpenBulkEdit();
            // With one folder Local and one None, the popup's first entry is Multiple values
            // selected; its title, as Find matches it, lists every entry joined by a vertical bar.
            HeadlessConsole.Type(HeadlessConsole.Find("popup", "Multiple values selected|None|Local Credentials|Map Secret|Inherit From Folder"), "Inherit From Folder");
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Save"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "2 folders selected") < 0), HeadlessConsole.Windows());
            // Inherit From Folder becomes CredentialsType.Inherit on both folders, whatever type
            // each had before.
            Assert.All(ProgramRun.Repository.Folders, folder => Assert.Equal(CredentialsType.Inherit, folder.CredentialsType));
        }

        [Fact]
        public void CopyPasteIntoAnotherFolderDuplicateAndDelete()
        {
            using var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository(Folder("Alpha", secrets: Rdp("Web01")), Folder("Beta"))));
            OpenFolder("Alpha");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Web01"));
            HeadlessConsole.Menu("Edit/Copy");
            // The two leading spaces match the tree row of a top-level folder, as in OpenFolder.
            HeadlessConsole.Click(HeadlessConsole.Find("row", "  Beta"));
            HeadlessConsole.Menu("Edit/Paste");
            // Paste copies: Beta gains Web01 while Alpha still holds its single secret.
            Assert.True(HeadlessConsole.WaitFor(() => ProgramRun.Repository.Folders.Single(folder => folder.Name == "Beta").Secrets.Any(secret => secret.Name == "Web01")), HeadlessConsole.Windows());
            Assert.Single(ProgramRun.Repository.Folders.Single(folder => folder.Name == "Alpha").Secrets);

            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Web01"));
            HeadlessConsole.Menu("File/Duplicate");
            // The duplicate is named with a " (2)" suffix.
            Assert.True(ProgramRun.WaitFor("row", "Web01 (2)") >= 0, HeadlessConsole.Windows());

            HeadlessConsole.Click(HeadlessConsole.Find("row", "Web01 (2)"));
            HeadlessConsole.Menu("Edit/Delete");
            // Delete asks for confirmation, and its button is awaited because it appears after the
            // menu command.
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Delete"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("row", "Web01 (2)") < 0), HeadlessConsole.Windows());
            // Only the duplicate is gone; the copy pasted into Beta remains.
            Assert.Equal(new[] { "Web01" }, ProgramRun.Repository.Folders.Single(folder => folder.Name == "Beta").Secrets.Select(secret => secret.Name));
        }

        [Fact]
        public void StarredEntryIsInFavoritesUntilUnstarred()
        {
            using var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository(Folder("Alpha", secrets: Rdp("Web01")))));
            OpenFolder("Alpha");
            // Typing star on a row toggles its favorite mark.
            HeadlessConsole.Type(ProgramRun.WaitFor("row", "Web01"), "star");
            HeadlessConsole.Click(HeadlessConsole.Find("item", "Favorites"));
            // In the Favorites view, a starred row's value ends with favorite, and the flag is
            // saved to the repository.
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Controls().Any(control => control.Kind == "row" && control.Title == "Web01" && control.Value.EndsWith("favorite"))), HeadlessConsole.Windows());
            Assert.True(ProgramRun.Repository.Folders.Single().Secrets.Single().IsFavorite);

            // A second star on the same row unstars it, and the row leaves the Favorites list.
            HeadlessConsole.Type(HeadlessConsole.Find("row", "Web01"), "star");
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("row", "Web01") < 0), HeadlessConsole.Windows());
        }

        [Fact]
        public void NewFolderNeedsANameAndShowsTheCredentialsItInherits()
        {
            var mid = Folder("Mid", CredentialsType.Inherit);
            var low = Folder("Low", CredentialsType.Inherit);
            using var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository(Folder("Alpha", CredentialsType.Local, "alice", folders: mid), Folder("Gamma", CredentialsType.None, folders: low))));
            // Mid inherits in turn, so Alpha's user passes on to what is created in it.
            OpenFolder("Alpha");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Mid"));
            HeadlessConsole.Menu("File/New Folder");
            // The dialog names the folder the credentials come from, two levels up through Mid's
            // Inherit, and the user it passes on.
            Assert.True(ProgramRun.WaitFor("label", "Local Connections/Alpha") >= 0, HeadlessConsole.Windows());
            Assert.True(HeadlessConsole.Find("label", "alice") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create"));
            // Create with an empty name keeps the dialog open and shows a validation message.
            Assert.True(ProgramRun.WaitFor("label", "Enter a name.") >= 0, HeadlessConsole.Windows());
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Cancel"));
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Folder name") < 0), HeadlessConsole.Windows());
            Assert.Empty(mid.Folders);

            // Gamma has no credentials: nothing passes on below it.
            OpenFolder("Gamma");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Low"));
            // The menu item comes back once the first dialog's command has ended.
            for (var tries = 0; HeadlessConsole.Menu("File/New Folder").Contains("is disabled") && tries < 50; tries++)
            {
                // Up to 50 tries 100 ms apart, about five seconds, before WaitFor below reports
                // the dialog missing.
                Thread.Sleep(100);
            }
            Assert.True(ProgramRun.WaitFor("label", "Folder name") >= 0, HeadlessConsole.Windows());
            // No source folder is shown, since Gamma's None credentials end the inheritance chain.
            Assert.Equal(-1, HeadlessConsole.Find("label", "Local Connections/Gamma"));
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Cancel"));
            // The test ends only once the presenter reports that no dialog is shown.
            Assert.True(HeadlessConsole.WaitFor(() => !Mac.AppPresenter.DialogShown), HeadlessConsole.Windows());
        }

        [Fact]
        public void CutFolderMovesIntoAnotherButNotBelowItself()
        {
            using var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository(Folder("Alpha", folders: Folder("Inner")), Folder("Beta"))));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Local Connections"));
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Alpha"));
            // Cut marks Alpha to be moved; nothing changes until a paste.
            HeadlessConsole.Menu("Edit/Cut");
            OpenFolder("Alpha");
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "Inner"));
            // Pasting Alpha into its own child Inner is refused, and the tree stays as seeded.
            HeadlessConsole.Menu("Edit/Paste");
            Assert.Equal(new[] { "Alpha", "Beta" }, ProgramRun.Repository.Folders.Select(folder => folder.Name));
            Assert.Equal("Inner", ProgramRun.Repository.Folders[0].Folders.Single().Name);

            HeadlessConsole.Click(HeadlessConsole.Find("row", "  Beta"));
            HeadlessConsole.Menu("Edit/Paste");
            // Pasting into Beta moves Alpha under it, so Beta is left as the only top-level
            // folder.
            Assert.True(HeadlessConsole.WaitFor(() => ProgramRun.Repository.Folders.Select(folder => folder.Name).SequenceEqual(new[] { "Beta" })), HeadlessConsole.Windows());
            Assert.Equal("Alpha", ProgramRun.Repository.Folders.Single().Folders.Single().Name);
        }

        /// <summary>Opens the tree's repository node and selects a folder at its top.</summary>
        static void OpenFolder(string name)
        {
            // A top-level folder's tree row is indented by two spaces; if none is listed, the
            // repository node is collapsed, and typing toggle expands it.
            if (HeadlessConsole.Find("row", "  " + name) < 0)
            {
                HeadlessConsole.Type(ProgramRun.WaitFor("row", "Local Connections"), "toggle");
            }
            HeadlessConsole.Click(ProgramRun.WaitFor("row", "  " + name));
        }

        /// <summary>The first control of a kind listed after the one with that title.</summary>
        static int After(string title, string kind)
        {
            var controls = HeadlessConsole.Controls();
            // The last control with that title is taken, and a control of the kind must follow it
            // in the listing, or First throws.
            var start = controls.Last(control => control.Title == title).Index;
            return controls.First(control => control.Index > start && control.Kind == kind).Index;
        }

        static LocalRepositoryData Repository(params LocalFolder[] folders)
        {
            var data = new LocalRepositoryData();
            data.Folders.AddRange(folders);
            return data;
        }

        static LocalFolder Folder(string name, CredentialsType credentials = CredentialsType.None, string userName = null, LocalSecret[] secrets = null, params LocalFolder[] folders)
        {
            // Every folder gets a fresh GUID id, and secrets default to an empty list, so
            // Folder(name) alone makes an empty folder with no credentials.
            return new LocalFolder { Id = Guid.NewGuid().ToString(), Name = name, CredentialsType = credentials, UserName = userName, Secrets = new List<LocalSecret>(secrets ?? Array.Empty<LocalSecret>()), Folders = folders.ToList() };
        }

        static LocalSecret[] Rdp(string name)
        {
            // Returns a one-element array so the result fits Folder's secrets parameter directly.
            return new[] { new LocalSecret { Id = Guid.NewGuid().ToString(), Name = name, Type = SecretType.RDP, Secret = new RdpSecret { ComputerName = "10.0.0.1", Port = "3389" } } };
        }
    }
}
