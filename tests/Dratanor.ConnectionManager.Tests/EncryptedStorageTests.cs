/*
 * Drives the running program through its encrypted-storage dialogs and checks the files it leaves
 * behind. Each test starts a ProgramRun whose data folder is seeded with one Servers folder
 * holding the Web01 connection. It works the menus and dialogs through HeadlessConsole, then reads
 * ConnectionManager.dat and Settings.dat straight from disk. The first test carries the encrypted
 * files from one run into a fresh run's folder to check the unlock prompt; the second turns
 * encryption on and off within one run. EnableEncryptedMode and SignIn hold the dialog steps both
 * tests share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.LocalStorage;
using MvvmCross;
using Xunit;

namespace Dratanor.ConnectionManager.Tests
{
    /// <summary>
    /// The encrypted local storage: enabled from the application menu with a master password, asked
    /// for at the next start, and disabled again.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class EncryptedStorageTests
    {
        /// <summary>
        /// EnableEncryptedMode types this into the first password field, and when the confirmation
        /// matches, it is the password the later unlock needs.
        /// </summary>
        private const string Password = "master-password";

        [Fact]
        public void EnabledEncryptionHidesTheDataAndTheNextStartOpensItOnlyWithThePassword()
        {
            string repository;
            string settings;
            // The files are read inside this block because disposing the run deletes its data
            // folder; the two strings outlive the run and seed the second one.
            using (var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository())))
            {
                // A confirmation that differs from Password keeps the dialog open with the
                // mismatch message, so only the confirmation field has to be retyped below.
                EnableEncryptedMode("other-password");
                Assert.True(ProgramRun.WaitFor("label", "The passwords do not match.") >= 0, HeadlessConsole.Windows());
                HeadlessConsole.Type(HeadlessConsole.Find("secure", "Confirm Password"), Password);
                HeadlessConsole.Click(HeadlessConsole.Find("button", "Create Storage"));
                // The Create Storage button disappearing is taken as the sign that the conversion
                // has finished.
                Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("button", "Create Storage") < 0), HeadlessConsole.Windows());

                repository = File.ReadAllText(Path.Combine(run.DataFolder, "ConnectionManager.dat"));
                settings = File.ReadAllText(Path.Combine(run.DataFolder, "Settings.dat"));
                Assert.DoesNotContain("Web01", repository);
                Assert.Contains("\"StorageMode\": \"Encrypted\"", settings);
                // The backup taken before the conversion holds the entries.
                Assert.Contains("Web01", File.ReadAllText(Path.Combine(run.DataFolder, "Dratanor Connection Manager.backup.json")));
            }

            // A new ProgramRun gets a new temporary folder, so the saved encrypted files are
            // written into it before the program starts and reads them.
            using (var run = new ProgramRun(prepare: dataFolder =>
            {
                File.WriteAllText(Path.Combine(dataFolder, "ConnectionManager.dat"), repository);
                File.WriteAllText(Path.Combine(dataFolder, "Settings.dat"), settings);
            }))
            {
                Assert.True(ProgramRun.WaitFor("label", "Unlock Local Vault") >= 0, HeadlessConsole.Windows());
                SignIn("wrong-password");
                Assert.True(ProgramRun.WaitFor("label", "The password is wrong.") >= 0, HeadlessConsole.Windows());
                // After a wrong password the store itself still reports locked, not only the
                // dialog.
                Assert.True(Mvx.IoCProvider.Resolve<ILocalRepositoryStore>().IsLocked);

                SignIn(Password);
                Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("label", "Unlock Local Vault") < 0), HeadlessConsole.Windows());
                // After toggle is typed into the Local Connections row, the folder is looked for
                // under a title with two leading spaces.
                HeadlessConsole.Type(ProgramRun.WaitFor("row", "Local Connections"), "toggle");
                HeadlessConsole.Click(ProgramRun.WaitFor("row", "  Servers"));
                // Web01 showing under Servers means the decrypted repository was loaded, not
                // merely that the unlock dialog was passed.
                Assert.True(ProgramRun.WaitFor("row", "Web01") >= 0, HeadlessConsole.Windows());
            }
        }

        [Fact]
        public void DisabledEncryptionWritesTheDataPlainAgain()
        {
            using var run = new ProgramRun(prepare: dataFolder => ProgramRun.WriteRepository(dataFolder, Repository()));
            EnableEncryptedMode(Password);
            Assert.True(HeadlessConsole.WaitFor(() => HeadlessConsole.Find("button", "Create Storage") < 0), HeadlessConsole.Windows());
            var path = Path.Combine(run.DataFolder, "ConnectionManager.dat");
            // This is checked first, so the later plain-text match shows that the disable step
            // rewrote the file.
            Assert.DoesNotContain("Web01", File.ReadAllText(path));

            HeadlessConsole.Menu("Dratanor Connection Manager/Disable Encrypted Mode…");
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Disable Local Vault"));
            // This polls rather than reading once, because the file is rewritten only after the
            // dialog's button has been clicked.
            Assert.True(HeadlessConsole.WaitFor(() => File.ReadAllText(path).Contains("Web01")), HeadlessConsole.Windows());
            Assert.Contains("\"StorageMode\": \"Plain\"", File.ReadAllText(Path.Combine(run.DataFolder, "Settings.dat")));
        }

        /// <summary>Confirms the menu's dialog and types the password, then the confirmation, into the storage dialog and creates it.</summary>
        static void EnableEncryptedMode(string confirmPassword)
        {
            // Waits for the main window's row so the menu item exists before it is chosen.
            ProgramRun.WaitFor("row", "Local Connections");
            HeadlessConsole.Menu("Dratanor Connection Manager/Enable Encrypted Mode…");
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Enable Local Vault"));
            HeadlessConsole.Click(ProgramRun.WaitFor("button", "Next"));
            Assert.True(ProgramRun.WaitFor("button", "Create Storage") >= 0, HeadlessConsole.Windows());
            // The first field always gets Password and only the confirmation varies, so any other
            // argument produces the mismatch message.
            HeadlessConsole.Type(HeadlessConsole.Find("secure", "Password"), Password);
            HeadlessConsole.Type(HeadlessConsole.Find("secure", "Confirm Password"), confirmPassword);
            HeadlessConsole.Click(HeadlessConsole.Find("button", "Create Storage"));
        }

        static void SignIn(string password)
        {
            // Takes the last control titled Master password and the first secure field listed
            // after it, relying on control indexes following their order in the window.
            var controls = HeadlessConsole.Controls();
            var label = controls.Last(control => control.Title == "Master password").Index;
            HeadlessConsole.Type(controls.First(control => control.Index > label && control.Kind == "secure").Index, password);
            HeadlessConsole.WaitForIdle();
            HeadlessConsole.Click(HeadlessConsole.Find("button", "OK"));
        }

        /// <summary>
        /// One folder, Servers, holding one RDP entry named Web01; the tests search the files for
        /// that name to tell plain data from encrypted data.
        /// </summary>
        static LocalRepositoryData Repository()
        {
            var data = new LocalRepositoryData();
            var web = new LocalSecret { Id = Guid.NewGuid().ToString(), Name = "Web01", Type = SecretType.RDP, Secret = new RdpSecret { ComputerName = "10.0.0.1", Port = "3389" } };
            data.Folders.Add(new LocalFolder { Id = Guid.NewGuid().ToString(), Name = "Servers", Secrets = new List<LocalSecret> { web }, Folders = new List<LocalFolder>() });
            return data;
        }
    }
}
